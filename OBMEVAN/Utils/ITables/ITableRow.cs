/*
 * Holds one body row's cells and places cell i at X + i * CellWidth on Y, using the table's
 * CellWidth and each cell's own CellHeight. Adding a cell registers it with the table and hooks
 * its Click, and Clear undoes both and disposes the cells. ReSet puts every cell back in its
 * unmerged place and shows it. A click on any cell reports RowIndex to the table's Rows as the
 * selected row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格的一行：单元格从 X 起按 CellWidth 排开，放在 Y 处；单元格作为子控件加到表格中。
    /// </summary>
    public class ITableRow
    {
        private ITable _table = null;
        private List<ITableCell> _cells = new List<ITableCell>();
        private int _rowIndex = 0;
        private int _x = 0;
        private int _y = 0;

        public ITableRow(ITable table)
        {
            _table = table;
        }

        /// <summary>
        /// RowIndex is not derived from the row's position: whoever builds or reorders rows must
        /// keep it equal to the row's index, because cell_Click reports it as the selection.
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public int X
        {
            get { return _x; }
            set
            {
                // Cells move horizontally only, and widths and heights, merged sizes included,
                // stay as they are. The Y setter likewise changes only Top.
                _x = value;
                for (int i = 0; i < _cells.Count; i++)
                {
                    _cells[i].Left = _x + i * _table.CellWidth;
                }
            }
        }

        public int Y
        {
            get { return _y; }
            set
            {
                _y = value;
                for (int i = 0; i < _cells.Count; i++)
                {
                    _cells[i].Top = _y;
                }
            }
        }

        public int Count
        {
            get { return _cells.Count; }
        }

        public ITableCell this[int index]
        {
            get { return _cells[index]; }
        }

        /// <summary>
        /// 增加一个显示text的单元格，列名取对应位置的列
        /// </summary>
        public ITableCell Add(string text)
        {
            ITableCell cell = new ITableCell();
            cell.Text = text;
            cell.CellHeight = _table.CellHeight;
            // Cells beyond the number of columns keep an empty ColumnName. The name is taken from
            // the header control's Name, which ITableColumns.Add sets to the column name.
            if (_cells.Count < _table.Columns.Count)
            {
                cell.ColumnName = _table.Columns[_cells.Count].Name;
            }
            Add(cell);
            return cell;
        }

        public void Add(ITableCell cell)
        {
            _cells.Add(cell);
            cell.Font = _table.IFont;
            cell.BackColor = _table.CellBackColor;
            // The cell joins the list before its bounds are set, so Count - 1 is its own index:
            // the fourth cell with X = 0 and CellWidth = 100 gets Left = 300.
            cell.Bounds = new Rectangle(_x + (_cells.Count - 1) * _table.CellWidth, _y, _table.CellWidth, cell.CellHeight);
            cell.Click += new EventHandler(cell_Click);
            _table.AddControl(cell);
        }

        /// <summary>
        /// 移除并释放所有单元格
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < _cells.Count; i++)
            {
                // Unsubscribing with a new delegate works because delegates compare equal by
                // target and method. Each cell leaves the table before it is disposed.
                _cells[i].Click -= new EventHandler(cell_Click);
                _table.RemoveControl(_cells[i]);
                _cells[i].Dispose();
            }
            _cells.Clear();
        }

        /// <summary>
        /// 恢复单元格合并前的位置、大小和显示，合并由 ITableRowCollection.Refresh 重新计算
        /// </summary>
        public void ReSet()
        {
            for (int i = 0; i < _cells.Count; i++)
            {
                _cells[i].Visible = true;
                _cells[i].Bounds = new Rectangle(_x + i * _table.CellWidth, _y, _table.CellWidth, _cells[i].CellHeight);
            }
        }

        /// <summary>
        /// 点击单元格选中本行；单元格选择模式下同时标出该单元格
        /// </summary>
        private void cell_Click(object sender, EventArgs e)
        {
            ITableCell cell = sender as ITableCell;
            // The row is selected first in either mode. Only when FullRowSelect is false is the
            // clicked cell recorded and painted with SelectColor, and Refresh repaints it at once.
            _table.Rows.SelectIndex = _rowIndex;
            if (!_table.Rows.FullRowSelect && cell != null)
            {
                _table.Rows.CurrSelectCell = cell;
                cell.BackColor = _table.Rows.SelectColor;
                cell.Refresh();
            }
        }
    }
}
