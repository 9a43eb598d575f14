/*
 * Grid columns and cells for a video list. One is an advanced-setting image column that checks its
 * cell type; the other is a compressed-size column whose cells paint a boxed number with "MB" and
 * edit through a hosted user control. The cell's Value is a FileCompressedSize and its Tag holds
 * the row's VideoFile. InitializeEditingControl hands both to DataGridViewCompressSizeControl,
 * which bounds a NumericUpDown by the min/max sizes. When the size changes, the VideoFile's
 * CompressParameter is rebuilt from the compress width, height and VideoInfo.Get's result, and the
 * cell is marked dirty.
 */
using Zenvitor.DraveVo.Controls.DataGridView;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Controls
{
    /// <summary>
    /// 高级设置列
    /// </summary>
    public class DataGridViewAdvanceSettingColumn : DataGridViewImageColumn
    {
        public DataGridViewAdvanceSettingColumn()
        {
            this.CellTemplate = new DataGridViewAdvanceSettingCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Accepts null, or a cell whose runtime type is DataGridViewAdvanceSettingCell or
                // a base type of it, since IsAssignableFrom is called on the value's type;
                // anything else throws before the template is replaced.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(DataGridViewAdvanceSettingCell)))
                {
                    throw new Exception("DataGridViewSmallImageColumn must bind DataGridViewAdvanceSettingCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// 压缩后大小的单元格
    /// </summary>
    public class DataGridViewCompressedSizeCell : DataGridViewCell
    {
        private System.Windows.Forms.DataGridView dataGridView;

        public DataGridViewCompressedSizeCell()
            : base()
        {
        }

        /// <summary>
        /// Repaints the cell when it belongs to a grid, then recomputes CompressParameter; it
        /// expects Tag to hold a VideoFile and Value a FileCompressedSize.
        /// </summary>
        public void Invalidate()
        {
            if (this.DataGridView != null)
                this.DataGridView.InvalidateCell(this);
            dataGridView = this.DataGridView;
            VideoFile file = this.Tag as VideoFile;
            // The string is a space, width, space, height, space, then VideoInfo.Get's result;
            // e.g. a 1280x720 CompressSize gives " 1280 720 " followed by that result.
            file.CompressParameter = " " + file.CompressSize.Width.ToString() + " " + file.CompressSize.Height.ToString() + " " + VideoInfo.Get(file.VideoInfo.Json, (this.Value as FileCompressedSize).CompressedSize, file.VideoInfo.VideoConvertInfo.success, file.Rate);
        }

        /// <summary>
        /// Called after the grid creates or reuses the control named by EditType. A null Value
        /// gives the control a zero FileCompressedSize and just the VideoFile; otherwise
        /// UpdateFileCompressedSize also sets the labels, spinner range and value.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewCompressSizeControl control = this.DataGridView.EditingControl as DataGridViewCompressSizeControl;
            control.EditingControlDataGridView = this.DataGridView;
            if (this.Value == null)
            {
                control.FileCompressedSize = new FileCompressedSize(0, 0, 0);
                control.thisFile = this.Tag as VideoFile;
            }
            else
            {
                control.FileCompressedSize = this.Value as FileCompressedSize;
                control.UpdateFileCompressedSize(this);
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewCompressSizeControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(FileCompressedSize);
            }
        }

        /// <summary>
        /// Max, min and size all zero for new rows, the same as the editing control gets when Value
        /// is null.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return new FileCompressedSize(0, 0, 0);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Base paints background, border and selection with ContentForeground removed, so its
            // default text is skipped; PaintContentForeground then draws the value only when the
            // caller asked for foreground.
            bool paintContent = (paintParts & DataGridViewPaintParts.ContentForeground) == DataGridViewPaintParts.ContentForeground;
            paintParts &= ~DataGridViewPaintParts.ContentForeground;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (paintContent)
            {
                this.PaintContentForeground(graphics, cellBounds, value as FileCompressedSize);
            }
        }

        private void PaintContentForeground(Graphics graphics, Rectangle cellBounds, FileCompressedSize value)
        {
            // Uses the cell's visible rectangle from the grid rather than the cellBounds argument,
            // and fills it white.
            Rectangle showRect = this.OwningRow.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);//单元格可显示矩形区
            graphics.FillRectangle(System.Drawing.Brushes.White, showRect);
            int borderWidth = DpiHelper.GetScaledValue(2, ScaleXY.Y);
            // With borderWidth 2 and a 100x40 display area, the value box starts 4 px in, is 100 -
            // 44 = 56 wide and 40 - 16 = 24 tall, leaving room at the right for the unit text.
            Rectangle valueRect = new Rectangle(showRect.Left + borderWidth * 2, showRect.Top, showRect.Width - 22 * borderWidth, showRect.Height - 8 * borderWidth);
            using (Pen pen = new Pen(Color.LightGray, DpiHelper.GetScaledValue(1, ScaleXY.Y)))
            {
                graphics.DrawRectangle(pen, valueRect);
            }
            // Two decimals, e.g. 3.5 shows as 3.50; "MB" goes in a box 20 borderWidths wide
            // starting 3 borderWidths right of the value box.
            graphics.DrawString(value?.CompressedSize.ToString("#0.00"), this.OwningRow.DataGridView.Font, System.Drawing.Brushes.Black, valueRect, StrFormat.VCenteredHLeft);
            graphics.DrawString("MB", this.OwningRow.DataGridView.Font, System.Drawing.Brushes.Black, new Rectangle(valueRect.Right + 3 * borderWidth, valueRect.Top, borderWidth * 20, valueRect.Height), StrFormat.VCenteredHLeft);
        }
    }

    /// <summary>
    /// 压缩大小的列
    /// </summary>
    public class DataGridViewCompressedSizeColumn : DataGridViewColumn
    {
        public DataGridViewCompressedSizeColumn() : base()
        {
            this.CellTemplate = new DataGridViewCompressedSizeCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Same rule as the advanced-setting column: null or a
                // DataGridViewCompressedSizeCell type (or a base of it), else
                // InvalidCastException.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(DataGridViewCompressedSizeCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewCompressedSizeCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// 编辑压缩后大小的控件，单元格的 Tag 用来保存 VideoFile
    /// </summary>
    public class DataGridViewCompressSizeControl : UserControl, IDataGridViewEditingControl
    {

        private Label lbSizeUnit; //单位 MB
        private Label lbSizeMin; //最小值
        private Label lbConnect;//连接符
        private Label lbSizeMax;//最大值
        /// <summary>
        /// Current edit value from the cell; replaced by a new instance when the spinner changes
        /// and returned to the grid as the formatted value.
        /// </summary>
        private FileCompressedSize fileCompressedSize;
        private System.Windows.Forms.DataGridView dataGridView;
        private int rowIndex;
        private NumericUpDown nudSize;
        private bool valueChanged;
        /// <summary>
        /// VideoFile of the row being edited, taken from the cell's Tag; its CompressParameter is
        /// rewritten on each size change.
        /// </summary>
        internal VideoFile thisFile;
        decimal max;

        /// <summary>
        /// 压缩的大小
        /// </summary>
        public FileCompressedSize FileCompressedSize
        {
            get { return fileCompressedSize; }
            set { fileCompressedSize = value; }
        }

        /// <summary>
        /// Shows the range as "(min", "-", "maxMB)" with one decimal, or two when below 1, e.g. 0.5
        /// gives "(0.50" and 12.34 gives "12.3MB)". InitializeEditingControl sets
        /// FileCompressedSize before calling this, so the ValueChanged raised by assigning the same
        /// size finds no difference.
        /// </summary>
        public void UpdateFileCompressedSize(DataGridViewCompressedSizeCell cell)
        {
            FileCompressedSize value = cell.Value as FileCompressedSize;
            thisFile = cell.Tag as VideoFile;
            if (value.MaxCompressedSize < 1)
                lbSizeMax.Text = value.MaxCompressedSize.ToString("#0.00") + "MB)";
            else
                lbSizeMax.Text = value.MaxCompressedSize.ToString("#0.0") + "MB)";
            nudSize.Maximum = Convert.ToDecimal(value.MaxCompressedSize);
            if (value.MinCompressedSize < 1)
                lbSizeMin.Text = "(" + value.MinCompressedSize.ToString("#0.00");
            else
                lbSizeMin.Text = "(" + value.MinCompressedSize.ToString("#0.0");
            nudSize.Minimum = Convert.ToDecimal(value.MinCompressedSize);
            // A size outside Minimum..Maximum makes NumericUpDown throw; it is logged and
            // CompressParameter is then left as it was.
            try
            {
                nudSize.Value = Convert.ToDecimal(value.CompressedSize);
                thisFile.CompressParameter = " " + thisFile.CompressSize.Width.ToString() + " " + thisFile.CompressSize.Height.ToString() + " " + VideoInfo.Get(thisFile.VideoInfo.Json, value.CompressedSize, thisFile.VideoInfo.VideoConvertInfo.success, thisFile.Rate);
            }
            catch (Exception ex)
            {
                log.Error("conveter compressSize error!" + ex.ToString());
            }
        }
        private ILog log = LogManager.GetLogger(typeof(DataGridViewCompressSizeControl));
        public DataGridViewCompressSizeControl()
        {
            this.InitializeComponent();
        }
        public System.Windows.Forms.DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return this.FileCompressedSize; }
            set { this.FileCompressedSize = value as FileCompressedSize; }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        /// <summary>
        /// Set by nudSize_ValueChanged; the grid reads it to decide whether the edit needs
        /// committing.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;

            }
            set
            {
                valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.nudSize.ForeColor = dataGridViewCellStyle.ForeColor;
            this.nudSize.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Leaves every key the grid wants to the grid and takes all others.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return !dataGridViewWantsInputKey;
        }

        /// <summary>
        /// The formatted value is the FileCompressedSize object itself, not a string.
        /// </summary>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        { }

        /// <summary>
        /// Acts only when the spinner differs from the stored size. It builds a new
        /// FileCompressedSize keeping max and min, rewrites thisFile.CompressParameter, sets
        /// valueChanged, then calls NotifyCurrentCellDirty so the grid will commit the edit.
        /// </summary>
        private void nudSize_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToDouble(nudSize.Value) != fileCompressedSize.CompressedSize)
            {
                fileCompressedSize = new FileCompressedSize(this.FileCompressedSize.MaxCompressedSize, fileCompressedSize.MinCompressedSize, Convert.ToDouble(nudSize.Value));
                thisFile.CompressParameter = " " + thisFile.CompressSize.Width.ToString() + " " + thisFile.CompressSize.Height.ToString() + " " + VideoInfo.Get(thisFile.VideoInfo.Json, fileCompressedSize.CompressedSize, thisFile.VideoInfo.VideoConvertInfo.success, thisFile.Rate);
                valueChanged = true;
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }

        /// <summary>
        /// Designer layout: a two-decimal spinner with a default maximum of 1000 and the unit label
        /// beside it, and the grey "(min - max MB)" labels underneath, whose initial texts
        /// UpdateFileCompressedSize overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            this.nudSize = new System.Windows.Forms.NumericUpDown();
            this.lbSizeUnit = new System.Windows.Forms.Label();
            this.lbSizeMin = new System.Windows.Forms.Label();
            this.lbConnect = new System.Windows.Forms.Label();
            this.lbSizeMax = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).BeginInit();
            this.SuspendLayout();
            // 
            // nudSize
            // 
            this.nudSize.DecimalPlaces = 2;
            this.nudSize.Location = new System.Drawing.Point(0, 0);
            this.nudSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudSize.Name = "nudSize";
            this.nudSize.Size = new System.Drawing.Size(57, 21);
            this.nudSize.TabIndex = 0;         
            this.nudSize.ValueChanged += new System.EventHandler(nudSize_ValueChanged);
            // 
            // lbSizeUnit
            // 
            this.lbSizeUnit.AutoSize = true;
            this.lbSizeUnit.Location = new System.Drawing.Point(63, 2);
            this.lbSizeUnit.Name = "lbSizeUnit";
            this.lbSizeUnit.Size = new System.Drawing.Size(17, 12);
            this.lbSizeUnit.TabIndex = 1;
            this.lbSizeUnit.Text = "MB";
            // 
            // lbSizeMin
            // 
            this.lbSizeMin.AutoSize = true;
            this.lbSizeMin.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSizeMin.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbSizeMin.Location = new System.Drawing.Point(2, 24);
            this.lbSizeMin.Name = "lbSizeMin";
            this.lbSizeMin.Size = new System.Drawing.Size(20, 10);
            this.lbSizeMin.TabIndex = 2;
            this.lbSizeMin.Text = "(1.0";
            // 
            // lbConnect
            // 
            this.lbConnect.AutoSize = true;
            this.lbConnect.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbConnect.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbConnect.Location = new System.Drawing.Point(29, 24); 
            this.lbConnect.Name = "lbConnect";
            this.lbConnect.Size = new System.Drawing.Size(10, 10);
            this.lbConnect.TabIndex = 3;
            this.lbConnect.Text = "-";
            // 
            // lbSizeMax
            // 
            this.lbSizeMax.AutoSize = true;
            this.lbSizeMax.Font = new System.Drawing.Font("宋体", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSizeMax.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbSizeMax.Location = new System.Drawing.Point(42, 24); 
            this.lbSizeMax.Name = "lbSizeMax";
            this.lbSizeMax.Size = new System.Drawing.Size(35, 10);
            this.lbSizeMax.TabIndex = 4;
            this.lbSizeMax.Text = "100MB)";          
            // 
            // DataGridViewCompressSizeControl
            // 
           this.AutoScaleDimensions = new SizeF(96F, 96F);           
           this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lbSizeMax);
            this.Controls.Add(this.lbConnect);
            this.Controls.Add(this.lbSizeMin);
            this.Controls.Add(this.lbSizeUnit);
            this.Controls.Add(this.nudSize);
            this.Name = "DataGridViewCompressSizeControl";
            this.Size = new System.Drawing.Size(83, 36);           
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
