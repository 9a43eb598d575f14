/*
 * Lets the user collect image files into a grid, pick a compression strength and output format,
 * and compress the files on a background task. Files enter through the file dialog, the folder
 * dialog or drag-and-drop, and all of these go through AddImageFile. Adding a row to the grid
 * raises RowsAdded, which records the row in the imageFiles dictionary keyed by file path; removal
 * and clearing keep that dictionary and the grid in step. StartConvert reports usage counters,
 * checks the trial balance and hands the file list to InterConvert on a worker task. That task
 * reports progress and completion back to the grid through SafeInvokeCallback.
 */
using Zenvitor.DraveVo.Controls;
using Zenvitor.DraveVo.Controls.DataGridView;
using Zenvitor.DraveVo.Forms;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// Grid-based image compression page; the grid stays hidden until at least one file is added,
    /// and OnPaint draws the add-files prompt underneath it.
    /// </summary>
    public class ImageView : BaseView
    {
        /// <summary>
        /// Logger used for add, compress and directory-scan failures; those errors are logged
        /// rather than shown to the user.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(ImageView));

        /// <summary>
        /// Set after the first StartConvert that reports statistics, so the per-user click counter
        /// is added at most once per view instance.
        /// </summary>
        private bool clicked = false;
        /// <summary>
        /// File count at the last reported StartConvert; statistics are sent again only when the
        /// count differs, so pressing convert twice on the same list reports once.
        /// </summary>
        private int lastFilesLength = 0;
        /// <summary>
        /// Keeps ShowTip from opening the tip form more than once per view instance, even though
        /// AddImageFile calls it on every add.
        /// </summary>
        private bool tipShowed = false;

        /// <summary>
        /// Maps a source file path to its grid row and is the only lookup from a file back to its
        /// row. Entries are added in dgvList_RowsAdded, not in AddImageFile, and removed in
        /// RemoveFileFromRows and btnClear_Click; a path already present is skipped by
        /// AddImageFile.
        /// </summary>
        private Dictionary<string, DataGridViewRow> imageFiles = new Dictionary<string, DataGridViewRow>();

        /// <summary>
        /// 压缩强度（1-9   9最低）
        /// </summary>
        private int compressStrength = 5;

        /// <summary>
        /// Shared tooltip for the help icon; LoadVisualStyles and OnLanguageChanged set its text.
        /// </summary>
        ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Counters by file size in bytes, filled by BehaviorData.FileSizeAdder as files are added
        /// and reported with the size prefix in StartConvert. For example, 1 * 1024 * 500 is 512000
        /// bytes.
        /// </summary>
        List<BehaviorData.FileSizeBehavior> fileSizeBehaviors = new List<BehaviorData.FileSizeBehavior>
        {
            new BehaviorData.FileSizeBehavior() {Introduce = "0_50kb", MinSize = 0, MaxSize = (1 * 1024 * 50)},
            new BehaviorData.FileSizeBehavior() {Introduce = "50kb_100kb", MinSize = 0, MaxSize = (1 * 1024 * 100)},
            new BehaviorData.FileSizeBehavior() {Introduce = "100kb_200kb", MinSize = 0, MaxSize = (1 * 1024 * 200)},
            new BehaviorData.FileSizeBehavior() {Introduce = "200kb_500kb", MinSize = (1 * 1024 * 200), MaxSize = (1 * 1024 * 500)},
            new BehaviorData.FileSizeBehavior() {Introduce = "500kb_1M", MinSize = (1 * 1024 * 500), MaxSize = (1 * 1024 * 1024)},
            new BehaviorData.FileSizeBehavior() {Introduce = "1M_2M", MinSize = (1 * 1024 * 1024), MaxSize = (1 * 1024 * 1024 * 2)},
            new BehaviorData.FileSizeBehavior() {Introduce = "2M_5M", MinSize = (1 * 1024 * 1024 * 2), MaxSize = (1 * 1024 * 1024 * 5)},
            new BehaviorData.FileSizeBehavior() {Introduce = "5M_10M", MinSize = (1 * 1024 * 1024 * 5), MaxSize = (1 * 1024 * 1024 * 10)},
            new BehaviorData.FileSizeBehavior() {Introduce = "10M_15M", MinSize = (1 * 1024 * 1024 * 10), MaxSize = (1 * 1024 * 1024 * 15)},
            new BehaviorData.FileSizeBehavior() {Introduce = "15M_20M", MinSize = (1 * 1024 * 1024 *15), MaxSize = (1 * 1024 * 1024 * 20)},
            new BehaviorData.FileSizeBehavior() {Introduce = "20M_40M", MinSize = (1 * 1024 * 1024 * 20), MaxSize = (1 * 1024 * 1024 * 40)},
            new BehaviorData.FileSizeBehavior() {Introduce = "40M_", MinSize = (1 * 1024 * 1024 * 40), MaxSize = (long.MaxValue)},
        };
        /// <summary>
        /// Counters by pixel length; AddImageFile passes the longer side of the image, so a
        /// 1920x1080 image is measured as 1920.
        /// </summary>
        List<BehaviorData.ResolutioneBehavior> resolutioneBehaviors = new List<BehaviorData.ResolutioneBehavior>
        {
            new BehaviorData.ResolutioneBehavior() {Introduce = "360", MinLength = 0, MaxLength = 360} ,
            new BehaviorData.ResolutioneBehavior() {Introduce = "360_720", MinLength = 360, MaxLength = 720} ,
            new BehaviorData.ResolutioneBehavior() {Introduce = "720_1080", MinLength = 720, MaxLength = 1080} ,
            new BehaviorData.ResolutioneBehavior() {Introduce = "1080_2K", MinLength = 1080, MaxLength = 2048} ,
            new BehaviorData.ResolutioneBehavior() {Introduce = "2K_4K", MinLength = 2048, MaxLength = 4096} ,
            new BehaviorData.ResolutioneBehavior() {Introduce = "4K_", MinLength = 4096, MaxLength = int.MaxValue} ,//可以超过8k
        };
        /// <summary>
        /// Counters by file extension, reported with the format prefix in StartConvert.
        /// </summary>
        List<BehaviorData.ExtensionBehavior> extensionBehaviors = new List<BehaviorData.ExtensionBehavior>
        {
            new BehaviorData.ExtensionBehavior() {Introduce = "jpg", Ext = ".jpg"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "png", Ext = ".png"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "bmp", Ext = ".bmp"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "gif", Ext = ".gif"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "tif", Ext = ".tif"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "heic", Ext = ".heic"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "heif", Ext = ".heif"} ,
            new BehaviorData.ExtensionBehavior() {Introduce = "other", Ext = ".other"} , //容错，防止新数据格式
        };
        /// <summary>
        /// Builds the controls, then applies fonts, DPI-scaled header height and tooltip texts,
        /// which need the controls to exist.
        /// </summary>
        public ImageView()
        {
            InitializeComponent();
            LoadVisualStyles();

            // Attaching any DataError handler stops DataGridView from showing its default error
            // dialog; the empty handler below means such errors are dropped.
            DgvList.DataError += DgvList_DataError;
        }

        /// <summary>
        /// Shows the first-use tip once, when the app setting asks for it, pointing at the slider
        /// panel and a 30-pixel-wide area just under the grid header near its right edge.
        /// </summary>
        public void ShowTip()
        {
            if (AppConfig.AppShowImageTip && !tipShowed)
            {
                Rectangle rect = dgvList.GetBoundsOnScreen();
                Rectangle upButton = new Rectangle(
                    rect.X + dgvList.Width - DpiHelper.GetScaledValue(170, ScaleXY.X),
                    rect.Y + dgvList.ColumnHeadersHeight,
                    DpiHelper.GetScaledValue(30, ScaleXY.X),
                    dgvList.ColumnHeadersHeight);
                // ImageTipForm.Show's boolean result is stored negated in the setting, so a true
                // result turns the tip off for later sessions.
                AppConfig.AppShowImageTip = !ImageTipForm.Show(
                    this.FindForm(),
                    this.GetBoundsOnScreen(),
                    panelSlider.GetBoundsOnScreen(),
                    upButton);
                tipShowed = true;
            }
        }

        /// <summary>
        /// Gives BaseView access to this page's grid.
        /// </summary>
        protected override DataGridView DgvList => dgvList;

        private void DgvList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// While the grid is hidden, clicks land on the prompt drawn in OnPaint, so a click there
        /// opens the add-files dialog.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (!dgvList.Visible)
            {
                AddImages();
            }
        }

        /// <summary>
        /// Draws the empty-list prompt: a 72x72 image centred horizontally at y 120, then the
        /// localized hint in a 23-pixel band 40 below it (y 232 when scaling leaves values
        /// unchanged). The grid is docked to fill, so once visible it covers this drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Size size = DpiHelper.GetScaledSize(72, 72);
            int y = DpiHelper.GetScaledValue(120, ScaleXY.Y);
            e.Graphics.DrawImage(
                ResMgr.Table.ImageTipImage,
                (Width - size.Width) / 2, y, size.Width, size.Height);

            y = y + size.Height + DpiHelper.GetScaledValue(40, ScaleXY.Y);
            int h = DpiHelper.GetScaledValue(23, ScaleXY.Y);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(40, 107, 255)))
            {
                e.Graphics.DrawString(
                    LangEx.Get("ImageAddTip"), Fonts.Font18, brush,
                    new Rectangle(0, y, Width, h), StrFormat.BothCentered);
            }
        }

        /// <summary>
        /// Starts compression of every file in the list: reports statistics, applies the trial
        /// limits, clears old results and queues InterConvert.
        /// </summary>
        public override void StartConvert()
        {
            ImageFile[] files = imageFiles.Values
                .Select((row) => row.Tag as ImageFile)
                .Where((file) => file != null).ToArray();
            if (files.Length == 0)
            {
                return;
            }
            // Statistics are sent only when the file count changed since the last run; the bucket
            // counters hold totals for everything ever added to this view.
            if (files.Length != lastFilesLength)
            {
                if (!clicked)
                {
                    BehaviorData.AddCount(BehaviorData.click_compressPicture_user, 1);
                    clicked = true;
                }
                BehaviorData.AddCount(BehaviorData.click_compressPicture_sum, files.Length);

                //添加详细点击数据
                foreach (var behavior in fileSizeBehaviors)
                {
                    if (behavior.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressPicture_size + behavior.Introduce, behavior.Count);
                    }
                }
                foreach (var behavior in resolutioneBehaviors)
                {
                    if (behavior.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressPicture_resolution + behavior.Introduce, behavior.Count);
                    }
                }
                foreach (var behavior in extensionBehaviors)
                {
                    if (behavior.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressPicture_format + behavior.Introduce, behavior.Count);
                    }
                }
                // Activated accounts also send the file count grouped into a section string.
                if (Account.IsActived)
                {
                    BehaviorData.AddUse(BehaviorData.click_vip_compressPicture_sum, BehaviorData.GetSectionString(files.Length));
                }
                lastFilesLength = files.Length;
            }

            // Without activation a zero balance stops the run here; with more than two files the
            // warning is shown but the run still continues.
            if (!Account.IsActived)
            {
                if (TrialHelper.BalanceCount <= 0)
                {
                    TrialHelper.WarnTrial(false);
                    return;
                }
                if (imageFiles.Count > 2)
                {
                    // 非会员转换只能转换 3 个图片，超过此限制将给用户会员提醒。
                    TrialHelper.WarnTrial(false);
                }
            }

            // 重置所有 ImageFile 状态以便重新压缩。
            foreach (var row in imageFiles.Values)
            {
                // Clears any earlier result so each row shows a fresh state before compressing
                // again.
                row.GetFileData()?.ClearCompressState();
                row.UpdateImageFile();
            }
            // Runs on a worker task with the snapshot array as state, so later list changes do not
            // alter the files being compressed.
            Task.Factory.StartNew(InterConvert, files);
        }

        /// <summary>
        /// IsConverting also changes from InterConvert on the worker task, so all control updates
        /// go through SafeInvokeCallback.
        /// </summary>
        protected override void OnIsConvertingChanged()
        {
            // 不使用边框没法设置只读状态下的背景色，这里把所有列都设置为只读后自已设置整个表格的状态。
            this.SafeInvokeCallback(() =>
            {
                // 处理中，不能修改文件列表。
                dgvList.ReadOnly = IsConverting;
                // Columns stay read-only even after conversion ends; only the grid-level ReadOnly
                // flag follows IsConverting.
                for (int i = 0; i < dgvList.Columns.Count; i++)
                {
                    // 只读设置为 False 会让单元格中的控件读可修改，导致意外错误。
                    dgvList.Columns[i].ReadOnly = true;
                }
                // Disabling the bottom panel blocks adding, clearing, strength and format changes
                // while files are processed.
                pnlBottom.Enabled = !IsConverting;

                ConvertValid = !IsConverting && dgvList.RowCount > 0;
            });

            base.OnIsConvertingChanged();
        }

        /// <summary>
        /// Dropped files take the same path as dialog picks, so non-images and duplicate paths are
        /// filtered there.
        /// </summary>
        protected override void AddDropFile(string file)
        {
            AddImageFile(file);
        }

        /// <summary>
        /// Draws a one-pixel gray separator along the top edge of the bottom panel.
        /// </summary>
        private void pnlBottom_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(0x66, 0x66, 0x66)))
            {
                e.Graphics.DrawLine(pen, 0, 0, pnlBottom.Width, 0);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddImages();
        }

        /// <summary>
        /// Adds every image under the chosen folder, including all subfolders.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            string folderName = null;
            using (FolderBrowserDialog folder = new FolderBrowserDialog
            {
                Description = LangEx.Get("SelectFolder"),
                ShowNewFolderButton = false,
                RootFolder = Environment.SpecialFolder.Desktop
            })
            {
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    folderName = folder.SelectedPath;
                }
            }
            if (!string.IsNullOrEmpty(folderName))
            {
                try
                {
                    // GetFiles collects the whole tree before any file is added; if enumeration
                    // throws, nothing from this folder is added and the error is logged.
                    var files = Directory.GetFiles(folderName, "*", SearchOption.AllDirectories);
                    foreach (var file in files)
                    {
                        if (ImageFileHelper.IsImageFile(file))
                        {
                            // Each file has its own try block so one unreadable image does not
                            // stop the rest of the folder.
                            try
                            {
                                AddImageFile(file);
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Error in adding image file: {0}, {1}.", file, ex.Message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error in adding images in dir: {0}, {1}.", folderName, ex.Message);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then empties both the path dictionary and the grid so they stay
        /// in step.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this.FindForm(), LangEx.Get("SureToClearList"),
                App.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            this.imageFiles.Clear();
            dgvList.Rows.Clear();

            ConvertValid = !IsConverting && dgvList.RowCount > 0;
        }

        /// <summary>
        /// Runs for every row added to the grid, including those from AddImageFile. It iterates
        /// from the first new row to the end of the grid, so rows after the added block are
        /// processed again; the dictionary overwrite and handler re-subscription make that repeat
        /// harmless.
        /// </summary>
        private void dgvList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = e.RowIndex; i >= 0 && i < dgvList.Rows.Count; i++)
            {
                DataGridViewRow row = dgvList.Rows[i];
                // Overrides the 32-pixel height set in AddImageFile with a scaled 40.
                row.Height = DpiHelper.GetScaledValue(40, ScaleXY.X);

                row.UpdateImageFile();

                // Rows are expected to carry an ImageFile in Tag, as AddImageFile creates them.
                string filePath = (row.Tag as ImageFile)?.FilePath;
                if (!imageFiles.ContainsKey(filePath))
                {
                    imageFiles.Add(filePath, row);
                }
                else
                {
                    imageFiles[filePath] = row;
                }

                // Cell 4 is the compressed-resolution column by the column order in
                // InitializeComponent; unsubscribing first keeps a re-processed row from getting
                // two handlers.
                if (row.Cells[4] is DataGridViewAdvanceSettingCell adCell)
                {
                    adCell.DropdownButtonClick -= OnImageCellClick;
                    adCell.DropdownButtonClick += OnImageCellClick;
                }

                // Cell 6 is the remove-button column; the same unsubscribe-then-subscribe pattern
                // avoids duplicate remove calls.
                if (row.Cells[6] is DataGridViewSmallImageCell strCell)
                {
                    strCell.SetButtonImages(ResMgr.Table.RemoveListFileNormal, ResMgr.Table.RemoveListFileHover);
                    strCell.ToolTipText = LangEx.Get("Remove");
                    strCell.ImageButtonClick -= OnRowRemoveButtonClick;
                    strCell.ImageButtonClick += OnRowRemoveButtonClick;
                }
            }

            ConvertValid = !IsConverting && dgvList.RowCount > 0;
        }

        /// <summary>
        /// Opens the advanced settings dialog for the clicked row's file; a Yes result carries a
        /// scale factor in the dialog's Tag.
        /// </summary>
        private void OnImageCellClick(object sender, EventArgs e)
        {
            DataGridViewCell cell = sender as DataGridViewCell;
            DataGridViewRow selectedRow = dgvList.Rows[cell.RowIndex];
            ImageFile file = selectedRow.Tag as ImageFile;
            ImageAdvanceSetting _imageAdvanceSetting = new ImageAdvanceSetting(file);
            if (_imageAdvanceSetting.ShowDialog() == DialogResult.Yes)
            {
                double t = Convert.ToDouble(_imageAdvanceSetting.Tag);
                var files = imageFiles.Values
                    .Select((row) => row.Tag as ImageFile)
                    .Where((file2) => file2 != null).ToArray();
                // The factor applies to every listed file, not only the clicked one. Example:
                // 4000x3000 with factor 0.5 gives 2000x1500 and parameter "2000 1500", which
                // InterConvert passes to Compress.
                foreach (var file2 in files)
                {
                    file2.FileCompressedResolve.Width = Convert.ToInt32(file2.FileResolve.Width * t);
                    file2.FileCompressedResolve.Height = Convert.ToInt32(file2.FileResolve.Height * t);
                    file2.parameter = file2.FileCompressedResolve.Width.ToString() + " " + file2.FileCompressedResolve.Height.ToString();
                }
                // Resized targets invalidate earlier results, so every row is reset and redrawn.
                foreach (var row in imageFiles.Values)
                {
                    row.GetFileData()?.ClearCompressState();
                    row.UpdateImageFile();
                }
            }

            // Refreshes the clicked row whether or not the dialog was accepted.
            OnSettingFinished(file.FilePath, file.OutputFilePath);
        }

        private void dgvList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // An emptied list hides the grid again, as AddImageFile does.
            dgvList.Visible = dgvList.RowCount > 0;
            // Rows can be removed from the worker-independent UI only, so this runs on the UI
            // thread.
            ConvertValid = !IsConverting && dgvList.RowCount > 0;
        }

        /// <summary>
        /// Removal is ignored while converting so InterConvert never loses the row it is reporting
        /// to.
        /// </summary>
        private void OnRowRemoveButtonClick(object sender, EventArgs e)
        {
            if (IsConverting)
            {
                return;
            }

            RemoveFileFromRows((sender as DataGridViewCell)?.OwningRow);
        }

        /// <summary>
        /// Multi-select file dialog; does nothing during conversion.
        /// </summary>
        private void AddImages()
        {
            if (IsConverting)
            {
                return;
            }

            string[] files = null;
            using (OpenFileDialog dlg = new OpenFileDialog() { ShowHelp = false, Multiselect = true })
            {
                dlg.Title = LangEx.Get("SelectFiles");
                dlg.Filter = ImageFileHelper.GetImageFileFilter();
                dlg.InitialDirectory = ImageFileHelper.InitialDirectory;
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    files = dlg.FileNames;
                    if (files.Length > 0)
                    {
                        // Remembers the folder of the first selected file as the next dialog's
                        // start folder.
                        ImageFileHelper.InitialDirectory = Path.GetDirectoryName(files[0]);
                    }
                }
            }

            if (files != null && files.Length > 0)
            {
                // Each file is added separately and its error logged, so one bad file does not
                // cancel the others.
                foreach (string file in files)
                {
                    try
                    {
                        AddImageFile(file);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Error in adding image file: {0}, {1}.", file, ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one file if it is an image and its exact path string is not already listed; the
        /// grid's RowsAdded handler then puts it in imageFiles.
        /// </summary>
        private void AddImageFile(string file)
        {
            if (ImageFileHelper.IsImageFile(file) && !imageFiles.ContainsKey(file))
            {
                ImageFile imageFile = new ImageFile(file);

                // Bucket counters grow only for files actually added, so they describe the current
                // and earlier lists together.
                BehaviorData.FileSizeAdder(imageFile.FileSize, fileSizeBehaviors);
                BehaviorData.ResolutionAdder(Math.Max(imageFile.FileResolve.Width, imageFile.FileResolve.Height), resolutioneBehaviors);
                BehaviorData.ExtensionAdder(Path.GetExtension(imageFile.FilePath), extensionBehaviors);

                DataGridViewRow row = new DataGridViewRow
                {
                    Tag = imageFile,
                    Height = DpiHelper.GetScaledValue(32, ScaleXY.Y)
                };
                // CreateCells builds cells matching the grid's columns, which RowsAdded and the
                // cell index lookups rely on.
                row.CreateCells(dgvList);
                dgvList.Rows.Add(row);
            }

            // Runs even when nothing was added, so the grid appears as soon as any row exists.
            dgvList.Visible = dgvList.RowCount > 0;

            ShowTip();
        }

        /// <summary>
        /// Removes the row's path from the dictionary first, then the row from the grid, which
        /// raises RowsRemoved to update visibility and ConvertValid.
        /// </summary>
        private void RemoveFileFromRows(DataGridViewRow row)
        {
            string filePath = (row?.Tag as ImageFile)?.FilePath;
            if (filePath != null && imageFiles.ContainsKey(filePath))
            {
                imageFiles.Remove(filePath);
                dgvList.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Worker-task body that compresses each file in order and then opens the output folder.
        /// </summary>
        private void InterConvert(object state)
        {
            ImageFile[] files = state as ImageFile[];
            if (files == null || files.Length == 0)
            {
                return;
            }

            IsConverting = true;
            string outFileDirectory = "";
            foreach (ImageFile file in files)
            {
                // Files missing on disk are skipped, and the trial balance is checked again before
                // each file.
                if (file.Exists && TrialHelper.BalanceCount > 0)
                {
                    // Passing "jpg" when the JPG option is checked asks for a jpg output path; an
                    // empty string is passed to keep the original format.
                    string outFilePath = FileNameHelper.GetOutputFilePath(
                        file.FilePath, rbtnFormatJpg.Checked ? "jpg" : "");
                    // Holds the folder of the last file processed, which is the folder opened
                    // after the loop.
                    outFileDirectory = Path.GetDirectoryName(outFilePath);
                    file.SetOutFilePath(outFilePath);

                    log.InfoFormat("Compressing image file FROM: {0}, TO: {1}", file.FilePath, outFilePath);
                    try
                    {
                        // The progress handler is attached only for this file's compression and
                        // removed in finally, even if Compress throws.
                        file.CompressProgressChanged += OnCompressProgressChanged;
                        // Keeps the strength within the slider's 1..9 range before passing it on,
                        // resetting it to the default 5 otherwise.
                        if (compressStrength > 9 || compressStrength < 1)
                        {
                            //为了保证修改不报错切
                            log.Error($"Warn value compressStrength! {compressStrength}");
                            compressStrength = 5;
                        }
                        file.Compress(compressStrength, file.OutputFilePath, file.parameter);
                        OnSettingFinished(file.FilePath, file.OutputFilePath);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Error in run covert image file, {0}, {1}.", file, ex.Message);
                    }
                    finally
                    {
                        file.CompressProgressChanged -= OnCompressProgressChanged;
                    }
                }
            }
            // Cleared after the loop so the grid and bottom panel unlock once all files are done.
            IsConverting = false;

            if (Directory.Exists(outFileDirectory))
            {
                // Opens the output folder in Explorer on a separate task; it stays empty, and so
                // is skipped, when no file was processed.
                Task task = new Task(() =>
                {
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + outFileDirectory + "\"");
                });
                task.Start();
            }
        }

        /// <summary>
        /// Progress callback raised during Compress on the worker task; it writes to cell 5, the
        /// status column. Example: progress 0.456 is shown as "45.6%".
        /// </summary>
        private void OnCompressProgressChanged(BaseFile file)
        {
            string filePath = file?.FilePath;
            if (filePath != null)
            {
                this.SafeInvokeCallback(() =>
                {
                    // The row may have been removed or the list cleared, so a missing path is
                    // skipped.
                    DataGridViewRow row = imageFiles.ContainsKey(filePath) ? imageFiles[filePath] : null;
                    if (row != null && row.Cells.Count > 5)
                    {
                        if (row.Cells[5] is DataGridViewTextBoxCell cell)
                        {
                            cell.Value = string.Format("{0:0.0}%", file.CompressProgress * 100);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes a row's display after settings change or compression ends, if that path is
        /// still listed.
        /// </summary>
        private void OnSettingFinished(string srcFilePath, string outputFilePath)
        {
            this.SafeInvokeCallback(() =>
            {
                if (imageFiles.ContainsKey(srcFilePath))
                {
                    imageFiles[srcFilePath].UpdateImageFile(); // 状态改变，需要更新。
                }
            });
        }

        /// <summary>
        /// Slider range is 1..9; the label shows ten times the value, so 7 reads "70%", and the
        /// value becomes the strength used by InterConvert.
        /// </summary>
        private void tbStrength_Scroll(object sender, EventArgs e)
        {
            lblStrength.Text = (tbStrength.Value * 10).ToString() + "%";
            UpdateStrengthType(tbStrength.Value);
            compressStrength = tbStrength.Value;
        }

        /// <summary>
        /// 更新压缩程度显示
        /// </summary>
        /// <param name="value"></param>
        private void UpdateStrengthType(int value)
        {
            // 1 is best quality, 2 to 4 high, 5 and 6 medium, and any other value, including 7 to
            // 9, low.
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
        /// Applies the base font, scaled header height and localized tooltips for the help icon and
        /// the compressed-resolution column.
        /// </summary>
        private void LoadVisualStyles()
        {
            this.Font = Fonts.Font12;
            dgvList.ColumnHeadersHeight = DpiHelper.GetScaledValue(36, ScaleXY.Y);
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 100;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(picHelp, LangEx.Get("TipForm1"));
            dgvList.Columns[4].ToolTipText = LangEx.Get("TipForm2");
        }

        /// <summary>
        /// Sets DPI-scaled column widths and lays out the slider and format rows left to right.
        /// </summary>
        protected override void UpdateLayout()
        {
            colFileSize.Width = DpiHelper.GetScaledValue(100, ScaleXY.X);
            colCompressSize.Width = DpiHelper.GetScaledValue(100, ScaleXY.X);
            colStatus.Width = DpiHelper.GetScaledValue(80, ScaleXY.X);
            colOper.Width = DpiHelper.GetScaledValue(40, ScaleXY.X);
            colCompressedResolution.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);
            colFileResolution.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);

            pnlBottom.SuspendLayout();

            // Each control is placed from the previous one's Right edge, so this order must be
            // kept; changed label widths move everything after them.
            tbStrength.Left = lblOptions.Right + 3;
            lblStrength.Left = tbStrength.Right + 1;
            lblStrengthName.Left = lblStrength.Right + 1;
            rbtnFormatSame.Left = lblFormat.Right + 1;
            rbtnFormatJpg.Left = rbtnFormatSame.Right + 5;
            // Both option rows span the full client width.
            pnlFormat.Width = pnlOptions.Width = this.ClientSize.Width;

            pnlBottom.ResumeLayout();

            this.Invalidate();
        }

        /// <summary>
        /// Reapplies all localized texts, then relayouts because auto-sized labels change width
        /// with the language.
        /// </summary>
        protected override void OnLanguageChanged()
        {
            this.btnAdd.Text = LangEx.Get("AddImages");
            this.btnAddFolder.Text = LangEx.Get("AddFolder");
            this.btnClear.Text = LangEx.Get("ClearList");
            this.lblOptions.Text = LangEx.Get("CompressStrength");
            this.lblFormat.Text = LangEx.Get("OutputFormat");
            this.rbtnFormatSame.Text = LangEx.Get("SameAsOriginalFile");
            this.colFile.HeaderText = LangEx.Get("File");
            this.colFileSize.HeaderText = LangEx.Get("FileSize");
            this.colCompressSize.HeaderText = LangEx.Get("CompressedSize");
            this.colStatus.HeaderText = LangEx.Get("Status");
            this.colCompressedResolution.HeaderText = LangEx.Get("CompressedResolution");
            this.colFileResolution.HeaderText = LangEx.Get("OriginalSize");
            toolTip.SetToolTip(picHelp, LangEx.Get("TipForm1"));
            dgvList.Columns[4].ToolTipText = LangEx.Get("TipForm2");
            UpdateStrengthType(tbStrength.Value);

            UpdateLayout();
        }

        /// <summary>
        /// Disposes the designer component container along with the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container for components such as resources; it is not assigned in
        /// InitializeComponent here.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBottom;
        private Controls.DataGridViewMain dgvList;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.RadioButton rbtnFormatJpg;
        private System.Windows.Forms.RadioButton rbtnFormatSame;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.Panel pnlFormat;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Label lblStrengthName;
        private System.Windows.Forms.Label lblStrength;
        private Zenvitor.DraveVo.Controls.CicleThumbTrackbar tbStrength;
        private DataGridViewTextBoxColumn colFile;
        private DataGridViewTextBoxColumn colFileSize;
        private DataGridViewTextBoxColumn colFileResolution;
        private DataGridViewTextBoxColumn colCompressSize;
        private DataGridViewAdvanceSettingColumn colCompressedResolution;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewSmallImageColumn colOper;
        private Panel panelSlider;
        private PictureBox picHelp;

        /// <summary>
        /// Builds the controls. The column order sets the cell indexes used elsewhere: 4 is the
        /// compressed-resolution setting cell, 5 the status text and 6 the remove button. The grid
        /// starts hidden, and the slider runs from 1 to 9 with a default of 5, matching
        /// compressStrength's initial value.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zenvitor.DraveVo.ImageView));
            this.dgvList = new Zenvitor.DraveVo.Controls.DataGridViewMain();
            this.colFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileResolution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompressSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompressedResolution = new Zenvitor.DraveVo.Controls.DataGridViewAdvanceSettingColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOper = new Zenvitor.DraveVo.Controls.DataGridViewSmallImageColumn();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlFormat = new System.Windows.Forms.Panel();
            this.rbtnFormatSame = new System.Windows.Forms.RadioButton();
            this.lblFormat = new System.Windows.Forms.Label();
            this.rbtnFormatJpg = new System.Windows.Forms.RadioButton();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.panelSlider = new System.Windows.Forms.Panel();
            this.lblStrengthName = new System.Windows.Forms.Label();
            this.tbStrength = new Zenvitor.DraveVo.Controls.CicleThumbTrackbar();
            this.lblStrength = new System.Windows.Forms.Label();
            this.lblOptions = new System.Windows.Forms.Label();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlFormat.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
            this.panelSlider.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStrength)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeColumns = false;
            this.dgvList.AllowUserToResizeRows = false;
            this.dgvList.BackgroundColor = System.Drawing.Color.White;
            this.dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvList.ColumnHeadersHeight = 36;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFile,
            this.colFileSize,
            this.colFileResolution,
            this.colCompressSize,
            this.colCompressedResolution,
            this.colStatus,
            this.colOper});
            this.dgvList.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.EnableHeadersVisualStyles = false;
            this.dgvList.GridColor = System.Drawing.Color.White;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvList.RowTemplate.Height = 32;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new System.Drawing.Size(800, 336);
            this.dgvList.TabIndex = 2;
            this.dgvList.Visible = false;
            this.dgvList.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvList_RowsAdded);
            this.dgvList.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvList_RowsRemoved);
            // 
            // colFile
            // 
            this.colFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFile.HeaderText = "File";
            this.colFile.Name = "colFile";
            this.colFile.ReadOnly = true;
            this.colFile.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colFileSize
            // 
            this.colFileSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFileSize.HeaderText = "File size";
            this.colFileSize.Name = "colFileSize";
            this.colFileSize.ReadOnly = true;
            this.colFileSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFileSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFileSize.Width = 120;
            // 
            // colFileResolution
            // 
            this.colFileResolution.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFileResolution.HeaderText = "File Resolution";
            this.colFileResolution.Name = "colFileResolution";
            this.colFileResolution.ReadOnly = true;
            this.colFileResolution.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFileResolution.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFileResolution.Width = 120;
            // 
            // colCompressSize
            // 
            this.colCompressSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompressSize.HeaderText = "Compress size";
            this.colCompressSize.Name = "colCompressSize";
            this.colCompressSize.ReadOnly = true;
            this.colCompressSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCompressSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colCompressSize.Width = 120;
            // 
            // colCompressedResolution
            // 
            this.colCompressedResolution.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompressedResolution.HeaderText = "Compressed File Resolution";
            this.colCompressedResolution.Name = "colCompressedResolution";
            this.colCompressedResolution.ReadOnly = true;
            this.colCompressedResolution.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCompressedResolution.Width = 120;
            // 
            // colStatus
            // 
            this.colStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStatus.Width = 120;
            // 
            // colOper
            // 
            this.colOper.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colOper.HeaderText = "";
            this.colOper.Name = "colOper";
            this.colOper.ReadOnly = true;
            this.colOper.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colOper.Width = 40;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.White;
            this.pnlBottom.Controls.Add(this.pnlFormat);
            this.pnlBottom.Controls.Add(this.pnlOptions);
            this.pnlBottom.Controls.Add(this.btnAddFolder);
            this.pnlBottom.Controls.Add(this.btnClear);
            this.pnlBottom.Controls.Add(this.btnAdd);
            this.pnlBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 336);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(800, 176);
            this.pnlBottom.TabIndex = 1;
            this.pnlBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBottom_Paint);
            // 
            // pnlFormat
            // 
            this.pnlFormat.Controls.Add(this.rbtnFormatSame);
            this.pnlFormat.Controls.Add(this.lblFormat);
            this.pnlFormat.Controls.Add(this.rbtnFormatJpg);
            this.pnlFormat.Location = new System.Drawing.Point(0, 94);
            this.pnlFormat.Name = "pnlFormat";
            this.pnlFormat.Size = new System.Drawing.Size(785, 32);
            this.pnlFormat.TabIndex = 13;
            // 
            // rbtnFormatSame
            // 
            this.rbtnFormatSame.AutoSize = true;
            this.rbtnFormatSame.Checked = true;
            this.rbtnFormatSame.Location = new System.Drawing.Point(156, 9);
            this.rbtnFormatSame.Name = "rbtnFormatSame";
            this.rbtnFormatSame.Size = new System.Drawing.Size(113, 16);
            this.rbtnFormatSame.TabIndex = 10;
            this.rbtnFormatSame.TabStop = true;
            this.rbtnFormatSame.Text = "Same as orignal";
            this.rbtnFormatSame.UseVisualStyleBackColor = true;
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(20, 11);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(89, 12);
            this.lblFormat.TabIndex = 6;
            this.lblFormat.Text = "Output format:";
            // 
            // rbtnFormatJpg
            // 
            this.rbtnFormatJpg.AutoSize = true;
            this.rbtnFormatJpg.Location = new System.Drawing.Point(269, 9);
            this.rbtnFormatJpg.Name = "rbtnFormatJpg";
            this.rbtnFormatJpg.Size = new System.Drawing.Size(41, 16);
            this.rbtnFormatJpg.TabIndex = 11;
            this.rbtnFormatJpg.Text = "JPG";
            this.rbtnFormatJpg.UseVisualStyleBackColor = true;
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.picHelp);
            this.pnlOptions.Controls.Add(this.panelSlider);
            this.pnlOptions.Location = new System.Drawing.Point(0, 62);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(785, 32);
            this.pnlOptions.TabIndex = 12;
            // 
            // picHelp
            // 
            this.picHelp.Cursor = System.Windows.Forms.Cursors.Help;
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(4, 12);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(15, 15);
            this.picHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHelp.TabIndex = 11;
            this.picHelp.TabStop = false;
            // 
            // panelSlider
            // 
            this.panelSlider.Controls.Add(this.lblStrengthName);
            this.panelSlider.Controls.Add(this.tbStrength);
            this.panelSlider.Controls.Add(this.lblStrength);
            this.panelSlider.Controls.Add(this.lblOptions);
            this.panelSlider.Location = new System.Drawing.Point(17, 4);
            this.panelSlider.Name = "panelSlider";
            this.panelSlider.Size = new System.Drawing.Size(535, 25);
            this.panelSlider.TabIndex = 3;
            // 
            // lblStrengthName
            // 
            this.lblStrengthName.AutoSize = true;
            this.lblStrengthName.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStrengthName.Location = new System.Drawing.Point(377, 7);
            this.lblStrengthName.Name = "lblStrengthName";
            this.lblStrengthName.Size = new System.Drawing.Size(101, 12);
            this.lblStrengthName.TabIndex = 8;
            this.lblStrengthName.Text = "(Medium quality)";
            // 
            // tbStrength
            // 
            this.tbStrength.LargeChange = 1;
            this.tbStrength.Location = new System.Drawing.Point(121, 6);
            this.tbStrength.Margin = new System.Windows.Forms.Padding(2);
            this.tbStrength.Maximum = 9;
            this.tbStrength.Minimum = 1;
            this.tbStrength.Name = "tbStrength";
            this.tbStrength.Size = new System.Drawing.Size(222, 45);
            this.tbStrength.TabIndex = 10;
            this.tbStrength.Value = 5;
            this.tbStrength.Scroll += new System.EventHandler(this.tbStrength_Scroll);
            // 
            // lblStrength
            // 
            this.lblStrength.AutoSize = true;
            this.lblStrength.Location = new System.Drawing.Point(348, 7);
            this.lblStrength.Name = "lblStrength";
            this.lblStrength.Size = new System.Drawing.Size(23, 12);
            this.lblStrength.TabIndex = 7;
            this.lblStrength.Text = "50%";
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Location = new System.Drawing.Point(3, 7);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(113, 12);
            this.lblOptions.TabIndex = 5;
            this.lblOptions.Text = "Compress Strength:";
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Location = new System.Drawing.Point(160, 20);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(120, 28);
            this.btnAddFolder.TabIndex = 4;
            this.btnAddFolder.Text = "Add folder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(300, 20);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(120, 28);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear list";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(20, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(120, 28);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add Image";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // ImageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.pnlBottom);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ImageView";
            this.Size = new System.Drawing.Size(800, 512);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlFormat.ResumeLayout(false);
            this.pnlFormat.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
            this.panelSlider.ResumeLayout(false);
            this.panelSlider.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStrength)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
