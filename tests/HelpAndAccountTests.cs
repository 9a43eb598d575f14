/*
 * Tests for the main window's help menu, account button, image tip, closing prompt and second
 * start, all run against the one window that MainWindowTests.ShownWindow returns. Private handlers
 * and fields are reached by name through Call and Field. Answer runs an action with a given dialog
 * result and returns text that the assertions search. OnForm takes a form type name, a body that
 * works on that form and sets its DialogResult, and the action that opens it. Any change made to
 * AppConfig, Passport or CommNative is put back in a finally block, because every later test uses
 * the same window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenvitor.CommUtilities.Native;
using Zenvitor.CommUtilities.Native.Passport;
using Zenvitor.DraveVo;
using Zenvitor.DraveVo.Controls;
using static Tests.UiTest;

namespace Tests
{
    public class HelpAndAccountTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, but ShownWindow returns MainForm.Instance
        /// every time, so all tests share one window.
        /// </summary>
        private readonly MainForm form = MainWindowTests.ShownWindow();

        [Fact]
        public void TheHelpMenuReachesEachService()
        {
            // Only the reply text is checked, with OK as the answer; the phrases expected say the
            // purchase service is unavailable and that there is no newer version.
            Assert.Contains("purchase service is not available", Answer(DialogResult.OK, () => Call(form, "tsmiPurchase_Click", null, null)));
            Assert.Contains("no newer version", Answer(DialogResult.OK, () => Call(form, "tsmiCheckUpdate_Click", null, null)));

            // The labels are copied while the about box is open and asserted after it closes, so
            // they are captured into these locals inside the body.
            string name = null, version = null;
            OnForm("AboutForm", about =>
            {
                name = Field<Label>(about, "lblName").Text;
                version = Field<Label>(about, "lblVersion").Text;
                about.DialogResult = DialogResult.OK;
            }, () => Call(form, "tsmiAbout_Click", null, null));
            Assert.Equal("Zenvitor Compressor", name);
            // The version label must equal App.Version exactly, with nothing added around it.
            Assert.Equal(App.Version, version);

            // A dump file is written to the log folder first, so the last assertion can show that
            // the feedback carries it along with the message; CreateDirectory also returns a
            // folder that already exists.
            string logs = Directory.CreateDirectory(Path.Combine(AppConfig.UserAppDataPath, "log")).FullName;
            File.WriteAllText(Path.Combine(logs, "crash.dmp"), "dump");
            // The feedback window is looked up by the plain type name Form and must hold exactly
            // one TextBox, or Single throws.
            OnForm("Form", feedback =>
            {
                feedback.Controls.OfType<TextBox>().Single().Text = "It works.";
                feedback.DialogResult = DialogResult.OK;
            }, () => Call(form, "tsmiFeedback_Click", null, null));
            // Each send leaves a subfolder under feedback; taking the last one by name picks this
            // run's folder only while the names sort in the order they were created.
            string outbox = Directory.GetDirectories(Path.Combine(AppConfig.UserAppDataPath, "feedback")).OrderBy(dir => dir).Last();
            Assert.Equal("It works.", File.ReadAllText(Path.Combine(outbox, "message.txt")));
            Assert.True(File.Exists(Path.Combine(outbox, "crash.dmp")));
        }

        [Fact]
        public void TheVipButtonFollowsTheAccountAndStandsLeftOfTheAccountButton()
        {
            ImageTextButton vip = Field<ImageTextButton>(form, "btnGetVip");
            ImageButton account = Field<ImageButton>(form, "btnAccount");
            try
            {
                Assert.True(vip.Visible);
                // The VIP button's right edge must equal the account button's left edge minus
                // DpiHelper's X-scaled value of 12.
                Assert.Equal(account.Left - DpiHelper.GetScaledValue(12, ScaleXY.X), vip.Right);

                // Visibility must follow Passport at once, with no extra call: hidden after
                // SetState(true, true), shown again after SetState(false, false).
                Passport.Instance.SetState(true, true);
                Assert.False(vip.Visible);
                Passport.Instance.SetState(false, false);
                Assert.True(vip.Visible);

                // The purchase type is changed on the shared app info, and OnShown is then called
                // by hand so the form reads it again; onlySvipSource must hide the button.
                CommNative.CommAppInfo.PurchaseType = enumPurchaseType.onlySvipSource;
                Call(form, "OnShown", EventArgs.Empty);
                Assert.False(vip.Visible);
            }
            finally
            {
                // The purchase type and sign-in state go back to normal, so later tests see the
                // window as it was first shown.
                CommNative.CommAppInfo.PurchaseType = enumPurchaseType.normal;
                Passport.Instance.SetState(false, false);
            }
        }

        [Fact]
        public void TheAccountButtonWarnsTheOtherChannelOfTheTrial()
        {
            // With the default app type, the text must mention the account service.
            Assert.Contains("account service", Answer(DialogResult.OK, () => Call(form, "btnAccount_Click", null, null)));
            try
            {
                // For the medianavi channel the reply is answered with Yes, and its text must hold
                // both the localized first VIP benefit and the activation service.
                AppConfig.SetAppType("medianavi");
                string texts = Answer(DialogResult.Yes, () => Call(form, "btnAccount_Click", null, null));
                Assert.Contains(LangEx.Get("VipBenefits1"), texts);
                Assert.Contains("activation service", texts);
            }
            finally
            {
                // An empty app type restores the default channel for the other tests.
                AppConfig.SetAppType("");
            }
        }

        [Fact]
        public void TheImageTipStepsToDontShowAgain()
        {
            ImageView view = Field<ImageView>(form, "imageView");
            // The tip is armed through the setting and by clearing the view's private tipShowed
            // field; ShownWindow turns the setting off on every fetch.
            AppConfig.AppShowImageTip = true;
            typeof(ImageView).GetField("tipShowed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(view, false);
            OnForm("ImageTipForm", tip =>
            {
                // At step 0 the click goes to the top-left corner; at any later step it goes to
                // the centre of button4Rect, and once the form closes the setting must be off.
                Point at = Field<int>(tip, "step") == 0 ? Point.Empty : Center(Field<Rectangle>(tip, "button4Rect"));
                Call(tip, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            }, view.ShowTip);

            Assert.False(AppConfig.AppShowImageTip);
        }

        private static Point Center(Rectangle rect)
        {
            // Integer halves: a rectangle at (10, 20) that is 31 by 15 gives (25, 27).
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        [Fact]
        public void ClosingAsksAndNoKeepsTheWindow()
        {
            var no = new CancelEventArgs();
            // Answering No must cancel the close, and the text asked must include the localized
            // ExitConfirm string.
            Assert.Contains(LangEx.Get("ExitConfirm"), Answer(DialogResult.No, () => Call(form, "OnClosing", no)));
            Assert.True(no.Cancel);

            var yes = new CancelEventArgs();
            // Yes must leave Cancel false; calling OnClosing directly only fills the event args,
            // so the shared window stays open.
            Answer(DialogResult.Yes, () => Call(form, "OnClosing", yes));
            Assert.False(yes.Cancel);
        }

        [Fact]
        public void ASecondStartShowsTheRunningWindowAndEnds()
        {
            // The named mutex is held and this window's handle saved, so a second process can see
            // an instance already running and find its window; the window is hidden so that seeing
            // it again is the proof.
            Program.CreateMutex(IntPtr.Zero, true, "Zenvitor.DraveVo.Compress");
            AppConfig.SaveMainWindowHandle(form.Handle.ToInt32());
            form.Hide();

            // UseShellExecute false starts the exe directly, so HasExited and Kill track that same
            // process.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenvitorDraveVo.exe")) { UseShellExecute = false };
            using (Process second = Process.Start(start))
            {
                try
                {
                    // Passes only once the second process has quit and the hidden window is
                    // visible again.
                    WaitFor(() => second.HasExited && form.Visible, 30);
                }
                finally
                {
                    // If the wait failed while the process was still running, it is killed so it
                    // cannot outlive the test run.
                    if (!second.HasExited)
                    {
                        second.Kill();
                    }
                }
            }
        }
    }
}
