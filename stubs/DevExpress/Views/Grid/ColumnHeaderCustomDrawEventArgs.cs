// Stand-in for the DevExpress grid library (column header drawing event): only the members the code calls.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GridColumn column, Graphics graphics, Rectangle bounds)
        {
            Column = column;
            Graphics = graphics;
            Bounds = bounds;
        }

        public GridColumn Column { get; private set; }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        /// <summary>
        /// set by a handler that drew the header itself
        /// </summary>
        public bool Handled { get; set; }
    }
}
