/*
 * Provides a base form whose window content comes from a bitmap handed to UpdateLayeredWindow
 * rather than from normal painting. CreateParams adds an extended style bit when the window is
 * created outside the designer, and WndProc answers one message itself. SetTransparent toggles a
 * bit of the window long at index -20 at runtime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zenvitor.DraveVo.Introp;

namespace Zenvitor.DraveVo.Forms
{
    public class LayeredForm : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                if (!this.DesignMode)
                {
                    // The bit is added only at runtime, so the designer still hosts the form as an
                    // ordinary window.
                    cp.ExStyle |= 0x00080000;
                }

                return cp;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Returning 1 reports the message as handled, so base handling never runs for it.
            if (m.Msg == 0x14)//绘制消息
            {
                m.Result = (IntPtr)1;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Copies the bitmap to the screen at the form's current position, blending with per-pixel
        /// alpha; a null bitmap leaves the window unchanged. The size comes from Width and Height,
        /// not from the bitmap.
        /// </summary>
        public void UpdateLayeredWindow(Bitmap bitmap)
        {
            if (bitmap == null)
                return;

            IntPtr oldBits = IntPtr.Zero;
            IntPtr screenDC = Win32.GetDC(IntPtr.Zero);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr memDc = Win32.CreateCompatibleDC(screenDC);

            try
            {
                Win32.Point topLoc = new Win32.Point(this.Left, this.Top);
                Win32.Size bitMapSize = new Win32.Size(this.Width, this.Height);
                Win32.BLENDFUNCTION blendFunc = new Win32.BLENDFUNCTION();
                Win32.Point srcLoc = new Win32.Point(0, 0);

                // GetHbitmap creates a separate GDI bitmap, which this method owns and deletes in
                // the finally block.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                oldBits = Win32.SelectObject(memDc, hBitmap);

                blendFunc.BlendOp = Win32.AC_SRC_OVER;
                blendFunc.SourceConstantAlpha = 255;
                // A constant alpha of 255 applies each pixel's own alpha unchanged.
                blendFunc.AlphaFormat = Win32.AC_SRC_ALPHA;
                blendFunc.BlendFlags = 0;

                Win32.UpdateLayeredWindow(this.Handle, screenDC, ref topLoc, ref bitMapSize, memDc, ref srcLoc, 0, ref blendFunc, Win32.ULW_ALPHA);
            }
            finally
            {
                if (hBitmap != IntPtr.Zero)
                {
                    // The original object is selected back before DeleteObject, because GDI does
                    // not free a bitmap while it is still selected into a DC.
                    Win32.SelectObject(memDc, oldBits);
                    Win32.DeleteObject(hBitmap);
                }

                Win32.ReleaseDC(IntPtr.Zero, screenDC);
                Win32.DeleteDC(memDc);
            }
        }

        /// <summary>
        /// Reads the window long at index -20 and sets or clears only bit 0x20, keeping every other
        /// bit. Reading Handle creates the window if it does not exist yet.
        /// </summary>
        protected void SetTransparent(bool transparent)
        {
            int initialStyle = Win32.GetWindowLong(this.Handle, -20);

            if (transparent)
            {
                Win32.SetWindowLong(this.Handle, -20, initialStyle | 0x20);
            }
            else
            {
                Win32.SetWindowLong(this.Handle, -20, initialStyle & ~0x20);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LayeredForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LayeredForm";
            this.Text = "LayeredForm";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;


    }
}
