/*
 * Manages a list of videos to compress. Files arrive through the add buttons, a recursive folder
 * scan, drag and drop, or a click on the empty view, and each one becomes a grid row tagged with
 * its VideoFile. videoFiles maps each path to its row, so duplicates are skipped and progress
 * callbacks can find the row to update. The strength slider (1 to 9) and the chosen output size
 * feed a per-row estimate between a minimum and a maximum size. StartConvert records usage counts,
 * collects the rows that have both a target size and an estimate, and hands them to InterConvert
 * on a background task. InterConvert compresses the files one at a time and sends progress back to
 * the UI thread through SafeInvokeCallback.
 */
using Zenvitor.DraveVo.Controls;
using Zenvitor.DraveVo.Forms;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Zenvitor.DraveVo.BehaviorData;

namespace Zenvitor.DraveVo
{
    public partial class VideoView : BaseView
    {
        /// <summary>
        /// Logs folder-scan failures, per-file compression failures and out-of-range strength
        /// values.
        /// </summary>
        ILog log = LogManager.GetLogger(typeof(VideoView));

        /// <summary>
        /// Indices follow the designer's column order: 0 file, 1 file size, 2 compressed size, 3
        /// video size, 4 status, 5 remove button. Reordering the columns means updating these and
        /// the literal 4 in OnCompressProgressChanged.
        /// </summary>
        readonly int sizeColumnIndex = 3;
        readonly int compressedSizeColumnIndex = 2;
        readonly int deleteColumnIndex = 5;
        /// <summary>
        /// Height given to each new row in AddVideoFile. dgvList_RowsAdded then sets every added
        /// row to a scaled 40, so this value only holds until that handler runs.
        /// </summary>
        readonly int rowHeight = DpiHelper.GetScaledValue(32, ScaleXY.Y);
        /// <summary>
        /// Tooltip for the help icon. Its delays are set in LoadVisualStyles and its text is set
        /// again on each language change.
        /// </summary>
        ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Maps a file path, exactly as it was given, to its grid row. The default comparer is
        /// case-sensitive, so paths that differ only in letter case are kept apart. It is filled in
        /// dgvList_RowsAdded and emptied by RemoveFileFromRows and btnClear_Click. StartConvert,
        /// the strength slider and the progress callbacks all go through it rather than through
        /// dgvList.Rows.
        /// </summary>
        Dictionary<string, DataGridViewRow> videoFiles = new Dictionary<string, DataGridViewRow>();
        /// <summary>
        /// Mirrors tbStrength.Value, which ranges from 1 to 9; the default of 5 matches the
        /// designer value. Both places that use it reset it to 5 if it falls outside 1..9, so the
        /// estimate formula never sees a value outside that range.
        /// </summary>
        private int compressStrength = 5;

        /// <summary>
        /// Becomes true the first time StartConvert records usage data, so the per-user click count
        /// is added only once for each instance of this view.
        /// </summary>
        bool clicked = false;
        /// <summary>
        /// The row whose output-size menu is being opened. menuVideoSize_Opening reads it, and
        /// OnVideoSizeMenuItemClick uses it once and then clears it.
        /// </summary>
        DataGridViewRow sizeChoosingRow;

        /// <summary>
        /// Buckets files by byte size for usage counts. The L suffix keeps each product in long:
        /// for example, 4L * 1024 * 1024 * 1024 is 4,294,967,296, which is larger than
        /// int.MaxValue. AddVideoFile fills the counts through BehaviorData.FileSizeAdder, and
        /// StartConvert reports every non-zero bucket under its Introduce suffix.
        /// </summary>
        List<FileSizeBehavior> fileSizeBehaviors = new List<FileSizeBehavior>()
        {
            new FileSizeBehavior(){ Introduce = "0_20M", MinSize = 0L, MaxSize = 20L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "20M_50M", MinSize = 20L * 1024 * 1024, MaxSize = 50L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "50M_100M", MinSize = 50L * 1024 * 1024, MaxSize = 100L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "100M_200M", MinSize = 100L * 1024 * 1024, MaxSize = 200L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "200M_300M", MinSize = 200L * 1024 * 1024, MaxSize = 300L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "300M_500M", MinSize = 300L * 1024 * 1024, MaxSize = 500L * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "500M_1G", MinSize = 500L * 1024 * 1024, MaxSize = 1L * 1024 * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "1G_4G", MinSize = 1L * 1024 * 1024 *1024, MaxSize = 4L * 1024 * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "4G_8G", MinSize = 4L * 1024 * 1024 *1024, MaxSize = 8L * 1024 * 1024 * 1024 },
            new FileSizeBehavior(){ Introduce = "8G_", MinSize = 8L * 1024 * 1024 *1024, MaxSize = long.MaxValue }
        };
        /// <summary>
        /// Buckets files by the longer side of the video, because AddVideoFile passes
        /// Math.Max(width, height). A 1920x1080 video gives 1920, which lies inside the 1080_2K
        /// range.
        /// </summary>
        List<ResolutioneBehavior> resolutioneBehaviors = new List<ResolutioneBehavior>()
        {
            new ResolutioneBehavior(){Introduce="360",MinLength=0,MaxLength=360},
            new ResolutioneBehavior(){Introduce="360_720",MinLength=360,MaxLength=720},
            new ResolutioneBehavior(){Introduce="720_1080",MinLength=720,MaxLength=1080},
            new ResolutioneBehavior(){Introduce="1080_2K",MinLength=1080,MaxLength=2048},
            new ResolutioneBehavior(){Introduce="2K_4K",MinLength=2048,MaxLength=4096},
            new ResolutioneBehavior(){Introduce="4K_",MinLength=4096,MaxLength=int.MaxValue}
        };
        /// <summary>
        /// Buckets files by extension. Counts are added through BehaviorData.ExtensionAdder and
        /// reported in StartConvert with the Introduce text appended to the format key.
        /// </summary>
        List<ExtensionBehavior> extensionBehaviors = new List<ExtensionBehavior>()
        {
            new ExtensionBehavior(){Introduce="mp4",Ext=".mp4"},
            new ExtensionBehavior(){Introduce="mov",Ext=".mov"},
            new ExtensionBehavior(){Introduce="flv",Ext=".flv"},
            new ExtensionBehavior(){Introduce="wmv",Ext=".wmv"},
            new ExtensionBehavior(){Introduce="avi",Ext=".avi"},
            new ExtensionBehavior(){Introduce="rmvb",Ext=".rmvb"},
            new ExtensionBehavior(){Introduce="mkv",Ext=".mkv"},
            new ExtensionBehavior(){Introduce="other",Ext=".other"},
        };
        /// <summary>
        /// LoadVisualStyles must run after InitializeComponent, because it touches dgvList's
        /// columns and picHelp, which the designer code creates.
        /// </summary>
        public VideoView()
        {
            InitializeComponent();
            LoadVisualStyles();
        }

        protected override DataGridView DgvList
        {
            get { return dgvList; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Adds the preset size items after the designer's Original item and separator.
            // UpdatePresetSizes replaces this list each time the menu opens.
            InitPresetSizes();
        }

        /// <summary>
        /// Every item's Tag holds the VideoSize that OnVideoSizeMenuItemClick will apply to the
        /// row.
        /// </summary>
        private void InitPresetSizes()
        {
            foreach (var size in VideoFileHelper.PresetVideoSizes)
            {
                ToolStripMenuItem item = new ToolStripMenuItem()
                {
                    Text = size.ToString(),
                    Tag = size
                };
                item.Click += OnVideoSizeMenuItemClick;
                menuVideoSize.Items.Add(item);
            }

            // This is the only place here that plain-adds this handler. UpdatePresetSizes removes
            // it before adding it again, so it stays attached exactly once.
            mvsiOriginal.Click += OnVideoSizeMenuItemClick;
        }

        /// <summary>
        /// Rebuilds the size menu for one source video. A 3gp file gets only the ThreegpVideoSize
        /// entries, with no Original item. Any other file gets Original, the separator, and every
        /// NormalVideoSizes entry whose aspect ratio matches the source. If none match, the menu
        /// falls back to the full preset list.
        /// </summary>
        private void UpdatePresetSizes(int width, int height, bool is3gp)
        {
            menuVideoSize.Items.Clear();

            if (is3gp)
            {
                foreach (var size in VideoFileHelper.ThreegpVideoSize)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem()
                    {
                        Text = size.ToString(),
                        Tag = size
                    };
                    item.Click += OnVideoSizeMenuItemClick;
                    menuVideoSize.Items.Add(item);
                }
                return;
            }

            menuVideoSize.Items.AddRange(new ToolStripItem[]
            {
                mvsiOriginal, toolStripSeparator1
            });

            foreach (var size in VideoFileHelper.NormalVideoSizes)
            {
                // Both ratios come from the same kind of double division, and IEEE division is
                // correctly rounded, so equal fractions give identical doubles. For example,
                // 1920x1080 matches 1280x720, but 1920x1088 matches neither.
                if (width / (double)height == size.Width / (double)size.Height)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem()
                    {
                        Text = size.ToString(),
                        Tag = size
                    };
                    item.Click += OnVideoSizeMenuItemClick;
                    menuVideoSize.Items.Add(item);
                }
            }

            // A count below 3 means only Original and the separator were added, which happens when
            // no normal size has the source's aspect ratio.
            if (menuVideoSize.Items.Count < 3)
            {
                foreach (var size in VideoFileHelper.PresetVideoSizes)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem()
                    {
                        Text = size.ToString(),
                        Tag = size
                    };
                    item.Click += OnVideoSizeMenuItemClick;
                    menuVideoSize.Items.Add(item);
                }
            }

            // Removing the handler before adding it keeps a single subscription, however many
            // times the menu is rebuilt.
            mvsiOriginal.Click -= OnVideoSizeMenuItemClick;
            mvsiOriginal.Click += OnVideoSizeMenuItemClick;
        }

        /// <summary>
        /// A click only opens the file dialog while the grid is hidden. Once files exist, the grid
        /// is docked to fill the area above the bottom panel and receives the clicks itself.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (!dgvList.Visible)
            {
                AddVideos();
            }
        }

        /// <summary>
        /// Draws the empty-list hint: an image centred horizontally at a scaled y of 130, then one
        /// line of text a scaled 40 pixels below the image, centred across the full width. The
        /// visible grid covers this drawing once rows exist.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var imgSize = DpiHelper.GetScaledSize(66, 63);
            int top = DpiHelper.GetScaledValue(130, ScaleXY.Y);

            int imgY = top;
            e.Graphics.DrawImage(ResMgr.Table.VideoTipImage, (this.Width - imgSize.Width) / 2, imgY, imgSize.Width, imgSize.Height);

            int textY = imgY + imgSize.Height
                + DpiHelper.GetScaledValue(40, ScaleXY.Y);
            int lineHeight = DpiHelper.GetScaledValue(21, ScaleXY.Y);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(40, 107, 255)))
            {
                e.Graphics.DrawString(LangEx.Get("VideoAddTip"), Fonts.Font18, brush,
                    new Rectangle(0, textY, Width, lineHeight),
                    StrFormat.BothCentered);
            }
        }

        /// <summary>
        /// InterConvert changes IsConverting from a background task, so the UI changes are routed
        /// through SafeInvokeCallback. The grid becomes read-only while converting. Every column
        /// except the compressed-size column is marked read-only, and nothing here sets them back.
        /// </summary>
        protected override void OnIsConvertingChanged()
        {
            this.SafeInvokeCallback(new MethodInvoker(() =>
            {
                dgvList.ReadOnly = this.IsConverting;

                for (int i = 0; i < dgvList.Columns.Count; i++)
                {
                    if (i != compressedSizeColumnIndex)
                    {
                        dgvList.Columns[i].ReadOnly = true; //不能编辑

                    }
                }

                pnlBottom.Enabled = !IsConverting;

                // Convert is offered only when no conversion is running and at least one row
                // exists. The same rule is applied after every add, remove and clear.
                this.ConvertValid = !IsConverting && dgvList.RowCount > 0;
            }));
            base.OnIsConvertingChanged();
        }

        /// <summary>
        /// Dropped files go through the same checks as files from the dialog: they must be video
        /// files and must not already be in the list.
        /// </summary>
        protected override void AddDropFile(string file)
        {
            AddVideoFile(file);
        }

        /// <summary>
        /// Draws a one-pixel separator line along the top edge of the bottom panel.
        /// </summary>
        private void pnlBottom_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(102, 102, 102)))
            {
                e.Graphics.DrawLine(pen, 0, 0, pnlBottom.Width, 0);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddVideos();
        }

        /// <summary>
        /// Adds every video file under the chosen folder, including all subfolders. Nothing happens
        /// if the dialog is cancelled.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            // Select directory to add.
            string directory = null;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog()
            {
                Description = LangEx.Get("SelectFolder"),
                ShowNewFolderButton = false,
                RootFolder = Environment.SpecialFolder.Desktop
            })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    directory = dialog.SelectedPath;
                }
            }

            if (!String.IsNullOrEmpty(directory))
            {
                try
                {
                    // GetFiles builds the whole list before the loop starts. If it throws, for
                    // example on a subfolder that cannot be read, no file is added. If
                    // AddVideoFile throws partway through, the files added before it stay in the
                    // list. Either way the error is only logged.
                    foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                    {
                        if (VideoFileHelper.IsVideoFile(file))
                        {
                            AddVideoFile(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error in adding videos in dir: {0}, {1}.", directory, ex.Message);
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the list only after a Yes answer. The dictionary and the rows are cleared
            // together so that they stay in step.
            if (MessageBox.Show(this.FindForm(),
                LangEx.Get("SureToClearList"),
                App.Name,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                videoFiles.Clear();
                dgvList.Rows.Clear();

                this.ConvertValid = !IsConverting && dgvList.RowCount > 0;
            }
        }

        /// <summary>
        /// Runs for every row from e.RowIndex to the end of the grid. For each row it refreshes the
        /// cells from the tagged VideoFile, records the path, sets the first size estimate, and
        /// wires the size and remove cells. Handlers are removed before being added, so a row that
        /// passes through here again still holds only one subscription.
        /// </summary>
        private void dgvList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = e.RowIndex; i >= 0 && i < dgvList.Rows.Count; i++)
            {
                DataGridViewRow row = dgvList.Rows[i];
                row.UpdateVideoFile();
                row.Height = DpiHelper.GetScaledValue(40, ScaleXY.X);

                // Update the videoFiles dictionary.
                VideoFile vf = row.Tag as VideoFile;
                if (vf != null && vf.FilePath != null)
                {
                    // A new path gets an entry and an initial estimate. A path already present
                    // only has its entry pointed at this row, and its estimate is left unchanged.
                    if (!videoFiles.ContainsKey(vf.FilePath))
                    {
                        videoFiles.Add(vf.FilePath, row);

                        //根据压缩强度重新设置预计压缩大小
                        DataGridViewCompressedSizeCell compressSizeCell = row.Cells[compressedSizeColumnIndex] as DataGridViewCompressedSizeCell;
                        if(compressSizeCell!=null)
                        {
                            if(compressStrength>9 || compressStrength<1)
                            {
                                log.Error(string.Format("Warn value compressStrength! {0}", compressStrength));
                                compressStrength = 5;
                            }
                            // rate is the target width over the source width. The bounds are
                            // scaled by rate squared, following the change in pixel area. The
                            // estimate moves from about 8/9 of the range at strength 1 down to min
                            // at strength 9. Example: min 10, max 100, strength 5 gives 90 * 4 / 9
                            // + 10 = 50. At rate 0.5, min and max are first quartered.
                            double rate = (double)vf.CompressSize.Width / vf.VideoSize.Width;
                            double min = vf.VideoInfo.VideoConvertInfo.minSize * rate * rate;
                            double max = vf.VideoInfo.VideoConvertInfo.maxSize * rate * rate;
                            double compress = ((max - min) * (9 - compressStrength)) / 9 + min;
                            compressSizeCell.Value = new FileCompressedSize(max, min, compress);
                        }
                        compressSizeCell.Invalidate();
                    }
                    else
                    {
                        // Update old one.
                        videoFiles[vf.FilePath] = row;
                    }
                }

                var vsCell = row.Cells[sizeColumnIndex] as DataGridViewVideoSizeCell;
                if (vsCell != null)
                {
                    // A .3gp file whose size is not one of the five listed sizes is shown as
                    // 1408x1152. Any other file shows its own video size.
                    if (vf.VideoExtention.ToLower() == ".3gp"
                        && !((vf.VideoSize.Width == 1408 && vf.VideoSize.Height == 1152)
                            || (vf.VideoSize.Width == 704 && vf.VideoSize.Height == 576)
                            || (vf.VideoSize.Width == 352 && vf.VideoSize.Height == 288)
                            || (vf.VideoSize.Width == 176 && vf.VideoSize.Height == 144)
                            || (vf.VideoSize.Width == 120 && vf.VideoSize.Height == 96)))
                    {
                        vsCell.SetVideoSizeValue(new VideoSize(1408, 1152, null));
                    }
                    else
                    {
                        vsCell.SetVideoSizeValue(vf.VideoSize);
                    }
                    vsCell.DropdownButtonClick -= OnVideoSizeCellClick;
                    vsCell.DropdownButtonClick += OnVideoSizeCellClick;
                }

                // Sets the images and tooltip of the remove button and routes its click to
                // OnRowRemoveButtonClick.
                var delCell = row.Cells[deleteColumnIndex] as DataGridViewSmallImageCell;
                if (delCell != null)
                {
                    delCell.SetButtonImages(ResMgr.Table.RemoveListFileNormal, ResMgr.Table.RemoveListFileHover);
                    delCell.ToolTipText = LangEx.Get("Remove");
                    delCell.ImageButtonClick -= OnRowRemoveButtonClick;
                    delCell.ImageButtonClick += OnRowRemoveButtonClick;
                }
            }

            this.ConvertValid = !IsConverting && dgvList.RowCount > 0;
        }
        /// <summary>
        /// File count at the last StartConvert that recorded usage. A later start with the same
        /// count records nothing.
        /// </summary>
        int lastDataCount = 0;
        /// <summary>
        /// Shows the tip window at most once per view instance, and only while the config flag
        /// allows it. Both highlight rectangles sit one header height below the grid's top. They
        /// are measured back from the grid's right edge by a scaled 380 (size column) and 210 (help
        /// area). If VideoTipForm.Show returns true, the flag is turned off. AddVideoFile calls
        /// this after every add.
        /// </summary>
        public void ShowTip()
        {
            if (AppConfig.AppShowVideoTip && !tipShowed)
            {
                Rectangle sizeColumnHeader = dgvList.GetBoundsOnScreen();
                sizeColumnHeader = new Rectangle(
                    sizeColumnHeader.X + dgvList.Width - DpiHelper.GetScaledValue(380, ScaleXY.X),
                    sizeColumnHeader.Y + dgvList.ColumnHeadersHeight,
                    DpiHelper.GetScaledValue(90, ScaleXY.X),
                    dgvList.ColumnHeadersHeight);

                Rectangle helpRect = dgvList.GetBoundsOnScreen();
                helpRect = new Rectangle(
                    helpRect.X + dgvList.Width - DpiHelper.GetScaledValue(210, ScaleXY.X), helpRect.Y + dgvList.ColumnHeadersHeight,
                    DpiHelper.GetScaledValue(30, ScaleXY.X), dgvList.ColumnHeadersHeight);
                AppConfig.AppShowVideoTip = !VideoTipForm.Show(this.FindForm(), this.GetBoundsOnScreen(), panelSlider.GetBoundsOnScreen(),
                    sizeColumnHeader, helpRect);
                tipShowed = true;
            }
        }
        bool tipShowed = false;
        private void dgvList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // An emptied list hides the grid again, as AddVideoFile does.
            dgvList.Visible = dgvList.RowCount > 0;
            this.ConvertValid = !IsConverting && dgvList.RowCount > 0;
        }

        /// <summary>
        /// Runs before the menu is shown. It rebuilds the items for the chosen row's video, then
        /// points the Original item at that video's own size, both as its Tag and as its text.
        /// </summary>
        private void menuVideoSize_Opening(object sender, CancelEventArgs e)
        {
            VideoSize size = (sizeChoosingRow.Tag as VideoFile)?.VideoSize;
            bool is3gp = (sizeChoosingRow.Tag as VideoFile)?.VideoExtention.ToLower() == ".3gp"; // 3gp file is fix as CIF size!
            UpdatePresetSizes(size.Width, size.Height, is3gp);

            if (size != null)
            {
                mvsiOriginal.Tag = size;
                mvsiOriginal.Text = size.ToString();
            }
        }

        /// <summary>
        /// The label shows the value times ten, so 7 displays as "70%". For every listed row it
        /// then recomputes the estimate with the same formula as dgvList_RowsAdded. It also
        /// rebuilds CompressParameter as " width height " followed by the VideoInfo.Get output;
        /// InterConvert passes that string to Compress.
        /// </summary>
        private void tbStrength_Scroll(object sender, EventArgs e)
        {
            lblStrength.Text = (tbStrength.Value * 10).ToString() + "%";
            UpdateStrengthType(tbStrength.Value);
            compressStrength = tbStrength.Value;
            foreach (DataGridViewRow row in videoFiles.Values)
            {
                VideoFile vf = row.Tag as VideoFile;
                if (compressStrength > 9 || compressStrength < 1)
                {
                    log.Error(string.Format("Warn value compressStrength! {0}", compressStrength));
                    compressStrength = 5;
                }
                double rate = (double)vf.CompressSize.Width / vf.VideoSize.Width;
                double min = vf.VideoInfo.VideoConvertInfo.minSize * rate * rate;
                double max = vf.VideoInfo.VideoConvertInfo.maxSize * rate * rate;
                double compress = ((max - min) * (9 - compressStrength)) / 9 + min;
                vf.CompressParameter = " " + vf.CompressSize.Width.ToString() + " " + vf.CompressSize.Height.ToString()
                    + " " + VideoInfo.Get(vf.VideoInfo.Json, compress,vf.VideoInfo.VideoConvertInfo.success,rate);
                (row.Cells[compressedSizeColumnIndex] as DataGridViewCompressedSizeCell).Value = new FileCompressedSize(max, min, compress);
            }
        }

        /// <summary>
        /// Maps strength to a quality label: 1 is best, 2 to 4 high, 5 and 6 medium, and 7 or more
        /// low.
        /// </summary>
        private void UpdateStrengthType(int value)
        {
            if (1 <= value && value < 2)
            {
                lblStrengthName.Text = LangEx.Get("BestQuality");
            }
            else if (2 <= value && value < 5)
            {
                lblStrengthName.Text = LangEx.Get("HighQuality");
            }
            else if (5 <= value && value < 7)
            {
                lblStrengthName.Text = LangEx.Get("MediumQuality");
            }
            else
            {
                lblStrengthName.Text = LangEx.Get("LowQuality");
            }
        }

        /// <summary>
        /// Opens the advanced settings dialog as a modal window for the row's file. The dialog
        /// result is not checked, so every close recomputes the range. That recomputation uses
        /// file.Rate instead of the width ratio used elsewhere. OnSettingFinished then refreshes
        /// the row's cells.
        /// </summary>
        private void OnVideoSizeCellClick(object sender, EventArgs e)
        {
            DataGridViewCell cell = sender as DataGridViewCell;
            if (cell != null)
            {
                VideoFile file = dgvList.Rows[cell.RowIndex].Tag as VideoFile;
                VideoAdvanceSetting dlg = new VideoAdvanceSetting(file);
                dlg.ShowDialog();
                
                //设置状态后，重新设置压缩区间
                double min = file.VideoInfo.VideoConvertInfo.minSize * file.Rate * file.Rate;
                double max = file.VideoInfo.VideoConvertInfo.maxSize * file.Rate * file.Rate;
                double compress = ((max - min) * (9 - compressStrength)) / 9 + min;

                dgvList.Rows[cell.RowIndex].Cells[compressedSizeColumnIndex].Value = new FileCompressedSize(max, min, compress);

                OnSettingFinished(file.FilePath, file.OutputFilePath);
            }
        }

        /// <summary>
        /// Rows cannot be removed while a conversion is running.
        /// </summary>
        private void OnRowRemoveButtonClick(object sender, EventArgs e)
        {
            if (this.IsConverting)
            {
                return;
            }
            RemoveFileFromRows((sender as DataGridViewCell)?.OwningRow);
        }

        /// <summary>
        /// Applies the clicked item's Tag to the chosen row and then clears the row reference, so a
        /// later click made without reopening the menu changes nothing.
        /// </summary>
        private void OnVideoSizeMenuItemClick(object sender, EventArgs e)
        {
            SetVideoSizeValue(sizeChoosingRow, (sender as ToolStripItem).Tag as VideoSize);
            sizeChoosingRow = null;
        }

        /// <summary>
        /// Skips rows that are null or too short to hold the size cell.
        /// </summary>
        private void SetVideoSizeValue(DataGridViewRow row, VideoSize size)
        {
            if (row != null && row.Cells.Count > sizeColumnIndex)
            {
                (row.Cells[sizeColumnIndex] as DataGridViewVideoSizeCell)?.SetVideoSizeValue(size);
            }
        }

        /// <summary>
        /// Ignored while converting. Remembers the folder of the first chosen file as the dialog's
        /// next starting folder, then adds each file in turn.
        /// </summary>
        private void AddVideos()
        {
            if (this.IsConverting)
            {
                return;
            }

            string[] filesNames = null;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.ShowHelp = false;
                dlg.Multiselect = true;
                dlg.Title = LangEx.Get("SelectFiles");
                dlg.Filter = VideoFileHelper.GetVideoFileFilter();
                dlg.InitialDirectory = VideoFileHelper.InitialDirectory;

                if (dlg.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    filesNames = dlg.FileNames;
                    if (filesNames != null && filesNames.Length > 0)
                    {
                        // Update the InitialDirectory.
                        VideoFileHelper.InitialDirectory = Path.GetDirectoryName(filesNames[0]);
                    }
                }
            }

            if (filesNames != null && filesNames.Length > 0)
            {
                foreach (var file in filesNames)
                {
                    AddVideoFile(file);
                }
            }
        }
        /// <summary>
        /// Skips files that are not video files and paths already present. The path check relies on
        /// dgvList_RowsAdded having recorded earlier rows. Each accepted file updates the three
        /// usage buckets, and Rows.Add raises dgvList_RowsAdded. The grid visibility and ShowTip
        /// run even when the file is skipped.
        /// </summary>
        private void AddVideoFile(string file)
        {
            if (VideoFileHelper.IsVideoFile(file)
                && !videoFiles.ContainsKey(file))
            {
                VideoFile vf = new VideoFile(file);
                BehaviorData.FileSizeAdder(vf.FileSize, fileSizeBehaviors);
                BehaviorData.ResolutionAdder(Math.Max(vf.VideoSize.Width, vf.VideoSize.Height), resolutioneBehaviors);
                BehaviorData.ExtensionAdder(vf.VideoExtention, extensionBehaviors);
                DataGridViewRow row = new DataGridViewRow() { Tag = vf, Height = rowHeight };
                row.CreateCells(dgvList);
                dgvList.Rows.Add(row);
            }
            dgvList.Visible = dgvList.RowCount > 0;
            ShowTip();
        }

        /// <summary>
        /// Only a row whose path is recorded is removed. The dictionary entry goes first, then the
        /// row; removing the row raises dgvList_RowsRemoved, which may hide the grid.
        /// </summary>
        private void RemoveFileFromRows(DataGridViewRow row)
        {
            string file = (row?.Tag as VideoFile)?.FilePath;
            if (file != null && videoFiles.ContainsKey(file))
            {
                videoFiles.Remove(file);
                dgvList.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Runs on a thread-pool task. Files are compressed one after another, and files that no
        /// longer exist are skipped without a log entry. An MP4 output is requested when that
        /// option is checked; otherwise an empty format is passed. A failure on one file is logged,
        /// and the loop moves on to the next file.
        /// </summary>
        private void InterConvert(object state)
        {
            List<Tuple<VideoFile, VideoCompressParams>> infos = state as List<Tuple<VideoFile, VideoCompressParams>>;
            if (infos == null || infos.Count == 0)
            {
                return;
            }

            // Setting IsConverting raises OnIsConvertingChanged, which locks the grid and the
            // bottom panel on the UI thread.
            IsConverting = true;

            string outFileDirectory = "";                        // 输出文件目录
            foreach (var info in infos)
            {
                VideoFile vf = info.Item1;
                VideoCompressParams ccArg = info.Item2;

                if (vf.Exists)
                {
                    // 压缩后文件的名称.
                    string outPath = FileNameHelper.GetOutputFilePath(vf.FilePath, rbtnFormatMp4.Checked ? "mp4" : "");
                    // Overwritten for each file, so the folder opened at the end belongs to the
                    // last existing file.
                    outFileDirectory = Path.GetDirectoryName(outPath);
                    vf.SetOutFilePath(outPath);

                    log.InfoFormat("Compressing video file FROM: {0}, TO: {1}, width: {2}, height: {3}",
                        vf.FilePath, vf.OutputFilePath, ccArg.Size.Width, ccArg.Size.Height);
                    try
                    {
                        vf.CompressProgressChanged += OnCompressProgressChanged;
                        // The width and height written to the log come from ccArg, while Compress
                        // receives vf.CompressParameter.
                        vf.Compress(vf.CompressParameter, vf.OutputFilePath);
                        OnSettingFinished(vf.FilePath, vf.OutputFilePath);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Error in run covert video file, {0}, {1}.", vf, ex.Message);
                    }
                    finally
                    {
                        // The finally block detaches the progress handler whether the file
                        // succeeds or fails, so the handler never stays attached to a file after
                        // its turn.
                        vf.CompressProgressChanged -= OnCompressProgressChanged;
                    }
                }
            }

            // Reached even when files fail, because every failure is caught inside the loop.
            IsConverting = false;

            // If the output file dir existed, then open it.
            if (Directory.Exists(outFileDirectory))
            {
                // Explorer is started on its own task so this method does not wait for it. The
                // folder path is quoted so that paths with spaces stay intact.
                Task task = new Task(() => Process.Start("explorer.exe", "\"" + outFileDirectory + "\""));
                task.Start();
            }
        }

        /// <summary>
        /// May be raised on the compression thread, so the status-cell update is routed through
        /// SafeInvokeCallback. Column 4 is the status column. A CompressProgress of 0.4567 displays
        /// as "45.7%". Rows that have been removed in the meantime are ignored.
        /// </summary>
        private void OnCompressProgressChanged(BaseFile file)
        {
            string filePath = file?.FilePath;
            if (filePath != null)
            {
                this.SafeInvokeCallback(new MethodInvoker(() =>
                {
                    DataGridViewRow row = videoFiles.ContainsKey(filePath) ? videoFiles[filePath] : null;
                    if (row != null && row.Cells.Count > 4)
                    {
                        if (row.Cells[4] is DataGridViewTextBoxCell cell)
                        {
                            cell.Value = string.Format("{0:0.0}%", file.CompressProgress * 100);
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Refreshes the row's cells from its VideoFile on the UI thread. The path is looked up
        /// again, so nothing happens if the row was removed in the meantime.
        /// </summary>
        private void OnSettingFinished(string srcFilePath, string outputFilePath)
        {
            this.SafeInvokeCallback(new MethodInvoker(() =>
            {
                if (videoFiles.ContainsKey(srcFilePath))
                {
                    videoFiles[srcFilePath].UpdateVideoFile();
                }
            }));
        }

        /// <summary>
        /// The tooltip stays up for 10 seconds and appears after 100 ms. ShowAlways lets it appear
        /// even when the form is not active.
        /// </summary>
        private void LoadVisualStyles()
        {
            this.Font = Fonts.Font12;

            dgvList.ColumnHeadersHeight = DpiHelper.GetScaledValue(36, ScaleXY.Y);
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 100;
            toolTip.ShowAlways = true;

            toolTip.SetToolTip(picHelp, LangEx.Get("TipForm1"));
            dgvList.Columns[sizeColumnIndex].ToolTipText = LangEx.Get("TipForm2");
            dgvList.Columns[compressedSizeColumnIndex].ToolTipText = LangEx.Get("TipForm3");
        }

        /// <summary>
        /// Replaces the designer's column widths with DPI-scaled ones. It chains each slider label
        /// and format button to the right edge of the control before it, so translated texts of any
        /// length do not overlap. Layout is suspended while these positions change.
        /// </summary>
        protected override void UpdateLayout()
        {
            colFileSize.Width = DpiHelper.GetScaledValue(100, ScaleXY.X);
            colVideoSize.Width = DpiHelper.GetScaledValue(160, ScaleXY.X);
            colCompressSize.Width = DpiHelper.GetScaledValue(100, ScaleXY.X);
            colStatus.Width = DpiHelper.GetScaledValue(80, ScaleXY.X);
            colOper.Width = DpiHelper.GetScaledValue(40, ScaleXY.X);

            pnlBottom.SuspendLayout();

            tbStrength.Left = lblOptions.Right + 3;
            lblStrength.Left = tbStrength.Right + 1;
            lblStrengthName.Left = lblStrength.Right + 1;

            rbtnFormatSame.Left = lblFormat.Right + 1;
            rbtnFormatMp4.Left = rbtnFormatSame.Right + 5;

            pnlOptions.Width = pnlFormat.Width = this.ClientSize.Width; // same as pnlBottom.

            pnlBottom.ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// Applies the translated texts, then calls UpdateLayout, because text widths change the
        /// label positions. The MP4 button keeps its fixed text.
        /// </summary>
        protected override void OnLanguageChanged()
        {
            btnAdd.Text = LangEx.Get("AddVideos");
            btnAddFolder.Text = LangEx.Get("AddFolder");
            btnClear.Text = LangEx.Get("ClearList");

            lblOptions.Text = LangEx.Get("CompressStrength");
            lblFormat.Text = LangEx.Get("OutputFormat");
            rbtnFormatSame.Text = LangEx.Get("SameAsOriginalFile");

            colFile.HeaderText = LangEx.Get("File");
            colFileSize.HeaderText = LangEx.Get("FileSize");
            colVideoSize.HeaderText = LangEx.Get("VideoSize");
            colCompressSize.HeaderText = LangEx.Get("CompressedSize");
            colStatus.HeaderText = LangEx.Get("Status");

            toolTip.SetToolTip(picHelp, LangEx.Get("TipForm1"));
            dgvList.Columns[sizeColumnIndex].ToolTipText = LangEx.Get("TipForm2");
            dgvList.Columns[compressedSizeColumnIndex].ToolTipText = LangEx.Get("TipForm3");

            UpdateStrengthType(tbStrength.Value);

            UpdateLayout();
        }

        private void dgvList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dgvList.EndEdit();
        }

        /// <summary>
        /// Because a handler is attached, the grid does not show its default error dialog for data
        /// errors.
        /// </summary>
        private void dgvList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        /// <summary>
        /// Records usage counts only when the list is non-empty and its size differs from the last
        /// recorded start. It then collects the rows to convert. If the account is not activated
        /// and any file exceeds the trial size limit, a warning is shown and nothing is converted.
        /// Rows without a target size or an estimate are skipped. Each queued file's compress state
        /// is cleared and its row refreshed before the list is handed to InterConvert on a
        /// background task.
        /// </summary>
        public override void StartConvert()
        {
            if (videoFiles.Count > 0 && videoFiles.Count != lastDataCount)
            {
                //第一次点击时，保存用户一个行为
                if (!clicked)
                {
                    BehaviorData.AddCount(BehaviorData.click_compressVideo_user, 1);
                    clicked = true;
                }
                BehaviorData.AddCount(BehaviorData.click_compressVideo_sum, videoFiles.Count);
                foreach (var item in fileSizeBehaviors)
                {
                    if (item.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressVideo_size + item.Introduce, item.Count);
                    }
                }
                foreach (var item in resolutioneBehaviors)
                {
                    if (item.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressVideo_resolution + item.Introduce, item.Count);
                    }
                }
                foreach (var item in extensionBehaviors)
                {
                    if (item.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressVideo_format + item.Introduce, item.Count);
                    }
                }
                if (Account.IsActived)//vip以一次点击上传转码文件数量（分档）
                {
                    BehaviorData.AddUse(BehaviorData.click_vip_compressVideo_sum, BehaviorData.GetSectionString(videoFiles.Count));
                }
                lastDataCount = videoFiles.Count;
            }
            List<Tuple<VideoFile, VideoCompressParams>> cf = new List<Tuple<VideoFile, VideoCompressParams>>();

            foreach (DataGridViewRow row in videoFiles.Values)
            {
                VideoFile vf = row.Tag as VideoFile;
                if (vf != null)
                {
                    if (!Account.IsActived && vf.FileSize > TrialHelper.VideoFileSizeLimit)
                    {
                        TrialHelper.WarnTrial(false);
                        return;
                    }

                    VideoSize targetSize = (row.Cells[sizeColumnIndex] as DataGridViewVideoSizeCell)?.VideoSizeValue;
                    FileCompressedSize compressSize = (row.Cells[compressedSizeColumnIndex] as DataGridViewCompressedSizeCell)?.Value as FileCompressedSize;
                    if (targetSize != null && compressSize != null)
                    {
                        vf.ClearCompressState();

                        row.UpdateVideoFile();

                        cf.Add(new Tuple<VideoFile, VideoCompressParams>(vf, new VideoCompressParams()
                        {
                            Size = targetSize,
                            FileCompressedSize = compressSize
                        }));
                    }
                }
            }

            if (cf.Count > 0)
            {
                Task.Factory.StartNew(InterConvert, cf);
            }
        }
    }
}
