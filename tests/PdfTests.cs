/*
 * Tests for the PDF compressor executable, which runs as its own process, and for the PDF view
 * that uses it from the main window. MakePdf builds each input with PdfSharp: two text pages, then
 * one page covered by a noisy 1200 by 900 photo, encrypted when passwords are given. Results are
 * read back with Poppler's pdftotext, pdfimages and pdfinfo through VideoViewTests.Run. As the
 * tests pass them, the arguments are type, input, owner password, user password, output, a number,
 * and an optional watermark flag.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Xunit;
using Zenvitor.DraveVo;
using Zenvitor.DraveVo.Controls;
using static Tests.UiTest;

namespace Tests
{
    public class PdfTests
    {
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        private class DejaVu : IFontResolver
        {
            /// <summary>
            /// Every family, bold or italic, resolves to the single DejaVu Sans face, read from its
            /// usual Linux path.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo("DejaVuSans");

            public byte[] GetFont(string faceName) => File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
        }

        /// <summary>
        /// Two text pages and a page with a noisy photo; encrypted when the passwords are given.
        /// </summary>
        private string MakePdf(string name, string user = null, string owner = null)
        {
            // The resolver is global to PdfSharp, so it is set only if none is set yet, and the
            // first one stays for the whole process.
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new DejaVu();
            }
            string photo = Path.Combine(dir, "photo.jpg");
            using (Bitmap bitmap = new Bitmap(1200, 900))
            {
                // Seed 1 gives the same photo on every run; every third pixel on every third row
                // gets a random red value, and the other pixels stay as the new bitmap left them.
                Random random = new Random(1);
                for (int y = 0; y < 900; y += 3)
                {
                    for (int x = 0; x < 1200; x += 3)
                    {
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), x % 256, y % 256));
                    }
                }
                bitmap.Save(photo, ImageFormat.Jpeg);
            }
            PdfDocument document = new PdfDocument();
            for (int i = 1; i <= 2; i++)
            {
                using (XGraphics graphics = XGraphics.FromPdfPage(document.AddPage()))
                {
                    graphics.DrawString("Text page " + i, new XFont("DejaVu Sans", 20), XBrushes.Black, 50, 80);
                }
            }
            PdfPage photoPage = document.AddPage();
            using (XGraphics graphics = XGraphics.FromPdfPage(photoPage))
            using (XImage image = XImage.FromFile(photo))
            {
                // The photo is stretched over the whole page, measured in points.
                graphics.DrawImage(image, 0, 0, photoPage.Width.Point, photoPage.Height.Point);
            }
            if (user != null)
            {
                document.SecuritySettings.UserPassword = user;
                document.SecuritySettings.OwnerPassword = owner;
                // Encryption is turned on only when a user password is given; the owner password
                // is set from its argument, even when that is null.
                document.SecurityHandler.SetEncryptionToV5();
            }
            string path = Path.Combine(dir, name);
            document.Save(path);
            return path;
        }

        private static string Tool(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WXPdfCompress.exe");
            // Each argument is wrapped in double quotes, so an empty password still reaches the
            // tool as its own empty argument.
            return VideoViewTests.Run(exe, string.Join(" ", args.Select(arg => "\"" + arg + "\"")));
        }

        private static string Poppler(string program, string arguments)
        {
            return VideoViewTests.Run(program, arguments);
        }

        [Fact]
        public void TypeZeroRecompressesTheImagesAndKeepsTheText()
        {
            string input = MakePdf("in.pdf");
            string output = Path.Combine(dir, "out.pdf");

            // Type 0 with empty passwords: the output must be smaller than the input yet still
            // hold the page text.
            Tool("0", input, "", "", output, "30");

            Assert.True(new FileInfo(output).Length < new FileInfo(input).Length);
            Assert.Contains("Text page 2", Poppler("pdftotext", "\"" + output + "\" -"));
        }

        [Fact]
        public void OtherTypesRebuildEveryPageAsAnImage()
        {
            string input = MakePdf("in.pdf");
            string output = Path.Combine(dir, "out.pdf");

            Tool("1", input, "", "", output, "50");

            // pdfimages -list prints two header lines and then one row per image, with the page
            // number in the first column, so pages 1, 2 and 3 with one image each means every page
            // was turned into a picture.
            string[] images = Poppler("pdfimages", "-list \"" + output + "\"").Split('\n').Skip(2).Where(line => line.Trim().Length > 0).ToArray();
            Assert.Equal(new[] { "1", "2", "3" }, images.Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0]));
            Assert.DoesNotContain("Text page", Poppler("pdftotext", "\"" + output + "\" -"));
        }

        [Fact]
        public void PasswordsOpenTheSourceAndEncryptTheOutput()
        {
            string input = MakePdf("secret.pdf", "user1", "owner1");
            string byOwner = Path.Combine(dir, "owner.pdf");
            string byUser = Path.Combine(dir, "user.pdf");

            // The source is opened with the owner password in one run and with the user password
            // in the other; the third argument also becomes the output's owner password.
            Tool("0", input, "owner1", "user1", byOwner, "40");
            Tool("1", input, "wrong", "user1", byUser, "40");

            foreach (var (output, owner) in new[] { (byOwner, "owner1"), (byUser, "wrong") })
            {
                // Without a password, pdfinfo must not show the page count; with the user password
                // it shows AES-256, and with the owner password given to the tool it shows all
                // three pages.
                Assert.DoesNotContain("Pages:", Poppler("pdfinfo", "\"" + output + "\""));
                Assert.Contains("AES-256", Poppler("pdfinfo", "-upw user1 \"" + output + "\""));
                Assert.Contains("Pages:           3", Poppler("pdfinfo", "-opw " + owner + " \"" + output + "\""));
            }
        }

        [Fact]
        public void TheWatermarkFlagStampsEveryPage()
        {
            string output = Path.Combine(dir, "marked.pdf");

            Tool("0", MakePdf("in.pdf"), "", "", output, "60", "1");

            // pdftotext separates pages with form feeds, so the first three pieces are the pages;
            // line breaks are removed so a stamp split over lines still matches.
            string[] pages = Poppler("pdftotext", "-raw \"" + output + "\" -").Split('\f').Take(3).ToArray();
            Assert.All(pages, page => Assert.Contains("WXPdfCompress", page.Replace("\n", "")));
        }

        [Fact]
        public void FewerThanFiveArgumentsWriteNothing()
        {
            string input = MakePdf("in.pdf");

            // With only four arguments there is no output path, and the folder must still hold
            // just the input and the photo that MakePdf wrote.
            Tool("0", input, "", "");

            Assert.Equal(new[] { "in.pdf", "photo.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(name => name));
        }

        [Fact]
        public void ThePdfViewCompressesItsListWithTheChosenOption()
        {
            PdfView view = Field<PdfView>(MainWindowTests.ShownWindow(), "pdfView");
            Answer(DialogResult.Yes, () => Call(view, "btnClear_Click", null, null));
            AppConfig.OutputDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            string input = MakePdf("view.pdf");
            Call(view, "AddDropFile", input);
            // PerformClick raises the click event, so the option's click handler runs rather than
            // only changing the checked state.
            Field<RadioButton>(view, "rbtnOptonSize").PerformClick();
            PdfFile file = (PdfFile)Field<DataGridViewMain>(view, "dgvList").Rows[0].Tag;

            view.StartConvert();
            WaitFor(() => file.CompressProgress == 1 && !view.IsConverting);

            // The output keeps the source file name and goes into the output folder.
            string output = Path.Combine(AppConfig.OutputDir, "view.pdf");
            Assert.True(new FileInfo(output).Length < new FileInfo(input).Length);
            Assert.DoesNotContain("Text page", Poppler("pdftotext", "\"" + output + "\" -"));
            // Once done, column 3 shows a percentage, and behavior.log must count one compress
            // click.
            Assert.EndsWith("%", (string)Field<DataGridViewMain>(view, "dgvList").Rows[0].Cells[3].Value);
            Assert.Contains("{\"click_compressPdf_sum\":1,", File.ReadAllText(Path.Combine(AppConfig.UserAppDataPath, "behavior.log")));

            string large = Path.Combine(dir, "large.pdf");
            File.Copy(input, large);
            Call(view, "AddDropFile", large);
            // The copy is enlarged past PdfFileSizeLimit after it was added to the list, so the
            // refusal with Limit3 comes from the size check when the run starts.
            using (FileStream stream = File.OpenWrite(large))
            {
                stream.SetLength(TrialHelper.PdfFileSizeLimit + 1);
            }
            Assert.Contains(LangEx.Get("Limit3"), Answer(DialogResult.No, view.StartConvert));
        }
    }
}
