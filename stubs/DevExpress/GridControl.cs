// Stand-in for the DevExpress grid library (DevExpress.XtraGrid.GridControl), which can't be had here:
// only the members the code calls, showing the rows for real in a WinForms DataGridView.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private object m_dataSource;
        private BaseView m_mainView;

        public GridControl()
        {
            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            // Only the MainView's own columns are shown; DevExpress instead creates columns from
            // the data source for a view that has none.
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.MultiSelect = false;
            Grid.RowHeadersVisible = false;
            Controls.Add(Grid);
            ViewCollection = new List<BaseView>();
            RepositoryItems = new List<RepositoryItem>();
        }

        /// <summary>
        /// the grid that shows the rows
        /// </summary>
        public DataGridView Grid { get; private set; }

        public List<BaseView> ViewCollection { get; private set; }

        public List<RepositoryItem> RepositoryItems { get; private set; }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (m_mainView != null)
                {
                    m_mainView.GridControl = this;
                }
            }
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                Grid.DataSource = value;
                if (m_mainView != null)
                {
                    m_mainView.RefreshColumns();
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (m_mainView != null)
            {
                m_mainView.RefreshColumns();
            }
        }
    }
}
