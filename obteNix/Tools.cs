using System.Windows.Forms;

namespace obteNix
{
    public static class Tools
    {
        /// <summary>
        /// Turns a control's drawing off while many of its children change, and back on.
        /// Windows Forms under Mono has no message that stops a window from painting, and
        /// suspending the layout instead would keep docked panels from being sized while the
        /// callers still read their sizes. So nothing is held back while drawing is off; turning
        /// it back on invalidates the control and its children so they paint their new state.
        /// </summary>
        public static void SetRedraw(this Control control, bool redraw)
        {
            if (redraw)
                control.Invalidate(true);
        }
    }
}
