using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// A width and height that can be changed in place.
    /// </summary>
    public class Resolve
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public override string ToString()
        {
            return Width + "x" + Height;
        }
    }

    public class ImageFile : BaseFile
    {
        public ImageFile(string filePath) : base(filePath)
        {
            using (Image image = Load(filePath))
            {
                FileResolve = new Resolve { Width = image.Width, Height = image.Height };
                FileCompressedResolve = new Resolve { Width = image.Width, Height = image.Height };
            }
        }

        public Resolve FileResolve { get; }

        public Resolve FileCompressedResolve { get; }

        /// <summary>
        /// The target size as "width height"; empty keeps the source size.
        /// </summary>
        public string parameter { get; set; } = "";

        /// <summary>
        /// JPEG quality for a strength from 1 (best quality) to 9 (smallest file).
        /// </summary>
        public static long GetJpegQuality(int strength)
        {
            return 95 - strength * 7;
        }

        /// <summary>
        /// Writes the image, resized to parameter when it is set, into outputPath: as JPEG at the
        /// strength's quality when outputPath ends with .jpg or .jpeg, otherwise in the format of
        /// its extension.
        /// </summary>
        public void Compress(int strength, string outputPath, string parameter)
        {
            CompressProgress = 0;
            Size size;
            using (Image source = Load(FilePath))
            {
                size = source.Size;
                string[] values = (parameter ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length == 2)
                {
                    size = new Size(Math.Max(1, int.Parse(values[0])), Math.Max(1, int.Parse(values[1])));
                }
                using (Bitmap target = new Bitmap(size.Width, size.Height))
                {
                    string ext = Path.GetExtension(outputPath).ToLowerInvariant();
                    bool jpeg = ext == ".jpg" || ext == ".jpeg";
                    using (Graphics graphics = Graphics.FromImage(target))
                    {
                        if (jpeg)
                        {
                            graphics.Clear(Color.White);
                        }
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(source, 0, 0, size.Width, size.Height);
                    }
                    using (FileStream output = File.Create(outputPath))
                    {
                        if (jpeg)
                        {
                            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/jpeg");
                            using (EncoderParameters encoderParameters = new EncoderParameters(1))
                            {
                                encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, GetJpegQuality(strength));
                                target.Save(output, codec, encoderParameters);
                            }
                        }
                        else
                        {
                            target.Save(output, GetFormat(ext));
                        }
                    }
                }
            }
            if (!Account.IsActived)
            {
                TrialHelper.BalanceCount--;
            }
            FileCompressedResolve.Width = size.Width;
            FileCompressedResolve.Height = size.Height;
            CompressProgress = 1;
        }

        /// <summary>
        /// Reads the whole file first, so the path goes through the framework's file access and
        /// the image does not keep the file open.
        /// </summary>
        private static Image Load(string path)
        {
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }

        private static ImageFormat GetFormat(string ext)
        {
            switch (ext)
            {
                case ".png": return ImageFormat.Png;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Jpeg;
            }
        }
    }
}
