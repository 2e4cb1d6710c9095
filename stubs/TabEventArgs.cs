// Stand-in for the wyDay.Controls TabStrip event data: which tab an event is about, which tab was
// selected before, whether the selection is about to change or has changed, and a Cancel flag.
using System;

namespace wyDay.Controls
{
    public delegate void TabChangeHandler(object sender, TabEventArgs e);

    public class TabEventArgs : EventArgs
    {
        /// <summary>The tab the event is about (the newly selected tab, or the tab being closed).</summary>
        public int ItemIndex;

        /// <summary>The tab selected before: -1 when none was, -2 when it has just been closed.</summary>
        public int PreviousItemIndex;

        /// <summary>True when raised before the selection changes, false after.</summary>
        public bool BeforeTabChange;

        /// <summary>Set by a handler to stop the change or the closing.</summary>
        public bool Cancel;

        public TabEventArgs(int itemIndex, int previousItemIndex, bool beforeTabChange)
        {
            ItemIndex = itemIndex;
            PreviousItemIndex = previousItemIndex;
            BeforeTabChange = beforeTabChange;
        }
    }
}
