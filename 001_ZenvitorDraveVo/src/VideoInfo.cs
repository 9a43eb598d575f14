/*
 * Runs ffprobe on a file and reads its JSON output through the Probe and Stream shapes. From that,
 * the constructor fills VideoConvertInfo with the video bitrate, frame rate, audio bitrate and
 * sample rate levels, plus the smallest and largest output size in MB. Each level list ends with
 * the source's own value. The static Get takes the saved JSON and a target size, splits the
 * bitrate between audio and video so the output lands near that size, and returns the four values
 * as one space-separated string.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using Zenvitor.DraveVo.Helpers;
using Zenvitor.DraveVo.Models;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// What ffprobe reports of a video (Json), and the levels the compressor offers for it.
    /// </summary>
    public class VideoInfo
    {
        /// <summary>
        /// These are the standard choices for each setting, in kbps, frames per second, kbps and
        /// samples per second; Levels offers only those below the source's value.
        /// </summary>
        private static readonly int[] videoLevels = { 250, 500, 1000, 2000, 4000, 8000, 16000 };
        private static readonly int[] fpsLevels = { 15, 24, 25, 30, 50, 60 };
        private static readonly int[] audioLevels = { 32, 64, 96, 128, 192, 256, 320 };
        private static readonly int[] sampleLevels = { 8000, 11025, 16000, 22050, 32000, 44100, 48000 };

        public VideoInfo(string filePath)
        {
            Json = RunProbe(filePath);
            Probe probe = JsonHelper.GetView<Probe>(Json);
            Stream video = probe.Video;
            Stream audio = probe.Audio;
            // Success depends only on a positive duration from the format section, so a file with
            // streams but no duration counts as failed.
            VideoConvertInfo = new VideoConvertInfo
            {
                hasVideo = video != null,
                hasAudio = audio != null,
                success = probe.Duration > 0
            };
            if (video != null)
            {
                Width = video.width;
                Height = video.height;
                VideoConvertInfo.videoBps = Levels(videoLevels, probe.VideoKbps);
                // The selected index starts at the last level, which is always the source's own
                // value.
                VideoConvertInfo.vBitIndex = VideoConvertInfo.videoBps.Length - 1;
                VideoConvertInfo.videoFps = Levels(fpsLevels, probe.Fps);
                VideoConvertInfo.vFpsIndex = VideoConvertInfo.videoFps.Length - 1;
            }
            if (audio != null)
            {
                VideoConvertInfo.audioBps = Levels(audioLevels, probe.AudioKbps);
                VideoConvertInfo.aBitIndex = VideoConvertInfo.audioBps.Length - 1;
                VideoConvertInfo.samples = Levels(sampleLevels, audio.sample_rate);
                VideoConvertInfo.aSampleIndex = VideoConvertInfo.samples.Length - 1;
            }
            // Levels never returns an empty array, so index 0 exists for each stream that is
            // present. For example, levels starting at 250 and 32 over 60 s give 282 kbps and 282
            // * 60 / 8 / 1024 ≈ 2.07 MB.
            int lowest = (video != null ? VideoConvertInfo.videoBps[0] : 0) + (audio != null ? VideoConvertInfo.audioBps[0] : 0);
            VideoConvertInfo.minSize = ToMB(lowest, probe.Duration);
            // A bitrate under 1000 bit/s reads as 0 kbps, and Levels then falls back to its top
            // level, so the minimum can exceed the source total; Max keeps maxSize from dropping
            // below minSize.
            VideoConvertInfo.maxSize = Math.Max(VideoConvertInfo.minSize, ToMB(probe.VideoKbps + probe.AudioKbps, probe.Duration));
        }

        public string Json { get; }

        public VideoConvertInfo VideoConvertInfo { get; }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// "vbps fps abps samples" that make a file of about compressedSizeMB from the video that
        /// json describes, scaled by rate; the SizeImageConvert defaults (-1) when the probe failed.
        /// </summary>
        public static string Get(string json, double compressedSizeMB, bool success, double rate)
        {
            SizeImageConvert convert = new SizeImageConvert();
            Probe probe = JsonHelper.GetView<Probe>(json);
            if (success && probe.Duration > 0)
            {
                // This is the total kbps that fills the target size; for example, 10 MB over 80 s
                // gives 10 * 8192 / 80 = 1024 kbps.
                int total = (int)(compressedSizeMB * 8 * 1024 / probe.Duration);
                int audio = 0;
                if (probe.Audio != null)
                {
                    // Audio gets an eighth of the total, at least 32, but never more than the
                    // source's own rate. For example, 1024 / 8 = 128, capped at 96 when the source
                    // is 96 kbps.
                    audio = Math.Min(probe.AudioKbps, Math.Max(audioLevels[0], total / 8));
                    convert.abps = audio.ToString();
                    convert.samples = probe.Audio.sample_rate;
                }
                if (probe.Video != null)
                {
                    // Video gets the rest, with a floor of 50 kbps; for example, 1024 - 96 = 928.
                    convert.vbps = Math.Max(50, total - audio).ToString();
                    convert.fps = probe.Fps.ToString();
                }
                convert.size = compressedSizeMB.ToString("0.00", CultureInfo.InvariantCulture);
            }
            return convert.vbps + " " + convert.fps + " " + convert.abps + " " + convert.samples;
        }

        private static double ToMB(int kbps, double seconds)
        {
            // kbps times seconds gives kilobits; dividing by 8 gives kilobytes, and by 1024 gives
            // MB.
            return kbps * seconds / 8 / 1024;
        }

        /// <summary>
        /// The standard levels below the source's value, then the source's value itself.
        /// </summary>
        private static int[] Levels(int[] levels, int source)
        {
            // When the source's value is unknown (0 or less), only the highest standard level is
            // offered.
            if (source <= 0)
            {
                return new[] { levels[levels.Length - 1] };
            }
            // For example, a source of 1500 kbps gives {250, 500, 1000, 1500}, and 200 kbps gives
            // just {200}.
            return levels.Where(level => level < source).Concat(new[] { source }).ToArray();
        }

        private static string RunProbe(string filePath)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffprobe",
                "-v quiet -print_format json -show_format -show_streams \"" + filePath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                // Output is read to the end before waiting, so ffprobe cannot block on a full
                // output pipe while this process waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Empty output becomes an empty JSON object, which has no format, so Duration
                // reads as 0.
                return string.IsNullOrWhiteSpace(output) ? "{}" : output;
            }
        }

        private class Probe
        {
            public Stream[] streams { get; set; } = new Stream[0];
            public JObject format { get; set; }

            public Stream Video => streams.FirstOrDefault(s => s.codec_type == "video");
            public Stream Audio => streams.FirstOrDefault(s => s.codec_type == "audio");
            public double Duration => format?.Value<string>("duration") is string d ? double.Parse(d, CultureInfo.InvariantCulture) : 0;
            /// <summary>
            /// The container bit rate arrives in bit/s and is cut to whole kbps.
            /// </summary>
            private int FormatKbps => format?.Value<string>("bit_rate") is string b ? (int)(long.Parse(b) / 1000) : 0;
            /// <summary>
            /// When the audio stream reports no bit rate, 128 kbps is assumed.
            /// </summary>
            public int AudioKbps => Audio == null ? 0 : Audio.bit_rate > 0 ? (int)(Audio.bit_rate / 1000) : 128;
            /// <summary>
            /// Without its own rate, video gets the container rate minus the audio rate, at least
            /// 1; for example, 1200 - 128 = 1072.
            /// </summary>
            public int VideoKbps => Video == null ? 0 : Video.bit_rate > 0 ? (int)(Video.bit_rate / 1000) : Math.Max(1, FormatKbps - AudioKbps);
            public int Fps
            {
                get
                {
                    // avg_frame_rate reads as "num/den", so "30000/1001" gives 29.97, rounded to
                    // 30. A missing value or a zero denominator gives 0.
                    string[] parts = (Video?.avg_frame_rate ?? "0/0").Split('/');
                    double den = parts.Length == 2 ? double.Parse(parts[1], CultureInfo.InvariantCulture) : 0;
                    return den > 0 ? (int)Math.Round(double.Parse(parts[0], CultureInfo.InvariantCulture) / den) : 0;
                }
            }
        }

        private class Stream
        {
            public string codec_type { get; set; }
            public int width { get; set; }
            public int height { get; set; }
            public string avg_frame_rate { get; set; }
            public long bit_rate { get; set; }
            public int sample_rate { get; set; }
        }
    }
}
