using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// One language: Name is the file name in the Languages folder and the value kept in
    /// AppConfig.AppLanguage; DisplayName is shown in the menu.
    /// </summary>
    public class LangInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// The texts of the current language, read from Languages\{AppConfig.AppLanguage}.txt as
    /// Key=Value lines. A key missing in that language falls back to English, then to the key.
    /// </summary>
    public static class LangEx
    {
        private static readonly string langDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
        private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

        public static LangInfo[] LangInfos { get; } = Directory.GetFiles(langDir, "*.txt")
            .Select(file => Path.GetFileNameWithoutExtension(file)).OrderBy(name => name)
            .Select(name => new LangInfo { Name = name, DisplayName = Get(name, "LanguageName") ?? name }).ToArray();

        public static string Get(string key)
        {
            return Get(AppConfig.AppLanguage, key) ?? Get("English", key) ?? key;
        }

        private static string Get(string language, string key)
        {
            Dictionary<string, string> table;
            lock (tables)
            {
                if (!tables.TryGetValue(language, out table))
                {
                    table = new Dictionary<string, string>();
                    string file = Path.Combine(langDir, language + ".txt");
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                table[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
                            }
                        }
                    }
                    tables[language] = table;
                }
            }
            string value;
            return table.TryGetValue(key, out value) ? value : null;
        }
    }

    /// <summary>
    /// Texts shared with the maker's other products; they live in the same language files.
    /// </summary>
    public static class Lang
    {
        public static string GetComm(string key)
        {
            return LangEx.Get(key);
        }
    }

    public static class LanguageHelper
    {
        /// <summary>
        /// Raised on the UI thread after AppConfig.AppLanguage changes.
        /// </summary>
        public static event Action LanguageChanged = delegate { };

        private static ToolStripMenuItem langMenu;

        static LanguageHelper()
        {
            AppConfig.PropertyChanged += (name) =>
            {
                if (name == "AppLanguage")
                {
                    UpdateChecks();
                    LanguageChanged();
                }
            };
        }

        /// <summary>
        /// Lists every language under the menu, the current one checked; a click switches to it.
        /// </summary>
        public static void LoadUILangItems(ToolStripMenuItem menu)
        {
            langMenu = menu;
            menu.DropDownItems.Clear();
            foreach (LangInfo info in LangEx.LangInfos)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(info.DisplayName) { Tag = info.Name };
                item.Click += (sender, e) => AppConfig.AppLanguage = info.Name;
                menu.DropDownItems.Add(item);
            }
            UpdateChecks();
        }

        private static void UpdateChecks()
        {
            if (langMenu != null)
            {
                foreach (ToolStripMenuItem item in langMenu.DropDownItems)
                {
                    item.Checked = (string)item.Tag == AppConfig.AppLanguage;
                }
            }
        }
    }
}
