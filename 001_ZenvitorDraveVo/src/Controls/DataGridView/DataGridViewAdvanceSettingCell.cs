using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Controls.DataGridView
{
    /// <summary>
    /// Shows the target resolution text with a setting button; a click on the cell raises
    /// DropdownButtonClick with the cell as sender.
    /// </summary>
    public class DataGridViewAdvanceSettingCell : DataGridViewImageCell
    {
        public event EventHandler DropdownButtonClick = delegate { };

        public override Type ValueType => typeof(string);

        public override Type FormattedValueType => typeof(string);

        public override object DefaultNewRowValue => "";

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return value as string ?? "";
        }

        /// <summary>
        /// The whole cell; the image cell's own bounds would need an Image value.
        /// </summary>
        protected override Rectangle GetContentBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            return new Rectangle(0, 0, OwningColumn?.Width ?? 0, DataGridView?.Rows[rowIndex].Height ?? 0);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && DataGridView != null && !DataGridView.ReadOnly)
            {
                DropdownButtonClick(this, EventArgs.Empty);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
                using (Brush back = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                {
                    graphics.FillRectangle(back, cellBounds);
                }
            }
            Size icon = DpiHelper.GetScaledSize(16, 16);
            Rectangle textRect = new Rectangle(cellBounds.Left + cellStyle.Padding.Left, cellBounds.Top,
                cellBounds.Width - cellStyle.Padding.Left - icon.Width - 4, cellBounds.Height);
            TextRenderer.DrawText(graphics, value as string, cellStyle.Font, textRect, cellStyle.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            graphics.DrawImage(Resource.ResourceCompress.setting_normal, cellBounds.Right - icon.Width - 4,
                cellBounds.Top + (cellBounds.Height - icon.Height) / 2, icon.Width, icon.Height);
        }
    }
}
