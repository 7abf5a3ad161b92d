/*
 * Owns the table's header cells. Add creates a cell, registers it with the table through
 * AddControl and lays out every header again. RemoveAt unregisters and disposes one header.
 * Refresh places header i at X + i * CellWidth on Y and reapplies the table's font and column back
 * colour, so setting X or Y, adding or removing moves all headers and clears any selection colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 表格的列（表头）：每列是一个表头单元格，从 X、Y 起按 CellWidth 排开；表体的行放在表头下面。
    /// </summary>
    public class ITableColumns
    {
        private ITable _table = null;
        private List<ITableCell> _columns = new List<ITableCell>();
        private int _x = 0;
        private int _y = 0;

        public ITableColumns(ITable table)
        {
            _table = table;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        /// <summary>
        /// 表头左上角的横坐标
        /// </summary>
        public int X
        {
            get { return _x; }
            set { _x = value; Refresh(); }
        }

        /// <summary>
        /// 表头左上角的纵坐标
        /// </summary>
        public int Y
        {
            get { return _y; }
            set { _y = value; Refresh(); }
        }

        public ITableCell this[int index]
        {
            get { return _columns[index]; }
        }

        /// <summary>
        /// 增加一列，name 既是列名也是表头文字
        /// </summary>
        public ITableCell Add(string name)
        {
            ITableCell column = new ITableCell();
            column.Name = name;
            column.ColumnName = name;
            column.Text = name;
            // The height is copied when the column is added, so later changes to the table's
            // CellHeight do not reach existing headers.
            column.CellHeight = _table.CellHeight;
            _columns.Add(column);
            _table.AddControl(column);
            Refresh();
            return column;
        }

        public void RemoveAt(int index)
        {
            if (index >= 0 && index < _columns.Count)
            {
                // The header is removed from the table before it is disposed, then dropped from
                // the list. An out-of-range index is ignored without an exception.
                _table.RemoveControl(_columns[index]);
                _columns[index].Dispose();
                _columns.RemoveAt(index);
                Refresh();
            }
        }

        /// <summary>
        /// 重新排列表头
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < _columns.Count; i++)
            {
                _columns[i].Font = _table.IFont;
                _columns[i].BackColor = _table.ColumnBackColor;
                // With X = 10 and CellWidth = 100, header 2 spans 210 to 310. After header 0 is
                // removed, the same cell becomes header 1 and moves to 110.
                _columns[i].Bounds = new Rectangle(_x + i * _table.CellWidth, _y, _table.CellWidth, _columns[i].CellHeight);
            }
        }

        /// <summary>
        /// 取消列的选中颜色
        /// </summary>
        public void ClearSelect()
        {
            for (int i = 0; i < _columns.Count; i++)
            {
                _columns[i].BackColor = _table.ColumnBackColor;
            }
        }
    }
}
