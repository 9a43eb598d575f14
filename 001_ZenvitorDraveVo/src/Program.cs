using log4net;
using log4net.Appender;
using log4net.Layout;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Zenvitor.WinAPI;

namespace Zenvitor.DraveVo
{
    static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Loads the settings, starts logging, and runs the main window; a second start only asks
        /// the running window to show itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppConfig.LoadConfig();
            ConfigureLog();

            // The mutex stays held until the program ends.
            CreateMutex(IntPtr.Zero, true, "Zenvitor.DraveVo.Compress");
            if (Marshal.GetLastWin32Error() == ERROR_ALREADY_EXISTS)
            {
                ShowRunningWindow();
                return;
            }

            Account.Initialize();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            log.Info("Started " + App.Version);
            Application.Run(MainForm.Instance);
            AppConfig.SaveConfig();
        }

        private const int ERROR_ALREADY_EXISTS = 183;

        /// <summary>
        /// A named mutex that all processes see; the last error is ERROR_ALREADY_EXISTS when another
        /// process already holds the name.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern IntPtr CreateMutex(IntPtr attributes, bool initialOwner, string name);

        private static void ConfigureLog()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            RollingFileAppender appender = new RollingFileAppender
            {
                File = Path.Combine(AppConfig.UserAppDataPath, "log", "DraveVo.log"),
                AppendToFile = true,
                MaxSizeRollBackups = 5,
                MaximumFileSize = "2MB",
                Layout = layout
            };
            appender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(appender);
        }

        private static void ShowRunningWindow()
        {
            byte[] data = Encoding.Unicode.GetBytes("SHOW_MAIN_WINDOW\0");
            IntPtr buffer = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                Win32.CopyDataStruct cds = new Win32.CopyDataStruct { dwData = IntPtr.Zero, cbData = data.Length, lpData = buffer };
                Win32.SendMessage(new IntPtr(AppConfig.GetMainWindowHandle()), Win32.WM_COPYDATA, IntPtr.Zero, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
