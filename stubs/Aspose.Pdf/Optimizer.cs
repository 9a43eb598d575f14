// Stand-in for the commercial Aspose.Pdf library: links duplicate image streams and recompresses
// JPEG images. Objects that nothing refers to are dropped when PDFsharp writes the file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf
{
    internal static class Optimizer
    {
        public static void Optimize(Document document, Document.OptimizationOptions options)
        {
            var seen = new Dictionary<string, PdfReference>();
            var done = new HashSet<PdfDictionary>();
            foreach (PdfPage page in document.Pdf.Pages)
            {
                PdfDictionary xobjects = page.Resources.Elements.GetDictionary("/XObject");
                if (xobjects == null)
                {
                    continue;
                }
                foreach (string key in xobjects.Elements.Keys.ToArray())
                {
                    PdfReference reference = xobjects.Elements[key] as PdfReference;
                    PdfDictionary image = reference?.Value as PdfDictionary;
                    if (image?.Stream == null || image.Elements.GetName("/Subtype") != "/Image")
                    {
                        continue;
                    }
                    if (options.CompressImages && done.Add(image))
                    {
                        Recompress(image, options.ImageQuality);
                    }
                    // Only image XObjects named in page resources are compared here, while
                    // Aspose's option looks for duplicates among the document's streams in
                    // general.
                    if (options.LinkDuplcateStreams)
                    {
                        string hash = Convert.ToBase64String(SHA256.Create().ComputeHash(image.Stream.Value));
                        if (seen.TryGetValue(hash, out PdfReference first))
                        {
                            xobjects.Elements[key] = first;
                        }
                        else
                        {
                            seen[hash] = reference;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-encodes an RGB or grey JPEG image at the quality, keeping the result only when it is
        /// smaller. The encoder writes RGB, so the colour space becomes DeviceRGB.
        /// </summary>
        private static void Recompress(PdfDictionary image, int quality)
        {
            PdfItem filter = image.Elements["/Filter"];
            string name = (filter as PdfName)?.Value ?? ((filter as PdfArray)?.Elements.Count == 1 ? ((filter as PdfArray).Elements[0] as PdfName)?.Value : null);
            string colorSpace = image.Elements.GetName("/ColorSpace");
            if (name != "/DCTDecode" || (colorSpace != "/DeviceRGB" && colorSpace != "/DeviceGray"))
            {
                return;
            }
            byte[] source = image.Stream.Value;
            byte[] encoded;
            using (var bitmap = new Bitmap(new MemoryStream(source)))
            using (var output = new MemoryStream())
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                bitmap.Save(output, ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/jpeg"), parameters);
                encoded = output.ToArray();
            }
            if (encoded.Length < source.Length)
            {
                image.Stream.Value = encoded;
                image.Elements.SetName("/ColorSpace", "/DeviceRGB");
                image.Elements.Remove("/DecodeParms");
            }
        }
    }
}
