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

        public GridOptionsView OptionsView { get; private set; }

        public int IndicatorWidth { get; set; }

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>
        /// index of the focused row, -1 when none
        /// </summary>
        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
        }

        /// <summary>
        /// the column of the grid's current cell
        /// </summary>
        public GridColumn FocusedColumn
        {
            get
            {
                if (m_grid == null || m_grid.CurrentCell == null)
                {
                    return null;
                }
                return m_grid.Columns[m_grid.CurrentCell.ColumnIndex].Tag as GridColumn;
            }
        }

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

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(m_focusedRowHandle);
        }

        protected override void Attach(GridControl grid)
        {
            m_grid = grid.Grid;
            m_grid.CellPainting += Grid_CellPainting;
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
                    RepositoryItemLookUpEdit lookUp = column.ColumnEdit as RepositoryItemLookUpEdit;
                    if (lookUp != null && lookUp.DataSource != null)
                    {
                        DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                        combo.DataSource = lookUp.DataSource;
                        combo.ValueMember = lookUp.ValueMember;
                        combo.DisplayMember = lookUp.DisplayMember;
                        combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        gridColumn = combo;
                    }
                    else if (table != null && table.Columns.Contains(column.FieldName) && table.Columns[column.FieldName].DataType == typeof(bool))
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
            int prev = m_focusedRowHandle;
            m_focusedRowHandle = handle;
            if (FocusedRowChanged != null)
            {
                FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, handle));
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
