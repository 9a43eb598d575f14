/*
 * Drives the shown main window through reflection to check three settings. The output folder is
 * created when a compress run starts, or the run is refused with a message if it cannot be.
 * Picking a language relabels controls at once. Values in AppConfig survive SaveConfig and
 * LoadConfig. AppConfig is static and shared by every test, so each test sets what it reads.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenvitor.DraveVo;
using static Tests.UiTest;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Each test instance takes the window from MainWindowTests.ShownWindow and calls its
        /// private handlers by name.
        /// </summary>
        private readonly MainForm form = MainWindowTests.ShownWindow();

        [Fact]
        public void AMissingOutputFolderIsCreatedBeforeARunOrRefused()
        {
            // A random folder under temp plus "out" does not exist yet, so the click has to create
            // both levels.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "out");
            AppConfig.OutputDir = folder;
            Call(form, "btnCompress_Click", null, null);
            Assert.True(Directory.Exists(folder));

            File.WriteAllText(Path.Combine(folder, "file"), "");
            // The parent path now names a file, so this folder cannot be created and the click
            // must show a message instead.
            AppConfig.OutputDir = Path.Combine(folder, "file", "out");
            string message = Answer(DialogResult.OK, () => Call(form, "btnCompress_Click", null, null));
            Assert.Contains(LangEx.Get("OutputDirNotExist"), message);
        }

        [Fact]
        public void ChoosingALanguageChangesTheTextsAtOnce()
        {
            ToolStripMenuItem menu = Field<ToolStripMenuItem>(form, "tsmiMainLang");
            ToolStripItem chinese = menu.DropDownItems.Cast<ToolStripItem>().Single(item => (string)item.Tag == "Chinese");
            ToolStripItem english = menu.DropDownItems.Cast<ToolStripItem>().Single(item => (string)item.Tag == "English");
            try
            {
                chinese.PerformClick();
                Assert.Equal("Chinese", AppConfig.AppLanguage);
                Assert.Equal("压缩", Field<Button>(form, "btnCompress").Text);
                Assert.Equal("添加图片", Field<Button>(Field<ImageView>(form, "imageView"), "btnAdd").Text);
                Assert.True(((ToolStripMenuItem)chinese).Checked);
            }
            finally
            {
                // English is restored even if an assertion fails, because other tests compare
                // English texts.
                english.PerformClick();
            }
            Assert.Equal("Compress", Field<Button>(form, "btnCompress").Text);
        }

        [Fact]
        public void SettingsSurviveASaveAndALoad()
        {
            File.Delete(AppConfig.FileConfig);
            AppConfig.OutputDir = "/tmp/out dir";
            AppConfig.ImportVideoDir = "/tmp/videos";
            AppConfig.AppShowImageTip = false;
            AppConfig.SaveConfig();
            // Dropping this line checks that a key missing from the file loads as true.
            File.WriteAllLines(AppConfig.FileConfig, File.ReadAllLines(AppConfig.FileConfig).Where(line => !line.StartsWith("AppShowVideoTip=")));
            AppConfig.OutputDir = AppConfig.ImportVideoDir = null;
            AppConfig.AppShowImageTip = true;

            AppConfig.LoadConfig();

            Assert.Equal("/tmp/out dir", AppConfig.OutputDir);
            Assert.Equal("/tmp/videos", AppConfig.ImportVideoDir);
            Assert.False(AppConfig.AppShowImageTip);
            Assert.True(AppConfig.AppShowVideoTip);
            Assert.Equal("English", AppConfig.AppLanguage);
        }
    }
}
