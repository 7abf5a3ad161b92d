// Stand-in for the DevExpress grid library (a view's column collection): only the members the code calls.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridColumnCollection : List<GridColumn>
    {
        private readonly BaseView m_view;

        public GridColumnCollection(BaseView view)
        {
            m_view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                column.View = m_view;
            }
            base.AddRange(columns);
            m_view.RefreshColumns();
        }
    }
}
