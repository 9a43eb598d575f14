/*
 * Builds small one-item JSON usage reports and hands them to SubmitUserBehaviorService. It also
 * offers helpers that sort counts, resolutions, file sizes and extensions into buckets. AddCount
 * and AddUse check their input, FormatData wraps one key/value pair with app_version and a UTC
 * seconds timestamp, and SubmitData drops any empty result. Several key constants end in an
 * underscore, which suits appending a label such as one from GetSectionString or
 * GetResolutionString. The three Adder methods increment Count on a caller-owned list of bucket
 * objects in place.
 */
using Zenvitor.CommUtilities.Native;
using System;
using System.Collections.Generic;

namespace Zenvitor.DraveVo
{
    static class BehaviorData
    {
        public const string click_compressPicture_sum = "click_compressPicture_sum";
        public const string click_compressVideo_sum = "click_compressVideo_sum";
        public const string click_compressPdf_sum = "click_compressPdf_sum";
        public const string click_vip_compressPicture_sum = "click_vip_compressPicture_sum";
        public const string click_vip_compressVideo_sum = "click_vip_compressVideo_sum";
        public const string click_vip_compressPdf_sum = "click_vip_compressPdf_sum";
        public const string click_compressPicture_size = "click_compressPicture_size_";
        public const string click_compressVideo_size = "click_compressVideo_size_";
        public const string click_compressPdf_size = "click_compressPdf_size_";
        public const string click_compressPicture_resolution = "click_compressPicture_resolution_";
        public const string click_compressVideo_resolution = "click_compressVideo_resolution_";
        public const string click_compressPicture_format = "click_compressPicture_format_";
        public const string click_compressVideo_format = "click_compressVideo_format_";
        public const string click_compressPicture_user = "click_compressPicture_user";
        public const string click_compressVideo_user = "click_compressVideo_user";
        public const string click_compressPdf_user = "click_compressPdf_user";

        public static void AddCount(string key, int value = 1)
        {
            // An empty key or a count of zero or less sends nothing.
            if (!string.IsNullOrEmpty(key) && value > 0)
            {
                var data = FormatData(key, value);
                SubmitData(data);
            }
        }

        public static void AddUse(string key, string value)
        {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                var data = FormatData(key, value);
                SubmitData(data);
            }
        }

        static void SubmitData(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                SubmitUserBehaviorService.SubmitUserBehaviorData(str, "", "");
            }
        }

        static string FormatData(string key, int value)
        {
            try
            {
                // Doubled braces in the format strings below are literal braces. For example, key
                // click_compressPdf_sum, value 3 and timestamp T give
                // {"items":[{"click_compressPdf_sum":3,"app_version":1118,"timestamp":T}]}.
                string itemStr = string.Format("\"{0}\":{1}", key, value);
                string appVersionStr = string.Format("\"app_version\":{0}", App.ShortVersion);
                string timeStampStr = string.Format("\"timestamp\":{0}", GetTimeStamp());
                return string.Format("{{\"items\":[{{{0},{1},{2}}}]}}", itemStr, appVersionStr, timeStampStr);
            }
            catch (Exception)
            {
            }

            // Any formatting exception yields an empty string, and SubmitData then ignores it.
            return "";
        }

        static string FormatData(string key, string value)
        {
            try
            {
                // Same layout as the int overload, except that the value is wrapped in quotes as a
                // JSON string.
                string itemStr = string.Format("\"{0}\":\"{1}\"", key, value);
                string appVersionStr = string.Format("\"app_version\":{0}", App.ShortVersion);
                string timeStampStr = string.Format("\"timestamp\":{0}", GetTimeStamp());
                return string.Format("{{\"items\":[{{{0},{1},{2}}}]}}", itemStr, appVersionStr, timeStampStr);
            }
            catch (Exception)
            {
            }

            return "";
        }

        static long GetTimeStamp()
        {
            // Seconds since the Unix epoch, in UTC.
            return Convert.ToInt64((DateTime.UtcNow -
                new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        /// <summary>
        /// Maps a count to a range label. Zero and negative counts give "0", 100 falls in "41_100"
        /// and 101 gives "100_".
        /// </summary>
        public static string GetSectionString(int count)
        {
            if (count >= 1 && count <= 5)
            {
                return "1_5";
            }
            else if (count >= 6 && count <= 10)
            {
                return "6_10";
            }
            else if (count >= 11 && count <= 20)
            {
                return "11_20";
            }
            else if (count >= 21 && count <= 40)
            {
                return "21_40";
            }
            else if (count >= 41 && count <= 100)
            {
                return "41_100";
            }
            else if (count > 100)
            {
                return "100_";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Upper bounds are exclusive: 719 gives "_720", 720 gives "720_1080", 2047 gives "1080_2k"
        /// and 4000 gives "4k_".
        /// </summary>
        public static string GetResolutionString(int maxLength)
        {
            if (maxLength < 720)
            {
                return "_720";
            }
            else if (maxLength >= 720 && maxLength < 1080)
            {
                return "720_1080";
            }
            else if (maxLength >= 1080 && maxLength < 2048)
            {
                return "1080_2k";
            }
            else if (maxLength >= 2048 && maxLength < 4000)
            {
                return "2k_4k";
            }
            else if (maxLength >= 4000)
            {
                return "4k_";
            }

            return "_720";
        }

        /// <summary>
        /// Counts the size in the first bucket whose half-open range [MinSize, MaxSize) holds it.
        /// With buckets 0–1024 and 1024–4096, a size of 1024 lands in the second. A size outside
        /// every range is not counted, and overlapping buckets resolve by list order.
        /// </summary>
        public static void FileSizeAdder(long fileSize, List<FileSizeBehavior> fileSizeBehaviors)
        {
            foreach (var item in fileSizeBehaviors)
            {
                if (fileSize >= item.MinSize && fileSize < item.MaxSize)
                {
                    item.Count++;
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-match, half-open rule as FileSizeAdder, applied to a length in MinLength and
        /// MaxLength.
        /// </summary>
        public static void ResolutionAdder(int length, List<ResolutioneBehavior> resolutionBehaviors)
        {
            foreach (var item in resolutionBehaviors)
            {
                if (length >= item.MinLength && length < item.MaxLength)
                {
                    item.Count++;
                    break;
                }
            }
        }

        public static void ExtensionAdder(string ext, List<ExtensionBehavior> extensionBehaviors)
        {
            foreach (var item in extensionBehaviors)
            {
                // A ".other" entry catches everything once the loop reaches it, so any bucket
                // after it is never counted. The comparison is case-sensitive, and neither ext nor
                // any Ext may be null.
                if (item.Ext.Equals(".other"))
                {
                    item.Count++;
                    break;
                }
                else if (ext.Equals(item.Ext))
                {
                    item.Count++;
                    break;
                }
            }
        }

        /// <summary>
        /// The adders mutate Count in place, so callers read the totals back from the same list
        /// they passed in.
        /// </summary>
        public class FileSizeBehavior
        {
            public string Introduce { get; set; }
            public long MinSize { get; set; }
            public long MaxSize { get; set; }
            public int Count { get; set; }
        }

        public class ResolutioneBehavior
        {
            public string Introduce { get; set; }
            public int MinLength { get; set; }
            public int MaxLength { get; set; }
            public int Count { get; set; }
        }

        public class ExtensionBehavior
        {
            public string Introduce { get; set; }
            public string Ext { get; set; }
            public int Count { get; set; }
        }
    }
}
