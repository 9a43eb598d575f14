/*
 * Shows a three-step guided tour as a modal overlay sized to the owner window. Each step dims the
 * form with half-transparent black except the highlighted target, draws an arrow toward it, a
 * dashed-border text box and blue buttons. Show converts the screen-space target rectangles to
 * form coordinates and returns whether the dialog closed with OK. Each click advances step and
 * calls UpdateWindowShow to show the next tip. On the third click the result is OK only if it
 * lands on the "don't show again" button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Zenvitor.DraveVo.Forms
{
    /// <summary>
    /// 压缩页面，添加文件后，弹出小窗体提示用户，点击后进入下一步，分三步进行，最后一步点击后关闭。
    /// </summary>
    public class VideoTipForm : DirectDrawForm
    {
        /// <summary>
        /// 显示提示，返回用户在最后一步是否点击了 不再显示 按钮
        /// </summary>
        /// <param name="owner">模式窗体的父窗体</param>
        /// <param name="contentBounds">列表,进度条范围</param>
        /// <param name="tip1Bounds">添加按钮范围</param>
        /// <param name="tip2Bounds">压缩大小范围</param>
        /// <param name="tip3Bounds">压缩按钮范围</param>
        public static bool Show(Form owner, Rectangle contentBounds, Rectangle tip1Bounds, Rectangle tip2Bounds, Rectangle tip3Bounds)
        {
            // No tip when there is no owner or it is minimized or hidden; the caller then gets
            // false, the same as not choosing "don't show again".
            if (owner != null && owner.WindowState != FormWindowState.Minimized && owner.Visible)
            {
                Rectangle ownerBounds = owner.Bounds;
                // The form covers the owner exactly, so subtracting the owner's top-left turns
                // each screen rectangle into form coordinates; e.g. owner at (100, 50) and a
                // button at (130, 400) gives (30, 350).
                VideoTipForm vtf = new VideoTipForm
                {
                    Owner = owner,
                    Bounds = ownerBounds,
                    contentBounds = new Rectangle(contentBounds.Left - ownerBounds.Left, contentBounds.Top - ownerBounds.Top, contentBounds.Width, contentBounds.Height),
                    tip1Bounds = new Rectangle(tip1Bounds.Left - ownerBounds.Left, tip1Bounds.Top - ownerBounds.Top, tip1Bounds.Width, tip1Bounds.Height),
                    tip2Bounds = new Rectangle(tip2Bounds.Left - ownerBounds.Left, tip2Bounds.Top - ownerBounds.Top, tip2Bounds.Width, tip2Bounds.Height),
                    tip3Bounds = new Rectangle(tip3Bounds.Left - ownerBounds.Left, tip3Bounds.Top - ownerBounds.Top, tip3Bounds.Width, tip3Bounds.Height)
                };
                // Disposed once ShowDialog returns, which releases the brushes, pen and string
                // format in Dispose.
                using (vtf)
                {
                    return vtf.ShowDialog() == DialogResult.OK;
                }
            }
            return false;
        }

        private Rectangle contentBounds;
        private Rectangle tip1Bounds;
        private Rectangle tip2Bounds;
        private Rectangle tip3Bounds;

        /// <summary>
        /// Alpha 128 black, about half opacity, dims everything outside the current target.
        /// </summary>
        private readonly Brush backBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
        private readonly StringFormat textFormat = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
        /// <summary>
        /// White dashed 2-pixel outline for the tip box; the box is not filled, so the dimmed
        /// background shows through.
        /// </summary>
        private readonly Pen borderPen = new Pen(Color.White, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
        private readonly Brush buttonBackBrush = new SolidBrush(Color.FromArgb(0, 156, 255));

        /// <summary>
        /// Set while drawing and read by the mouse handlers, so hit-testing uses the layout of the
        /// last paint.
        /// </summary>
        private Rectangle button1Rect;
        private Rectangle button2Rect;
        private Rectangle button3Rect;
        private Rectangle button4Rect;

        /// <summary>
        /// 0, 1 or 2 picks which tip is drawn and which buttons get a hand cursor; the third click
        /// ends the dialog.
        /// </summary>
        private int step = 0;

        private System.ComponentModel.IContainer components = null;

        public VideoTipForm()
        {
            InitializeComponent();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Any click advances, not only one on a button; the button rectangles affect just the
            // cursor and, at the last step, the result.
            step++;
            if (step < 3)
            {
                Cursor = Cursors.Default;
                UpdateWindowShow();
            }
            else
            {
                // Setting DialogResult closes the modal form; a last click outside the "don't show
                // again" button, including one on "got it", gives Cancel.
                DialogResult = button4Rect.Contains(e.Location) ? DialogResult.OK : DialogResult.Cancel;
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (step == 0)
            {
                Cursor = button1Rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
            else if (step == 1)
            {
                Cursor = button2Rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
            else if (step == 2)
            {
                Cursor = button3Rect.Contains(e.Location) || button4Rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
        }
        protected override void DrawOnBitmapBuffer(Bitmap bitmap)
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Cleared to transparent, then ExcludeClip cuts the current target out before the
                // dim fill so it stays undarkened; that clip also applies to everything the step
                // method draws afterwards.
                graphics.Clear(Color.Transparent);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                if (step == 0)
                {
                    graphics.ExcludeClip(tip1Bounds);
                    graphics.FillRectangle(backBrush, ClientRectangle);
                    DrawStep0(graphics);
                }
                else if (step == 1)
                {
                    graphics.ExcludeClip(tip2Bounds);
                    graphics.FillRectangle(backBrush, ClientRectangle);
                    DrawStep1(graphics);
                }
                else if (step == 2)
                {
                    graphics.ExcludeClip(tip3Bounds);
                    graphics.FillRectangle(backBrush, ClientRectangle);
                    DrawStep2(graphics);
                }
            }
        }
        /// <summary>
        /// Step 0 puts the arrow above the add-button target and the tip box above the arrow,
        /// centred on the arrow's left edge.
        /// </summary>
        private void DrawStep0(Graphics graphics)
        {
            Size arrowSize = DpiHelper.GetScaledSize(12, 60);
            int arrowX = tip1Bounds.Left + (tip1Bounds.Width - arrowSize.Width) / 2;
            int arrowY = tip1Bounds.Top - arrowSize.Height;
            //绘制箭头
            graphics.DrawImage(ResMgr.Table.ImageTipArrow3, arrowX, arrowY, arrowSize.Width, arrowSize.Height);
            string gotIt = LangEx.Get("GotIt");
            // Button size is the measured text plus 16 scaled px each side and 4 above and below;
            // e.g. 40x17 text becomes 72x25 at 100% scale.
            Size buttonSize = graphics.MeasureString(gotIt, Fonts.Font12, 1000, textFormat).ToSize();
            buttonSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            buttonSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;
            string text1 = LangEx.Get("TipForm1");
            int textW1 = buttonSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X);
            Size textSize1 = graphics.MeasureString(text1, Fonts.Font16, textW1, textFormat).ToSize();
            // The box fits two buttons and three 24 px gaps, while the text wraps at two buttons
            // plus one gap; height is text + 24 + 20 + button + 20.
            int rectW1 = buttonSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X) * 3;
            int rectH1 = textSize1.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            int tipRectX1 = arrowX - rectW1 / 2;
            int tipRectY1 = arrowY - rectH1 - DpiHelper.GetScaledValue(4, ScaleXY.Y);
            graphics.DrawRectangle(borderPen, tipRectX1, tipRectY1, rectW1, rectH1);
            // Text area pads the text by 24 above and below, and the button starts 4 px above its
            // bottom, so it overlaps that padding.
            Rectangle textRect = new Rectangle(tipRectX1, tipRectY1, rectW1, textSize1.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(text1, Fonts.Font16, Brushes.White, textRect, textFormat);
            int buttonX = tipRectX1 + (rectW1 - buttonSize.Width) / 2;
            int buttonY = textRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);
            button1Rect = new Rectangle(buttonX, buttonY, buttonSize.Width, buttonSize.Height);
            graphics.FillRectangle(buttonBackBrush, button1Rect);
            graphics.DrawString(gotIt, Fonts.Font12, Brushes.White, button1Rect, StrFormat.BothCentered);
        }
        /// <summary>
        /// Step 1 hangs the arrow 8 scaled px below the size target and the box under the arrow,
        /// centred on the target; text wraps at 184 scaled px and the box is 24 px wider than the
        /// measured text.
        /// </summary>
        private void DrawStep1(Graphics graphics)
        {
            Size arrowSize = DpiHelper.GetScaledSize(12, 60);
            int arrowX = tip2Bounds.Left + (tip2Bounds.Width - arrowSize.Width) / 2;
            int arrowY = tip2Bounds.Bottom + DpiHelper.GetScaledValue(8, ScaleXY.Y);
            //绘制箭头
            graphics.DrawImage(ResMgr.Table.ImageTipArrow, arrowX, arrowY, arrowSize.Width, arrowSize.Height);
            string text2 = LangEx.Get("TipForm3");
            int textMaxW = DpiHelper.GetScaledValue(184, ScaleXY.X);
            Size textSize2 = graphics.MeasureString(text2, Fonts.Font16, textMaxW, textFormat).ToSize();
            string gotIt = LangEx.Get("GotIt");
            Size buttonSize = graphics.MeasureString(gotIt, Fonts.Font12, 1000, textFormat).ToSize();
            buttonSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            buttonSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;
            int rectW2 = textSize2.Width + DpiHelper.GetScaledValue(24, ScaleXY.X);
            int rectH2 = textSize2.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            int tipRectX2 = tip2Bounds.Left + (tip2Bounds.Width - rectW2) / 2;
            int tipRectY2 = arrowY + arrowSize.Height + DpiHelper.GetScaledValue(4, ScaleXY.Y);
            graphics.DrawRectangle(borderPen, tipRectX2, tipRectY2, rectW2, rectH2);
            Rectangle textRect = new Rectangle(tipRectX2, tipRectY2, rectW2, textSize2.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(text2, Fonts.Font16, Brushes.White, textRect, textFormat);
            int buttonX = tipRectX2 + (rectW2 - buttonSize.Width) / 2;
            int buttonY = textRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);
            button2Rect = new Rectangle(buttonX, buttonY, buttonSize.Width, buttonSize.Height);
            graphics.FillRectangle(buttonBackBrush, button2Rect);
            graphics.DrawString(gotIt, Fonts.Font12, Brushes.White, button2Rect, StrFormat.BothCentered);
        }
        /// <summary>
        /// Step 2 sizes both buttons to the larger of the two measured labels so they match, and
        /// right-aligns the box 20 scaled px from the form's right edge instead of centring it on
        /// the target.
        /// </summary>
        private void DrawStep2(Graphics graphics)
        {
            Size arrowSize = DpiHelper.GetScaledSize(12, 60);
            int arrowX = tip3Bounds.Left + (tip3Bounds.Width - arrowSize.Width) / 2;
            int arrowY = tip3Bounds.Bottom + DpiHelper.GetScaledValue(8, ScaleXY.Y);
            //绘制箭头
            graphics.DrawImage(ResMgr.Table.ImageTipArrow, arrowX, arrowY, arrowSize.Width, arrowSize.Height);
            string notAsk = LangEx.Get("DontShowAgain");
            Size notAskSize = graphics.MeasureString(notAsk, Fonts.Font12, 1000, textFormat).ToSize();
            notAskSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            notAskSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;
            string gotIt = LangEx.Get("GotIt");
            Size gotItSize = graphics.MeasureString(gotIt, Fonts.Font12, 1000, textFormat).ToSize();
            gotItSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            gotItSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;
            Size buttonSize = new Size(Math.Max(notAskSize.Width, gotItSize.Width), Math.Max(notAskSize.Height, gotItSize.Height));
            string text3 = LangEx.Get("TipForm2");
            int textMaxW = buttonSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X) * 3;
            Size textSize3 = graphics.MeasureString(text3, Fonts.Font16, textMaxW, textFormat).ToSize();
            int rectW3 = textSize3.Width + DpiHelper.GetScaledValue(24, ScaleXY.X);
            int rectH3 = textSize3.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            int tipRectX3 = this.Bounds.Width - rectW3 - DpiHelper.GetScaledValue(20, ScaleXY.Y);
            int tipRectY3 = arrowY + arrowSize.Height + DpiHelper.GetScaledValue(4, ScaleXY.Y);
            graphics.DrawRectangle(borderPen, tipRectX3, tipRectY3, rectW3, rectH3);
            Rectangle textRect = new Rectangle(tipRectX3, tipRectY3, rectW3, textSize3.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(text3, Fonts.Font16, Brushes.White, textRect, textFormat);
            // "Don't show again" sits 24 px in from the box's left edge and "got it" 24 px to its
            // right; only the former yields OK.
            int btnX4 = tipRectX3 + DpiHelper.GetScaledValue(24, ScaleXY.X);
            int btnY = textRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);
            button4Rect = new Rectangle(btnX4, btnY, buttonSize.Width, buttonSize.Height);//不再显示按钮
            graphics.FillRectangle(buttonBackBrush, button4Rect);
            graphics.DrawString(notAsk, Fonts.Font12, Brushes.White, button4Rect, StrFormat.BothCentered);
            button3Rect = new Rectangle(button4Rect.Right + DpiHelper.GetScaledValue(24, ScaleXY.X), btnY, buttonSize.Width, buttonSize.Height);//知道了按钮
            graphics.FillRectangle(buttonBackBrush, button3Rect);
            graphics.DrawString(gotIt, Fonts.Font12, Brushes.White, button3Rect, StrFormat.BothCentered);
        }

        /// <summary>
        /// Also disposes the brushes, pen and string format created as fields with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                backBrush.Dispose();
                textFormat.Dispose();
                borderPen.Dispose();
                buttonBackBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Manual start position keeps the Bounds assigned in Show; the client size set here is
        /// replaced by those Bounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VideoTipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "VideoTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "VideoTipForm";
            this.ResumeLayout(false);
        }
    }
}
