/*
 * Stores the ITableRow objects of one ITable in an ArrayList. It keeps each row's RowIndex and
 * vertical position in step with its place in the list, and tracks one selected row, plus
 * optionally one cell, by recoloring cell backgrounds. SelectIndex and ClearSelect restore the
 * previous highlight through ComeBackSelectRow and raise SelectIndexChanged with the table and the
 * new row or null. Refresh turns each visible cell's CellSpan and RowSpan into hidden neighbours
 * and a wider or taller cell, then asks the owning control to repaint.
 */
using System;
using System.Linq;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    public class ITableRowCollection
    {
        public event RowSelectIndexChangedHandle SelectIndexChanged;

        /// <summary>
        /// Items are stored untyped and read back with "as ITableRow".
        /// </summary>
        private System.Collections.ArrayList _rows = new System.Collections.ArrayList();
        private ITable _table = null;
        /// <summary>
        /// A value of -1 means no row is selected. Otherwise it equals the RowIndex of _selectRow.
        /// </summary>
        private int _selectIndex = -1;
        private bool _fullRowSelect = true;
        private Color _selectColor = Color.Blue;
        private ITableRow _selectRow = null;
        /// <summary>
        /// Used only when FullRowSelect is false, as the single highlighted cell that
        /// ComeBackSelectRow restores.
        /// </summary>
        private ITableCell _currSelectCell = null;

        public ITableRowCollection(ITable table)
        {
            _table = table;
        }

        public ITable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// Appends a new row and, when the table has columns, gives it one ITableCell per column
        /// sized to the table's CellHeight. Row k sits at Columns.Y plus the header height plus
        /// k*CellHeight. For example, with CellHeight 21, a header of 25 and Columns.Y 0, index 2
        /// is placed at Y 67. Returns the new row's index.
        /// </summary>
        public int Add()
        {
            ITableRow r = new ITableRow(_table);
            r.RowIndex = _rows.Count;
            _rows.Add(r);
            if (_table != null && _table.Columns.Count > 0)
            {
                r.X = _table.Columns.X;
                // The count is reduced by 1 because the row is already in the list. Add(row) reads
                // the count before appending, so both overloads place a row at the same Y.
                r.Y = (_rows.Count - 1) * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                for (int i = 0; i < _table.Columns.Count; i++)
                {
                    ITableCell cell = new ITableCell();
                    cell.CellHeight = _table.CellHeight;
                    cell.ColumnName = _table.Columns[i].Name;
                    r.Add(cell);
                }
            }
            return _rows.Count - 1;
        }

        public void Add(ITableRow row)
        {
            // Adding the same instance again does nothing, so its index and position are not
            // reassigned.
            if (!_rows.Contains(row))
            {
                row.RowIndex = _rows.Count;
                if (_table != null && _table.Columns.Count > 0)
                {
                    row.X = _table.Columns.X;
                    // The position is set only when the table has at least one column; otherwise
                    // the row keeps its existing X and Y.
                    row.Y = _rows.Count * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                }
                _rows.Add(row);
            }
        }

        public ITableCell CurrSelectCell
        {
            get { return _currSelectCell; }
            set { _currSelectCell = value; }
        }

        public Color SelectColor
        {
            get { return _selectColor; }
            set { _selectColor = value; }
        }

        /// <summary>
        /// 是否全行选择
        /// </summary>
        public bool FullRowSelect
        {
            get { return _fullRowSelect; }
            set
            {
                if (_fullRowSelect != value)
                {
                    // The selection is cleared while the old mode is still active, so
                    // ComeBackSelectRow undoes the colors the way they were painted, either the
                    // whole row or one cell.
                    ClearSelect();
                    _fullRowSelect = value;
                }
            }
        }

        /// <summary>
        /// 查询的选中行
        /// </summary>
        public int SelectIndex
        {
            get { return _selectIndex; }
            set
            {
                if (_table != null)
                {
                    // Every assignment clears the column selection first, even an out-of-range
                    // one.
                    _table.Columns.ClearSelect();
                    if (value >= 0 && value < _rows.Count)
                    {
                        _selectIndex = value;
                        if (_selectRow != null)
                        {
                            // Reselecting the current row raises no event. In cell mode it also
                            // repaints the current cell with the table's background.
                            if (_selectRow.RowIndex == _selectIndex)
                            {
                                if (!FullRowSelect)
                                {
                                    if (_currSelectCell != null)
                                    {
                                        _currSelectCell.BackColor = _table.CellBackColor;
                                        _currSelectCell.Refresh();
                                    }
                                }
                                return;
                            }
                            else
                            {
                                ComeBackSelectRow(_selectRow);
                            }
                        }
                        // In cell mode only the row is recorded here. Highlighting a single cell
                        // is left to whatever sets CurrSelectCell.
                        _selectRow = _rows[_selectIndex] as ITableRow;
                        if (FullRowSelect)
                        {
                            for (int i = 0; i < _selectRow.Count; i++)
                            {
                                _selectRow[i].BackColor = _selectColor;
                                _selectRow[i].Refresh();
                            }
                        }
                        if(SelectIndexChanged!=null)
                        {
                            SelectIndexChanged(_table, _selectRow);
                        }
                    }
                    else
                    {
                        // Any out-of-range value, such as -1, acts as a deselect and raises the
                        // event with a null row.
                        ComeBackSelectRow(_selectRow);
                        _selectRow = null;
                        _selectIndex = -1;
                        if (SelectIndexChanged != null)
                        {
                            SelectIndexChanged(_table, _selectRow);
                        }
                    }
                }
            }
        }

        public void ClearSelect()
        {
            ComeBackSelectRow(_selectRow);
            _selectRow = null;
            _selectIndex = -1;
            if (SelectIndexChanged != null)
            {
                SelectIndexChanged(_table, _selectRow);
            }
        }

        /// <summary>
        /// With a null row this does nothing. In full-row mode it repaints every cell of the row
        /// with CellBackColor. In cell mode it repaints only CurrSelectCell and then forgets it.
        /// </summary>
        private void ComeBackSelectRow(ITableRow selectRow)
        {
            if (selectRow != null)
            {
                if (FullRowSelect)
                {
                    for (int i = 0; i < selectRow.Count; i++)
                    {
                        selectRow[i].BackColor = _table.CellBackColor;
                        selectRow[i].Refresh();
                    }
                }
                else
                {
                    if (_currSelectCell != null)
                    {
                        _currSelectCell.BackColor = _table.CellBackColor;
                        _currSelectCell.Refresh();
                    }
                    _currSelectCell = null;
                }
            }
        }

        /// <summary>
        /// Shifts each later row up by one index, each taking the Y of the row that was above it,
        /// with spacing taken from each row's first cell height. For example, with rows at Y 25,
        /// 46, 67 and 88, removing index 1 moves the old index 2 to Y 46 as index 1, and the old
        /// index 3 to Y 67. If the removed row was selected, the selection is dropped without
        /// recoloring or an event. A selection below the removed row has its index reduced by one.
        /// </summary>
        public void Remove(int index)
        {
            if (index >= 0 && index < _rows.Count)
            {
                ITableRow row = _rows[index] as ITableRow;
                int rowY = row.Y;
                for (int i = index + 1; i < _rows.Count; i++)
                {
                    ITableRow nextrow = _rows[i] as ITableRow;
                    nextrow.RowIndex = nextrow.RowIndex - 1;
                    nextrow.Y = rowY;
                    rowY = rowY + nextrow[0].CellHeight;
                }
                if (row == _selectRow)
                {
                    _selectRow = null;
                    _selectIndex = -1;
                    _currSelectCell = null;
                }
                else if (index < _selectIndex)
                {
                    _selectIndex--;
                }
                row.Clear();
                _rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns null rather than throwing for an index outside 0..Count-1.
        /// </summary>
        public ITableRow this[int index]
        {
            get
            {
                if (index >= 0 && index < _rows.Count)
                {
                    return _rows[index] as ITableRow;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 清除所有行
        /// </summary>
        public void Clear()
        {
            if (_table != null)
            {
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    if (row != null)
                    {
                        row.Clear();
                    }
                }
            }
            _rows.Clear();
            _selectRow = null;
            _selectIndex = -1;
            _currSelectCell = null;
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        /// <summary>
        /// Refresh calls this before adding span sizes with +=, so each pass starts from whatever
        /// sizes ReSet gives the rows instead of accumulating on earlier passes.
        /// </summary>
        private void Reset()
        {
            if (_rows.Count > 0)
            {
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    row.ReSet();
                }
            }
        }

        /// <summary>
        /// Lays out merged cells. For example, a cell at (0,0) with CellSpan 2 and RowSpan 2 hides
        /// (0,1) and widens by its width. It then hides (1,0) and (1,1) and grows by the height of
        /// (1,0). Spans that reach past the last row are cut off by the i + RowSpanIndex &lt; Count
        /// check.
        /// </summary>
        public void Refresh()
        {
            if (Count > 0)
            {
                Reset();
                for (int i = 0; i < Count; i++)
                {
                    for (int j = 0; j < this[i].Count; j++)
                    {
                        // Cells already hidden by an earlier span or by Group are skipped, so
                        // their own span values are never applied.
                        if (this[i][j].Visible)
                        {
                            ITableCell cell = this[i][j];
                            int temp_j = j;
                            int AddWidth = 0;
                            int AddHeight = 0;
                            if (cell.CellSpan > 1)
                            {
                                for (int CellSpanIndex = 0; CellSpanIndex < cell.CellSpan - 1; CellSpanIndex++)
                                {
                                    this[i][CellSpanIndex + j + 1].Visible = false;
                                    AddWidth += this[i][CellSpanIndex + j + 1].Width;
                                }
                                // Moves j past the absorbed cells so they are not processed as
                                // cells of their own in this row.
                                j = j + (cell.CellSpan - 1);
                            }
                            cell.Width += AddWidth;
                            if (cell.RowSpan > 1)
                            {
                                AddHeight = 0;
                                for (int RowSpanIndex = 1; RowSpanIndex < cell.RowSpan; RowSpanIndex++)
                                {
                                    if (i + RowSpanIndex < Count)
                                    {
                                        if (cell.CellSpan > 1)
                                        {
                                            for (int CellSpanIndex = 0; CellSpanIndex <= cell.CellSpan - 1; CellSpanIndex++)
                                            {
                                                this[i + RowSpanIndex][CellSpanIndex + temp_j].Visible = false;
                                                if (CellSpanIndex == 0) //只算第一列的高度，如果表格有宽跨，而没有考虑到高跨，则会导致跨列的高度按列的高度相加
                                                {
                                                    AddHeight += (this[i + RowSpanIndex][temp_j].Height);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this[i + RowSpanIndex][temp_j].Visible = false;
                                            AddHeight += this[i + RowSpanIndex][temp_j].Height;
                                        }
                                    }
                                }
                                cell.Height += AddHeight;
                            }
                        }
                    }
                }
                if (Table != null)
                {
                    // Repaints the owning control once, after all cells of all rows have been
                    // resized.
                    _table.Refresh();
                }
            }
        }
    }
}
