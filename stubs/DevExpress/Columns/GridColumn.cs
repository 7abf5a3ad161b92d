// Stand-in for the DevExpress grid library (DevExpress.XtraGrid.Columns.GridColumn): only the members the code calls.
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Each change makes the view rebuild every grid column; unlike DevExpress, where a
    /// VisibleIndex of -1 hides a column, only Visible hides one here and VisibleIndex just orders.
    /// </summary>
    public class GridColumn : Component
    {
        private string m_fieldName = "";
        private string m_caption = "";
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;

        /// <summary>
        /// the view that holds the column
        /// </summary>
        public BaseView View { get; set; }

        public string Name { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value ?? ""; Changed(); }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? ""; Changed(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Changed(); }
        }

        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set { m_visibleIndex = value; Changed(); }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; Changed(); }
        }

        private void Changed()
        {
            if (View != null)
            {
                View.RefreshColumns();
            }
        }
    }
}
