/*
 * Builds short clips with ffmpeg, adds them to the video list of the shown window, and checks the
 * outputs with ffprobe and the list's row data. Each test gets its own temp folder. The
 * constructor empties the list, answering Yes to its confirmation, points output to an out
 * subfolder and selects MP4, so rows from other tests do not carry over. Dialogs opened by a cell
 * click are handled through OnForm while the click runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenvitor.DraveVo;
using Zenvitor.DraveVo.Controls;
using static Tests.UiTest;

namespace Tests
{
    public class VideoViewTests
    {
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly VideoView view;

        public VideoViewTests()
        {
            view = Field<VideoView>(MainWindowTests.ShownWindow(), "videoView");
            Answer(DialogResult.Yes, () => Call(view, "btnClear_Click", null, null));
            AppConfig.OutputDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            Field<RadioButton>(view, "rbtnFormatMp4").Checked = true;
        }

        public static string Run(string program, string arguments)
        {
            // Standard output is read to its end before WaitForExit, so a full pipe cannot stall
            // the child while the test waits on it.
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private string MakeVideo(string name, bool audio)
        {
            string path = Path.Combine(dir, name);
            // The clip is a 2 second, 640x480 test pattern at 25 frames per second and 1000k video
            // bitrate. With audio, a 44100 Hz sine tone is added as a second input.
            Run("ffmpeg", "-v error -y -f lavfi -i testsrc=size=640x480:rate=25 " + (audio ? "-f lavfi -i sine=sample_rate=44100 " : "")
                + "-t 2 -b:v 1000k \"" + path + "\"");
            Call(view, "AddDropFile", path);
            return path;
        }

        private static JObject Probe(string path)
        {
            return JObject.Parse(Run("ffprobe", "-v quiet -print_format json -show_streams \"" + path + "\""));
        }

        private VideoFile[] Files()
        {
            return Field<DataGridViewMain>(view, "dgvList").Rows.Cast<DataGridViewRow>().Select(row => (VideoFile)row.Tag).ToArray();
        }

        private void Convert()
        {
            view.StartConvert();
            // Waits until every row reports progress 1 and IsConverting is false, failing after
            // the default 60 seconds.
            WaitFor(() => Files().All(file => file.CompressProgress == 1) && !view.IsConverting);
        }

        [Fact]
        public void EncodesTheListIntoMp4FilesWithTheirStreams()
        {
            MakeVideo("tone.mkv", true);
            MakeVideo("silent.avi", false);
            // Written with a Windows separator, as the default output folder is.
            AppConfig.OutputDir = dir + "\\out";

            Convert();

            // The outputs are looked for under dir/out with the platform separator, each named
            // after its source with an .mp4 extension.
            var tone = Probe(Path.Combine(dir, "out", "tone.mp4"))["streams"].Select(s => (string)s["codec_type"]);
            var silent = Probe(Path.Combine(dir, "out", "silent.mp4"))["streams"].Select(s => (string)s["codec_type"]);
            Assert.Equal(new[] { "video", "audio" }, tone);
            Assert.Equal(new[] { "video" }, silent);
            // Column 4 of the first row shows the finished progress as text.
            Assert.Equal("100.0%", Field<DataGridViewMain>(view, "dgvList").Rows[0].Cells[4].Value);
        }

        [Fact]
        public void TheSettingsChosenInTheAdvancedDialogReachTheEncoder()
        {
            MakeVideo("clip.mp4", true);
            var cell = Field<DataGridViewMain>(view, "dgvList").Rows[0].Cells[3];
            OnForm("VideoAdvanceSetting", form =>
            {
                var resolution = Field<ComboBox>(form, "cBoxResolution");
                // Items are Selection objects, so the 320x240 entry is found by its displayText
                // rather than by position.
                resolution.SelectedIndex = resolution.Items.Cast<object>().ToList()
                    .FindIndex(item => ((Zenvitor.DraveVo.Forms.VideoAdvanceSetting.Selection)item).displayText == "320x240");
                Field<ComboBox>(form, "cBoxSample").SelectedIndex = 0;
                Call(form, "btnSure_Click", null, null);
            }, () => Call(view, "OnVideoSizeCellClick", cell, null));

            Convert();

            var streams = Probe(Path.Combine(AppConfig.OutputDir, "clip.mp4"))["streams"];
            Assert.Equal(320, (int)streams[0]["width"]);
            // The sample rate of 8000 comes from index 0 of the sample list chosen above.
            Assert.Equal(8000, (int)streams[1]["sample_rate"]);
        }

        [Fact]
        public void TheAdvancedDialogReopensOnTheSavedBitrateAndGivesTheEncoderANumber()
        {
            MakeVideo("custom.mp4", true);
            var cell = Field<DataGridViewMain>(view, "dgvList").Rows[0].Cells[3];
            VideoFile file = Files()[0];
            OnForm("VideoAdvanceSetting", form =>
            {
                var resolution = Field<ComboBox>(form, "cBoxResolution");
                resolution.SelectedIndex = resolution.Items.Count - 1;
                Field<TextBox>(form, "txtWidth").Text = "320";
                Field<ComboBox>(form, "cBoxBit").SelectedIndex = 1;
                Call(form, "btnSure_Click", null, null);
            }, () => Call(view, "OnVideoSizeCellClick", cell, null));
            int reopened = -1;
            OnForm("VideoAdvanceSetting", form =>
            {
                var bit = Field<ComboBox>(form, "cBoxBit");
                // The timer can call this handler more than once while the dialog is open, so only
                // the first call records the index the dialog opened on.
                reopened = reopened < 0 ? bit.SelectedIndex : reopened;
                bit.SelectedIndex = bit.Items.Count - 1;
                Call(form, "btnSure_Click", null, null);
            }, () => Call(view, "OnVideoSizeCellClick", cell, null));

            Assert.Equal(1, reopened);
            // A width of 320 on a 640x480 source gives a height of 240 by the aspect ratio. The
            // next value must be the first videoBps entry once the last bit item has been chosen.
            Assert.StartsWith(" 320 240 " + file.VideoInfo.VideoConvertInfo.videoBps[0] + " ", file.CompressParameter);
        }

        [Fact]
        public void ASizeTypedIntoTheCellIsKeptAndItsEditorGoesWithTheRow()
        {
            // Shows the video view so the grid's cells have a display rectangle for ClickCell to
            // hit.
            Call(Field<ViewButton>(MainWindowTests.ShownWindow(), "btnVideoView"), "OnClick", EventArgs.Empty);
            MakeVideo("typed.mp4", true);
            DataGridViewMain grid = Field<DataGridViewMain>(view, "dgvList");
            VideoFile file = Files()[0];
            grid.CurrentCell = grid.Rows[0].Cells[2];
            grid.BeginEdit(true);
            var range = (FileCompressedSize)grid.Rows[0].Cells[2].Value;
            // This is the midpoint of the allowed range, rounded to two places; for example, a
            // range of 1.00 to 2.50 gives 1.75.
            double chosen = Math.Round((range.MinCompressedSize + range.MaxCompressedSize) / 2, 2);

            Field<NumericUpDown>(grid.EditingControl, "nudSize").Value = (decimal)chosen;

            // Setting the editor's value must by itself update CompressParameter to the source
            // size followed by the estimate for that size.
            Assert.Equal(" 640 480 " + VideoInfo.Get(file.VideoInfo.Json, chosen, true, 1), file.CompressParameter);
            // Clicking column 5 must remove the row, and the editor must then be hidden rather
            // than left on the removed row.
            ClickCell(grid, 5, 0);
            WaitFor(() => grid.Rows.Count == 0, 10);
            Assert.False(grid.EditingControl.Visible);
        }

        [Fact]
        public void TheEstimateAimsAtTheRequestedSize()
        {
            VideoFile file = new VideoFile(MakeVideo("aim.mp4", true));
            string[] values = VideoInfo.Get(file.VideoInfo.Json, 0.5, true, 1).Split(' ');
            Assert.Equal(4, values.Length);
            // Fields 0 and 2 must sum to between 2000 and 2100. Field 1 must be the clip's frame
            // rate of 25, and field 3 its sample rate of 44100.
            Assert.InRange(int.Parse(values[0]) + int.Parse(values[2]), 2000, 2100);
            Assert.Equal("25", values[1]);
            Assert.Equal("44100", values[3]);
            Assert.Equal("-1 -1 -1 -1", VideoInfo.Get(file.VideoInfo.Json, 0.5, false, 1));
        }

        [Fact]
        public void ALargeVideoIsBlockedForTheTrial()
        {
            string path = Path.Combine(dir, "large.mp4");
            using (FileStream stream = File.Create(path))
            {
                // SetLength makes a file one byte over the trial limit without writing any data.
                stream.SetLength(TrialHelper.VideoFileSizeLimit + 1);
            }
            Call(view, "AddDropFile", path);

            // The limit message is answered No, and no file may then appear in the output folder.
            string message = Answer(DialogResult.No, view.StartConvert);

            Assert.Contains(LangEx.Get("Limit2"), message);
            Assert.Empty(Directory.GetFiles(AppConfig.OutputDir));
        }
    }
}
