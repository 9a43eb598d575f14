// Stand-in for the commercial Aspose.Pdf library: pages, the images and stamps added to them.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Pdf
{
    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx;
            LLY = lly;
            URX = urx;
            URY = ury;
        }

        public double LLX { get; }
        public double LLY { get; }
        public double URX { get; }
        public double URY { get; }
    }

    public class MarginInfo
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }

    public class PageInfo
    {
        public MarginInfo Margin { get; } = new MarginInfo();
    }

    /// <summary>
    /// An image placed on a page, read from ImageStream when the document is saved.
    /// </summary>
    public class Image
    {
        public Stream ImageStream { get; set; }
    }

    public class Paragraphs
    {
        internal List<Image> Images { get; } = new List<Image>();

        public void Add(Image image)
        {
            Images.Add(image);
        }
    }

    /// <summary>
    /// A text drawn across the middle of a page, turned by RotateAngle degrees.
    /// </summary>
    public class TextStamp
    {
        public TextStamp(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public double Opacity { get; set; } = 1;
        public double RotateAngle { get; set; }
        public double FontSize { get; set; } = 48;
    }

    public class Page
    {
        private readonly List<TextStamp> stamps = new List<TextStamp>();

        internal Page(Document document, PdfPage pdfPage, int index)
        {
            Document = document;
            PdfPage = pdfPage;
            Index = index;
        }

        internal Document Document { get; }
        internal PdfPage PdfPage { get; }
        internal int Index { get; }

        public PageInfo PageInfo { get; } = new PageInfo();

        public Paragraphs Paragraphs { get; } = new Paragraphs();

        public Rectangle CropBox
        {
            get
            {
                PdfRectangle box = PdfPage.CropBox;
                return new Rectangle(box.X1, box.Y1, box.X2, box.Y2);
            }
            set { PdfPage.CropBox = new PdfRectangle(new XPoint(value.LLX, value.LLY), new XPoint(value.URX, value.URY)); }
        }

        public void SetPageSize(double width, double height)
        {
            PdfPage.Width = XUnit.FromPoint(width);
            PdfPage.Height = XUnit.FromPoint(height);
        }

        /// <summary>
        /// The stamp is only stored here and drawn when the document is saved, while Aspose puts a
        /// stamp onto the page's content as soon as it is added.
        /// </summary>
        public void AddStamp(TextStamp stamp)
        {
            stamps.Add(stamp);
        }

        /// <summary>
        /// Draws the images inside the margins, then the stamps over them.
        /// </summary>
        internal void Finish()
        {
            if (Paragraphs.Images.Count == 0 && stamps.Count == 0)
            {
                return;
            }
            double width = PdfPage.Width.Point;
            double height = PdfPage.Height.Point;
            using (XGraphics graphics = XGraphics.FromPdfPage(PdfPage, XGraphicsPdfPageOptions.Append))
            {
                foreach (Image image in Paragraphs.Images)
                {
                    image.ImageStream.Position = 0;
                    using (XImage picture = XImage.FromStream(image.ImageStream))
                    {
                        MarginInfo margin = PageInfo.Margin;
                        graphics.DrawImage(picture, margin.Left, margin.Top, width - margin.Left - margin.Right, height - margin.Top - margin.Bottom);
                    }
                }
                foreach (TextStamp stamp in stamps)
                {
                    XFont font = new XFont("DejaVu Sans", stamp.FontSize);
                    XBrush brush = new XSolidBrush(XColor.FromArgb((int)(stamp.Opacity * 255), 128, 128, 128));
                    XGraphicsState state = graphics.Save();
                    graphics.TranslateTransform(width / 2, height / 2);
                    graphics.RotateTransform(-stamp.RotateAngle);
                    graphics.DrawString(stamp.Text, font, brush, 0, 0, XStringFormats.Center);
                    graphics.Restore(state);
                }
            }
            Paragraphs.Images.Clear();
            stamps.Clear();
        }
    }

    public class Resolution
    {
        public Resolution(int value)
        {
            X = Y = value;
        }

        public int X { get; }
        public int Y { get; }
    }
}
