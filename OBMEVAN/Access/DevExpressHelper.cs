/*
 * Draws and toggles a boolean check-box column in DevExpress grid views. InitImageList records in
 * m_checkColumns which column of each GridView is the check column. The draw handlers paint only
 * when the sender view and the column name match that entry, so a view must be registered before
 * it paints. Each cell shows its own bool, and the header shows checked only when every row is
 * true. ClickGridCheckBox works out from the mouse position whether a cell or the header was hit,
 * flips the DataRow values, and invalidates the grid so the handlers repaint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 表格的勾选列: 在单元格和列头画勾选框, 点击时切换
    /// </summary>
    public static class DevExpressHelper
    {
        /// <summary>
        /// 表格 → 勾选列名称
        /// </summary>
        private static Dictionary<GridView, string> m_checkColumns = new Dictionary<GridView, string>();

        /// <summary>
        /// 登记表格的勾选列
        /// </summary>
        public static void InitImageList(GridView view, string checkColumnName)
        {
            // Registering the same view again replaces its column name.
            m_checkColumns[view] = checkColumnName;
        }

        /// <summary>
        /// 画勾选列的单元格
        /// </summary>
        public static void CustomDrawCell(object sender, RowCellCustomDrawEventArgs e, string columnName)
        {
            if (!IsCheckColumn(sender, columnName))
            {
                return;
            }
            // The background is filled first because e.Handled = true suppresses the grid's own
            // cell drawing.
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            // Values that are not bool, such as DBNull, draw unchecked.
            DrawCheckBox(e.Graphics, e.Bounds, e.CellValue is bool && (bool)e.CellValue);
            e.Handled = true;
        }

        /// <summary>
        /// 画勾选列的列头: 全部勾选时为勾选
        /// </summary>
        public static void CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e, string columnName)
        {
            if (!IsCheckColumn(sender, columnName))
            {
                return;
            }
            e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
            // The header state is worked out from e.Column.FieldName, which is read from the
            // column being drawn.
            DrawCheckBox(e.Graphics, e.Bounds, IsAllChecked((GridView)sender, e.Column.FieldName));
            e.Handled = true;
        }

        /// <summary>
        /// 点击勾选列: 单元格切换该行, 列头切换全部行
        /// </summary>
        public static void ClickGridCheckBox(object view, string fieldName)
        {
            GridView gridView = view as GridView;
            if (gridView == null || gridView.GridControl == null)
            {
                return;
            }
            // The hit is taken from Control.MousePosition at the moment of the call, converted to
            // grid client coordinates, so this must run while the pointer is still where the click
            // happened.
            GridHitInfo hit = gridView.CalcHitInfo(gridView.GridControl.Grid.PointToClient(Control.MousePosition));
            if (hit.Column == null || hit.Column.FieldName != fieldName)
            {
                return;
            }
            if (hit.InRowCell)
            {
                DataRow row = gridView.GetDataRow(hit.RowHandle);
                if (row != null)
                {
                    // DBNull or false becomes true, and true becomes false.
                    row[fieldName] = !(row[fieldName] is bool && (bool)row[fieldName]);
                }
            }
            else if (hit.InColumn)
            {
                // If every row is checked, the click clears all rows; otherwise it checks all of
                // them. For example, 2 of 5 checked gives all 5 true.
                bool check = !IsAllChecked(gridView, fieldName);
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    gridView.GetDataRow(i)[fieldName] = check;
                }
            }
            gridView.GridControl.Grid.Invalidate();
        }

        private static bool IsCheckColumn(object sender, string columnName)
        {
            GridView view = sender as GridView;
            return view != null && m_checkColumns.ContainsKey(view) && m_checkColumns[view] == columnName;
        }

        private static bool IsAllChecked(GridView view, string fieldName)
        {
            // An empty grid counts as not all checked, so its header draws unchecked.
            if (view.RowCount == 0)
            {
                return false;
            }
            for (int i = 0; i < view.RowCount; i++)
            {
                object value = view.GetDataRow(i)[fieldName];
                if (!(value is bool && (bool)value))
                {
                    return false;
                }
            }
            return true;
        }

        private static void DrawCheckBox(Graphics g, Rectangle bounds, bool isChecked)
        {
            // The 13×13 box is centred: cell bounds of 60×20 at (0,0) give a box at (23,3).
            Rectangle box = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(g, box, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }
}
