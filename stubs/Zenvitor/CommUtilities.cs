// Stand-in for the maker's common utilities (Zenvitor.CommUtilities): the update server and the
// feedback server are not available here; folders and web pages open with the desktop's opener.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Zenvitor.CommUtilities.Native;

namespace Zenvitor.CommUtilities
{
    public static class Updater
    {
        /// <summary>
        /// There is no update server: a check reports that this version is the newest known.
        /// </summary>
        public static void Check()
        {
            MessageBox.Show("No update server is available in this build; no newer version is known.", "Update",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void CheckSilent()
        {
        }
    }

    /// <summary>
    /// Stand-in for the feedback server: the message and the attached files are kept in the
    /// data folder's feedback folder, one subfolder per submission.
    /// </summary>
    public static class Feedback
    {
        private static readonly List<string> files = new List<string>();

        public static void AddLogFile(string path, bool delete)
        {
            files.Add(path);
        }

        public static void SubmitFeedback()
        {
            using (var form = new Form { Text = "Feedback", Width = 420, Height = 300, StartPosition = FormStartPosition.CenterParent })
            {
                var text = new TextBox { Multiline = true, Dock = DockStyle.Fill };
                var send = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(text);
                form.Controls.Add(send);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    Save(text.Text);
                }
            }
            files.Clear();
        }

        private static string Save(string message)
        {
            string dir = Path.Combine(Config.UserAppDataPath, "feedback", DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "message.txt"), message);
            foreach (string file in files)
            {
                try
                {
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
                }
                catch (IOException)
                {
                }
            }
            return dir;
        }
    }

    public static class FileManager
    {
        public static void OpenLocalUrl(string folder)
        {
            Process.Start("explorer.exe", "\"" + folder + "\"");
        }

        public static void OpenWebUrl(string url)
        {
            Process.Start("explorer.exe", "\"" + url + "\"");
        }
    }

    public static class FileDirectoryHelper
    {
        public static bool TryCreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
