/*
 * A form with no system frame that moves and resizes itself under the mouse. A left press on a
 * registered title control or on the form records the screen position and bounds in m_dragStart
 * and m_boundsStart. Each later move computes the new location or bounds from the total offset
 * since that press, not from small steps, and mouse-up ends the drag. Moving and resizing share
 * those two fields but have separate flags, m_moving and m_sizeEdges.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LorriNo
{
    /// <summary>
    /// Borderless form. With ShowCustomSizeBorder it draws a border of its own in its padding and
    /// resizes when that border is dragged; a control passed to BindTitleAreaEventHandler moves the
    /// form when dragged. The constructor does not set Text, because derived forms react to
    /// TextChanged before their own fields exist.
    /// </summary>
    public class FormBase : Form
    {
        private const int m_borderWidth = 3;
        private bool m_showCustomSizeBorder = false;
        private Color m_borderColor = Color.FromArgb(122, 193, 67);
        /// <summary>
        /// Edges being dragged (None while no resize is in progress).
        /// </summary>
        private AnchorStyles m_sizeEdges = AnchorStyles.None;
        private bool m_moving = false;
        /// <summary>
        /// Mouse position on screen and form bounds when the drag started.
        /// </summary>
        private Point m_dragStart;
        private Rectangle m_boundsStart;

        public FormBase()
        {
            this.FormBorderStyle = FormBorderStyle.None;
        }

        public bool ShowCustomSizeBorder
        {
            get { return m_showCustomSizeBorder; }
            set
            {
                m_showCustomSizeBorder = value;
                // Padding of the border width keeps docked children off the border strip, so mouse
                // events there reach this form's own handlers.
                this.Padding = value ? new Padding(m_borderWidth) : new Padding(0);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Registers a control as the title area; with dragForm the form follows the mouse while
        /// the area is dragged with the left button.
        /// </summary>
        public void BindTitleAreaEventHandler(Control area, bool dragForm)
        {
            // Without dragForm nothing is attached, so the call has no effect.
            if (area == null || !dragForm)
                return;
            area.MouseDown += new MouseEventHandler(TitleArea_MouseDown);
            area.MouseMove += new MouseEventHandler(TitleArea_MouseMove);
            area.MouseUp += new MouseEventHandler(TitleArea_MouseUp);
        }

        private void TitleArea_MouseDown(object sender, MouseEventArgs e)
        {
            // A maximized or minimized form is never moved.
            if (e.Button == MouseButtons.Left && this.WindowState == FormWindowState.Normal)
            {
                m_moving = true;
                m_dragStart = Control.MousePosition;
                m_boundsStart = this.Bounds;
            }
        }

        private void TitleArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_moving)
            {
                Point pt = Control.MousePosition;
                // Screen coordinates are used because the title control moves with the form.
                // Example: bounds start at (100,50) and the mouse goes from (400,300) to
                // (430,290), giving a location of (130,40).
                this.Location = new Point(m_boundsStart.X + pt.X - m_dragStart.X, m_boundsStart.Y + pt.Y - m_dragStart.Y);
            }
        }

        private void TitleArea_MouseUp(object sender, MouseEventArgs e)
        {
            m_moving = false;
        }

        /// <summary>
        /// Edges of the border under a point in client coordinates.
        /// </summary>
        private AnchorStyles GetBorderEdges(Point pt)
        {
            AnchorStyles edges = AnchorStyles.None;
            if (!m_showCustomSizeBorder || this.WindowState != FormWindowState.Normal)
                return edges;
            // With a client width of 300, x below 3 is Left and x at or above 297 is Right; a
            // corner point gets two edges.
            if (pt.X < m_borderWidth) edges |= AnchorStyles.Left;
            if (pt.X >= this.ClientSize.Width - m_borderWidth) edges |= AnchorStyles.Right;
            if (pt.Y < m_borderWidth) edges |= AnchorStyles.Top;
            if (pt.Y >= this.ClientSize.Height - m_borderWidth) edges |= AnchorStyles.Bottom;
            return edges;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_showCustomSizeBorder)
            {
                using (Pen pen = new Pen(m_borderColor, m_borderWidth))
                {
                    // Inset keeps the 3-pixel line inside the client rectangle, on the same strip
                    // as the padding.
                    pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                    e.Graphics.DrawRectangle(pen, 0, 0, this.ClientSize.Width, this.ClientSize.Height);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repaints the whole form so the border follows the new size.
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // A press outside the border gives None, so OnMouseMove only sets the cursor until
                // mouse-up.
                m_sizeEdges = GetBorderEdges(e.Location);
                m_dragStart = Control.MousePosition;
                m_boundsStart = this.Bounds;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_sizeEdges == AnchorStyles.None)
            {
                AnchorStyles edges = GetBorderEdges(e.Location);
                bool horizontal = (edges & (AnchorStyles.Left | AnchorStyles.Right)) != 0;
                bool vertical = (edges & (AnchorStyles.Top | AnchorStyles.Bottom)) != 0;
                // Left+Top and Right+Bottom lie on the NW–SE diagonal; the other corners lie on
                // NE–SW.
                if (horizontal && vertical)
                    this.Cursor = (edges == (AnchorStyles.Left | AnchorStyles.Top) || edges == (AnchorStyles.Right | AnchorStyles.Bottom)) ? Cursors.SizeNWSE : Cursors.SizeNESW;
                else if (horizontal)
                    this.Cursor = Cursors.SizeWE;
                else if (vertical)
                    this.Cursor = Cursors.SizeNS;
                else
                    this.Cursor = Cursors.Default;
                return;
            }

            Point pt = Control.MousePosition;
            int dx = pt.X - m_dragStart.X;
            int dy = pt.Y - m_dragStart.Y;
            Rectangle rect = m_boundsStart;
            // Left and top drags move the origin and shrink the size by the same amount, so the
            // opposite edge stays put: X=100, Width=400 and dx=-20 give X=80, Width=420.
            if ((m_sizeEdges & AnchorStyles.Left) != 0) { rect.X += dx; rect.Width -= dx; }
            if ((m_sizeEdges & AnchorStyles.Right) != 0) { rect.Width += dx; }
            if ((m_sizeEdges & AnchorStyles.Top) != 0) { rect.Y += dy; rect.Height -= dy; }
            if ((m_sizeEdges & AnchorStyles.Bottom) != 0) { rect.Height += dy; }
            // A candidate smaller than MinimumSize, or not wider and taller than both borders (6
            // pixels), is dropped; the form keeps its last accepted bounds.
            if (rect.Width >= this.MinimumSize.Width && rect.Height >= this.MinimumSize.Height && rect.Width > 2 * m_borderWidth && rect.Height > 2 * m_borderWidth)
            {
                this.Bounds = rect;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends only the resize; m_moving is cleared by the title area's own mouse-up.
            m_sizeEdges = AnchorStyles.None;
        }
    }
}
