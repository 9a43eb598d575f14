/*
 * Runs the application's main window. Three side buttons choose which of three conversion views
 * fills the content area, and the bottom bar holds the output folder and the compress button. The
 * compress button starts conversion in whichever view is visible. The constructor builds the
 * controls, applies scaled images and registers each button and view pair in the views dictionary.
 * OnLoad then reads the output folder, applies the language strings and layout, and subscribes to
 * language and account events. Views report back through events: a change in converting state
 * toggles the whole bottom bar, and a change in validity updates the compress button for the
 * selected view. Another process can raise the window by sending WM_COPYDATA whose Unicode text
 * starts with SHOW_MAIN_WINDOW.
 */
using Zenvitor.DraveVo.Controls;
using Zenvitor.CommUtilities;
using Zenvitor.CommUtilities.Native;
using Zenvitor.CommUtilities.Native.Passport;
using Zenvitor.WinAPI;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    public class MainForm : Form
    {
        /// <summary>
        /// When true, OnClosing skips its yes/no prompt; tsmiExit_Click sets it just before calling
        /// Close.
        /// </summary>
        private bool exiting;
        private IContainer components;
        private Panel pnlLeft;
        private Panel pnlTop;
        private Panel pnlBottom;
        private Panel pnlContent;
        private MenuStrip menuMain;
        private ToolStripMenuItem tsmiMainOptions;
        private ToolStripMenuItem tsmiMainLang;
        private ToolStripMenuItem tsmiMainHelp;
        private ToolStripMenuItem tsmiPurchase;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiSupport;
        private ToolStripMenuItem tsmiFeedback;
        private ToolStripMenuItem tsmiCheckUpdate;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmiAbout;
        private ImageTextButton btnGetVip;
        private ImageButton btnMessage;
        private ImageButton btnAccount;
        private TextBox txtOutputFolder;
        private Label lblOutput;
        private Button btnCompress;
        private ImageButton btnOpenFolder;
        private ImageButton btnSelectFolder;
        private ViewButton btnImageView;
        private ViewButton btnPdfView;
        private ViewButton btnVideoView;

        /// <summary>
        /// Static, so one pen is shared by all three panel Paint handlers for their one-pixel
        /// separator lines.
        /// </summary>
        private static Pen seperatorPen = new Pen(Color.FromArgb(102, 102, 102));

        /// <summary>
        /// Lazy singleton. The outer null check avoids taking the lock on later reads, and the ??
        /// inside the lock stops two threads that both passed that check from building two forms.
        /// </summary>
        public static MainForm Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (mutex)
                    {
                        instance = instance ?? new MainForm();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Read fresh on each call, in screen coordinates rather than form-client coordinates.
        /// </summary>
        public Rectangle CompressButtonRect
        {
            get 
            {
                return btnCompress.GetBoundsOnScreen();
            }
        }
        private static object mutex = new object();
        private static MainForm instance = null;
        private ImageView imageView;
        private VideoView videoView;
        private PdfView pdfView;

        /// <summary>
        /// Keyed by the side button's Name; each value pairs a button with the view it shows.
        /// InitViews fills it, and the selection and validity handlers walk it to find the selected
        /// pair.
        /// </summary>
        private Dictionary<string, Tuple<ViewButton, IView>> views = new Dictionary<string, Tuple<ViewButton, IView>>();
        private ILog log = LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before LoadVisualStyles
        /// sizes them and InitViews registers them. The language menu appears only when more than
        /// one language exists.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            LoadVisualStyles();
            InitViews();

            tsmiMainOptions.Visible = false;
            tsmiMainLang.Visible = LangEx.LangInfos.Length > 1;
            LanguageHelper.LoadUILangItems(tsmiMainLang);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadConfigs();

            // Called once directly so texts and layout are right before any language event
            // arrives.
            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;

            btnGetVip.Visible = !Account.IsActived;
            UpdateTopButtons();
            // Top buttons are repositioned only when the get-VIP button ends up visible, since
            // UpdateTopButtons gives hidden buttons no room.
            Account.VipMightChanged += () =>
            {
                btnGetVip.Visible = !Account.IsActived;
                if (btnGetVip.Visible)
                {
                    UpdateTopButtons();
                }
            };
            Passport.UIInit(this.Handle, false);
            Account.InitLimites();
        }

        /// <summary>
        /// Places the top buttons right to left from the menu strip's right edge, in order account,
        /// message, get-VIP. Each visible button moves left by a scaled gap plus its own width;
        /// hidden ones are skipped. Example at 96 DPI: menu right 964, gap 12, account width 24
        /// gives x=928. With the message button hidden, get-VIP at width 79 gives 928−12−79=837.
        /// Vertical position is (32−24)/2=4 for the account button.
        /// </summary>
        private void UpdateTopButtons()
        {
            int gap = DpiHelper.GetScaledValue(12, ScaleXY.X);
            int accumutatedWidth = menuMain.Right;
            foreach (var btn in new Control[] { btnAccount, btnMessage, btnGetVip })
            {
                if (btn.Visible)
                {
                    accumutatedWidth -= gap;
                    accumutatedWidth -= btn.Width;
                    btn.Location = new Point(accumutatedWidth, (menuMain.Height - btn.Height) / 2);
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The handle is stored through AppConfig after the window exists on screen.
            AppConfig.SaveMainWindowHandle(this.Handle.ToInt32());
            Updater.CheckSilent();
            // With this purchase type, both purchase entry points are hidden.
            if (CommNative.CommAppInfo.PurchaseType == enumPurchaseType.onlySvipSource)
            {
                tsmiPurchase.Visible = btnGetVip.Visible = false;
            }
        }

        /// <summary>
        /// base.OnClosing runs first. When exiting is false, any answer other than Yes cancels the
        /// close. A different prompt text is used while any of the three views is converting.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!exiting)
            {
                string msg = imageView.IsConverting || videoView.IsConverting || pdfView.IsConverting ? LangEx.Get("ConvertingExitConfirm") : LangEx.Get("ExitConfirm");
                if (MessageBox.Show(this, msg, LangEx.Get("Confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// WM_COPYDATA is consumed here and never reaches the base procedure; every other message
        /// passes through unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == Win32.WM_COPYDATA)
            {
                OnWmCopyData(m);
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        private void pnlBottom_Paint(object sender, PaintEventArgs e)
        {
            // Line along the top edge of the bottom bar.
            e.Graphics.DrawLine(seperatorPen, 0, 0, pnlBottom.Width, 0);
        }

        private void pnlLeft_Paint(object sender, PaintEventArgs e)
        {
            // Width − 1 is the last visible pixel column, so the line sits on the panel's right
            // edge.
            e.Graphics.DrawLine(seperatorPen, pnlLeft.Width - 1, 0, pnlLeft.Width - 1, pnlLeft.Height - 1);
        }

        private void pnlTop_Paint(object sender, PaintEventArgs e)
        {
            // Height − 1 is the last pixel row, drawn into the one-pixel bottom padding of the top
            // panel.
            e.Graphics.DrawLine(seperatorPen, 0, pnlTop.Height - 1, pnlTop.Width, pnlTop.Height - 1);
        }

        /// <summary>
        /// The picker opens at the current output folder only if that folder still exists.
        /// Cancelling, or getting an empty path, leaves both the config and the text box unchanged.
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = LangEx.Get("SelectFolder");
                dlg.ShowNewFolderButton = true;
                dlg.RootFolder = Environment.SpecialFolder.Desktop;
                if (Directory.Exists(AppConfig.OutputDir))
                {
                    dlg.SelectedPath = AppConfig.OutputDir;
                }
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dlg.SelectedPath))
                    {
                        AppConfig.OutputDir = txtOutputFolder.Text = dlg.SelectedPath;
                    }
                }
            }
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            FileManager.OpenLocalUrl(txtOutputFolder.Text);
        }

        private void btnAccount_Click(object sender, EventArgs e)
        {
            // An account from another channel that is not yet activated sees the trial warning
            // instead of the account screen.
            if (Account.IsOtherChannel && !Account.IsActived)
            {
                TrialHelper.WarnTrial(false);
            }
            else
            {
                Account.Display();
            }
        }

        private void btnMessage_Click(object sender, EventArgs e)
        {
            Account.DisplayMessageCenter(this);
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            exiting = true;
            Close();
        }

        private void tsmiSupport_Click(object sender, EventArgs e)
        {
            FileManager.OpenWebUrl(Urls.Support);
        }

        /// <summary>
        /// Attaches every non-dump file from the log folder under user app data, then each .dmp
        /// file, then submits. If reading the folder throws, for example because it is missing, the
        /// error is logged. Feedback is still submitted with whatever was added before the failure.
        /// </summary>
        private void tsmiFeedback_Click(object sender, EventArgs e)
        {
            try
            {
                string dir = Path.Combine(AppConfig.UserAppDataPath, @"log\");
                foreach (var file in Directory.EnumerateFiles(dir, "*"))
                {
                    // Dump files are added once, by the loop below.
                    if (!file.EndsWith(".dmp", StringComparison.OrdinalIgnoreCase))
                    {
                        Feedback.AddLogFile(file, false);
                    }
                }
                DirectoryInfo info = new DirectoryInfo(dir);
                foreach (var file in info.GetFiles("*.dmp"))
                {
                    Feedback.AddLogFile(file.FullName, false);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error in feedback adding log, {0}.", ex.Message);
            }
            Feedback.SubmitFeedback();
        }

        private void tsmiCheckUpdate_Click(object sender, EventArgs e)
        {
            Updater.Check();
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            using (var dlg = new AboutForm())
            {
                dlg.ShowDialog(this);
            }
        }

        private void tsmiPurchase_Click(object sender, EventArgs e)
        {
            Account.Purchase();
        }

        private void btnCompress_Click(object sender, EventArgs e)
        {
            // A missing output folder is created first; if creation fails, an error is shown and
            // no conversion starts.
            if (!Directory.Exists(AppConfig.OutputDir))
            {
                if (!FileDirectoryHelper.TryCreateDirectory(AppConfig.OutputDir))
                {
                    log.WarnFormat("Custom output dir not exist: {0}.", AppConfig.OutputDir ?? string.Empty);
                    // A null OutputDir is shown as an empty string rather than failing the format.
                    MessageBox.Show(this, string.Format("{0}\n{1}", AppConfig.OutputDir ?? string.Empty, LangEx.Get("OutputDirNotExist")),
                        App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }
            }
            // Views are checked in order image, video, PDF; if none is visible, nothing starts.
            if (imageView.Visible)
            {
                imageView.StartConvert();
            }
            else if (videoView.Visible)
            {
                videoView.StartConvert();
            }
            else if (pdfView.Visible)
            {
                pdfView.StartConvert();
            }
        }

        /// <summary>
        /// Reads the copy-data struct from lParam, copies cbData bytes out of the sender's buffer
        /// and decodes them as UTF-16. A zero cbData gives an empty string, which matches nothing.
        /// StartsWith lets trailing characters follow the token. Any parse failure is logged as a
        /// warning and the message is dropped.
        /// </summary>
        private void OnWmCopyData(Message m)
        {
            try
            {
                Win32.CopyDataStruct cds = (Win32.CopyDataStruct)m.GetLParam(typeof(Win32.CopyDataStruct));
                byte[] strbyte = new byte[cds.cbData];
                Marshal.Copy(cds.lpData, strbyte, 0, strbyte.Length);
                string sData = Encoding.Unicode.GetString(strbyte);
                if (sData.StartsWith("SHOW_MAIN_WINDOW"))
                {
                    // Showing is handed to SafeBeginInvokeCallback rather than done inside the
                    // message handler.
                    this.SafeBeginInvokeCallback(() =>
                    {
                        ShowMainWindow();
                    });
                }
            }
            catch (Exception ex)
            {
                log.WarnFormat("Error in Parsing copydata, {0}.", ex.Message);
            }
        }
        private void ShowMainWindow()
        {
            // Visible and Normal come before BringToFront so a hidden or minimized window is
            // restored first.
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        /// <summary>
        /// Dictionary.Add throws if two buttons share a Name. Every view is docked to fill
        /// pnlContent, so only visibility decides which one shows. IsSelected is set only after the
        /// handlers are attached.
        /// </summary>
        private void InitViews()
        {
            views.Add(btnImageView.Name, Tuple.Create(btnImageView, (IView)imageView));
            views.Add(btnVideoView.Name, Tuple.Create(btnVideoView, (IView)videoView));
            views.Add(btnPdfView.Name, Tuple.Create(btnPdfView, (IView)pdfView));

            foreach(var tuple in views.Values)
            {
                tuple.Item2.Dock = DockStyle.Fill;
                tuple.Item2.IsConvertingChanged += OnViewIsConvertingChanged;
                tuple.Item2.ConvertValidChanged += OnViewConvertValidChanged;
                tuple.Item1.Selected += OnViewButtonSelected;
            }

            btnImageView.IsSelected = true;
        }

        /// <summary>
        /// Exactly one button ends up selected, and only its view is visible. The compress button
        /// takes that view's ConvertValid.
        /// </summary>
        private void OnViewButtonSelected(ViewButton sender)
        {
            // Buttons not in the dictionary are ignored. Example: clicking the video button sets
            // image and PDF to unselected and hidden, sets video to selected and visible, and
            // copies videoView.ConvertValid to the compress button.
            if (views.ContainsKey(sender?.Name))
            {
                foreach(var tuple in views.Values)
                {
                    tuple.Item1.IsSelected = tuple.Item2.Visible = sender == tuple.Item1;
                    if (tuple.Item1.IsSelected)
                    {
                        btnCompress.Enabled = tuple.Item2.ConvertValid;
                    }
                }
            }
        }

        /// <summary>
        /// The sender is ignored because all three views are checked. The bottom bar comes back
        /// only when no view is converting.
        /// </summary>
        private void OnViewIsConvertingChanged(IView sender)
        {
            pnlBottom.Enabled = !imageView.IsConverting && !videoView.IsConverting && !pdfView.IsConverting;
        }

        /// <summary>
        /// Only the selected view's validity drives the compress button. A change in a hidden view
        /// re-reads the selected one, leaving the button as it was. The loop stops at the first
        /// selected pair.
        /// </summary>
        private void OnViewConvertValidChanged(IView sender)
        {
            foreach (var tuple in views.Values)
            {
                if (tuple.Item1.IsSelected)
                {
                    btnCompress.Enabled = tuple.Item2.ConvertValid;
                    return;
                }
            }
        }

        private void LoadConfigs()
        {
            txtOutputFolder.Text = AppConfig.OutputDir;
            txtOutputFolder.Visible = btnSelectFolder.Visible = true;
        }

        /// <summary>
        /// Centres the label and text box vertically in the bottom bar and stretches the text box
        /// between them. Example: bar height 52 gives centre 26. With label right 95 and gap 8, the
        /// box starts at 103; select-folder left 611 gives width 611−8−103=500. Rerun on each
        /// language change because the auto-sized label's width follows its text.
        /// </summary>
        private void UpdateLayout()
        {
            this.SuspendLayout();
            int centerY = pnlBottom.Height / 2;
            int gap = DpiHelper.GetScaledValue(8, ScaleXY.X);
            lblOutput.Top = centerY - lblOutput.Height / 2;
            txtOutputFolder.Location = new Point(lblOutput.Right + gap, centerY - txtOutputFolder.Height / 2);
            txtOutputFolder.Width = btnSelectFolder.Left - gap - txtOutputFolder.Left;

            UpdateTopButtons();
            this.ResumeLayout();
        }

        /// <summary>
        /// Base pixel sizes are scaled for the current DPI before images are set. The get-VIP
        /// button uses one image for normal, hover and down.
        /// </summary>
        private void LoadVisualStyles()
        {
            this.Font = Fonts.Font12;
            this.btnGetVip.Font = Fonts.Font12;

            this.Icon = ResMgr.Table.AppIcon;

            this.btnAccount.ImageSize = DpiHelper.GetScaledSize(14, 16);
            this.btnMessage.ImageSize = DpiHelper.GetScaledSize(16, 16);

            this.btnAccount.SetImages(ResMgr.Table.AccountNormal, ResMgr.Table.AccountHover, ResMgr.Table.AccountDown);
            this.btnMessage.SetImages(ResMgr.Table.MessageNormal, ResMgr.Table.MessageHover, ResMgr.Table.MessageDown);

            btnImageView.ImageSize = DpiHelper.GetScaledSize(29, 28);
            btnVideoView.ImageSize = DpiHelper.GetScaledSize(35, 28);
            btnPdfView.ImageSize = DpiHelper.GetScaledSize(37, 34);
            btnImageView.SetImages(ResMgr.Table.ImageViewNormal, ResMgr.Table.ImageViewSlected);
            btnVideoView.SetImages(ResMgr.Table.VideoViewNormal, ResMgr.Table.VideoViewSelected);
            btnPdfView.SetImages(ResMgr.Table.PDFViewNormal, ResMgr.Table.PDFViewSelected);

            btnOpenFolder.ImageSize = DpiHelper.GetScaledSize(16, 16);
            btnSelectFolder.ImageSize = DpiHelper.GetScaledSize(17, 16);
            btnOpenFolder.SetImages(ResMgr.Table.OpenFolderNormal, ResMgr.Table.OpenFolderHover, ResMgr.Table.OpenFolderDown);
            btnSelectFolder.SetImages(ResMgr.Table.SelectFolderNormal, ResMgr.Table.SelectFolderHover, ResMgr.Table.SelectFolderDown);

            btnGetVip.ImageSize = DpiHelper.GetScaledSize(25, 25);
            btnGetVip.SetImages(ResMgr.Table.VIP, ResMgr.Table.VIP, ResMgr.Table.VIP);
        }

        /// <summary>
        /// Accounts from another channel open the activation window; others go to purchase.
        /// </summary>
        private void btnGetVip_Click(object sender, EventArgs e)
        {
            if (Account.IsOtherChannel)
            {
                Account.ShowActiveWindow();
            }
            else
            {
                Account.Purchase();
            }
        }

        /// <summary>
        /// Bold on hover, restored to regular on leave.
        /// </summary>
        private void btnGetVip_MouseEnter(object sender, EventArgs e)
        {
            btnGetVip.Font = Fonts.Font12Bold;
        }

        private void btnGetVip_MouseLeave(object sender, EventArgs e)
        {
            btnGetVip.Font = Fonts.Font12;
        }

        /// <summary>
        /// Re-reads every visible string for the current language, then reruns UpdateLayout because
        /// text widths change. The get-VIP title comes from the common strings for other-channel
        /// accounts.
        /// </summary>
        private void OnLanguageChanged()
        {
            this.Text = App.Name;
            btnImageView.Title = LangEx.Get("ImageViewTitle");
            btnVideoView.Title = LangEx.Get("VideoViewTitle");
            btnPdfView.Title = LangEx.Get("PDFViewTitle");

            btnOpenFolder.SetToolTipText(LangEx.Get("OpenFolder"));
            btnSelectFolder.SetToolTipText(LangEx.Get("SelectFolder"));
            btnAccount.SetToolTipText(LangEx.Get("Account"));
            btnMessage.SetToolTipText(LangEx.Get("Message"));

            tsmiMainLang.Text = LangEx.Get("Language");
            tsmiMainHelp.Text = LangEx.Get("Help");
            tsmiMainOptions.Text = LangEx.Get("Settings");

            tsmiPurchase.Text = LangEx.Get("Purchase");
            tsmiSupport.Text = LangEx.Get("Support");
            tsmiFeedback.Text = LangEx.Get("Feedback");
            tsmiCheckUpdate.Text = LangEx.Get("CheckUpdate");
            tsmiAbout.Text = LangEx.Get("About");

            if (Account.IsOtherChannel)
            {
                btnGetVip.TitleText = Lang.GetComm("ActiveVip");
            }
            else
            {
                btnGetVip.TitleText = LangEx.Get("GetVip");
            }

            lblOutput.Text = LangEx.Get("OutputFolder");
            btnCompress.Text = LangEx.Get("Compress");

            UpdateLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked panels are laid out from the last added. pnlTop and pnlBottom take full width
        /// first, pnlLeft takes the left of what remains, and pnlContent fills the rest. The output
        /// text box is disabled and read-only, so the folder changes only through the picker. The
        /// message button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.btnPdfView = new Zenvitor.DraveVo.Controls.ViewButton();
            this.btnVideoView = new Zenvitor.DraveVo.Controls.ViewButton();
            this.btnImageView = new Zenvitor.DraveVo.Controls.ViewButton();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnGetVip = new Zenvitor.DraveVo.Controls.ImageTextButton();
            this.btnMessage = new Zenvitor.DraveVo.Controls.ImageButton();
            this.btnAccount = new Zenvitor.DraveVo.Controls.ImageButton();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.tsmiMainOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMainLang = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMainHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOpenFolder = new Zenvitor.DraveVo.Controls.ImageButton();
            this.btnSelectFolder = new Zenvitor.DraveVo.Controls.ImageButton();
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.btnCompress = new System.Windows.Forms.Button();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.imageView = new Zenvitor.DraveVo.ImageView();
            this.videoView = new Zenvitor.DraveVo.VideoView();
            this.pdfView = new Zenvitor.DraveVo.PdfView();
            this.pnlLeft.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // pnlLeft
            this.pnlLeft.BackColor = System.Drawing.Color.White;
            this.pnlLeft.Controls.Add(this.btnPdfView);
            this.pnlLeft.Controls.Add(this.btnVideoView);
            this.pnlLeft.Controls.Add(this.btnImageView);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 34);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.pnlLeft.Size = new System.Drawing.Size(162, 515);
            this.pnlLeft.TabIndex = 0;
            this.pnlLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLeft_Paint);
            // btnPdfView
            this.btnPdfView.ImageNormal = null;
            this.btnPdfView.ImageSelected = null;
            this.btnPdfView.IsSelected = false;
            this.btnPdfView.Location = new System.Drawing.Point(1, 200);
            this.btnPdfView.Name = "btnPdfView";
            this.btnPdfView.Size = new System.Drawing.Size(160, 100);
            this.btnPdfView.TabIndex = 2;
            this.btnPdfView.Title = "";
            // btnVideoView
            this.btnVideoView.ImageNormal = null;
            this.btnVideoView.ImageSelected = null;
            this.btnVideoView.IsSelected = false;
            this.btnVideoView.Location = new System.Drawing.Point(1, 100);
            this.btnVideoView.Name = "btnVideoView";
            this.btnVideoView.Size = new System.Drawing.Size(160, 100);
            this.btnVideoView.TabIndex = 1;
            this.btnVideoView.Title = "";
            // btnImageView
            this.btnImageView.ImageNormal = null;
            this.btnImageView.ImageSelected = null;
            this.btnImageView.IsSelected = false;
            this.btnImageView.Location = new System.Drawing.Point(1, 0);
            this.btnImageView.Name = "btnImageView";
            this.btnImageView.Size = new System.Drawing.Size(160, 100);
            this.btnImageView.TabIndex = 0;
            this.btnImageView.Title = "";
            // pnlTop
            this.pnlTop.Controls.Add(this.btnGetVip);
            this.pnlTop.Controls.Add(this.btnMessage);
            this.pnlTop.Controls.Add(this.btnAccount);
            this.pnlTop.Controls.Add(this.menuMain);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.pnlTop.Size = new System.Drawing.Size(964, 34);
            this.pnlTop.TabIndex = 1;
            this.pnlTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTop_Paint);
            // btnGetVip
            this.btnGetVip.AutoSize = true;
            this.btnGetVip.BackColor = System.Drawing.Color.White;
            this.btnGetVip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGetVip.DownTextColor = System.Drawing.Color.Red;
            this.btnGetVip.HoverTextColor = System.Drawing.Color.Red;
            this.btnGetVip.ImageDown = null;
            this.btnGetVip.ImageHover = null;
            this.btnGetVip.ImageNormal = null;
            this.btnGetVip.IsChecked = false;
            this.btnGetVip.Location = new System.Drawing.Point(645, 4);
            this.btnGetVip.Name = "btnGetVip";
            this.btnGetVip.NormalTextColor = System.Drawing.Color.Red;
            this.btnGetVip.Size = new System.Drawing.Size(79, 30);
            this.btnGetVip.TabIndex = 9;
            this.btnGetVip.TitleText = "Get VIP";
            this.btnGetVip.Click += new System.EventHandler(this.btnGetVip_Click);
            this.btnGetVip.MouseEnter += new System.EventHandler(this.btnGetVip_MouseEnter);
            this.btnGetVip.MouseLeave += new System.EventHandler(this.btnGetVip_MouseLeave);
            // btnMessage
            this.btnMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMessage.ImageDown = null;
            this.btnMessage.ImageHover = null;
            this.btnMessage.ImageNormal = null;
            this.btnMessage.IsChecked = false;
            this.btnMessage.Location = new System.Drawing.Point(920, 4);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new System.Drawing.Size(24, 24);
            this.btnMessage.TabIndex = 5;
            this.btnMessage.Visible = false;
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // btnAccount
            this.btnAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccount.ImageDown = null;
            this.btnAccount.ImageHover = null;
            this.btnAccount.ImageNormal = null;
            this.btnAccount.IsChecked = false;
            this.btnAccount.Location = new System.Drawing.Point(888, 4);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(24, 24);
            this.btnAccount.TabIndex = 4;
            this.btnAccount.Click += new System.EventHandler(this.btnAccount_Click);
            // menuMain
            this.menuMain.AutoSize = false;
            this.menuMain.BackColor = System.Drawing.Color.White;
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMainOptions,
            this.tsmiMainLang,
            this.tsmiMainHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(964, 32);
            this.menuMain.TabIndex = 1;
            this.menuMain.Text = "menuStrip1";
            // tsmiMainOptions
            this.tsmiMainOptions.Name = "tsmiMainOptions";
            this.tsmiMainOptions.Size = new System.Drawing.Size(66, 28);
            this.tsmiMainOptions.Text = "Options";
            // tsmiMainLang
            this.tsmiMainLang.Name = "tsmiMainLang";
            this.tsmiMainLang.Size = new System.Drawing.Size(77, 28);
            this.tsmiMainLang.Text = "Language";
            // tsmiMainHelp
            this.tsmiMainHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPurchase,
            this.toolStripSeparator2,
            this.tsmiSupport,
            this.tsmiFeedback,
            this.tsmiCheckUpdate,
            this.toolStripSeparator3,
            this.tsmiAbout});
            this.tsmiMainHelp.Name = "tsmiMainHelp";
            this.tsmiMainHelp.Size = new System.Drawing.Size(47, 28);
            this.tsmiMainHelp.Text = "Help";
            // tsmiPurchase
            this.tsmiPurchase.Name = "tsmiPurchase";
            this.tsmiPurchase.Size = new System.Drawing.Size(154, 22);
            this.tsmiPurchase.Text = "Purchase";
            this.tsmiPurchase.Click += new System.EventHandler(this.tsmiPurchase_Click);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(151, 6);
            // tsmiSupport
            this.tsmiSupport.Name = "tsmiSupport";
            this.tsmiSupport.Size = new System.Drawing.Size(154, 22);
            this.tsmiSupport.Text = "Support";
            this.tsmiSupport.Click += new System.EventHandler(this.tsmiSupport_Click);
            // tsmiFeedback
            this.tsmiFeedback.Name = "tsmiFeedback";
            this.tsmiFeedback.Size = new System.Drawing.Size(154, 22);
            this.tsmiFeedback.Text = "Feedback";
            this.tsmiFeedback.Click += new System.EventHandler(this.tsmiFeedback_Click);
            // tsmiCheckUpdate
            this.tsmiCheckUpdate.Name = "tsmiCheckUpdate";
            this.tsmiCheckUpdate.Size = new System.Drawing.Size(154, 22);
            this.tsmiCheckUpdate.Text = "CheckUpdate";
            this.tsmiCheckUpdate.Click += new System.EventHandler(this.tsmiCheckUpdate_Click);
            // toolStripSeparator3
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(151, 6);
            // tsmiAbout
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(154, 22);
            this.tsmiAbout.Text = "About";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // pnlBottom
            this.pnlBottom.Controls.Add(this.btnOpenFolder);
            this.pnlBottom.Controls.Add(this.btnSelectFolder);
            this.pnlBottom.Controls.Add(this.txtOutputFolder);
            this.pnlBottom.Controls.Add(this.lblOutput);
            this.pnlBottom.Controls.Add(this.btnCompress);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 549);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(964, 52);
            this.pnlBottom.TabIndex = 2;
            this.pnlBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBottom_Paint);
            // btnOpenFolder
            this.btnOpenFolder.ImageDown = null;
            this.btnOpenFolder.ImageHover = null;
            this.btnOpenFolder.ImageNormal = null;
            this.btnOpenFolder.IsChecked = false;
            this.btnOpenFolder.Location = new System.Drawing.Point(645, 15);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(30, 22);
            this.btnOpenFolder.TabIndex = 17;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // btnSelectFolder
            this.btnSelectFolder.ImageDown = null;
            this.btnSelectFolder.ImageHover = null;
            this.btnSelectFolder.ImageNormal = null;
            this.btnSelectFolder.IsChecked = false;
            this.btnSelectFolder.Location = new System.Drawing.Point(611, 15);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(30, 22);
            this.btnSelectFolder.TabIndex = 16;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // txtOutputFolder
            this.txtOutputFolder.Enabled = false;
            this.txtOutputFolder.Location = new System.Drawing.Point(161, 16);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.ReadOnly = true;
            this.txtOutputFolder.Size = new System.Drawing.Size(444, 21);
            this.txtOutputFolder.TabIndex = 15;
            // lblOutput
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(12, 20);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(83, 12);
            this.lblOutput.TabIndex = 12;
            this.lblOutput.Text = "Output folder";
            // btnCompress
            this.btnCompress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompress.Location = new System.Drawing.Point(847, 12);
            this.btnCompress.Name = "btnCompress";
            this.btnCompress.Size = new System.Drawing.Size(105, 28);
            this.btnCompress.TabIndex = 11;
            this.btnCompress.Text = "Compress";
            this.btnCompress.UseVisualStyleBackColor = true;
            this.btnCompress.Click += new System.EventHandler(this.btnCompress_Click);
            // pnlContent
            this.pnlContent.Controls.Add(this.imageView);
            this.pnlContent.Controls.Add(this.videoView);
            this.pnlContent.Controls.Add(this.pdfView);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(162, 34);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(802, 515);
            this.pnlContent.TabIndex = 3;
            // imageView
            this.imageView.AllowDrop = true;
            this.imageView.BackColor = System.Drawing.Color.White;
            this.imageView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageView.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.imageView.Location = new System.Drawing.Point(83, 37);
            this.imageView.Margin = new System.Windows.Forms.Padding(6);
            this.imageView.Name = "imageView";
            this.imageView.Size = new System.Drawing.Size(150, 150);
            this.imageView.TabIndex = 2;
            // videoView
            this.videoView.AllowDrop = true;
            this.videoView.BackColor = System.Drawing.Color.White;
            this.videoView.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.videoView.Location = new System.Drawing.Point(311, 150);
            this.videoView.Margin = new System.Windows.Forms.Padding(6);
            this.videoView.Name = "videoView";
            this.videoView.Size = new System.Drawing.Size(150, 150);
            this.videoView.TabIndex = 1;
            // pdfView
            this.pdfView.AllowDrop = true;
            this.pdfView.BackColor = System.Drawing.Color.White;
            this.pdfView.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.pdfView.Location = new System.Drawing.Point(540, 265);
            this.pdfView.Name = "pdfView";
            this.pdfView.Size = new System.Drawing.Size(150, 150);
            this.pdfView.TabIndex = 0;
            // MainForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(964, 601);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.MinimumSize = new System.Drawing.Size(980, 640);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.pnlLeft.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
