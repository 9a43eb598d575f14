namespace Zenvitor.DraveVo
{
    /// <summary>
    /// A video frame size, with an optional name shown before it in menus.
    /// </summary>
    public class VideoSize
    {
        public VideoSize(int width, int height, string name)
        {
            Width = width;
            Height = height;
            Name = name;
        }

        public int Width { get; }
        public int Height { get; }
        public string Name { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Width + "x" + Height : Name + " (" + Width + "x" + Height + ")";
        }
    }

    /// <summary>
    /// The estimated compressed size of a video and the range it may be set within, in MB.
    /// </summary>
    public class FileCompressedSize
    {
        public FileCompressedSize(double max, double min, double size)
        {
            MaxCompressedSize = max;
            MinCompressedSize = min;
            CompressedSize = size;
        }

        public double MaxCompressedSize { get; }
        public double MinCompressedSize { get; }
        public double CompressedSize { get; }
    }

    public class VideoCompressParams
    {
        public VideoSize Size { get; set; }
        public FileCompressedSize FileCompressedSize { get; set; }
    }
}
