/*
 * Holds the application's settings in static properties and moves them to and from Config.ini in
 * the user's app-data folder through the Ini wrapper. LoadConfig must run before the values mean
 * anything. It fills each property from its section and key, and falls back to defaults such as
 * English, tips shown, a count of 2 and the standard user folders. SaveConfig writes most values
 * back, but AppType is only read. The main window handle lives in the same file and has its own
 * pair of methods, each opening the file anew. Only AppLanguage raises PropertyChanged, and only
 * when its value actually changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenvitor.CommUtilities.Native;

namespace Zenvitor.DraveVo
{
    static class AppConfig
    {
        public static event Action<string> PropertyChanged = delegate { };

        public static readonly string UserAppDataPath = Config.UserAppDataPath;
        public static readonly string FileConfig = Path.Combine(UserAppDataPath, "Config.ini");

        static string appLanguage = "English";
        public static string AppLanguage
        {
            get { return appLanguage; }
            set { SetValue(ref appLanguage, value, "AppLanguage"); }
        }

        public static bool OutputInSameDir { get; set; }

        public static int IdentifiedCount { get; set; }

        public static string OutputDir { get; set; }

        public static string ImportImageDir { get; set; }

        public static string ImportVideoDir { get; set; }

        public static string ImportPdfDir { get; set; }

        public static bool AppShowImageTip { get; set; }

        public static bool AppShowVideoTip { get; set; }

        public static bool AppShowImageAdvanceTip { get; set; }

        public static bool AppShowVideoAdvanceTip { get; set; }
        public static string AppType { get; private set; } = "";

        public static void LoadConfig()
        {
            var iniFile = new Ini(FileConfig);

            AppLanguage = iniFile.Get("Main", "Language", "English");
            // The AppType key wins, and the Type key is read only when AppType is absent. Ini.Get
            // returns the default for a missing or blank key, so passing null here is what lets ??
            // detect that the key is absent.
            AppType = iniFile.Get("Main", "AppType", null) ?? iniFile.Get("Main", "Type", "");
            AppShowImageTip = iniFile.Get("Main", "AppShowImageTip", true);
            AppShowVideoTip = iniFile.Get("Main", "AppShowVideoTip", true);
            IdentifiedCount = iniFile.Get("Identified", "IdentifiedCount", 2);
            AppShowImageAdvanceTip = iniFile.Get("Main", "AppShowImageAdvanceTip", true);
            AppShowVideoAdvanceTip = iniFile.Get("Main", "AppShowVideoAdvanceTip", true);
            OutputInSameDir = iniFile.Get("Output", "InSameDir", true);
            // App.Name runs a ProductService lookup with the AppLanguage and AppType set just
            // above, so this default depends on those two lines coming first.
            OutputDir = iniFile.Get("Output", "Dir", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                App.Name + "\\Converter"));
            ImportImageDir = iniFile.Get("Import", "Image", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
            ImportVideoDir = iniFile.Get("Import", "Video", Environment.GetFolderPath(Environment.SpecialFolder.MyVideos));
            ImportPdfDir = iniFile.Get("Import", "PDF", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        public static void SaveConfig()
        {
            var iniFile = new Ini(FileConfig);

            iniFile.Write("Main", "Language", AppLanguage);
            iniFile.Write("Main", "AppShowImageTip", AppShowImageTip);
            iniFile.Write("Main", "AppShowVideoTip", AppShowVideoTip);
            iniFile.Write("Identified", "IdentifiedCount", IdentifiedCount);
            iniFile.Write("Main", "AppShowImageAdvanceTip", AppShowImageAdvanceTip);
            iniFile.Write("Main", "AppShowVideoAdvanceTip", AppShowVideoAdvanceTip);
            iniFile.Write("Output", "InSameDir", OutputInSameDir);
            iniFile.Write("Output", "Dir", OutputDir);
            iniFile.Write("Import", "Image", ImportImageDir);
            iniFile.Write("Import", "Video", ImportVideoDir);
            iniFile.Write("Import", "PDF", ImportPdfDir);
        }

        /// <summary>
        /// This changes AppType only in memory, because SaveConfig never writes it to the file.
        /// </summary>
        public static void SetAppType(string authorizedAppType)
        {
            AppType = authorizedAppType;
        }

        public static int GetMainWindowHandle()
        {
            var iniFile = new Ini(FileConfig);
            // Returns 0 when the file is missing or the key is absent or not a number.
            return iniFile.Get("Main", "MainWindowHandle", 0);
        }

        public static void SaveMainWindowHandle(int mainWindowHandle)
        {
            var iniFile = new Ini(FileConfig);
            iniFile.Write("Main", "MainWindowHandle", mainWindowHandle);
        }

        /// <summary>
        /// Uses the default equality comparer, so strings compare by content. Setting AppLanguage
        /// from "English" to "English" raises nothing, while setting it to "French" raises
        /// PropertyChanged with "AppLanguage".
        /// </summary>
        static void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged(propertyName);
            }
        }
    }
}
