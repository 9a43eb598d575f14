/*
 * Shows a modal dimming overlay on top of an owner form. The overlay leaves chosen rectangles
 * undimmed and draws a dashed callout with a message, an arrow image and two buttons. Show gives
 * the overlay the owner's bounds and shifts the supplied rectangles into overlay coordinates
 * before running the dialog. The DirectDrawForm buffer hook drives drawing: DrawOnBitmapBuffer
 * clears and dims the bitmap, then DrawStep lays out the callout and records the button rectangles
 * that the mouse handlers hit-test. Any click ends the dialog, and only the left button yields
 * true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zenvitor.DraveVo.Helpers;
using Zenvitor.Tools;
using Zenvitor.Tools.Helpers;

namespace Zenvitor.DraveVo.Forms
{
    /// <summary>
    /// 提示遮罩层窗口
    /// </summary>
    public class AdvanceTipForm : DirectDrawForm
    {
        /// <summary>
        /// Hit area of the right-hand "GotIt" button in form coordinates; it stays empty until
        /// DrawStep runs, so an early click counts as Cancel.
        /// </summary>
        private Rectangle button1Rect;
        /// <summary>
        /// Hit area of the left-hand "DontShowAgain" button, the only region whose click returns
        /// OK.
        /// </summary>
        private Rectangle button2Rect;
        /// <summary>
        /// Callout anchor, already shifted into form coordinates by Show; only its Left and Top
        /// feed the layout.
        /// </summary>
        private Rectangle contentBounds;
        private IContainer components;

        /// <summary>
        /// 根据当前的界面和区域元素显示窗口
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="contentBounds"></param>
        /// <param name="rectangles"></param>
        /// <returns></returns>
        public static bool Show(Form owner, Rectangle contentBounds, params Rectangle[] rectangles)
        {
            // A minimized or hidden owner gets no overlay, and the call reports false.
            if (owner == null || owner.WindowState == FormWindowState.Minimized || !owner.Visible)
            {
                return false;
            }

            Rectangle bounds = owner.Bounds;

            var form = new AdvanceTipForm
            {
                Owner = owner,
                Bounds = bounds,
            };

            // Example: an owner at (100, 50) and content at (300, 200) give (200, 150) inside the
            // overlay.
            form.contentBounds = new Rectangle(
                contentBounds.Left - bounds.Left,
                contentBounds.Top - bounds.Top,
                contentBounds.Width, contentBounds.Height);

            foreach (var rect in rectangles)
            {
                // Each rectangle becomes a hole in the dimming; an empty params array dims the
                // whole window.
                form.comboxRectangles.Add(new Rectangle(
                    rect.Left - bounds.Left,
                    rect.Top - bounds.Top,
                    rect.Width, rect.Height));
            }

            // Disposing after the modal loop also releases the brushes, pen and format through
            // Dispose.
            using (form)
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Filled only by Show before the dialog runs; read on every redraw.
        /// </summary>
        private List<Rectangle> comboxRectangles = new List<Rectangle>();
        /// <summary>
        /// Black at alpha 160 out of 255, so the owner shows through darkened.
        /// </summary>
        private readonly Brush backBrush = new SolidBrush(Color.FromArgb(160, Color.Black));
        private readonly StringFormat textFormat = new StringFormat();
        private readonly Pen borderPen = new Pen(Color.White, 2f);
        private readonly Brush buttonBackBrush = new SolidBrush(Color.FromArgb(0, 156, 255));

        private AdvanceTipForm()
        {
            InitializeComponent();

            textFormat.Alignment = StringAlignment.Near;
            textFormat.LineAlignment = StringAlignment.Center;

            borderPen.DashStyle = DashStyle.Dash;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Setting DialogResult on a modal form closes it, so a click anywhere dismisses the
            // overlay.
            DialogResult = button2Rect.Contains(e.Location) ? DialogResult.OK : DialogResult.Cancel;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = (button1Rect.Contains(e.Location) || button2Rect.Contains(e.Location))
                ? Cursors.Hand
                : Cursors.Default;
        }

        protected override void DrawOnBitmapBuffer(Bitmap bitmap)
        {
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The buffer is reused between draws, so it is cleared first; excluded regions
                // keep this transparent fill.
                graphics.Clear(Color.Transparent);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                foreach (var rect in comboxRectangles)
                {
                    // Clipping must be set before the fill, or the highlighted regions would be
                    // dimmed too.
                    graphics.ExcludeClip(rect);
                }

                graphics.FillRectangle(backBrush, ClientRectangle);
                DrawStep(graphics);
            }
        }

        private void DrawStep(Graphics graphics)
        {
            var notAsk = LangEx.Get("DontShowAgain");
            var notAskSize = graphics.MeasureString(notAsk, Fonts.Font12, 1000, textFormat).ToSize();
            // Pads the label by 16 scaled units on each side horizontally and 4 on each side
            // vertically.
            notAskSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            notAskSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;


            var gotIt = LangEx.Get("GotIt");
            var gotItSize = graphics.MeasureString(gotIt, Fonts.Font12, 1000, textFormat).ToSize();
            gotItSize.Width += DpiHelper.GetScaledValue(16, ScaleXY.X) * 2;
            gotItSize.Height += DpiHelper.GetScaledValue(4, ScaleXY.Y) * 2;

            // Both buttons share the larger padded size. With unscaled values, labels of 60x18 and
            // 40x18 become 92x26 and 72x26, so each button is 92x26.
            var buttonSize = new Size(Math.Max(notAskSize.Width, gotItSize.Width), Math.Max(notAskSize.Height, gotItSize.Height));
            var content = LangEx.Get("TipForm4");
            int maxWidth = DpiHelper.GetScaledValue(220, ScaleXY.X);
            var contentSize1 = graphics.MeasureString(content, Fonts.Font16, maxWidth, textFormat).ToSize();

            // Two buttons plus three 24-unit gaps; with 92-wide buttons that is 92*2+24*3 = 256.
            int wnd_width = buttonSize.Width * 2 + DpiHelper.GetScaledValue(24, ScaleXY.X) * 3;
            int wnd_height = contentSize1.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y)
                + DpiHelper.GetScaledValue(20, ScaleXY.Y) + buttonSize.Height + DpiHelper.GetScaledValue(20, ScaleXY.Y);

            var arrowRect = DpiHelper.GetScaledSize(60, 60);

            int left1 = contentBounds.Left - wnd_width / 2;
            // The box is centred on the content's left edge, and its bottom lands 50 scaled units
            // below the content's top.
            int top1 = contentBounds.Top - wnd_height + DpiHelper.GetScaledValue(50, ScaleXY.Y);

            graphics.DrawRectangle(borderPen, left1, top1, wnd_width, wnd_height);
            int left2 = left1 + wnd_width;
            // The arrow starts at the box's right edge, 50 scaled units above the content's top.
            int top2 = contentBounds.Top - DpiHelper.GetScaledValue(50, ScaleXY.Y);
            graphics.DrawImage(ResMgr.Table.ImageTipArrow2, left2, top2, arrowRect.Width, arrowRect.Height);

            var textAreaRect = new Rectangle(left1, top1, wnd_width, contentSize1.Height + DpiHelper.GetScaledValue(24, ScaleXY.Y) * 2);
            graphics.DrawString(content, Fonts.Font16, Brushes.White, textAreaRect, textFormat);

            int left3 = left1 + DpiHelper.GetScaledValue(24, ScaleXY.X);
            // The buttons overlap the text area's bottom padding by 4 scaled units.
            int top3 = textAreaRect.Bottom - DpiHelper.GetScaledValue(4, ScaleXY.Y);
            // Recorded on every draw so that the mouse handlers hit-test exactly what was painted.
            button2Rect = new Rectangle(left3, top3, buttonSize.Width, buttonSize.Height);
            // 背景按钮
            // 2
            graphics.FillRectangle(buttonBackBrush, button2Rect);
            graphics.DrawString(notAsk, Fonts.Font12, Brushes.White, button2Rect, Tools.Helpers.StrFormat.BothCentered);
            // 1
            button1Rect = new Rectangle(button2Rect.Right + DpiHelper.GetScaledValue(24, ScaleXY.X), top3, buttonSize.Width, buttonSize.Height);
            graphics.FillRectangle(buttonBackBrush, button1Rect);
            graphics.DrawString(gotIt, Fonts.Font12, Brushes.White, button1Rect, Tools.Helpers.StrFormat.BothCentered);
        }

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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AdvanceTipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "AdvanceTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "AdvanceImageTipForm";
            this.ResumeLayout(false);
        }
    }
}
