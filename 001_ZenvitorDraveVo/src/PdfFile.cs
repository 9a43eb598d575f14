using System;
using System.Diagnostics;
using System.IO;

namespace Zenvitor.DraveVo
{
    public class PdfFile : BaseFile
    {
        public PdfFile(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Runs WXPdfCompress.exe from the application folder: option 1 (size first) rebuilds
        /// the pages as images, 2 (normal) and 3 (clarity first) recompress the images in place.
        /// </summary>
        public void Compress(int optionType, string outputPath)
        {
            CompressProgress = 0;
            string type = optionType == 1 ? "1" : "0";
            int quality = optionType == 1 ? 72 : optionType == 3 ? 80 : 50;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WXPdfCompress.exe");
            ProcessStartInfo info = new ProcessStartInfo(exe,
                string.Format("{0} \"{1}\" \"\" \"\" \"{2}\" {3} 0", type, FilePath, outputPath, quality))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            if (!File.Exists(outputPath))
            {
                throw new IOException("No output was written: " + outputPath);
            }
            CompressProgress = 1;
        }
    }
}
