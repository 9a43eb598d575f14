/*
 * Provides a borderless form whose whole appearance is rendered into one reusable bitmap and
 * passed to the LayeredForm base through UpdateLayeredWindow. Shown, size and visibility changes
 * all call UpdateWindowShow. That method skips closed or hidden forms. Under a lock, it resizes
 * the buffer if needed, lets a subclass draw through DrawOnBitmapBuffer and pushes the result.
 * Subclasses supply their drawing only by overriding DrawOnBitmapBuffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenvitor.Tools;

namespace Zenvitor.DraveVo.Forms
{
    //可以利用设置alpha绘制每个像素,并带有透明效果的窗体
    public class DirectDrawForm : LayeredForm
    {
        /// <summary>
        /// A window-sized buffer reused across updates and replaced only when the form size
        /// changes.
        /// </summary>
        private Bitmap backImage;
        public DirectDrawForm()
        {
            InitializeComponent();
        }

        private bool isClosed;
        protected bool IsClosed
        {
            get
            {
                return isClosed;
            }
        }

        /// <summary>
        /// 获得当前绘制上下文的bitmap
        /// </summary>
        /// <returns>尚未绘制时返回null，否则返回当前bufferbitmap的副本</returns>
        public Bitmap GetBufferedBitmap()
        {
            if (backImage == null)
            {
                return null;
            }
            // Returns a copy, so the caller owns it and can dispose it without touching the live
            // buffer.
            return new Bitmap(backImage);
        }

        /// <summary>
        /// Serialises rebuilds so the buffer is not replaced while another update is drawing into
        /// it.
        /// </summary>
        private object updatingMutex = new object();
        public void UpdateWindowShow()
        {
            if (!IsClosed)
            {
                if (Visible)
                {
                    lock (updatingMutex)
                    {
                        UpdateBitmapBuffer();
                    }
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UpdateWindowShow();       
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Skips the redraw while the form is hidden or minimized.
            if (this.Visible && WindowState != FormWindowState.Minimized)
            {
                UpdateWindowShow();             
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
            {
                UpdateWindowShow();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Set after the base handler; from then on, update requests are ignored.
            isClosed = true;            
        }

        //画当前bitmap
        protected virtual void DrawOnBitmapBuffer(Bitmap bitmap)
        {

        }

        private void UpdateBitmapBuffer()
        {
            var size = this.Size;
            // Uses the whole window Size, and a zero width or height skips the update entirely.
            if (size.Width > 0 && size.Height > 0)
            {
                if (backImage != null)
                {
                    if (backImage.Size != size)
                    {
                        backImage.Dispose();
                        backImage = null;
                    }
                }

                if (backImage == null)
                {
                    //初始化
                    backImage = new Bitmap(size.Width, size.Height);
                }

                if (backImage != null)
                {
                    // The bitmap arrives uncleared with the previous frame, so overrides should
                    // clear it before drawing.
                    DrawOnBitmapBuffer(backImage);
                    UpdateLayeredWindow(backImage);   
                }  
            }
        }


        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DirectDrawForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DirectDrawForm";
            this.Text = "DirectDrawForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
