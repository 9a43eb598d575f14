/*
 * Keeps a grid of PDF files chosen by the user and compresses them one after another on a
 * background task, then opens the output folder. Files come in from the file dialog (the add
 * button, or a click on the empty view), a recursive folder scan or a drop, and every path goes
 * through AddpdfFile. Adding a row raises dgvList_RowsAdded, which records the row in pdfFiles
 * under its source path. The progress and finish callbacks later use pdfFiles to find a file's
 * row. StartConvert records usage counts, checks the trial size limit and resets the rows before
 * starting InterConvert with a snapshot array. InterConvert switches IsConverting, which
 * OnIsConvertingChanged uses to lock the grid and the bottom panel; the optionType chosen by the
 * radio buttons is read as each file is compressed.
 */
using Zenvitor.DraveVo.Controls;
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

namespace Zenvitor.DraveVo
{
    public partial class PdfView : BaseView
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PdfView));

        /// <summary>
        /// Source file path to grid row. It is filled by dgvList_RowsAdded and emptied by clear and
        /// remove. AddpdfFile uses it to skip paths already listed. The default comparer is
        /// ordinal, so paths that differ only in letter case count as separate entries.
        /// </summary>
        private Dictionary<string, DataGridViewRow> pdfFiles = new Dictionary<string, DataGridViewRow>();
        /// <summary>
        /// Makes the per-user compress click count be added at most once per view instance.
        /// </summary>
        private bool clicked = false;
        /// <summary>
        /// File count of the last StartConvert that reported totals. Example: starting with 3 files
        /// reports 3; starting again with 3 reports nothing; after adding one, starting reports 4.
        /// </summary>
        private int lastFilesLength;

        /// <summary>
        /// 1 is size first, 2 is normal and 3 is clarity, as set by rbtnOptonType_Click. The
        /// default of 2 matches rbtnOptonNormal, which the designer checks. The value is passed to
        /// each PdfFile.Compress call.
        /// </summary>
        private int optionType = 2;

        /// <summary>
        /// Size buckets in bytes from MinSize to MaxSize. AddpdfFile passes each added file's size
        /// and this list to BehaviorData.FileSizeAdder. StartConvert reports every bucket whose
        /// Count is above zero, under the size key plus its Introduce text. Example: 3 MB is
        /// 3,145,728 bytes, which lies between 1,048,576 and 5,242,880, the "1M_5M" range.
        /// </summary>
        private List<BehaviorData.FileSizeBehavior> fileSizeBehaviors = new List<BehaviorData.FileSizeBehavior>
        {
            new BehaviorData.FileSizeBehavior{Introduce = "0_1M",  MinSize = 0,                    MaxSize = 1024 * 1024 * 1},
            new BehaviorData.FileSizeBehavior{Introduce = "1M_5M", MinSize = 1024 * 1024 * 1,      MaxSize = 1024 * 1024 * 5},
            new BehaviorData.FileSizeBehavior{Introduce = "5M_10M",MinSize = 1024 * 1024 * 5,      MaxSize = 1024 * 1024 * 10},
            new BehaviorData.FileSizeBehavior{Introduce = "10M_15M",MinSize = 1024 * 1024 * 10,    MaxSize = 1024 * 1024 * 15},
            new BehaviorData.FileSizeBehavior{Introduce = "15M_20M",MinSize = 1024 * 1024 * 15,    MaxSize = 1024 * 1024 * 20},
            new BehaviorData.FileSizeBehavior{Introduce = "20M_30M",MinSize = 1024 * 1024 * 20,    MaxSize = 1024 * 1024 * 30},
            new BehaviorData.FileSizeBehavior{Introduce = "30M_50M",MinSize = 1024 * 1024 * 30,    MaxSize = 1024 * 1024 * 50},
            new BehaviorData.FileSizeBehavior{Introduce = "50M_100M",MinSize = 1024 * 1024 * 50,    MaxSize = 1024 * 1024 * 100},
            new BehaviorData.FileSizeBehavior{Introduce = "100M_",MinSize = 1024 * 1024 * 100,MaxSize = long.MaxValue}
        };

        public PdfView()
        {
            InitializeComponent();

            // Needs the controls built by InitializeComponent, so it must run after it.
            LoadVisualStyles();
        }

        protected override DataGridView DgvList
        {
            get { return this.dgvList; }
        }

        /// <summary>
        /// While the list is empty the grid is hidden, so a click on the bare view opens the file
        /// dialog. Once rows exist, the grid (Dock Fill) covers the view and takes the clicks.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (!this.dgvList.Visible)
            {
                Addpdfs();
            }
        }

        public override void StartConvert()
        {
            // Snapshot of the listed files; rows whose Tag is not a PdfFile are skipped. The array
            // is handed to the task, so later list edits do not change this batch.
            var files = pdfFiles.Values.Select(row => row.Tag as PdfFile).Where(file => file != null).ToArray();
            if (files.Length == 0)
            {
                return;
            }

            if (!clicked)
            {
                BehaviorData.AddCount(BehaviorData.click_compressPdf_user, 1);
                clicked = true;
            }

            // Totals are reported only when the file count differs from the last reported count.
            if (files.Length != lastFilesLength)
            {
                BehaviorData.AddCount(BehaviorData.click_compressPdf_sum, files.Length);

                //根据文件size进行统计加1，方便后续根据count进行统计计数
                foreach (var item in fileSizeBehaviors)
                {
                    if (item.Count > 0)
                    {
                        BehaviorData.AddCount(BehaviorData.click_compressPdf_size + item.Introduce, item.Count);
                    }
                }

                // Activated accounts also record a use under the section string for the file
                // count.
                if (Account.IsActived)
                    BehaviorData.AddUse(BehaviorData.click_vip_compressPdf_sum, BehaviorData.GetSectionString(files.Length));

                lastFilesLength = files.Length;
            }

            // On a trial account, a single file over the limit blocks the whole batch. This check
            // runs after the statistics above have been recorded.
            if (!Account.IsActived && files.Any(file => file.FileSize > TrialHelper.PdfFileSizeLimit))
            {
                TrialHelper.WarnTrial(false);
                return;
            }

            // Each row's file is reset with ClearCompressState and its row refreshed before the
            // new run starts.
            foreach (var row in pdfFiles.Values)
            {
                row.GetFileData()?.ClearCompressState();
                row.UpdatePdfFile();
            }

            // InterConvert gets the snapshot as its state object and runs on a separate task, so
            // this method returns at once.
            Task.Factory.StartNew(InterConvert, files);
        }

        protected override void OnIsConvertingChanged()
        {
            // IsConverting is switched from InterConvert's task, so the grid and panel changes go
            // through SafeInvokeCallback. ConvertValid is true only when idle and rows exist.
            this.SafeInvokeCallback(new MethodInvoker(() =>
            {
                dgvList.ReadOnly = this.IsConverting;
                // Columns stay read-only in both states; only the grid-level ReadOnly follows
                // IsConverting.
                for (int i = 0; i < dgvList.Columns.Count; i++)
                {
                    dgvList.Columns[i].ReadOnly = true;
                }
                pnlBottom.Enabled = !this.IsConverting;

                this.ConvertValid = !this.IsConverting && dgvList.RowCount > 0;
            }));
            base.OnIsConvertingChanged();
        }

        /// <summary>
        /// Draws the empty-list hint, an image centred horizontally with a centred line of text
        /// below it. Example at a scale that leaves values unchanged: the 82x71 image is at y 120,
        /// and the text band starts at y 231 (120+71+40) and is 25 high.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var imageSize = DpiHelper.GetScaledSize(82, 71);
            int y = DpiHelper.GetScaledValue(120, ScaleXY.Y);
            e.Graphics.DrawImage(ResMgr.Table.PdfTipImage,
                (this.Width - imageSize.Width) / 2, y, imageSize.Width, imageSize.Height);

            y = y + imageSize.Height + DpiHelper.GetScaledValue(40, ScaleXY.Y);
            int textHeight = DpiHelper.GetScaledValue(25, ScaleXY.Y);
            using (var brush = new SolidBrush(Color.FromArgb(40, 107, 255)))
            {
                e.Graphics.DrawString(LangEx.Get("PdfAddTip"), Fonts.Font18, brush,
                    new Rectangle(0, y, this.Width, textHeight), StrFormat.BothCentered);
            }
        }

        protected override void AddDropFile(string file)
        {
            // Dropped files pass through the same PDF filter and duplicate check as dialog picks.
            AddpdfFile(file);
        }

        private void pnlBottom_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(Color.FromArgb(102, 102, 102)))
            {
                // One line along the panel's top edge separates it from the grid.
                e.Graphics.DrawLine(pen, 0, 0, pnlBottom.Width, 0);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Addpdfs();
        }

        /// <summary>
        /// There is no IsConverting check here because pnlBottom is disabled during conversion. The
        /// scan lists every file in all subfolders and keeps those accepted by IsPdfFile. An
        /// exception is logged, and files added before it stay in the list.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            string folder = null;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog
            {
                Description = LangEx.Get("SelectFolder"),
                ShowNewFolderButton = false,
                RootFolder = Environment.SpecialFolder.Desktop
            })
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    folder = fbd.SelectedPath;
                }
            }

            if (!string.IsNullOrEmpty(folder))
            {
                try
                {
                    string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                    foreach (string file in files)
                    {
                        if (PdfFileHelper.IsPdfFile(file))
                        {
                            AddpdfFile(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error in adding pdf files in dir: {0}, {1}.", folder, ex.Message);
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this.FindForm(), LangEx.Get("SureToClearList"), App.Name,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The dictionary and the grid are cleared together so that lookups never find rows
                // that are gone.
                pdfFiles.Clear();
                dgvList.Rows.Clear();

                this.ConvertValid = !this.IsConverting && dgvList.RowCount > 0;
            }
        }

        private void rbtnOptonType_Click(object sender, EventArgs e)
        {
            if (rbtnOptonSize.Checked)
            {
                optionType = 1;
            }
            else if (rbtnOptonClarity.Checked)
            {
                optionType = 3;
            }
            else
            {
                optionType = 2;
            }
        }

        private void dgvList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Runs from the first new row to the last row of the grid. AddpdfFile adds one row at
            // a time, so with 3 rows, adding one gives RowIndex 3 and visits only that row. A path
            // that is already a key has its row replaced.
            for (int rowIndex = e.RowIndex; 0 <= rowIndex && rowIndex < dgvList.Rows.Count; rowIndex++)
            {
                var row = dgvList.Rows[rowIndex];

                row.UpdatePdfFile();
                string filePath = (row.Tag as PdfFile)?.FilePath;
                if (!pdfFiles.ContainsKey(filePath))
                {
                    pdfFiles.Add(filePath, row);
                }
                else
                {
                    pdfFiles[filePath] = row;
                }

                // Index 5 is colOper, the sixth column, which holds the remove button.
                var cell = row.Cells[5] as DataGridViewSmallImageCell;
                if (cell != null)
                {
                    cell.SetButtonImages(ResMgr.Table.RemoveListFileNormal, ResMgr.Table.RemoveListFileHover);
                    cell.ToolTipText = LangEx.Get("Remove");
                    // Removing the handler before adding it keeps one handler per cell if a row is
                    // visited again.
                    cell.ImageButtonClick -= this.OnRowRemoveButtonClick;
                    cell.ImageButtonClick += this.OnRowRemoveButtonClick;
                }
            }

            this.ConvertValid = !this.IsConverting && dgvList.RowCount > 0;
        }

        private void dgvList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // An emptied list hides the grid again, as AddpdfFile does.
            dgvList.Visible = dgvList.RowCount > 0;
            this.ConvertValid = !this.IsConverting && dgvList.RowCount > 0;
        }

        private void OnRowRemoveButtonClick(object sender, EventArgs e)
        {
            // Removal is ignored while converting so that progress callbacks can still find each
            // file's row.
            if (this.IsConverting)
            {
                return;
            }

            RemovepdfFileFromRow((sender as DataGridViewCell)?.OwningRow);
        }

        private void Addpdfs()
        {
            if (this.IsConverting)
            {
                return;
            }

            // If the dialog is cancelled, files stays null and nothing is added.
            string[] files = null;
            using (var ofd = new OpenFileDialog
            {
                ShowHelp = false,
                Multiselect = true,
                Title = LangEx.Get("SelectFiles"),
                Filter = PdfFileHelper.GetPdfFileFilter(),
                InitialDirectory = PdfFileHelper.InitialDirectory
            })
            {
                if (ofd.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    files = ofd.FileNames;
                    if (files.Length > 0)
                    {
                        // The folder of the first chosen file becomes the starting folder of the
                        // next dialog.
                        PdfFileHelper.InitialDirectory = Path.GetDirectoryName(files[0]);
                    }
                }
            }

            if (files != null && files.Length != 0)
            {
                foreach (string file in files)
                {
                    AddpdfFile(file);
                }
            }
        }

        private void AddpdfFile(string file)
        {
            // Non-PDF and already-listed paths are ignored, but grid visibility is still
            // refreshed.
            if (PdfFileHelper.IsPdfFile(file) && !pdfFiles.ContainsKey(file))
            {
                PdfFile pdfFile = new PdfFile(file);
                BehaviorData.FileSizeAdder(pdfFile.FileSize, fileSizeBehaviors);
                var row = new DataGridViewRow
                {
                    Tag = pdfFile,
                    Height = DpiHelper.GetScaledValue(32, ScaleXY.Y)
                };
                row.Height = DpiHelper.GetScaledValue(40, ScaleXY.X);
                // Creates cells matching dgvList's columns, so Cells[4] and Cells[5] exist for the
                // callbacks and RowsAdded.
                row.CreateCells(dgvList);
                // Raises RowsAdded, which registers the row in pdfFiles and wires its remove
                // button.
                dgvList.Rows.Add(row);
            }
            dgvList.Visible = dgvList.RowCount > 0;
        }

        private void RemovepdfFileFromRow(DataGridViewRow row)
        {
            string filePath = (row?.Tag as PdfFile)?.FilePath;
            // Only rows found in pdfFiles are removed. Removing the row raises RowsRemoved, which
            // updates visibility and ConvertValid.
            if (filePath != null && pdfFiles.ContainsKey(filePath))
            {
                pdfFiles.Remove(filePath);
                dgvList.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Runs on the task from StartConvert, compressing files in order and skipping those that
        /// no longer exist. outFileDirectory ends as the output folder of the last file processed.
        /// </summary>
        private void InterConvert(object state)
        {
            var files = state as PdfFile[];
            if (files == null || files.Length == 0)
            {
                return;
            }
            this.IsConverting = true;


            //标记该次压缩任务中所有文件的父文件夹，方便在压缩完成之后打开文件
            string outFileDirectory="";

            foreach (var file in files)
            {
                if (!file.Exists)
                {
                    continue;
                }

                string outputFilePath = FileNameHelper.GetOutputFilePath(file.FilePath, "");
                outFileDirectory =Path.GetDirectoryName(outputFilePath);
                file.SetOutFilePath(outputFilePath);

                log.InfoFormat("Compressing pdf file FROM: {0}, TO: {1}", file, file.OutputFilePath);
                try
                {
                    // Subscribed per file and removed in finally, so a failing file does not keep
                    // its handler.
                    file.CompressProgressChanged += OnCompressProgressChanged;
                    file.Compress(optionType, file.OutputFilePath);
                    // Reached only when Compress returns; a failure is logged and the loop moves
                    // on to the next file.
                    OnCompressFinished(file.FilePath, file.OutputFilePath);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error in run covert pdf file, {0}, {1}.", file, ex.Message);
                }
                finally
                {
                    file.CompressProgressChanged -= OnCompressProgressChanged;
                }
            }

            // Cleared after the loop even if some files failed.
            this.IsConverting = false;


            //检测该次压缩任务的输出文件的父文件夹是否存在，如果存在则打开该文件夹
            if (Directory.Exists(outFileDirectory))
            {
                var task = new Task(() =>
                {
                    // The path is quoted so a folder with spaces reaches Explorer as one argument.
                    Process.Start(@"explorer.exe", "\"" + outFileDirectory + "\"");
                });
                task.Start();
            }
        }

        private void OnCompressProgressChanged(BaseFile file)
        {
            string srcFilePath = file?.FilePath;
            if (srcFilePath == null)
            {
                return;
            }
            // The row lookup runs inside the callback, and the text goes to the Status column
            // (index 4). Example: a CompressProgress of 0.375 shows as "37.5%".
            this.SafeInvokeCallback(new MethodInvoker(() =>
            {
                var row = pdfFiles.ContainsKey(srcFilePath) ? pdfFiles[srcFilePath] : null;
                if (row != null && row.Cells.Count > 4)
                {
                    var cell = row.Cells[4] as DataGridViewTextBoxCell;
                    if (cell != null)
                    {
                        cell.Value = string.Format("{0:0.0}%", file.CompressProgress * 100);
                    }
                }
            }));
        }

        private void OnCompressFinished(string srcFilePath, string outputFilePath)
        {
            this.SafeInvokeCallback(new MethodInvoker(() =>
            {
                if (pdfFiles.ContainsKey(srcFilePath))
                {
                    // Refreshes the row from its PdfFile once Compress has returned.
                    pdfFiles[srcFilePath].UpdatePdfFile();
                }
            }));
        }

        private void LoadVisualStyles()
        {
            this.Font = Fonts.Font12;

            dgvList.ColumnHeadersHeight = DpiHelper.GetScaledValue(36, ScaleXY.Y);
        }

        protected override void UpdateLayout()
        {
            colFileSize.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);
            colCompressSize.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);
            colRatio.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);
            colStatus.Width = DpiHelper.GetScaledValue(120, ScaleXY.X);
            colOper.Width = DpiHelper.GetScaledValue(40, ScaleXY.X);

            // The radio buttons are placed left to right after the label with a scaled 8-pixel
            // gap, because their AutoSize widths change with language. Example at unchanged scale:
            // a label ending at 127 puts the size option at 135.
            pnlBottom.SuspendLayout();
            pnlOptions.Width = this.ClientSize.Width;
            int padding = DpiHelper.GetScaledValue(8, ScaleXY.X);
            rbtnOptonSize.Left = lblOptions.Right + padding;
            rbtnOptonNormal.Left = rbtnOptonSize.Right + padding;
            rbtnOptonClarity.Left = rbtnOptonNormal.Right + padding;
            pnlBottom.ResumeLayout();

            this.Invalidate();
        }

        protected override void OnLanguageChanged()
        {
            btnAdd.Text = LangEx.Get("AddPdfs");
            btnAddFolder.Text = LangEx.Get("AddFolder");
            btnClear.Text = LangEx.Get("ClearList");

            lblOptions.Text = LangEx.Get("CompressOptions");
            rbtnOptonSize.Text = LangEx.Get("SizeFirst");
            rbtnOptonNormal.Text = LangEx.Get("NormalCompress");
            rbtnOptonClarity.Text = LangEx.Get("ClarityFirst");

            colFile.HeaderText = LangEx.Get("File");
            colFileSize.HeaderText = LangEx.Get("FileSize");
            colCompressSize.HeaderText = LangEx.Get("CompressedSize");
            colRatio.HeaderText = LangEx.Get("CompressionRatio");
            colStatus.HeaderText = LangEx.Get("Status");

            // Called after the new texts are set so that the positions use the new widths.
            UpdateLayout();
        }
    }
}
