// Stand-in for the DevExpress grid library (cell drawing event): only the members the code calls.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, Graphics graphics, Rectangle bounds)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            Graphics = graphics;
            Bounds = bounds;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object CellValue { get; private set; }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        /// <summary>
        /// set by a handler that drew the cell itself
        /// </summary>
        public bool Handled { get; set; }
    }
}
