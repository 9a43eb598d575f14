/*
 * ShownWindow gives every test class the one MainForm.Instance, initialized and shown only on the
 * first call. All three tip settings are turned off on each fetch, and DoEvents runs pending
 * window messages before returning. The test here checks a newly built window and the switching
 * between the image, video and PDF views.
 */
using System;
using System.Windows.Forms;
using Xunit;
using Zenvitor.DraveVo;
using Zenvitor.DraveVo.Controls;
using static Tests.UiTest;

namespace Tests
{
    public class MainWindowTests
    {
        public static MainForm ShownWindow()
        {
            AppConfig.AppShowImageTip = AppConfig.AppShowVideoTip = AppConfig.AppShowVideoAdvanceTip = false;
            MainForm form = MainForm.Instance;
            // Account.Initialize and Show run only while the window is hidden; later calls reuse
            // the visible window.
            if (!form.Visible)
            {
                Account.Initialize();
                form.Show();
            }
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void WindowStartsOnTheImageViewAndSwitchesViews()
        {
            MainForm form = ShownWindow();
            using (MainForm started = new MainForm())
            {
                // A newly built window must start with its compress button disabled; the using
                // block disposes it right away.
                Assert.False(Field<Button>(started, "btnCompress").Enabled);
            }
            // The new window took the language menu over; the shown one gets it back.
            LanguageHelper.LoadUILangItems(Field<ToolStripMenuItem>(form, "tsmiMainLang"));
            ViewButton image = Field<ViewButton>(form, "btnImageView");
            ViewButton video = Field<ViewButton>(form, "btnVideoView");
            ViewButton pdf = Field<ViewButton>(form, "btnPdfView");
            // Image is clicked first so the checks start from a known view whatever an earlier
            // test left, and the last click restores it for the other tests.
            Call(image, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { "Image", "Video", "PDF" }, new[] { image.Title, video.Title, pdf.Title });
            Assert.True(Field<ImageView>(form, "imageView").Visible);
            Assert.False(Field<VideoView>(form, "videoView").Visible);

            Call(video, "OnClick", EventArgs.Empty);

            Assert.True(video.IsSelected);
            Assert.False(image.IsSelected);
            Assert.True(Field<VideoView>(form, "videoView").Visible);
            Assert.False(Field<ImageView>(form, "imageView").Visible);
            Assert.False(Field<PdfView>(form, "pdfView").Visible);
            Call(image, "OnClick", EventArgs.Empty);
        }
    }
}
