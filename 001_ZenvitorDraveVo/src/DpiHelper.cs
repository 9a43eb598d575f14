using System;
using System.Drawing;

namespace Zenvitor.DraveVo
{
    public enum ScaleXY
    {
        X,
        Y
    }

    /// <summary>
    /// Scales sizes laid out at 96 DPI to the screen's DPI.
    /// </summary>
    public static class DpiHelper
    {
        public static float ScaleX { get; private set; } = 1;
        public static float ScaleY { get; private set; } = 1;

        static DpiHelper()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                ScaleX = graphics.DpiX / 96f;
                ScaleY = graphics.DpiY / 96f;
            }
        }

        public static int GetScaledValue(int value, ScaleXY scale)
        {
            return (int)Math.Round(value * (scale == ScaleXY.X ? ScaleX : ScaleY));
        }

        public static Size GetScaledSize(int width, int height)
        {
            return new Size(GetScaledValue(width, ScaleXY.X), GetScaledValue(height, ScaleXY.Y));
        }

        public static Size GetScaledSize(Size size)
        {
            return GetScaledSize(size.Width, size.Height);
        }
    }

    public static class StrFormat
    {
        public static readonly StringFormat BothCentered = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        public static readonly StringFormat VCenteredHLeft = new StringFormat
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center
        };
    }
}
