/*
 * Creates one shared set of UI fonts in the static constructor, the first time any member of the
 * class is touched. Every font takes the family of the system caption font. If building any of
 * them throws, the catch block rebuilds the whole set with the generic sans-serif family. The
 * number in each name is not the point size: the point sizes run at about three quarters of it, so
 * Font16 is 12 pt and Font32 is 24 pt. Only the two Fixed fonts are sized in pixels.
 */
using System.Drawing;

namespace Zenvitor.DraveVo
{
    static class Fonts
    {
        /// <summary>
        /// Point-based fonts. Read the size in the constructor rather than the name: Font9 is 7 pt
        /// and Font11 is 8 pt.
        /// </summary>
        public static Font Font9 { get; private set; }
        public static Font Font10 { get; private set; }
        public static Font Font11 { get; private set; }
        public static Font Font12 { get; private set; }
        public static Font Font12Bold { get; private set; }
        public static Font Font12Underline { get; private set; }
        public static Font Font13 { get; private set; }
        public static Font Font14 { get; private set; }
        public static Font Font14Italic { get; private set; }
        public static Font Font14Bold { get; private set; }
        public static Font Font16 { get; private set; }
        public static Font Font16Bold { get; private set; }
        public static Font Font18 { get; private set; }
        public static Font Font22Bold { get; private set; }
        public static Font Font22 { get; private set; }
        public static Font Font24 { get; private set; }
        public static Font Font24Bold { get; private set; }
        public static Font Font32 { get; private set; }

        /// <summary>
        /// These use GraphicsUnit.Pixel, so they keep a fixed pixel height instead of scaling with
        /// display DPI as the point-based fonts do.
        /// </summary>
        public static Font FixedFont10 { get; private set; }
        public static Font FixedFont12 { get; private set; }

        /// <summary>
        /// Runs once, before the first access to any Fonts property, so every getter returns a font
        /// that has already been built.
        /// </summary>
        static Fonts()
        {
            InitializeFonts();
        }

        static void InitializeFonts()
        {
            try
            {
                // If this line or any later one in the block throws, control jumps to the
                // fallback, and the fallback replaces fonts already made here.
                Font9 = new Font(SystemFonts.CaptionFont.FontFamily, 7, FontStyle.Regular, GraphicsUnit.Point);
                Font10 = new Font(SystemFonts.CaptionFont.FontFamily, 7.5F, FontStyle.Regular, GraphicsUnit.Point);
                Font11 = new Font(SystemFonts.CaptionFont.FontFamily, 8, FontStyle.Regular, GraphicsUnit.Point);
                Font12 = new Font(SystemFonts.CaptionFont.FontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
                // The Bold and Underline variants share Font12's 9 pt size and differ only in
                // style.
                Font12Bold = new Font(SystemFonts.CaptionFont.FontFamily, 9, FontStyle.Bold, GraphicsUnit.Point);
                Font12Underline = new Font(SystemFonts.CaptionFont.FontFamily, 9, FontStyle.Underline, GraphicsUnit.Point);
                Font13 = new Font(SystemFonts.CaptionFont.FontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
                Font14 = new Font(SystemFonts.CaptionFont.FontFamily, 10.5F, FontStyle.Regular, GraphicsUnit.Point);
                Font14Italic = new Font(SystemFonts.CaptionFont.FontFamily, 10.5F, FontStyle.Italic, GraphicsUnit.Point);
                Font14Bold = new Font(SystemFonts.CaptionFont.FontFamily, 10.5F, FontStyle.Bold, GraphicsUnit.Point);
                Font16 = new Font(SystemFonts.CaptionFont.FontFamily, 12, FontStyle.Regular, GraphicsUnit.Point);
                Font16Bold = new Font(SystemFonts.CaptionFont.FontFamily, 12, FontStyle.Bold, GraphicsUnit.Point);
                // Font18 is 13.5 pt, a fractional size held as a float.
                Font18 = new Font(SystemFonts.CaptionFont.FontFamily, 13.5F, FontStyle.Regular, GraphicsUnit.Point);
                // Font22 and Font22Bold are both 16 pt, a little under three quarters of 22.
                Font22Bold = new Font(SystemFonts.CaptionFont.FontFamily, 16, FontStyle.Bold, GraphicsUnit.Point);
                Font22 = new Font(SystemFonts.CaptionFont.FontFamily, 16, FontStyle.Regular, GraphicsUnit.Point);
                Font24 = new Font(SystemFonts.CaptionFont.FontFamily, 18, FontStyle.Regular, GraphicsUnit.Point);
                Font24Bold = new Font(SystemFonts.CaptionFont.FontFamily, 18, FontStyle.Bold, GraphicsUnit.Point);
                Font32 = new Font(SystemFonts.CaptionFont.FontFamily, 24, FontStyle.Regular, GraphicsUnit.Point);
                // With the pixel unit, 10 here means 10 pixels, whereas Font10 above is 7.5 pt.
                FixedFont10 = new Font(SystemFonts.CaptionFont.FontFamily, 10, FontStyle.Regular, GraphicsUnit.Pixel);
                FixedFont12 = new Font(SystemFonts.CaptionFont.FontFamily, 12, FontStyle.Regular, GraphicsUnit.Pixel);
            }
            catch
            {
                // The fallback repeats each size, style and unit of the first block and changes
                // only the family. An edit to either block has to be copied to the other to keep
                // the two sets matching.
                Font9 = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular, GraphicsUnit.Point);
                Font10 = new Font(FontFamily.GenericSansSerif, 7.5F, FontStyle.Regular, GraphicsUnit.Point);
                Font11 = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular, GraphicsUnit.Point);
                Font12 = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular, GraphicsUnit.Point);
                Font12Bold = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold, GraphicsUnit.Point);
                Font12Underline = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Underline, GraphicsUnit.Point);
                Font13 = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Point);
                Font14 = new Font(FontFamily.GenericSansSerif, 10.5F, FontStyle.Regular, GraphicsUnit.Point);
                Font14Italic = new Font(FontFamily.GenericSansSerif, 10.5F, FontStyle.Italic, GraphicsUnit.Point);
                Font14Bold = new Font(FontFamily.GenericSansSerif, 10.5F, FontStyle.Bold, GraphicsUnit.Point);
                Font16 = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular, GraphicsUnit.Point);
                Font16Bold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Point);
                Font18 = new Font(FontFamily.GenericSansSerif, 13.5F, FontStyle.Regular, GraphicsUnit.Point);
                Font22Bold = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold, GraphicsUnit.Point);
                Font22 = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular, GraphicsUnit.Point);
                Font24 = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Regular, GraphicsUnit.Point);
                Font24Bold = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, GraphicsUnit.Point);
                Font32 = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Regular, GraphicsUnit.Point);
                // The same pixel-unit pair as in the first block.
                FixedFont10 = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Pixel);
                FixedFont12 = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }
    }
}
