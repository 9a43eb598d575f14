/*
 * Tests for the image view: adding files, compression, advanced scaling, the trial limit, the
 * remove button and output naming, all on the shared main window. Before each test the constructor
 * clears the list with a Yes answer, points output at a fresh temp folder, grants three trial
 * images and selects same-as-source format, so every test starts from the same state. MakeImage
 * writes a 400 by 300 gradient picture and adds it to the view; Files reads each grid row's Tag
 * back as an ImageFile. Tests that convert use WaitFor until every file reports progress 1 and the
 * view has stopped converting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenvitor.DraveVo;
using Zenvitor.DraveVo.Controls;
using static Tests.UiTest;

namespace Tests
{
    public class ImageViewTests
    {
        /// <summary>
        /// Each test instance gets its own random folder under the system temp path, so files from
        /// different tests never collide.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly ImageView view;

        public ImageViewTests()
        {
            view = Field<ImageView>(MainWindowTests.ShownWindow(), "imageView");
            Answer(DialogResult.Yes, () => Call(view, "btnClear_Click", null, null));
            AppConfig.OutputDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            // Three is more than any test here adds; the trial test lowers it to zero after adding
            // its file.
            TrialHelper.BalanceCount = 3;
            Field<RadioButton>(view, "rbtnFormatSame").Checked = true;
        }

        private string MakeImage(string name, ImageFormat format)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bitmap = new Bitmap(400, 300))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, 400, 300), Color.Red, Color.Blue, 45))
            {
                graphics.FillRectangle(brush, 0, 0, 400, 300);
                graphics.DrawString(name, SystemFonts.DefaultFont, Brushes.White, 10, 10);
                bitmap.Save(path, format);
            }
            // The picture goes in through AddDropFile, the same handler a dropped file uses.
            Call(view, "AddDropFile", path);
            return path;
        }

        private ImageFile[] Files()
        {
            // Every row's Tag must hold an ImageFile, or the cast throws.
            return Field<DataGridViewMain>(view, "dgvList").Rows.Cast<DataGridViewRow>().Select(row => (ImageFile)row.Tag).ToArray();
        }

        [Fact]
        public void CompressesTheListIntoSmallerJpegsInTheOutputFolder()
        {
            string jpeg = MakeImage("photo.jpg", ImageFormat.Jpeg);
            string png = MakeImage("drawing.png", ImageFormat.Png);
            CicleThumbTrackbar strength = Field<CicleThumbTrackbar>(view, "tbStrength");
            // In WinForms, setting Value raises no Scroll event, so the scroll handler is called
            // by hand to apply strength 9.
            strength.Value = 9;
            Call(view, "tbStrength_Scroll", strength, null);
            Field<RadioButton>(view, "rbtnFormatJpg").Checked = true;

            view.StartConvert();
            WaitFor(() => Files().All(file => file.CompressProgress == 1) && !view.IsConverting);

            foreach (string source in new[] { jpeg, png })
            {
                // Each output keeps its source name with a .jpg extension, so drawing.png becomes
                // drawing.jpg in the output folder.
                string output = Path.Combine(AppConfig.OutputDir, Path.GetFileNameWithoutExtension(source) + ".jpg");
                Assert.True(new FileInfo(output).Length < new FileInfo(source).Length);
                using (Image image = Image.FromFile(output))
                {
                    // Comparing RawFormat's Guid checks that the content really is JPEG, not only
                    // the extension.
                    Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                }
            }
            DataGridViewRow row = Field<DataGridViewMain>(view, "dgvList").Rows[0];
            // Column 3 holds a size ending in KB, and column 5 holds the progress text, which
            // reads 100.0% when done.
            Assert.EndsWith("KB", (string)row.Cells[3].Value);
            Assert.Equal("100.0%", row.Cells[5].Value);
            // The cell is blanked and the progress handler is called again, to check that the
            // handler rewrites the text from the file's progress.
            row.Cells[5].Value = "";
            Call(view, "OnCompressProgressChanged", Files()[0]);
            Assert.Equal("100.0%", row.Cells[5].Value);
        }

        [Fact]
        public void TheAdvancedScaleResizesEveryRow()
        {
            MakeImage("a.png", ImageFormat.Png);
            MakeImage("b.bmp", ImageFormat.Bmp);
            // The settings open from row 1's column 4, but the choice must then apply to every
            // row.
            var cell = Field<DataGridViewMain>(view, "dgvList").Rows[1].Cells[4];
            OnForm("ImageAdvanceSetting", form =>
            {
                // Scale index 2 turns the 400 by 300 pictures into 200 150, and that value is
                // stored as each file's parameter.
                Field<ComboBox>(form, "cBoxScale").SelectedIndex = 2;
                Call(form, "btnSure_Click", null, null);
            }, () => Call(view, "OnImageCellClick", cell, null));
            Assert.All(Files(), file => Assert.Equal("200 150", file.parameter));

            view.StartConvert();
            WaitFor(() => Files().All(file => file.CompressProgress == 1) && !view.IsConverting);

            // Same-format output keeps b.bmp's name and extension, and its pixel size shows the
            // halving reached the file.
            using (Image image = Image.FromFile(Path.Combine(AppConfig.OutputDir, "b.bmp")))
            {
                Assert.Equal(new Size(200, 150), image.Size);
            }
        }

        [Fact]
        public void WithNoFreeImagesLeftTheTrialBlocksTheRun()
        {
            MakeImage("c.jpg", ImageFormat.Jpeg);
            // With no trial images left, the run must refuse with the Limit1 text and write
            // nothing to the output folder.
            TrialHelper.BalanceCount = 0;

            string message = Answer(DialogResult.No, view.StartConvert);

            Assert.Contains(LangEx.Get("Limit1"), message);
            Assert.Empty(Directory.GetFiles(AppConfig.OutputDir));
        }

        [Fact]
        public void TheRemoveButtonTakesTheLastRowAndThenTheOnlyOne()
        {
            MakeImage("first.png", ImageFormat.Png);
            MakeImage("last.png", ImageFormat.Png);
            DataGridViewMain grid = Field<DataGridViewMain>(view, "dgvList");

            // Column 6 is the remove cell; the row count is awaited with WaitFor rather than
            // checked at once.
            ClickCell(grid, 6, 1);
            WaitFor(() => grid.Rows.Count == 1, 10);
            Assert.EndsWith("first.png", Files()[0].FilePath);
            ClickCell(grid, 6, 0);
            WaitFor(() => grid.Rows.Count == 0, 10);
        }

        [Fact]
        public void OutputNamesNeverOverwriteAndOtherFilesAreIgnored()
        {
            string source = Path.Combine(dir, "notes.txt");
            File.WriteAllText(source, "not an image");
            Call(view, "AddDropFile", source);
            // A text file must add no row, whatever its name.
            Assert.Empty(Files());

            // An existing file named notes.jpg, even an empty one, takes that name, so
            // GetOutputFilePath must add " (1)" before the extension.
            File.WriteAllText(Path.Combine(AppConfig.OutputDir, "notes.jpg"), "");
            Assert.Equal(Path.Combine(AppConfig.OutputDir, "notes (1).jpg"), FileNameHelper.GetOutputFilePath(source, "jpg"));
        }
    }
}
