// Stand-in for the DevExpress grid library (what a point of a grid view hits): only the members the code calls.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridHitInfo
    {
        public GridHitInfo(GridColumn column, int rowHandle)
        {
            Column = column;
            RowHandle = rowHandle;
        }

        public GridColumn Column { get; private set; }

        public int RowHandle { get; private set; }

        /// <summary>
        /// on a column header
        /// </summary>
        public bool InColumn
        {
            get { return Column != null && RowHandle < 0; }
        }

        /// <summary>
        /// on a data cell
        /// </summary>
        public bool InRowCell
        {
            get { return Column != null && RowHandle >= 0; }
        }
    }
}
