/*
 * Replaces the stock trackbar painting with a custom look. On WM_PAINT it asks the native control
 * for the thumb rectangle, clears the client area to BackColor, then draws a stretched track image
 * and a centred thumb image, with the layout chosen by Orientation. WM_ERASEBKGND is swallowed, so
 * the background is painted only inside the paint handler. A flag sends a nested WM_PAINT to the
 * default handler. Images come from ResMgr.Table, and sizes are scaled through DpiHelper.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Zenvitor.WinAPI;

namespace Zenvitor.DraveVo.Controls
{
    /// <summary>
    /// 调整视频大小滑块
    /// </summary>
    public class CicleThumbTrackbar : TrackBar
    {

        /// <summary>
        /// Base of the private window-message range; the trackbar message below is an offset from
        /// it.
        /// </summary>
        const int WM_USER = 0x0400;//自定义消息号码
        /// <summary>
        /// Asks the trackbar for the thumb's bounding rectangle in client coordinates, written into
        /// the RECT passed by reference.
        /// </summary>
        const int TBM_GETTHUMBRECT = WM_USER + 25;//获取滑块位置
        /// <summary>
        /// Overload with a ref RECT lParam so the native control can fill the thumb rectangle
        /// directly; the return value is ignored.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam);
        /// <summary>
        /// Set while the custom paint runs; a WM_PAINT arriving meanwhile goes to base.WndProc
        /// instead of re-entering DrawTrackBar.
        /// </summary>
        bool _bPainting = false;
        private System.ComponentModel.IContainer components = null;
        public CicleThumbTrackbar()
        {
            InitializeComponent();
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0F://WM_PAINT
                    if (!_bPainting)
                    {
                        _bPainting = true;
                        // BeginPaint/EndPaint bracket the drawing so Windows treats the update
                        // region as handled, while the drawing itself goes through
                        // Graphics.FromHwnd rather than the PAINTSTRUCT's device context.
                        PAINTSTRUCT ps = new PAINTSTRUCT();
                        User32.BeginPaint(m.HWnd, ref ps);
                        DrawTrackBar(m.HWnd);
                        User32.ValidateRect(m.HWnd, ref ps.rcPaint);
                        User32.EndPaint(m.HWnd, ref ps);
                        _bPainting = false;
                        // Reports the message as handled; base.WndProc is not called on this path,
                        // so the native trackbar does not paint over the custom images.
                        m.Result = new IntPtr(1);
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                    break;
                // Claiming the erase as done skips the default background fill; DrawTrackBar
                // clears to BackColor itself.
                case 0x14://WM_ERASEBKGND
                    m.Result = new IntPtr(1);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Reads the thumb rectangle before creating the Graphics, so the thumb image follows the
        /// current Value; the whole client area is cleared each time, so track and thumb are
        /// redrawn from scratch.
        /// </summary>
        private void DrawTrackBar(IntPtr hWnd)
        {
            RECT thumb = new RECT();
            SendMessage(hWnd, TBM_GETTHUMBRECT, 0, ref thumb);
            Rectangle rect = new Rectangle(thumb.Left, thumb.Top, thumb.Width, thumb.Height);
            using (Graphics graphics = Graphics.FromHwnd(hWnd))
            {
                graphics.Clear(BackColor);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                if (this.Orientation == Orientation.Horizontal)
                {
                    //绘制横向的
                    DrawHorizontal(graphics, rect);
                }
                else
                {
                    //绘制纵向的
                    DrawVertical(graphics, rect);
                }
            }
        }
        /// <summary>
        /// /绘制横着的滑块
        /// </summary>
        private void DrawHorizontal(Graphics graphics, Rectangle thumbRect)
        {
            //滑块上方图
            Image image = ResMgr.Table.ThumbNormal;
            // Thumb image is drawn at a DPI-scaled 10x10, centred on the native thumb rectangle;
            // e.g. a thumb rect at Left 40 with Width 11 at 100% scale gives x = 40 + 5 - 5 = 40.
            Size ciSize = DpiHelper.GetScaledSize(10, 10);
            //滑块x坐标（值大小决定于滑块在轨道上的位置）
            Rectangle dstRect = new Rectangle(thumbRect.Left + thumbRect.Width / 2 - ciSize.Width / 2, thumbRect.Top + thumbRect.Height / 2 - ciSize.Height / 2, ciSize.Width, ciSize.Height);
            //滑块底部图
            int offsetH = DpiHelper.GetScaledValue(-4, ScaleXY.Y);
            Image imageLine = ResMgr.Table.ThumbLine;
            // Only the height of this size is used; the track width comes from
            // ClientRectangle.Width.
            Size landSize = DpiHelper.GetScaledSize(500, 2);
            //底部轨道宽度绘制时在高度上略微调整(为了使底部轨道和顶部滑块正好对其)，调整宽度位置（为了使轨到和滑块对其）
            Rectangle dstLine = new Rectangle(ClientRectangle.Left, dstRect.Top - offsetH, ClientRectangle.Width, landSize.Height);
            //因为实际滑块有阴影阴影宽度影响滑块左边绘制区域，左右调整宽度保证视觉上左右滑动距离基本相同
            dstLine.Inflate(DpiHelper.GetScaledSize(new Size(-13, 0)));

            // Track first, so the thumb image lands on top of it.
            graphics.DrawImage(imageLine, dstLine);
            graphics.DrawImage(image, dstRect);
        }

        /// <summary>
        /// /绘制竖着的滑块
        /// </summary>
        private void DrawVertical(Graphics graphics, Rectangle thumbRect)
        {
            //滑块上方图
            Image image = ResMgr.Table.ThumbNormal;
            //滑块坐标（值大小决定于滑块在轨道上的位置）
            Rectangle dstRect = new Rectangle(thumbRect.Left + thumbRect.Width / 2 - image.Width / 2, thumbRect.Top + thumbRect.Height / 2 - image.Height / 2, image.Width, image.Height);

            //滑块底部图
            int offsetH = DpiHelper.GetScaledValue(4, ScaleXY.X);
            // Here the thumb keeps the image's own pixel size and the track width is
            // imageLine.Width; offsetH is positive, so the track shifts 4 scaled pixels right of
            // the thumb's left edge.
            Image imageLine = ResMgr.Table.ThumbLine;
            //底部轨道绘制时在横向上略微调整，使轨道和滑块对齐
            Rectangle dstLine = new Rectangle(dstRect.Left + offsetH, ClientRectangle.Top, imageLine.Width, ClientRectangle.Height);
            //因为实际滑块有阴影，上下调整高度保证视觉上上下滑动距离基本相同
            dstLine.Inflate(DpiHelper.GetScaledSize(new Size(0, -13)));

            graphics.DrawImage(imageLine, dstLine);
            graphics.DrawImage(image, dstRect);
        }

        /// <summary>
        /// Releases the designer container; the images come from ResMgr.Table and are not disposed
        /// here.
        /// </summary>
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
            components = new System.ComponentModel.Container();
        }
    }
}
