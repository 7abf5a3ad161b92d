// Stand-in for the DevExpress grid library (DevExpress.XtraGrid.Views.Grid.GridView): only the members the code calls,
// on the WinForms DataGridView of its GridControl.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        private DataGridView m_grid;
        private int m_focusedRowHandle = -1;
        private bool m_refreshing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsView = new GridOptionsView();
        }

        public GridColumnCollection Columns { get; private set; }

        /// <summary>
        /// Nothing reads OptionsView or IndicatorWidth here, so no group panel or row indicator is
        /// shown whatever they hold; DevExpress shows the group panel by default and sizes its row
        /// indicator from IndicatorWidth.
        /// </summary>
        public GridOptionsView OptionsView { get; private set; }

        public int IndicatorWidth { get; set; }

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public int RowCount
        {
            get { return m_grid == null ? 0 : m_grid.Rows.Count; }
        }

        public DataRow GetDataRow(int rowHandle)
        {
            if (m_grid == null || rowHandle < 0 || rowHandle >= m_grid.Rows.Count)
            {
                return null;
            }
            DataRowView drv = m_grid.Rows[rowHandle].DataBoundItem as DataRowView;
            return drv == null ? null : drv.Row;
        }

        /// <summary>
        /// the column and row under a point of the grid control
        /// </summary>
        public GridHitInfo CalcHitInfo(System.Drawing.Point pt)
        {
            if (m_grid == null)
            {
                return new GridHitInfo(null, -1);
            }
            DataGridView.HitTestInfo hit = m_grid.HitTest(pt.X, pt.Y);
            GridColumn column = hit.ColumnIndex >= 0 ? m_grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            return new GridHitInfo(column, hit.RowIndex);
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(m_focusedRowHandle);
        }

        protected override void Attach(GridControl grid)
        {
            m_grid = grid.Grid;
            m_grid.CellPainting += Grid_CellPainting;
            m_grid.CellFormatting += Grid_CellFormatting;
            m_grid.CurrentCellChanged += (sender, e) => UpdateFocusedRow();
            m_grid.DataBindingComplete += (sender, e) => UpdateFocusedRow();
            m_grid.CellClick += (sender, e) => RaiseClick();
            m_grid.CellDoubleClick += (sender, e) => RaiseDoubleClick();
            RefreshColumns();
        }

        public override void RefreshColumns()
        {
            if (m_grid == null || m_refreshing)
            {
                return;
            }
            m_refreshing = true;
            try
            {
                m_grid.Columns.Clear();
                DataTable table = GridControl.DataSource as DataTable;
                foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    DataGridViewColumn gridColumn;
                    // The cell type comes only from the bound column's data type, and a bool
                    // column gets a check box; a ColumnEdit other than a look-up changes nothing
                    // here, whereas in DevExpress it sets the cell's editor.
                    if (table != null && table.Columns.Contains(column.FieldName) && table.Columns[column.FieldName].DataType == typeof(bool))
                    {
                        gridColumn = new DataGridViewCheckBoxColumn();
                    }
                    else
                    {
                        gridColumn = new DataGridViewTextBoxColumn();
                    }
                    gridColumn.Name = column.Name;
                    gridColumn.HeaderText = column.Caption;
                    gridColumn.DataPropertyName = column.FieldName;
                    gridColumn.Width = column.Width;
                    // Every cell is read-only here, while a DevExpress grid view lets cells be
                    // edited by default.
                    gridColumn.ReadOnly = true;
                    gridColumn.Tag = column;
                    m_grid.Columns.Add(gridColumn);
                }
            }
            finally
            {
                m_refreshing = false;
            }
        }

        private void UpdateFocusedRow()
        {
            int handle = (m_grid.CurrentCell == null) ? (m_grid.Rows.Count > 0 ? 0 : -1) : m_grid.CurrentCell.RowIndex;
            if (handle == m_focusedRowHandle)
            {
                return;
            }
            m_focusedRowHandle = handle;
            if (FocusedRowChanged != null)
            {
                // The arguments carry no row handles here, unlike DevExpress, which gives the
                // previous and the new focused row handle.
                FocusedRowChanged(this, new FocusedRowChangedEventArgs());
            }
        }

        /// <summary>
        /// a look-up column shows the DisplayMember of the row whose ValueMember equals the cell's value
        /// </summary>
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            GridColumn column = e.ColumnIndex < 0 ? null : m_grid.Columns[e.ColumnIndex].Tag as GridColumn;
            RepositoryItemLookUpEdit lookUp = column == null ? null : column.ColumnEdit as RepositoryItemLookUpEdit;
            DataTable items = lookUp == null ? null : lookUp.DataSource as DataTable;
            if (items == null || e.Value == null)
            {
                return;
            }
            foreach (DataRow item in items.Rows)
            {
                if (item[lookUp.ValueMember].ToString() == e.Value.ToString())
                {
                    e.Value = item[lookUp.DisplayMember].ToString();
                    e.FormattingApplied = true;
                    return;
                }
            }
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }
            GridColumn column = m_grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (e.RowIndex < 0)
            {
                if (CustomDrawColumnHeader != null)
                {
                    ColumnHeaderCustomDrawEventArgs args = new ColumnHeaderCustomDrawEventArgs(column, e.Graphics, e.CellBounds);
                    CustomDrawColumnHeader(this, args);
                    e.Handled = args.Handled;
                }
            }
            else if (CustomDrawCell != null)
            {
                RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(e.RowIndex, column, e.Value, e.Graphics, e.CellBounds);
                CustomDrawCell(this, args);
                e.Handled = args.Handled;
            }
        }
    }
}
