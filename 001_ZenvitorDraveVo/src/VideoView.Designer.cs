namespace Zenvitor.DraveVo
{
    partial class VideoView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlVideoSize = new System.Windows.Forms.Panel();
            this.pnlFormat = new System.Windows.Forms.Panel();
            this.rbtnFormatSame = new System.Windows.Forms.RadioButton();
            this.lblFormat = new System.Windows.Forms.Label();
            this.rbtnFormatMp4 = new System.Windows.Forms.RadioButton();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.panelSlider = new System.Windows.Forms.Panel();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.lblOptions = new System.Windows.Forms.Label();
            this.tbStrength = new Zenvitor.DraveVo.Controls.CicleThumbTrackbar();
            this.lblStrength = new System.Windows.Forms.Label();
            this.lblStrengthName = new System.Windows.Forms.Label();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.menuVideoSize = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mvsiOriginal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.dgvList = new Zenvitor.DraveVo.Controls.DataGridViewMain();
            this.colFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompressSize = new Zenvitor.DraveVo.Controls.DataGridViewCompressedSizeColumn();
            this.colVideoSize = new Zenvitor.DraveVo.Controls.DataGridViewVideoSizeColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOper = new Zenvitor.DraveVo.Controls.DataGridViewSmallImageColumn();
            this.pnlBottom.SuspendLayout();
            this.pnlFormat.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.panelSlider.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStrength)).BeginInit();
            this.menuVideoSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.White;
            this.pnlBottom.Controls.Add(this.pnlVideoSize);
            this.pnlBottom.Controls.Add(this.pnlFormat);
            this.pnlBottom.Controls.Add(this.pnlOptions);
            this.pnlBottom.Controls.Add(this.btnAddFolder);
            this.pnlBottom.Controls.Add(this.btnClear);
            this.pnlBottom.Controls.Add(this.btnAdd);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 336);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(800, 176);
            this.pnlBottom.TabIndex = 0;
            this.pnlBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBottom_Paint);
            // 
            // pnlVideoSize
            // 
            this.pnlVideoSize.Location = new System.Drawing.Point(0, 126);
            this.pnlVideoSize.Name = "pnlVideoSize";
            this.pnlVideoSize.Size = new System.Drawing.Size(785, 32);
            this.pnlVideoSize.TabIndex = 19;
            // 
            // pnlFormat
            // 
            this.pnlFormat.Controls.Add(this.rbtnFormatSame);
            this.pnlFormat.Controls.Add(this.lblFormat);
            this.pnlFormat.Controls.Add(this.rbtnFormatMp4);
            this.pnlFormat.Location = new System.Drawing.Point(0, 94);
            this.pnlFormat.Name = "pnlFormat";
            this.pnlFormat.Size = new System.Drawing.Size(785, 32);
            this.pnlFormat.TabIndex = 18;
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
            // rbtnFormatMp4
            // 
            this.rbtnFormatMp4.AutoSize = true;
            this.rbtnFormatMp4.Location = new System.Drawing.Point(269, 9);
            this.rbtnFormatMp4.Name = "rbtnFormatMp4";
            this.rbtnFormatMp4.Size = new System.Drawing.Size(41, 16);
            this.rbtnFormatMp4.TabIndex = 11;
            this.rbtnFormatMp4.Text = "MP4";
            this.rbtnFormatMp4.UseVisualStyleBackColor = true;
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.picHelp);
            this.pnlOptions.Controls.Add(this.panelSlider);
            this.pnlOptions.Location = new System.Drawing.Point(0, 62);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(785, 32);
            this.pnlOptions.TabIndex = 17;
            // 
            // panelSlider
            // 
            this.panelSlider.Controls.Add(this.lblOptions);
            this.panelSlider.Controls.Add(this.tbStrength);
            this.panelSlider.Controls.Add(this.lblStrength);
            this.panelSlider.Controls.Add(this.lblStrengthName);
            this.panelSlider.Location = new System.Drawing.Point(17, 4);
            this.panelSlider.Name = "panelSlider";
            this.panelSlider.Size = new System.Drawing.Size(535, 25);
            this.panelSlider.TabIndex = 9;
            // 
            // picHelp
            // 
            this.picHelp.Cursor = System.Windows.Forms.Cursors.Help;
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(4, 12);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(15, 15);
            this.picHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHelp.TabIndex = 12;
            this.picHelp.TabStop = false;
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Location = new System.Drawing.Point(3, 7);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(113, 12);
            this.lblOptions.TabIndex = 5;
            this.lblOptions.Text = "Compress strength:";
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
            this.tbStrength.TabIndex = 6;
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
            // btnAddFolder
            // 
            this.btnAddFolder.Location = new System.Drawing.Point(160, 20);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(120, 28);
            this.btnAddFolder.TabIndex = 16;
            this.btnAddFolder.Text = "Add folder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(300, 20);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(120, 28);
            this.btnClear.TabIndex = 15;
            this.btnClear.Text = "Clear list";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(20, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(120, 28);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "Add Image";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // menuVideoSize
            // 
            this.menuVideoSize.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.menuVideoSize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mvsiOriginal,
            this.toolStripSeparator1});
            this.menuVideoSize.Name = "menuVideoSize";
            this.menuVideoSize.Size = new System.Drawing.Size(123, 32);
            this.menuVideoSize.Opening += new System.ComponentModel.CancelEventHandler(this.menuVideoSize_Opening);
            // 
            // mvsiOriginal
            // 
            this.mvsiOriginal.Name = "mvsiOriginal";
            this.mvsiOriginal.Size = new System.Drawing.Size(122, 22);
            this.mvsiOriginal.Text = "Original";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(119, 6);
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvList.ColumnHeadersHeight = 36;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFile,
            this.colFileSize,
            this.colCompressSize,
            this.colVideoSize,
            this.colStatus,
            this.colOper});
            this.dgvList.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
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
            this.dgvList.TabIndex = 4;
            this.dgvList.Visible = false;
            this.dgvList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvList_CellBeginEdit);
            this.dgvList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvList_DataError);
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
            this.colFileSize.Width = 140;
            // 
            // colCompressSize
            // 
            this.colCompressSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompressSize.HeaderText = "Compress size";
            this.colCompressSize.Name = "colCompressSize";
            this.colCompressSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colVideoSize
            // 
            this.colVideoSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colVideoSize.HeaderText = "Video size";
            this.colVideoSize.Name = "colVideoSize";
            this.colVideoSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colVideoSize.Width = 140;
            // 
            // colStatus
            // 
            this.colStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStatus.Width = 80;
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
            // VideoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.pnlBottom);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "VideoView";
            this.Size = new System.Drawing.Size(800, 512);
            this.pnlBottom.ResumeLayout(false);
            this.pnlFormat.ResumeLayout(false);
            this.pnlFormat.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.panelSlider.ResumeLayout(false);
            this.panelSlider.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStrength)).EndInit();
            this.menuVideoSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBottom;
        private Controls.DataGridViewMain dgvList;
        private System.Windows.Forms.Panel pnlFormat;
        private System.Windows.Forms.RadioButton rbtnFormatSame;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.RadioButton rbtnFormatMp4;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Panel pnlVideoSize;
        private System.Windows.Forms.ContextMenuStrip menuVideoSize;
        private System.Windows.Forms.ToolStripMenuItem mvsiOriginal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Controls.CicleThumbTrackbar tbStrength;
        private System.Windows.Forms.Label lblStrength;
        private System.Windows.Forms.Label lblStrengthName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileSize;
        private Controls.DataGridViewCompressedSizeColumn colCompressSize;
        private Controls.DataGridViewVideoSizeColumn colVideoSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private Controls.DataGridViewSmallImageColumn colOper;
        private System.Windows.Forms.Panel panelSlider;
        private System.Windows.Forms.PictureBox picHelp;
    }
}
