/*
 * Reads and writes typed values in a Windows INI file through the kernel32 functions
 * GetPrivateProfileString and WritePrivateProfileString, which the private InnerIni class wraps.
 * Each Get overload turns the raw text into its type and returns the caller's default when the
 * file is missing, the key is blank or parsing fails. Each Write overload first turns its value
 * into text. Nothing is cached, so every call passes the stored path to the Win32 function.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Zenvitor.DraveVo
{
    class Ini
    {
        public string IniFilePath { get; private set; }

        public Ini(string iniFilePath)
        {
            this.IniFilePath = iniFilePath;
        }

        public string Get(string section, string keyName, string defaultValue)
        {
            // Trimming means a value of only spaces counts as blank and yields defaultValue.
            string result = InnerIni.GetINI(section, keyName, defaultValue, IniFilePath).Trim();
            return !string.IsNullOrEmpty(result) ? result : defaultValue;
        }

        public int Get(string section, string keyName, int defaultValue)
        {
            int result;
            // The default goes in as text, so a missing key comes back as that text and parses. A
            // stored value such as "abc" fails TryParse and also returns defaultValue.
            string str = InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath);

            return int.TryParse(str, out result) ? result : defaultValue;
        }

        public float Get(string section, string keyName, float defaultValue)
        {
            float result;
            // Both this parse and the float Write overload use the current culture's number
            // format.
            string str = InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath);

            return float.TryParse(str, out result) ? result : defaultValue;
        }

        public bool Get(string section, string keyName, bool defaultValue)
        {
            // Only the text "true", in any letter case, gives true. Any other non-empty value,
            // such as "1" or "yes", gives false.
            string result = InnerIni.GetINI(section, keyName, defaultValue.ToString(), IniFilePath).ToLower().Trim();
            return !string.IsNullOrEmpty(result) ? result == "true" : defaultValue;
        }

        public Color Get(string section, string keyName, Color defaultValue)
        {
            // An empty default lets a missing key be told apart here. The stored text is a signed
            // ARGB integer as the Color Write overload produces it, so -1 gives opaque white.
            string result = InnerIni.GetINI(section, keyName, "", IniFilePath).Trim();

            if (string.IsNullOrEmpty(result))
            {
                return defaultValue;
            }

            int color;
            if (int.TryParse(result, out color))
            {
                return Color.FromArgb(color);
            }

            return defaultValue;

        }

        public void Write(string section, string keyName, string strValue)
        {
            InnerIni.WriteINI(section, keyName, strValue, IniFilePath);
        }

        public void Write(string section, string keyName, bool boolValue)
        {
            InnerIni.WriteINI(section, keyName, boolValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, int intValue)
        {
            InnerIni.WriteINI(section, keyName, intValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, float floatValue)
        {
            InnerIni.WriteINI(section, keyName, floatValue.ToString(), IniFilePath);
        }

        public void Write(string section, string keyName, Color colValue)
        {
            // Stores the signed 32-bit ARGB value, which is the form the Color Get overload
            // parses.
            InnerIni.WriteINI(section, keyName, colValue.ToArgb().ToString(), IniFilePath);
        }

        private class InnerIni
        {
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern int GetPrivateProfileString(
                string lpApplicationName,
                string lpKeyName,
                string lpDefault,
                System.Text.StringBuilder lpReturnedString,
                int nSize,
                string lpFileName);

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern int WritePrivateProfileString(
                string lpApplicationName,
                string lpKeyName,
                string lpString,
                string lpFileName);


            /// <summary>
            /// 获取INI配置文件中的相关参数
            /// </summary>
            /// <param name="Section">INI文件中的Section</param>
            /// <param name="Key">INI文件中的Section下面的Key</param>
            /// <param name="Value">如果INI文件中的Section及Section下面的Key不存在的话创建一个Section加Key并将Value写入</param>
            /// <param name="FileName">INI文件的全称包含路径及后缀名</param>
            /// <returns></returns>
            public static string GetINI(string Section, string Key, string Value, string FileName)
            {
                // A missing file returns empty text without calling the function, so the typed Get
                // overloads then fall back to their own defaults.
                if (System.IO.File.Exists(FileName))
                {
                    try
                    {
                        System.Text.StringBuilder buffer = null;
                        int SizeCount;
                        // The buffer starts at 2048 characters and doubles (4096, 8192 and so on)
                        // while the returned length reaches capacity minus one, which is how the
                        // function reports a truncated value.
                        int NumByte = 1024;
                        do
                        {
                            NumByte *= 2;
                            buffer = new System.Text.StringBuilder(NumByte);
                            SizeCount = GetPrivateProfileString(Section, Key, Value, buffer, buffer.Capacity, FileName);

                        } while (SizeCount >= buffer.Capacity - 1);

                        return buffer.ToString();
                    }
                    catch
                    {
                    }
                }

                return "";
            }


            /// <summary>
            /// 向INI配置文件写入参数
            /// </summary>
            /// <param name="Section">INI文件中的Section</param>
            /// <param name="Key">INI文件中的Section下面的Key</param>
            /// <param name="Value">如果INI文件中的Section及Section下面的Key不存在的话创建一个Section加Key并将Value写入</param>
            /// <param name="FileName">INI文件的全称包含路径及后缀名</param>
            /// <returns></returns>
            public static long WriteINI(string Section, string Key, string Value, string FileName)
            {
                try
                {
                    // The Win32 function returns nonzero on success and zero on failure. The -1
                    // below marks an exception thrown by the call itself.
                    return WritePrivateProfileString(Section, Key, Value, FileName);
                }
                catch
                {
                }

                return -1;
            }

        } // InnerIni
    }//Ini
}
