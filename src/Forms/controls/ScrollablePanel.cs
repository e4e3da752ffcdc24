using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.ZalsaLio.Forms.controls
{
    /// <summary>
    /// A panel that scrolls its content with the panel's own (managed) auto-scrolling and reports
    /// every scroll and mouse-wheel turn through its events. Positions are in pixels from the top
    /// left of the content; children keep display coordinates, as with any auto-scrolled panel.
    /// </summary>
    public class ScrollablePanel : Panel
    {
        /// <summary>
        /// Raised after a mouse-wheel turn over the panel.
        /// </summary>
        public event MouseEventHandler ScrollMouseWheel;

        /// <summary>
        /// Raised after the vertical bar moved; e.NewValue is the new position.
        /// </summary>
        public event ScrollEventHandler ScrollVertical;

        /// <summary>
        /// Raised after the horizontal bar moved; e.NewValue is the new position.
        /// </summary>
        public event ScrollEventHandler ScrollHorizontal;

        public ScrollablePanel()
        {
            this.AutoScroll = true;
        }

        // While AutoScroll is on, the panel sizes and shows its bars from its content; the range,
        // enable and visibility values below are passed to the panel's scroll properties, which
        // then keep the managed values.
        public int AutoScrollHorizontalMaximum
        {
            get { return HorizontalScroll.Maximum; }
            set { HorizontalScroll.Maximum = value; }
        }

        public int AutoScrollHorizontalMinimum
        {
            get { return HorizontalScroll.Minimum; }
            set { HorizontalScroll.Minimum = value; }
        }

        public int AutoScrollVerticalMaximum
        {
            get { return VerticalScroll.Maximum; }
            set { VerticalScroll.Maximum = value; }
        }

        public int AutoScrollVerticalMinimum
        {
            get { return VerticalScroll.Minimum; }
            set { VerticalScroll.Minimum = value; }
        }

        public bool EnableAutoScrollHorizontal
        {
            get { return HorizontalScroll.Enabled; }
            set { HorizontalScroll.Enabled = value; }
        }

        public bool EnableAutoScrollVertical
        {
            get { return VerticalScroll.Enabled; }
            set { VerticalScroll.Enabled = value; }
        }

        public bool VisibleAutoScrollHorizontal
        {
            get { return HorizontalScroll.Visible; }
            set { HorizontalScroll.Visible = value; }
        }

        public bool VisibleAutoScrollVertical
        {
            get { return VerticalScroll.Visible; }
            set { VerticalScroll.Visible = value; }
        }

        /// <summary>
        /// Current horizontal scroll position (0 = left edge of the content).
        /// </summary>
        public int AutoScrollHPos
        {
            get { return -AutoScrollPosition.X; }
            set { AutoScrollPosition = new Point(value, -AutoScrollPosition.Y); }
        }

        /// <summary>
        /// Current vertical scroll position (0 = top of the content).
        /// </summary>
        public int AutoScrollVPos
        {
            get { return -AutoScrollPosition.Y; }
            set { AutoScrollPosition = new Point(-AutoScrollPosition.X, value); }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            if (se.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                if (ScrollVertical != null)
                    ScrollVertical(this, se);
            }
            else if (ScrollHorizontal != null)
            {
                ScrollHorizontal(this, se);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The panel scrolls first, so a handler reading AutoScrollVPos sees the new position.
            base.OnMouseWheel(e);

            if (ScrollMouseWheel != null)
                ScrollMouseWheel(this, e);
        }
    }
}
