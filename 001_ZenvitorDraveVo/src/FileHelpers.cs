using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenvitor.DraveVo
{
    public static class ImageFileHelper
    {
        private static readonly string[] extensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        public static string InitialDirectory
        {
            get { return AppConfig.ImportImageDir; }
            set { AppConfig.ImportImageDir = value; }
        }

        public static bool IsImageFile(string path)
        {
            return FileNameHelper.HasExtension(path, extensions);
        }

        public static string GetImageFileFilter()
        {
            return FileNameHelper.GetFilter(extensions);
        }
    }

    public static class VideoFileHelper
    {
        private static readonly string[] extensions = { ".mp4", ".mov", ".flv", ".wmv", ".avi", ".rmvb", ".mkv", ".webm", ".m4v", ".mpg", ".mpeg", ".3gp" };

        public static List<VideoSize> PresetVideoSizes { get; } = new List<VideoSize>
        {
            new VideoSize(1920, 1080, null), new VideoSize(1280, 720, null), new VideoSize(854, 480, null),
            new VideoSize(640, 480, null), new VideoSize(640, 360, null), new VideoSize(320, 240, null)
        };

        public static List<VideoSize> NormalVideoSizes { get; } = new List<VideoSize>
        {
            new VideoSize(3840, 2160, null), new VideoSize(2560, 1440, null), new VideoSize(1920, 1080, null),
            new VideoSize(1280, 720, null), new VideoSize(960, 540, null), new VideoSize(640, 360, null),
            new VideoSize(1440, 1080, null), new VideoSize(1024, 768, null), new VideoSize(800, 600, null),
            new VideoSize(640, 480, null), new VideoSize(320, 240, null)
        };

        public static List<VideoSize> ThreegpVideoSize { get; } = new List<VideoSize>
        {
            new VideoSize(1408, 1152, null), new VideoSize(704, 576, null), new VideoSize(352, 288, null),
            new VideoSize(176, 144, null), new VideoSize(120, 96, null)
        };

        public static string InitialDirectory
        {
            get { return AppConfig.ImportVideoDir; }
            set { AppConfig.ImportVideoDir = value; }
        }

        public static bool IsVideoFile(string path)
        {
            return FileNameHelper.HasExtension(path, extensions);
        }

        public static string GetVideoFileFilter()
        {
            return FileNameHelper.GetFilter(extensions);
        }
    }

    public static class PdfFileHelper
    {
        private static readonly string[] extensions = { ".pdf" };

        public static string InitialDirectory
        {
            get { return AppConfig.ImportPdfDir; }
            set { AppConfig.ImportPdfDir = value; }
        }

        public static bool IsPdfFile(string path)
        {
            return FileNameHelper.HasExtension(path, extensions);
        }

        public static string GetPdfFileFilter()
        {
            return FileNameHelper.GetFilter(extensions);
        }
    }

    public static class FileNameHelper
    {
        /// <summary>
        /// The path in AppConfig.OutputDir for the source, with newExtension ("jpg", "mp4") or the
        /// source's own extension when it is empty; " (1)", " (2)"... is added so no file is
        /// overwritten.
        /// </summary>
        public static string GetOutputFilePath(string sourcePath, string newExtension)
        {
            string name = Path.GetFileNameWithoutExtension(sourcePath);
            string ext = string.IsNullOrEmpty(newExtension) ? Path.GetExtension(sourcePath) : "." + newExtension;
            string path = Path.Combine(AppConfig.OutputDir, name + ext);
            for (int i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(AppConfig.OutputDir, name + " (" + i + ")" + ext);
            }
            return path;
        }

        internal static bool HasExtension(string path, string[] extensions)
        {
            return File.Exists(path) && extensions.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        internal static string GetFilter(string[] extensions)
        {
            string patterns = string.Join(";", extensions.Select(ext => "*" + ext));
            return patterns + "|" + patterns;
        }
    }
}
