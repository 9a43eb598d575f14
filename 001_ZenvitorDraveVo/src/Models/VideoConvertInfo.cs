/*
 * Holds conversion information for a video: audio and video flags, size bounds, a success flag,
 * index values and level arrays. Each int array starts as a single -1 entry rather than empty, and
 * the index properties default to 0.
 */
using Zenvitor.DraveVo.Helpers;

namespace Zenvitor.DraveVo.Models
{
    /// <summary>
    /// 视频转换信息
    /// </summary>
    public class VideoConvertInfo
    {
        public bool hasAudio { get; set; }
        public bool hasVideo { get; set; }

        /// <summary>
        /// 最大文件大小
        /// </summary>
        public double maxSize { get; set; }

        /// <summary>
        /// 最小文件大小
        /// </summary>
        public double minSize { get; set; }
        public bool success { get; set; }
        //
        // 摘要:
        //     原视频分辨率信息mode下标
        public int vResolutionIndex { get; set; }
        //
        // 摘要:
        //     原视频比特率等级下标
        public int vBitIndex { get; set; }
        //
        // 摘要:
        //     原视频帧率等级下标
        public int vFpsIndex { get; set; }
        //
        // 摘要:
        //     视频原音频比特率等级下标
        public int aBitIndex { get; set; }
        //
        // 摘要:
        //     视频原音频采样率等级下标
        public int aSampleIndex { get; set; }

        //
        // 摘要:
        //     视频原音频比特率数组
        public int[] audioBps { get; set; } = new int[1] { -1 };

        //
        // 摘要:
        //     原视频比特率数组
        public int[] videoBps { get; set; } = new int[1] { -1 };

        //
        // 摘要:
        //     原视频帧率
        public int[] videoFps { get; set; } = new int[1] { -1 };

        //
        // 摘要:
        //     视频原音频采样率
        public int[] samples { get; set; } = new int[1] { -1 };
        /// <summary>
        /// Looked up through LangEx.Get when the object is constructed, so the text follows the
        /// language active at that moment.
        /// </summary>
        public string customWidth { get; set; } = LangEx.Get("Width");
        //
        // 摘要:
        //     自定义
        public string customHeight { get; set; } = LangEx.Get("Height");

        /// <summary>
        /// A fixed unit label, not localized, unlike the two custom labels above.
        /// </summary>
        public string customBit { get; set; } = "Kbps";
    }
}
