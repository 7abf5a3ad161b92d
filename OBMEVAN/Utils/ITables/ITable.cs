/*
 * A Windows Forms user control that holds a grid model, made of an ITableRowCollection and an
 * ITableColumns, filled from a DataTable. It supports optional paging and vertical merging of
 * equal leading cells. Bind is the entry point once DataSource is set. Without paging it rebuilds
 * one row per data row. With paging it sizes the grid to PageRowCount rows, and PageBind copies
 * the current page's slice of the table into those existing cells. Group hides repeated cells and
 * lengthens the span of the first cell in each run. RefreshCell and OnRefresh then have the
 * collections turn spans into cell sizes, and the control repaints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace OBMEVAN.Utils.ITables
{
    public class ITable : UserControl
    {
        /// <summary>
        /// Raised with true only when IsRefresh is set to true; setting it to false raises nothing.
        /// </summary>
        public event IsRefreshHandle IsRefreshEvent;
        /// <summary>
        /// Raised on every assignment to CurrEditCell, including null and re-assigning the same
        /// cell.
        /// </summary>
        public event CurrEditCellChangedHandl CurrEditCellChangedEvent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ITable
            // 
            this.Name = "ITable";
            this.Size = new System.Drawing.Size(164, 213);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 字体
        /// </summary>
        private string[] Fonts ={
            "Arial",
            "宋体",
            "Impact",
            "Courier New",
            "Tahoma"};

        /// <summary>
        /// 颜色
        /// </summary>
        private Color[] Colors ={
            Color.White,
            Color.Black,
            Color.FromArgb(3, 64, 111),
            Color.FromArgb(0, 0, 0)};

        /// <summary>
        /// The background that row selection restores when a row or cell is deselected.
        /// </summary>
        private Color _cellBackColor = Color.White;

        /// <summary>
        /// 每页显示的行数
        /// </summary>
        private int _pageRowCount = 10;
        /// <summary>
        /// 几列以内如果相同则分组
        /// </summary>
        private int _groupColumnCount = 0;
        /// <summary>
        /// A zero-based page number. Page n shows data rows n*PageRowCount through
        /// n*PageRowCount+PageRowCount-1.
        /// </summary>
        private int _pageIndex = 0;
        private int _allCount = 0;
        private int _pageAllCount = 0;
        private bool _isPage = false;
        private ITableCell _currEditCell = null;
        private Color _columnBackColor = Color.Gray;
        private SolidBrush _brush = null;
        private Font _font = null;
        private int _fontSize = 9;
        private Pen _iPen = null;
        private int _cellWidth = 100;
        private int _cellheight = 21;
        private ITableColumns _columns = null;
        private ITableRowCollection _rows = null;
        /// <summary>
        /// 刷新
        /// </summary>
        private bool _isRefresh = false;
        /// <summary>
        /// Bind, SetRowCount and PageBind read the table; setting it alone changes nothing on
        /// screen.
        /// </summary>
        private DataTable _dataSource = null;

        public ITable()
        {
            InitializeComponent();
        }

        public Color CellBackColor
        {
            get { return _cellBackColor; }
            set { _cellBackColor = value; }
        }

        public int PageRowCount
        {
            get { return _pageRowCount; }
            set
            {
                // Values of zero or less are ignored, so the divisions in PageAllCount and
                // PageBind never divide by zero.
                if (value > 0)
                {
                    _pageRowCount = value;
                    // Resizes rows and columns immediately, but only when paging is on and a
                    // DataSource is set.
                    SetRowCount();
                }
            }
        }

        public int GroupColumnCount
        {
            get { return _groupColumnCount; }
            set
            {
                // Setting 0 only stores the value. Cells that are already merged stay merged until
                // UnGroup is called.
                _groupColumnCount = value;
                if (_groupColumnCount != 0)
                {
                    Group(_groupColumnCount);
                }
            }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                // There is no upper bound check. A page past the last data row makes PageBind
                // blank every cell.
                if (_pageIndex != value)
                {
                    if (value >= 0)
                    {
                        _pageIndex = value;
                        // Passes false, so the existing rows are reused without resizing; the grid
                        // must already have been sized by Bind or PageRowCount.
                        PageBind(false);
                    }
                }
            }
        }

        public int AllCount
        {
            get
            {
                // Recomputed on every read, so the count follows rows added to or removed from
                // DataSource after Bind.
                if (DataSource != null)
                {
                    _allCount = DataSource.Rows.Count;
                }
                else
                {
                    _allCount = 0;
                }
                return _allCount;
            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageAllCount
        {
            get
            {
                // Uses ceiling division. For example, 25 rows at 10 per page give 3 pages, 20 rows
                // give 2, and 0 rows give 1, so an empty table still reports one page.
                if (AllCount % _pageRowCount != 0)
                {
                    _pageAllCount = AllCount / _pageRowCount + 1;
                }
                else if (AllCount != 0)
                {
                    _pageAllCount = AllCount / _pageRowCount;
                }
                else
                {
                    _pageAllCount = 1;
                }
                return _pageAllCount;
            }
        }

        public bool IsPage
        {
            get { return _isPage; }
            set { _isPage = value; }
        }

        /// <summary>
        /// 此处标记当活动的CELL是EDIT型的CELL
        /// </summary>
        public ITableCell CurrEditCell
        {
            get { return _currEditCell; }
            set
            {
                _currEditCell = value;
                // The event fires even when the value is unchanged.
                if (CurrEditCellChangedEvent != null)
                {
                    CurrEditCellChangedEvent(_currEditCell);
                }
            }
        }

        public Color ColumnBackColor
        {
            get { return _columnBackColor; }
            set { _columnBackColor = value; }
        }

        public SolidBrush IBrush
        {
            get
            {
                if (_brush == null)
                {
                    // Created on first read. A brush assigned through the setter replaces it, and
                    // the default is not rebuilt while one is set.
                    _brush = new SolidBrush(Colors[3]);
                }
                return _brush;
            }
            set { _brush = value; }
        }

        ///<summary>
        ///得到表格表体的字体
        ///</summary>
        public Font IFont
        {
            get
            {
                if (_font == null)
                {
                    // The font size is read only when the font is first created, so changing
                    // FontSize afterwards does not affect a font that is already cached.
                    _font = new Font(Fonts[1], _fontSize, FontStyle.Regular);
                }
                return _font;
            }
            set { _font = value; }
        }

        ///<summary>
        ///设置表格表体的字体大小
        ///</summary>
        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        ///<summary>
        ///设置表格单元外边颜色
        ///</summary>
        public Pen IPen
        {
            get
            {
                if (_iPen == null)
                {
                    _iPen = new Pen(Colors[1]);
                }
                return _iPen;
            }
            set { _iPen = value; }
        }

        ///<summary>
        ///所有单元格的宽度
        ///</summary>
        public int CellWidth
        {
            get { return _cellWidth; }
            set { _cellWidth = value; }
        }

        ///<summary>
        ///所有单元格的高度
        /// </summary>
        public int CellHeight
        {
            get { return _cellheight; }
            set { _cellheight = value; }
        }

        ///<summary>
        ///表格的列
        ///</summary>
        public ITableColumns Columns
        {
            get
            {
                if (_columns == null)
                {
                    // Created on demand with this control as owner, so the collection can read
                    // CellHeight, CellBackColor and the other settings.
                    _columns = new ITableColumns(this);
                }
                return _columns;
            }
        }

        ///<summary>
        /// 表格的行
        ///</summary>
        public ITableRowCollection Rows
        {
            get
            {
                if (_rows == null)
                {
                    // Created on demand with this control as owner. The rows read Columns and
                    // CellHeight from it to position themselves.
                    _rows = new ITableRowCollection(this);
                }
                return _rows;
            }
        }

        public bool IsRefresh
        {
            get { return _isRefresh; }
            set
            {
                _isRefresh = value;
                if (_isRefresh)
                {
                    if (IsRefreshEvent != null)
                    {
                        IsRefreshEvent(true);
                    }
                }
            }
        }

        /// <summary>
        /// 用于接收绑定过来的数据
        /// </summary>
        public DataTable DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// rowcount
        /// </summary>
        private void SetRowCount()
        {
            if (_isPage)
            {
                if (_dataSource != null)
                {
                    int colIndex = 0;
                    if (Columns.Count < _dataSource.Columns.Count)
                    {
                        colIndex = Columns.Count;
                        for (; colIndex < _dataSource.Columns.Count; colIndex++)
                        {
                            Columns.Add(_dataSource.Columns[colIndex].ColumnName);
                        }
                    }
                    else if (Columns.Count > _dataSource.Columns.Count)
                    {
                        while (Columns.Count > _dataSource.Columns.Count)
                        {
                            // Always removes at the index just past the last data column, so extra
                            // columns are dropped from the right until the counts match.
                            Columns.RemoveAt(_dataSource.Columns.Count);
                        }
                    }
                    if (Rows.Count < _pageRowCount)
                    {
                        int rowindex = Rows.Count;
                        for (; rowindex < _pageRowCount; rowindex++)
                        {
                            ITableRow row = new ITableRow(this);
                            // The row is added before its cells exist, so Rows.Add sets the
                            // RowIndex and position from the current columns, and the empty cells
                            // are appended afterwards.
                            Rows.Add(row);
                            for (int temp = 0; temp < Columns.Count; temp++)
                            {
                                row.Add("");
                            }
                        }
                    }
                    else if (Rows.Count > _pageRowCount)
                    {
                        while (Rows.Count > _pageRowCount)
                        {
                            // Removing repeatedly at index PageRowCount drops rows from the end of
                            // the page onwards until exactly PageRowCount remain.
                            Rows.Remove(_pageRowCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the existing page rows from DataSource starting at PageIndex*PageRowCount. For
        /// example, with 25 data rows and 10 per page, page 2 starts at 20. Because 20+10 exceeds
        /// 25, rows 0 to 4 receive data rows 20 to 24, and rows 5 to 9 are blanked and reset to
        /// visible with a span of 1. Page 3 starts at 30, which is past the data, so every cell is
        /// blanked. Passing true first resizes the grid through SetRowCount.
        /// </summary>
        private void PageBind(bool refresh)
        {
            if (refresh)
            {
                SetRowCount();
            }
            if (DataSource != null)
            {
                int index = _pageIndex * _pageRowCount;
                if (index < DataSource.Rows.Count)
                {
                    if (index + _pageRowCount <= DataSource.Rows.Count)
                    {
                        for (int i = 0; i < _pageRowCount; i++)
                        {
                            // Assumes Rows already holds PageRowCount rows, each with at least as
                            // many cells as the data has columns, which SetRowCount establishes.
                            ITableRow dr = Rows[i];
                            for (int j = 0; j < _dataSource.Columns.Count; j++)
                            {
                                // In a full page only the Text is replaced, so visibility and
                                // spans left over from earlier grouping stay until Group
                                // recomputes them below.
                                dr[j].Text = _dataSource.Rows[i + index][j].ToString();
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < DataSource.Rows.Count - index; i++)
                        {
                            ITableRow dr = Rows[i];
                            for (int j = 0; j < _dataSource.Columns.Count; j++)
                            {
                                dr[j].Text = _dataSource.Rows[i + index][j].ToString();
                            }
                        }
                        for (int i = DataSource.Rows.Count - index; i < _pageRowCount; i++)
                        {
                            ITableRow dr = Rows[i];
                            for (int j = 0; j < dr.Count; j++)
                            {
                                dr[j].Text = "";
                                dr[j].Visible = true;
                                dr[j].RowSpan = 1;
                                dr[j].CellSpan = 1;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Rows.Count; i++)
                    {
                        for (int j = 0; j < Rows[i].Count; j++)
                        {
                            Rows[i][j].Text = "";
                            Rows[i][j].Visible = true;
                            Rows[i][j].RowSpan = 1;
                            Rows[i][j].CellSpan = 1;
                        }
                    }
                }
                // Both branches end in RefreshCell, because Group calls it itself after
                // recomputing spans.
                if (_groupColumnCount > 0)
                {
                    Group(_groupColumnCount);
                }
                else
                {
                    RefreshCell();
                }
            }
        }

        /// <summary>
        /// In paging mode it returns to page 0 and rebuilds through PageBind(true). Otherwise it
        /// discards all rows and creates one per data row. Columns are created only when none
        /// exist, so a grid that already has columns keeps them even if the counts differ. This
        /// branch does not recompute layout, so a later OnRefresh or Group does that.
        /// </summary>
        public void Bind()
        {
            if (_isPage)
            {
                _pageIndex = 0;
                PageBind(true);
            }
            else
            {
                Rows.Clear();
                if (_dataSource != null)
                {
                    //为表格添加列
                    if (Columns.Count == 0)
                    {
                        for (int temp = 0; temp < _dataSource.Columns.Count; temp++)
                        {
                            Columns.Add(_dataSource.Columns[temp].ColumnName);
                        }
                    }
                    for (int i = 0; i < _dataSource.Rows.Count; i++)
                    {
                        //表格中增加一行
                        ITableRow row = new ITableRow(this);
                        Rows.Add(row);
                        //为每一行增加列数据
                        for (int j = 0; j < _dataSource.Columns.Count; j++)
                        {
                            row.Add(_dataSource.Rows[i][j].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新列
        /// </summary>
        private void RefreshColumn()
        {
            if (Columns.Count > 0)
            {
                Columns.Refresh();
            }
        }

        /// <summary>
        /// 刷新单元格
        /// </summary>
        private void RefreshCell()
        {
            if (Rows.Count > 0)
            {
                Rows.Refresh();
            }
        }

        public void OnRefresh()
        {
            // Columns are refreshed before cells.
            RefreshColumn();
            RefreshCell();
        }

        /// <summary>
        /// Resets visibility and spans for Columns.Count cells in every row, which undoes Group,
        /// and then recomputes the layout.
        /// </summary>
        public void UnGroup()
        {
            for (int Column = 0; Column < Columns.Count; Column++)
            {
                for (int Row = 0; Row < Rows.Count; Row++)
                {
                    Rows[Row][Column].Visible = true;
                    Rows[Row][Column].RowSpan = 1;
                    Rows[Row][Column].CellSpan = 1;
                }
            }
            RefreshCell();
        }

        /// <summary>
        /// For each of the first ColumnCount columns, it walks down the rows, with Row marking the
        /// first row of the current run. For example, column texts A, A, A, B give row 0 a RowSpan
        /// of 3, hide rows 1 and 2, and start a new run at row 3 with a span of 1. It also stores
        /// ColumnCount so that later page binds regroup the same columns.
        /// </summary>
        public void Group(int ColumnCount)
        {
            _groupColumnCount = ColumnCount;
            if (Rows.Count > 0)
            {
                for (int Column = 0; Column < ColumnCount; Column++)
                {
                    int Row = 0;
                    // The first row always starts a run, so its span is reset before counting.
                    Rows[Row][Column].RowSpan = 1;
                    for (int RowIsGrouped = 1; RowIsGrouped < Rows.Count; RowIsGrouped++)
                    {
                        // Merges only when the row matches the row above in every column from 0
                        // through Column. For example, rows (A,x), (A,x), (B,x) merge the first
                        // two cells of column 1, but the third row starts a new run because column
                        // 0 changed.
                        if (IsEqu(RowIsGrouped, Column))
                        {
                            Rows[RowIsGrouped][Column].Visible = false;
                            Rows[Row][Column].RowSpan += 1;
                        }
                        else
                        {
                            Row = RowIsGrouped;
                            Rows[RowIsGrouped][Column].Visible = true;
                            Rows[RowIsGrouped][Column].RowSpan = 1;
                        }
                    }
                }
                RefreshCell();
            }
        }

        private bool IsEqu(int rowindex, int columnsindex)
        {
            if (rowindex < 1 || rowindex >= Rows.Count)
            {
                return false;
            }
            else
            {
                bool flag = true;
                for (int i = 0; i <= columnsindex; i++)
                {
                    // A blank cell never merges, even with another blank, so padding rows on a
                    // short page stay separate.
                    if (Rows[rowindex][i].Text == "" || Rows[rowindex][i].Text != Rows[rowindex - 1][i].Text)
                    {
                        flag = false;
                        break;
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// 添加控件到表格中，当表格滚动的时候，控件的位置不变化（当控件单元格里面加控件的时候调用）。
        /// 控件必须在表头或表体里。
        /// </summary>
        /// <param name="control"></param>
        public void AddControl(Control control)
        {
            // The Contains check means adding the same control twice leaves a single entry.
            if (!Controls.Contains(control))
            {
                Controls.Add(control);
            }
        }

        public void RemoveControl(Control control)
        {
            if (Controls.Contains(control))
            {
                Controls.Remove(control);
            }
        }
    }
}
