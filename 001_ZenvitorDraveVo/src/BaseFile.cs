using System;
using System.IO;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// A source file in a view's list and the state of its compression.
    /// </summary>
    public abstract class BaseFile
    {
        private double compressProgress;

        protected BaseFile(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>
        /// Raised on the compressing thread whenever CompressProgress changes.
        /// </summary>
        public event Action<BaseFile> CompressProgressChanged = delegate { };

        public string FilePath { get; }

        public string OutputFilePath { get; private set; }

        public bool Exists => File.Exists(FilePath);

        /// <summary>
        /// The file's size now, or 0 when it is gone.
        /// </summary>
        public long FileSize => Exists ? new FileInfo(FilePath).Length : 0;

        /// <summary>
        /// The size of the written output, or 0 while there is none.
        /// </summary>
        public long CompressedFileSize => CompressProgress >= 1 && File.Exists(OutputFilePath) ? new FileInfo(OutputFilePath).Length : 0;

        /// <summary>
        /// From 0 to 1; 1 once the output is written.
        /// </summary>
        public double CompressProgress
        {
            get { return compressProgress; }
            protected set
            {
                compressProgress = value;
                CompressProgressChanged(this);
            }
        }

        public void SetOutFilePath(string outputFilePath)
        {
            OutputFilePath = outputFilePath;
        }

        public void ClearCompressState()
        {
            OutputFilePath = null;
            compressProgress = 0;
        }

        public override string ToString()
        {
            return FilePath;
        }
    }
}
