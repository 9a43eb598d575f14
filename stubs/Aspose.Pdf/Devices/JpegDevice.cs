// Stand-in for the commercial Aspose.Pdf library: renders a page to JPEG with PDFium (Docnet).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;

namespace Aspose.Pdf.Devices
{
    public class JpegDevice
    {
        private readonly Resolution resolution;

        public JpegDevice(Resolution resolution)
        {
            this.resolution = resolution;
        }

        /// <summary>
        /// Writes the page, as the document was opened, at the resolution's DPI on white.
        /// </summary>
        public void Process(Page page, Stream output)
        {
            if (page.Document.Source == null)
            {
                throw new NotSupportedException("Only pages of an opened document can be rendered.");
            }
            // This renders the bytes the document was opened from, so changes made since opening
            // do not appear, and pages of a new document throw. Aspose renders the page as it
            // currently stands.
            using (var reader = DocLib.Instance.GetDocReader(page.Document.Source, page.Document.Password, new PageDimensions(resolution.X / 72.0)))
            using (var pageReader = reader.GetPageReader(page.Index))
            {
                int width = pageReader.GetPageWidth();
                int height = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage();
                using (Bitmap rendered = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                using (Bitmap white = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                {
                    BitmapData data = rendered.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                    }
                    rendered.UnlockBits(data);
                    using (Graphics graphics = Graphics.FromImage(white))
                    {
                        graphics.Clear(Color.White);
                        graphics.DrawImage(rendered, 0, 0, width, height);
                    }
                    white.Save(output, ImageFormat.Jpeg);
                }
            }
            output.Position = 0;
        }
    }
}
