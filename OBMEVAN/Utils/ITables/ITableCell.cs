/*
 * A Label set up as one fixed-size table cell: no auto-sizing, a single border, centred text, a
 * white background and no margin, sized 100 by CellHeight until a row or header lays it out. It
 * stores RowSpan, CellSpan, CellHeight and ColumnName for the classes that place it. It keeps its
 * own visibility flag so merged-away cells can be told apart from cells not yet on screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格单元格（表头和表体共用）。RowSpan/CellSpan 大于1时由 ITableRowCollection.Refresh 合并单元格。
    /// </summary>
    public class ITableCell : Label
    {
        private int _rowSpan = 1;
        private int _cellSpan = 1;
        private int _cellHeight = 21;
        private string _columnName = string.Empty;
        private bool _visible = true;

        public ITableCell()
        {
            this.AutoSize = false;
            // Without this, a '&' in the cell text would be taken as a mnemonic prefix and not
            // shown.
            this.UseMnemonic = false;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.BackColor = Color.White;
            this.Margin = new Padding(0);
            this.Size = new Size(100, _cellHeight);
        }

        /// <summary>
        /// 合并的行数
        /// </summary>
        public int RowSpan
        {
            get { return _rowSpan; }
            set { _rowSpan = value; }
        }

        /// <summary>
        /// 合并的列数
        /// </summary>
        public int CellSpan
        {
            get { return _cellSpan; }
            set { _cellSpan = value; }
        }

        /// <summary>
        /// 单元格本来的高度（合并前）
        /// </summary>
        public int CellHeight
        {
            get { return _cellHeight; }
            set { _cellHeight = value; }
        }

        /// <summary>
        /// 所在列的名称
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// 单元格自己的显示状态（被合并的单元格为false），与表格是否已经显示无关
        /// </summary>
        public new bool Visible
        {
            get { return _visible; }
            set
            {
                // Visible is hidden with new, so code that holds the cell as a Control or Label
                // reaches base.Visible directly and bypasses _visible.
                _visible = value;
                base.Visible = value;
            }
        }
    }
}
