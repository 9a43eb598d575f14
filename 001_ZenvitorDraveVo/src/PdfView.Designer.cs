namespace Zenvitor.DraveVo
{
    partial class PdfView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.lblOptions = new System.Windows.Forms.Label();
            this.rbtnOptonSize = new System.Windows.Forms.RadioButton();
            this.rbtnOptonNormal = new System.Windows.Forms.RadioButton();
            this.rbtnOptonClarity = new System.Windows.Forms.RadioButton();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dgvList = new Zenvitor.DraveVo.Controls.DataGridViewMain();
            this.colFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompressSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRatio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOper = new Zenvitor.DraveVo.Controls.DataGridViewSmallImageColumn();
            this.pnlBottom.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.White;
            this.pnlBottom.Controls.Add(this.pnlOptions);
            this.pnlBottom.Controls.Add(this.btnAddFolder);
            this.pnlBottom.Controls.Add(this.btnClear);
            this.pnlBottom.Controls.Add(this.btnAdd);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 336);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(800, 176);
            this.pnlBottom.TabIndex = 1;
            this.pnlBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBottom_Paint);
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.lblOptions);
            this.pnlOptions.Controls.Add(this.rbtnOptonSize);
            this.pnlOptions.Controls.Add(this.rbtnOptonNormal);
            this.pnlOptions.Controls.Add(this.rbtnOptonClarity);
            this.pnlOptions.Location = new System.Drawing.Point(0, 62);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(785, 32);
            this.pnlOptions.TabIndex = 17;
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Location = new System.Drawing.Point(20, 11);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(107, 12);
            this.lblOptions.TabIndex = 5;
            this.lblOptions.Text = "Compress options:";
            // 
            // rbtnOptonSize
            // 
            this.rbtnOptonSize.AutoSize = true;
            this.rbtnOptonSize.Location = new System.Drawing.Point(156, 9);
            this.rbtnOptonSize.Name = "rbtnOptonSize";
            this.rbtnOptonSize.Size = new System.Drawing.Size(83, 16);
            this.rbtnOptonSize.TabIndex = 7;
            this.rbtnOptonSize.Text = "Size first";
            this.rbtnOptonSize.UseVisualStyleBackColor = true;
            this.rbtnOptonSize.Click += new System.EventHandler(this.rbtnOptonType_Click);
            // 
            // rbtnOptonNormal
            // 
            this.rbtnOptonNormal.AutoSize = true;
            this.rbtnOptonNormal.Checked = true;
            this.rbtnOptonNormal.Location = new System.Drawing.Point(269, 9);
            this.rbtnOptonNormal.Name = "rbtnOptonNormal";
            this.rbtnOptonNormal.Size = new System.Drawing.Size(131, 16);
            this.rbtnOptonNormal.TabIndex = 8;
            this.rbtnOptonNormal.TabStop = true;
            this.rbtnOptonNormal.Text = "Normal compression";
            this.rbtnOptonNormal.UseVisualStyleBackColor = true;
            this.rbtnOptonNormal.Click += new System.EventHandler(this.rbtnOptonType_Click);
            // 
            // rbtnOptonClarity
            // 
            this.rbtnOptonClarity.AutoSize = true;
            this.rbtnOptonClarity.Location = new System.Drawing.Point(416, 9);
            this.rbtnOptonClarity.Name = "rbtnOptonClarity";
            this.rbtnOptonClarity.Size = new System.Drawing.Size(101, 16);
            this.rbtnOptonClarity.TabIndex = 9;
            this.rbtnOptonClarity.Text = "Clarity first";
            this.rbtnOptonClarity.UseVisualStyleBackColor = true;
            this.rbtnOptonClarity.Click += new System.EventHandler(this.rbtnOptonType_Click);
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
            this.btnAdd.Text = "Add Pdf file";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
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
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            headerCellStyle.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Bold);
            headerCellStyle.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            headerCellStyle.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            headerCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            headerCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvList.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvList.ColumnHeadersHeight = 36;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFile,
            this.colFileSize,
            this.colCompressSize,
            this.colRatio,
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
            this.dgvList.TabIndex = 3;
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
            // colRatio
            // 
            this.colRatio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colRatio.HeaderText = "Compress ratio";
            this.colRatio.Name = "colRatio";
            this.colRatio.ReadOnly = true;
            this.colRatio.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colRatio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRatio.Width = 120;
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
            // PdfView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.pnlBottom);
            this.Name = "PdfView";
            this.Size = new System.Drawing.Size(800, 512);
            this.pnlBottom.ResumeLayout(false);
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlBottom;
        private Zenvitor.DraveVo.Controls.DataGridViewMain dgvList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompressSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRatio;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private Zenvitor.DraveVo.Controls.DataGridViewSmallImageColumn colOper;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.RadioButton rbtnOptonSize;
        private System.Windows.Forms.RadioButton rbtnOptonNormal;
        private System.Windows.Forms.RadioButton rbtnOptonClarity;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnAdd;
    }
}
