// Stand-in for the maker's shared native-utilities library (Zenvitor.CommUtilities.Native):
// the per-user data folder, the usage-statistics server (kept in a local file) and the app info.
using System;
using System.IO;

namespace Zenvitor.CommUtilities.Native
{
    public static class Config
    {
        /// <summary>
        /// The per-user data folder, created when missing. ZENVITOR_DATA points it elsewhere.
        /// </summary>
        public static string UserAppDataPath { get; } = CreateDataPath();

        static string CreateDataPath()
        {
            string path = Environment.GetEnvironmentVariable("ZENVITOR_DATA");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenvitor", "Compress");
            }
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Stand-in for the statistics server: each JSON line is appended to behavior.log in the data
    /// folder.
    /// </summary>
    public static class SubmitUserBehaviorService
    {
        private static readonly object fileLock = new object();

        public static void SubmitUserBehaviorData(string json, string url, string key)
        {
            lock (fileLock)
            {
                File.AppendAllText(Path.Combine(Config.UserAppDataPath, "behavior.log"), json + Environment.NewLine);
            }
        }
    }

    public enum enumPurchaseType
    {
        normal,
        onlySvipSource
    }

    public class CommAppInfo
    {
        public enumPurchaseType PurchaseType { get; set; } = enumPurchaseType.normal;
    }

    public static class CommNative
    {
        public static CommAppInfo CommAppInfo { get; } = new CommAppInfo();
    }
}
