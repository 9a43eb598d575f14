/*
 * Shows a two-step guide overlay on top of an owner window, and Show reports whether the user
 * ended it with the "DontShowAgain" button. Show sizes a modal form to the owner's screen bounds
 * and converts the caller's screen rectangles into coordinates relative to the form. The step
 * field drives everything. DrawOnBitmapBuffer dims the whole form with half-transparent black,
 * except for a hole over tip1Bounds (step 0) or tip2Bounds (step 1), and then draws an arrow and a
 * bordered message box with buttons. The mouse handlers read step to pick cursors and advance it
 * on every click, hit-testing against button rectangles recorded during drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Forms
{
    public class ImageTipForm : DirectDrawForm
    {
        /// <summary>
        /// Returns false without showing anything when owner is null, minimized or hidden.
        /// Otherwise it blocks in ShowDialog and returns true only when the dialog closed with OK,
        /// which OnMouseClick sets for a second click inside button4Rect.
        /// </summary>
        public static bool Show(Form owner, Rectangle contentBounds, Rectangle tip1Bounds, Rectangle tip2Bounds)
        {
            if (owner == null)
                return false;

            //多个屏幕，有时会在另外一个屏幕上弹出提示，所以强制不允许
            if (owner.WindowState == FormWindowState.Minimized || !owner.Visible)
                return false;

            var bounds = owner.Bounds;

            // Each rectangle is shifted by the owner's top-left corner so it is measured from the
            // form's own origin. With the owner at (100, 50), a tip at (300, 200, 40, 30) becomes
            // (200, 150, 40, 30).
            var form = new ImageTipForm
            {
                Owner = owner,
                Bounds = bounds,
                contentBounds = new Rectangle(contentBounds.Left - bounds.Left, contentBounds.Top - bounds.Top, contentBounds.Width, contentBounds.Height),
                tip1Bounds = new Rectangle(tip1Bounds.Left - bounds.Left, tip1Bounds.Top - bounds.Top, tip1Bounds.Width, tip1Bounds.Height),
                tip2Bounds = new Rectangle(tip2Bounds.Left - bounds.Left, tip2Bounds.Top - bounds.Top, tip2Bounds.Width, tip2Bounds.Height),
            };

            // The using block disposes the form, and with it the brushes, pen and string format,
            // as soon as ShowDialog returns.
            using (form)
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        private ImageTipForm()
        {
            InitializeComponent();
            // Message text is laid out left-aligned and vertically centered inside its rectangle.
            textFormat.Alignment = StringAlignment.Near;
            textFormat.LineAlignment = StringAlignment.Center;
            borderPen.DashStyle = DashStyle.Dash;
        }

        /// <summary>
        /// Every click advances step, whether or not it hits a button. The first click moves from
        /// step 0 to 1 and refreshes the window; the second reaches step 2 and sets DialogResult,
        /// which closes the modal form.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            step++;

            if (step < 2)
            {
                this.Cursor = Cursors.Default;
                this.UpdateWindowShow();
                return;
            }

            // Only the "DontShowAgain" button, drawn into button4Rect, yields OK; a click on
            // "GotIt" or anywhere else yields Cancel.
            this.DialogResult = this.button4Rect.Contains(e.Location) ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// Shows the hand cursor over the buttons of the current step. button1Rect is used only
        /// here, so in step 0 the button changes the cursor, but a click anywhere advances.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (step == 0)
            {
                this.Cursor = this.button1Rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
                return;
            }

            if (step == 1)
            {
                this.Cursor = this.button3Rect.Contains(e.Location) || this.button4Rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
        }

        /// <summary>
        /// At step 2 or later the bitmap is only cleared, leaving a fully transparent frame.
        /// </summary>
        protected override void DrawOnBitmapBuffer(Bitmap bitmap)
        {
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                if (step == 0)
                {
                    // Excluding the tip rectangle from the clip leaves that area at the
                    // transparent clear colour while the rest gets the 128-alpha black, so the
                    // highlighted region shows through undimmed. The clip stays in force for the
                    // step drawing, so nothing is painted inside the hole.
                    graphics.ExcludeClip(this.tip1Bounds);
                    graphics.FillRectangle(this.backBrush, this.ClientRectangle);
                    DrawStep0(graphics);
                    return;
                }

                if (step == 1)
                {
                    graphics.ExcludeClip(this.tip2Bounds);
                    graphics.FillRectangle(this.backBrush, this.ClientRectangle);
                    DrawStep1(graphics);
                }
            }
        }

        /// <summary>
        /// Places the arrow below tip2Bounds and the message box below the arrow, pinned near the
        /// form's right edge, with the "DontShowAgain" and "GotIt" buttons side by side.
        /// </summary>
        private void DrawStep1(Graphics graphics)
        {
            //箭头
            var arrowTipSize = DpiHelper.GetScaledSize(12, 60);
            var ArrowTipX = this.tip2Bounds.Left + (this.tip2Bounds.Width - arrowTipSize.Width) / 2;
            var arrowTipY = this.tip2Bounds.Bottom + DpiHelper.GetScaledValue(8, ScaleXY.Y);

            graphics.DrawImage(ResMgr.Table.ImageTipArrow, ArrowTipX, arrowTipY, arrowTipSize.Width, arrowTipSize.Height);

            //不再提示和知道了
            string notAsk = LangEx.Get("DontShowAgain");
            // A layout width of 1000 lets a short label measure on one line. The padding then adds
            // 16 scaled units on each side and 4 on top and bottom.
            var notAskSize = graphics.MeasureString(notAsk, Fonts.Font12, 1000, this.textFormat).ToSize();
            notAskSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            notAskSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;

            string gotIt = LangEx.Get("GotIt");
            var gotItSize = graphics.MeasureString(gotIt, Fonts.Font12, 1000, this.textFormat).ToSize();
            gotItSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            gotItSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;

            // Both buttons take the larger width and the larger height of the two labels, so they
            // come out the same size.
            var buttonSize = new Size(Math.Max(notAskSize.Width, gotItSize.Width), Math.Max(notAskSize.Height, gotItSize.Height));

            var tipMessage = LangEx.Get("TipForm2");
            var tipMessageTextMaxWidth = DpiHelper.GetScaledValue(220, ScaleXY.X);
            var tipMessageTextSize = graphics.MeasureString(tipMessage, Fonts.Font16, tipMessageTextMaxWidth, this.textFormat).ToSize();

            // The width holds two buttons plus three 24-unit gaps: a left margin, the gap between
            // the buttons and a right margin, matching button4X and button3Rect below.
            var tipWidth = buttonSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X) * 3;
            // The height adds up as text + 24 + 20 + button + 20. The message rectangle is text +
            // 48 tall and the buttons start 4 above its bottom (text + 44), so 20 more below the
            // buttons closes the box.
            var tipHeight = tipMessageTextSize.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            // The box's right edge sits 20 scaled units in from the form's right edge, wherever
            // tip2Bounds lies horizontally.
            var tipX = this.Bounds.Width - tipWidth - DpiHelper.GetScaledValue(20, ScaleXY.Y);
            var tipY = arrowTipY + arrowTipSize.Height + DpiHelper.GetScaledValue(4, ScaleXY.Y);

            graphics.DrawRectangle(this.borderPen, tipX, tipY, tipWidth, tipHeight);

            var tipMessageRect = new Rectangle(tipX, tipY, tipWidth, tipMessageTextSize.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(tipMessage, Fonts.Font16, Brushes.White, tipMessageRect, this.textFormat);

            var button4X = tipX + DpiHelper.GetScaledValue(24, ScaleXY.X);
            var button4Y = tipMessageRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);

            this.button4Rect = new Rectangle(button4X, button4Y, buttonSize.Width, buttonSize.Height);
            graphics.FillRectangle(this.buttonBackBrush, this.button4Rect);
            graphics.DrawString(notAsk, Fonts.Font12, Brushes.White, this.button4Rect, StrFormat.BothCentered);

            // The "GotIt" button goes 24 units to the right of button4, on the same row.
            this.button3Rect = new Rectangle(this.button4Rect.Right + DpiHelper.GetScaledValue(24, ScaleXY.X), button4Y, buttonSize.Width, buttonSize.Height);
            graphics.FillRectangle(this.buttonBackBrush, this.button3Rect);
            graphics.DrawString(gotIt, Fonts.Font12, Brushes.White, this.button3Rect, StrFormat.BothCentered);
        }

        /// <summary>
        /// Mirrors DrawStep1 for step 0: the arrow sits above tip1Bounds and the message box above
        /// the arrow, with a single "GotIt" button centered in a box sized as if for two buttons.
        /// </summary>
        private void DrawStep0(Graphics graphics)
        {
            //箭头
            var arrowTipSize = DpiHelper.GetScaledSize(12, 60);
            // Centers the arrow on the tip. A 40-wide tip at x 200 with a 12-wide arrow gives 200
            // + (40 - 12) / 2 = 214.
            var ArrowTipX = this.tip1Bounds.Left + (this.tip1Bounds.Width - arrowTipSize.Width) / 2;
            // The arrow image ends exactly at the top edge of tip1Bounds.
            var arrowTipY = this.tip1Bounds.Top - arrowTipSize.Height;

            graphics.DrawImage(ResMgr.Table.ImageTipArrow3, ArrowTipX, arrowTipY, arrowTipSize.Width, arrowTipSize.Height);

            //知道
            string buttonText = LangEx.Get("GotIt");
            var buttonTextSize = graphics.MeasureString(buttonText, Fonts.Font12, 1000, this.textFormat).ToSize();
            buttonTextSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            buttonTextSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;

            var tipMessage = LangEx.Get("TipForm1");

            // The wrap width equals the box width minus its two side margins, which is two button
            // widths plus one gap.
            var tipMessageTextMaxWidth = buttonTextSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X);
            var tipMessageTextSize = graphics.MeasureString(tipMessage, Fonts.Font16, tipMessageTextMaxWidth, this.textFormat).ToSize();

            var tipWidth = buttonTextSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X) * 3;
            var tipHeight = tipMessageTextSize.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonTextSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            // The box is centered on ArrowTipX, the arrow's left edge, and raised above the arrow
            // with a 4-unit gap.
            var tipX = ArrowTipX - tipWidth / 2;
            var tipY = arrowTipY - tipHeight - DpiHelper.GetScaledValue(4, ScaleXY.Y);

            graphics.DrawRectangle(this.borderPen, tipX, tipY, tipWidth, tipHeight);

            var tipMessageRect = new Rectangle(tipX, tipY, tipWidth, tipMessageTextSize.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(tipMessage, Fonts.Font16, Brushes.White, tipMessageRect, this.textFormat);

            // Centers the lone button: a box 200 wide and a button 80 wide give an offset of (200
            // - 80) / 2 = 60.
            var buttonX = tipX + (tipWidth - buttonTextSize.Width) / 2;
            var buttonY = tipMessageRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);

            this.button1Rect = new Rectangle(buttonX, buttonY, buttonTextSize.Width, buttonTextSize.Height);
            graphics.FillRectangle(this.buttonBackBrush, this.button1Rect);
            graphics.DrawString(buttonText, Fonts.Font12, Brushes.White, this.button1Rect, StrFormat.BothCentered);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The form owns these GDI objects and releases them only on an explicit dispose.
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
        /// The manual start position keeps the Bounds assigned in Show instead of letting Windows
        /// place the form, and ShowInTaskbar false keeps the overlay off the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ImageTipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "ImageTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ImageTipForm";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 显示将会变成图片的范围
        /// </summary>
        private Rectangle contentBounds;
        private Rectangle tip1Bounds;
        private Rectangle tip2Bounds;
        private Rectangle button1Rect;
        private Rectangle button3Rect;
        private Rectangle button4Rect;

        /// <summary>
        /// Alpha 128 gives the half-transparent black that dims everything outside the highlighted
        /// rectangle.
        /// </summary>
        private readonly Brush backBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
        private readonly StringFormat textFormat = new StringFormat();
        private readonly Pen borderPen = new Pen(Color.White, 2f);
        private readonly Brush buttonBackBrush = new SolidBrush(Color.FromArgb(0, 156, 255));
        
        /// <summary>
        /// Values 0 and 1 are the two guide steps; 2 is reached on the second click, which also
        /// sets DialogResult.
        /// </summary>
        private int step;

        private System.ComponentModel.IContainer components = null;
    }
}
