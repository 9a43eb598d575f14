using System.IO;
using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// Writes the state of a row's file (its Tag) into the row's cells.
    /// </summary>
    public static class DataGridViewRowExtensions
    {
        public static BaseFile GetFileData(this DataGridViewRow row)
        {
            return row?.Tag as BaseFile;
        }

        /// <summary>
        /// File, size, resolution, compressed size, compressed resolution, status.
        /// </summary>
        public static void UpdateImageFile(this DataGridViewRow row)
        {
            if (row.Tag is ImageFile file && row.Cells.Count > 5)
            {
                row.Cells[0].Value = Path.GetFileName(file.FilePath);
                row.Cells[1].Value = FormatSize(file.FileSize);
                row.Cells[2].Value = file.FileResolve.ToString();
                row.Cells[3].Value = file.CompressedFileSize > 0 ? FormatSize(file.CompressedFileSize) : "";
                row.Cells[4].Value = file.FileCompressedResolve.ToString();
                row.Cells[5].Value = FormatProgress(file);
            }
        }

        /// <summary>
        /// File, size, target size, status; the compressed-size cell keeps the file in its Tag.
        /// </summary>
        public static void UpdateVideoFile(this DataGridViewRow row)
        {
            if (row.Tag is VideoFile file && row.Cells.Count > 4)
            {
                row.Cells[0].Value = Path.GetFileName(file.FilePath);
                row.Cells[1].Value = FormatSize(file.FileSize);
                row.Cells[2].Tag = file;
                (row.Cells[3] as Controls.DataGridViewVideoSizeCell)?.SetVideoSizeValue(file.CompressSize);
                row.Cells[4].Value = FormatProgress(file);
            }
        }

        /// <summary>
        /// File, size, compressed size, ratio of the compressed size to the source, status.
        /// </summary>
        public static void UpdatePdfFile(this DataGridViewRow row)
        {
            if (row.Tag is PdfFile file && row.Cells.Count > 4)
            {
                long compressed = file.CompressedFileSize;
                row.Cells[0].Value = Path.GetFileName(file.FilePath);
                row.Cells[1].Value = FormatSize(file.FileSize);
                row.Cells[2].Value = compressed > 0 ? FormatSize(compressed) : "";
                row.Cells[3].Value = compressed > 0 && file.FileSize > 0 ? string.Format("{0:0.0}%", compressed * 100.0 / file.FileSize) : "";
                row.Cells[4].Value = FormatProgress(file);
            }
        }

        public static string FormatSize(long bytes)
        {
            if (bytes >= 1024 * 1024)
            {
                return string.Format("{0:0.00} MB", bytes / 1024.0 / 1024.0);
            }
            return string.Format("{0:0.0} KB", bytes / 1024.0);
        }

        private static string FormatProgress(BaseFile file)
        {
            return file.OutputFilePath == null ? "" : string.Format("{0:0.0}%", file.CompressProgress * 100);
        }
    }
}
