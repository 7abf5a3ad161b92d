// Stand-in for the DevExpress grid library (DevExpress.XtraGrid.Views.Base.BaseView): only the members the code calls.
using System;
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;

        public string Name { get; set; }

        public event EventHandler Click;

        public event EventHandler DoubleClick;

        public GridControl GridControl
        {
            get { return m_gridControl; }
            set
            {
                if (m_gridControl == value)
                {
                    return;
                }
                m_gridControl = value;
                if (m_gridControl != null)
                {
                    Attach(m_gridControl);
                }
            }
        }

        /// <summary>
        /// hooks the view to the grid that shows it
        /// </summary>
        protected abstract void Attach(GridControl grid);

        /// <summary>
        /// builds the grid's columns from the view's columns
        /// </summary>
        public abstract void RefreshColumns();

        protected void RaiseClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }

        protected void RaiseDoubleClick()
        {
            if (DoubleClick != null)
            {
                DoubleClick(this, EventArgs.Empty);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
