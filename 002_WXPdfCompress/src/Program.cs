/*
 * Command-line tool that shrinks a PDF in one of two ways, either by optimizing the existing
 * document's resources with lossy image recompression or by rasterizing each page to a JPEG and
 * rebuilding a new PDF from those images. Main registers the Aspose license, reads positional
 * arguments, clamps the quality and dispatches on the type argument. Both paths share OpenPdf to
 * open the source with either password, optionally stamp a text watermark, and re-encrypt the
 * output with the same passwords before saving. Errors are printed to the console rather than
 * rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Pdf;
using Aspose.Pdf.Devices;

namespace WXPdfCompress
{
    internal class Program
    {
        //aspose license
        private const string Key =
          "PUT+YOUR+ASPOSE+LICENSE+HERE";

        /// <summary>
        /// Text stamped diagonally on every page when the watermark flag is set.
        /// </summary>
        private const string WatermarkText = "WXPdfCompress";

        private static void Main(string[] args)
        {
            License();

            // Help is only shown when "-help" is the first argument; it waits for a key press
            // before exiting.
            if (1 <= args.Length && "-help" == args[0])
            {
                Console.WriteLine("WXPdfCompress.exe [Type] [Intput] [Pdf owner pwd] [Pdf user pwd] [Output] [Quality(10-100)] [Watermark(1/0)]");
                Console.ReadKey();
                return;
            }

            // Five arguments are needed because type, input, both passwords and output are
            // positional; with fewer the program exits without any message.
            if (5 > args.Length)
            {
                return;
            }

            try
            {
                string strInputFilePath = args[1];
                string strPdfOwnerPassw0rd = args[2];
                string strPdfUserPassw0rd = args[3];
                string strOutputFilePath = args[4];

                // Quality defaults to 80 and is clamped to 10..100, so an argument of 5 becomes 10
                // and 150 becomes 100; a non-numeric value makes int.Parse throw into the catch
                // below.
                int nQuality = 80;
                if (6 <= args.Length)
                {
                    nQuality = int.Parse(args[5]);
                    if (10 > nQuality)
                    {
                        nQuality = 10;
                    }
                    else if (100 < nQuality)
                    {
                        nQuality = 100;
                    }
                }

                bool bWatermark = false;
                // The watermark is only enabled when the seventh argument is exactly "1"; any
                // other value leaves it off.
                if (7 <= args.Length)
                {
                    if ("1" == args[6])
                    {
                        bWatermark = true;
                    }
                }

                // Type "0" keeps the document and optimizes its resources; every other value
                // rasterizes the pages.
                if ("0" == args[0])
                {
                    WXPDFCompress(strInputFilePath, strOutputFilePath, strPdfOwnerPassw0rd, strPdfUserPassw0rd, nQuality, bWatermark);
                }
                else
                {
                    WXPDFToImageCompress(strInputFilePath, strOutputFilePath, strPdfOwnerPassw0rd, strPdfUserPassw0rd, nQuality, bWatermark);
                }
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
            }
        }

        private static bool WXPDFCompress(string strOriginPath, string strCompressedPath, string strOwnerPassword = "", string strUserPassword = "", int nQuality = 80, bool bWatermark = false)
        {
            var bResult = false;
            try
            {
                var pdfDocument = OpenPdf(strOriginPath, strOwnerPassword, strUserPassword);
                if (pdfDocument != null)
                {
                    // The watermark is stamped before optimization, so the stamps are saved as
                    // part of the optimized document.
                    if (bWatermark)
                        bWatermark = AddWatermark(ref pdfDocument, nQuality);

                    // Duplicate streams are merged, unreferenced objects and streams are dropped,
                    // and images are recompressed at the clamped quality.
                    pdfDocument.OptimizeResources(new Aspose.Pdf.Document.OptimizationOptions()
                    {
                        LinkDuplcateStreams = true,
                        RemoveUnusedObjects = true,
                        RemoveUnusedStreams = true,
                        CompressImages = true,
                        ImageQuality = nQuality
                    });

                    // Encryption is applied when either password is non-empty, reusing the input's
                    // passwords with AES-256 and a permission value of 0; with both empty the
                    // output is saved unencrypted.
                    if (0 != strUserPassword.Length || 0 != strOwnerPassword.Length)
                        pdfDocument.Encrypt(strUserPassword, strOwnerPassword, 0, Aspose.Pdf.CryptoAlgorithm.AESx256);

                    pdfDocument.Save(strCompressedPath);
                }

            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            return bResult;
        }

        private static bool WXPDFToImageCompress(string strOriginPath, string strCompressedPath, string strOwnerPassword = "", string strUserPassword = "", int nQuality = 80, bool bWatermark = false)
        {
            var bResult = false;
            try
            {
                // A missing input file or an empty output path ends the method without any
                // message.
                if (File.Exists(strOriginPath))
                {
                    if (0 < strCompressedPath.Length)
                    {
                        var srcpdfDocument = OpenPdf(strOriginPath, strOwnerPassword, strUserPassword);
                        if (null != srcpdfDocument)
                        {
                            var pdfDocument = new Aspose.Pdf.Document();
                            if (null != pdfDocument)
                            {
                                int nPages = srcpdfDocument.Pages.Count;
                                // A GDI+ quality parameter built from the same clamped value
                                // controls the JPEG re-encode inside the loop.
                                long[] lQualitys = new long[] { nQuality };
                                EncoderParameter encParam = new EncoderParameter(Encoder.Quality, lQualitys);
                                EncoderParameters encParams = new EncoderParameters();
                                encParams.Param[0] = encParam;

                                ImageCodecInfo myImageCodecInfo = GetCodecInfo("image/jpeg");
                                Bitmap bitmap = null;
                                MemoryStream memoryStream = null;
                                System.Drawing.Image imgJpeg = null;

                                // The quality number is also passed as the render resolution, so
                                // quality 80 renders each page at resolution 80.
                                JpegDevice jpgDevice = new JpegDevice(new Resolution(nQuality));

                                // Aspose page collections are 1-based, hence the loop from 1 to
                                // Count inclusive.
                                for (int pageIndex = 1; pageIndex <= nPages; pageIndex++)
                                {
                                    var memoryStreamPdf = new MemoryStream();
                                    // Each page is rendered to JPEG, decoded with GDI+, then
                                    // re-encoded into a fresh stream with the chosen quality.
                                    jpgDevice.Process(srcpdfDocument.Pages[pageIndex], memoryStreamPdf);
                                    // The previous page's image and bitmap are released before
                                    // they are replaced; the last ones after the loop.
                                    imgJpeg?.Dispose();
                                    bitmap?.Dispose();
                                    imgJpeg = System.Drawing.Image.FromStream(memoryStreamPdf);

                                    memoryStream = new MemoryStream();
                                    imgJpeg.Save(memoryStream, myImageCodecInfo, encParams);

                                    // Margins are zeroed and the page and crop box are sized to
                                    // the image's pixel dimensions so the image fills the page
                                    // exactly.
                                    Aspose.Pdf.Page pdfPage = pdfDocument.Pages.Add();
                                    pdfPage.PageInfo.Margin.Bottom = 0;
                                    pdfPage.PageInfo.Margin.Top = 0;
                                    pdfPage.PageInfo.Margin.Left = 0;
                                    pdfPage.PageInfo.Margin.Right = 0;
                                    // This bitmap is built from the re-encoded stream only to read
                                    // its width and height.
                                    bitmap = new Bitmap(memoryStream);
                                    pdfPage.SetPageSize(bitmap.Width, bitmap.Height);
                                    pdfPage.CropBox = new Aspose.Pdf.Rectangle(0, 0, bitmap.Width, bitmap.Height);

                                    Aspose.Pdf.Image image1 = new Aspose.Pdf.Image();
                                    pdfPage.Paragraphs.Add(image1);
                                    // The re-encoded stream is handed to the page image and not
                                    // disposed, since the image keeps referring to it.
                                    image1.ImageStream = memoryStream;

                                }

                                bitmap.Dispose();
                                imgJpeg.Dispose();
                                memoryStream = null;

                                // Here the watermark is added after rasterizing, so it stays a
                                // text stamp over the page images.
                                if (bWatermark)
                                    bWatermark = AddWatermark(ref pdfDocument, nQuality);

                                if (0 != strUserPassword.Length || 0 != strOwnerPassword.Length)
                                    pdfDocument.Encrypt(strUserPassword, strOwnerPassword, 0, Aspose.Pdf.CryptoAlgorithm.AESx256);

                                pdfDocument.Save(strCompressedPath, SaveFormat.Pdf);
                            }
                        }
                    }
                }

            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            return bResult;
        }

        private static ImageCodecInfo GetCodecInfo(string mimeType)
        {
            // Linear scan of the installed GDI+ encoders; the first whose MIME type matches
            // exactly is returned, or null if none matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.MimeType == mimeType)
                    return codec;
            }
            return null;
        }


        private static Document OpenPdf(string strPath, string strOwnerPassword, string strUserPassword)
        {
            Document pdfDocument = null;
            try
            {
                // The owner password is tried first; if opening fails, the error is printed and
                // the user password is tried next.
                pdfDocument = new Document(strPath, strOwnerPassword);
            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            try
            {
                // The second attempt only runs when the first produced no document; if both fail,
                // null is returned and callers skip their work.
                if (null == pdfDocument)
                    pdfDocument = new Document(strPath, strUserPassword);
            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            return pdfDocument;
        }

        //添加水印
        private static bool AddWatermark(ref Document pdfDocument, int nQuality)
        {
            var bResult = false;
            try
            {
                // Every page gets its own stamp at 30% opacity rotated 45 degrees; true is
                // returned only if all pages were stamped without an exception.
                foreach (Page page in pdfDocument.Pages)
                {
                    page.AddStamp(new TextStamp(WatermarkText) { Opacity = 0.3, RotateAngle = 45 });
                }
                bResult = true;
            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            return bResult;
        }

        //加载key
        private static bool License()
        {
            try
            {
                // Runs first in Main so later Aspose calls work under the license; a failure is
                // printed and the program continues.
                Aspose.Pdf.License license = new Aspose.Pdf.License();
                license.SetLicense(LStream);
                return true;
            }
            catch (Exception err)
            {
                Console.Write(err.Message + "\r\n" + err.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Stream over the Base64-decoded bytes of Key, created once when the class is initialized
        /// and read by SetLicense.
        /// </summary>
        private static Stream LStream = new MemoryStream(Convert.FromBase64String(Key));
    }
}
