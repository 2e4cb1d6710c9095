// Stand-in for the wyDay.Controls TabStrip control: a row of tabs, each tied to a page control that
// is shown (docked to fill) while its tab is selected; a tab without a page shows DefaultPage.
// SelectedIndexChanged is raised before and after each change, TabClosing before a tab closes
// (both cancellable). With a NewTabImage it shows a "new tab" button (NewTabClick), and with an
// AllTabsTooltip a button that lists every tab.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class TabStrip : Control
    {
        const int MinTabWidth = 40;
        const int ButtonSize = 20;

        readonly List<Tab> tabs = new List<Tab>();
        readonly ReadOnlyCollection<Tab> readOnlyTabs;
        int selectedIndex = -1;

        readonly StripButton newTabButton = new StripButton(false);
        readonly StripButton allTabsButton = new StripButton(true);

        internal readonly ToolTip ToolTip = new ToolTip();

        public event TabChangeHandler SelectedIndexChanged;
        public event TabChangeHandler TabClosing;
        public event EventHandler NewTabClick;

        public TabStrip()
        {
            readOnlyTabs = tabs.AsReadOnly();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

            newTabButton.Visible = false;
            newTabButton.Click += delegate { if (NewTabClick != null) NewTabClick(this, EventArgs.Empty); };
            Controls.Add(newTabButton);

            allTabsButton.Visible = false;
            allTabsButton.Click += allTabsButton_Click;
            Controls.Add(allTabsButton);
        }

        public TabStrip(IContainer container) : this()
        {
            container.Add(this);
        }

        public ReadOnlyCollection<Tab> Tabs
        {
            get { return readOnlyTabs; }
        }

        /// <summary>The page shown for a tab added without a page of its own.</summary>
        public Control DefaultPage { get; set; }

        /// <summary>Draw a single line under the tabs (otherwise a double one).</summary>
        public bool SingleBorder { get; set; }

        /// <summary>The image of the "new tab" button; the button shows only when it is set.</summary>
        public Image NewTabImage
        {
            get { return newTabButton.Image; }
            set
            {
                newTabButton.Image = value;
                newTabButton.Visible = value != null;
                PerformLayout();
            }
        }

        public string NewTabTooltip
        {
            get { return ToolTip.GetToolTip(newTabButton); }
            set { ToolTip.SetToolTip(newTabButton, value); }
        }

        /// <summary>The tooltip of the button that lists all tabs; the button shows only when it is set.</summary>
        public string AllTabsTooltip
        {
            get { return ToolTip.GetToolTip(allTabsButton); }
            set
            {
                ToolTip.SetToolTip(allTabsButton, value);
                allTabsButton.Visible = !string.IsNullOrEmpty(value);
                PerformLayout();
            }
        }

        public override ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set
            {
                base.ContextMenu = value;

                // the tabs cover the strip, so they carry its menu too
                foreach (Tab tab in tabs)
                    tab.ContextMenu = value;
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { Select(value); }
        }

        public Tab Add(string text, Control page, bool closable)
        {
            return Insert(tabs.Count, text, page, closable);
        }

        public Tab Insert(int index, string text, Control page, bool closable)
        {
            Tab tab = new Tab(this, text, page, closable) { ContextMenu = ContextMenu };

            tabs.Insert(index, tab);
            Controls.Add(tab);

            if (page != null && page != DefaultPage)
                page.Visible = false;

            if (selectedIndex >= index)
                selectedIndex++;

            Renumber();

            // the first tab is selected as it comes
            if (selectedIndex == -1)
                Select(index);

            return tab;
        }

        /// <summary>Selects the tab at index, raising SelectedIndexChanged before and after.</summary>
        public void Select(int index)
        {
            if (index == selectedIndex || index < 0 || index >= tabs.Count)
                return;

            ChangeSelection(index, selectedIndex);
        }

        void ChangeSelection(int index, int previousIndex)
        {
            TabEventArgs before = new TabEventArgs(index, previousIndex, true);

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, before);

            if (before.Cancel)
                return;

            Control oldPage = selectedIndex == -1 ? null : PageOf(tabs[selectedIndex]);
            Control newPage = PageOf(tabs[index]);

            selectedIndex = index;

            if (newPage != null)
            {
                newPage.Dock = DockStyle.Fill;
                newPage.Visible = true;
            }

            if (oldPage != null && oldPage != newPage)
                oldPage.Visible = false;

            Invalidate(true);

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new TabEventArgs(index, previousIndex, false));
        }

        /// <summary>
        /// Closes the tab at index after TabClosing (which may cancel it). Closing the selected tab
        /// selects the tab that takes its place (or the last one), with PreviousItemIndex -2.
        /// </summary>
        public void CloseTab(int index)
        {
            if (index < 0 || index >= tabs.Count)
                return;

            TabEventArgs closing = new TabEventArgs(index, selectedIndex, false);

            if (TabClosing != null)
                TabClosing(this, closing);

            if (closing.Cancel)
                return;

            Tab tab = tabs[index];
            Control page = PageOf(tab);
            bool wasSelected = index == selectedIndex;

            tabs.RemoveAt(index);
            Controls.Remove(tab);
            tab.Dispose();
            Renumber();

            if (index < selectedIndex)
                selectedIndex--;
            else if (wasSelected)
            {
                selectedIndex = -1;

                int next = Math.Min(index, tabs.Count - 1);

                if (next == -1 || PageOf(tabs[next]) != page)
                {
                    if (page != null)
                        page.Visible = false;
                }

                if (next != -1)
                    ChangeSelection(next, -2);
            }

            Invalidate(true);
        }

        /// <summary>Moves the tab at "from" to "to"; the selection stays on the same tab.</summary>
        public void Move(int from, int to)
        {
            Tab tab = tabs[from];
            Tab selected = selectedIndex == -1 ? null : tabs[selectedIndex];

            tabs.RemoveAt(from);
            tabs.Insert(to, tab);

            if (selected != null)
                selectedIndex = tabs.IndexOf(selected);

            Renumber();
            Invalidate(true);
        }

        Control PageOf(Tab tab)
        {
            return tab.Page ?? DefaultPage;
        }

        void Renumber()
        {
            for (int i = 0; i < tabs.Count; i++)
                tabs[i].ItemIndex = i;

            PerformLayout();
        }

        void allTabsButton_Click(object sender, EventArgs e)
        {
            ContextMenuStrip list = new ContextMenuStrip();

            foreach (Tab tab in tabs)
            {
                int index = tab.ItemIndex;
                ToolStripMenuItem item = new ToolStripMenuItem(tab.Text) { Checked = index == selectedIndex };
                item.Click += delegate { Select(index); };
                list.Items.Add(item);
            }

            list.Closed += delegate { BeginInvoke((MethodInvoker)list.Dispose); };
            list.Show(allTabsButton, new Point(0, allTabsButton.Height));
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            int top = 2;
            int height = Math.Max(0, Height - top - BorderHeight);
            int right = Width - 2;

            if (allTabsButton.Visible)
            {
                right -= ButtonSize;
                allTabsButton.SetBounds(right, top + (height - ButtonSize) / 2, ButtonSize, ButtonSize);
            }

            int room = right - 2 - (newTabButton.Visible ? ButtonSize + 2 : 0);
            int wanted = 0;

            foreach (Tab tab in tabs)
                wanted += tab.PreferredWidth;

            // when the tabs don't fit they shrink alike
            double scale = wanted > room && wanted > 0 ? (double)room / wanted : 1;
            int x = 2;

            foreach (Tab tab in tabs)
            {
                int w = Math.Max(MinTabWidth, (int)(tab.PreferredWidth * scale));

                // the tabs reach down over the first border line, which the selected tab paints over
                tab.SetBounds(x, top, w, height + 1);
                x += w - 1;
            }

            if (newTabButton.Visible)
                newTabButton.SetBounds(x + 3, top + (height - ButtonSize) / 2, ButtonSize, ButtonSize);
        }

        int BorderHeight
        {
            get { return SingleBorder ? 1 : 2; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);

            int y = Height - BorderHeight;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);

            if (!SingleBorder)
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ToolTip.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>The small buttons of the strip: an image ("new tab") or a down arrow ("all tabs").</summary>
        class StripButton : Control
        {
            readonly bool arrow;
            bool hot;

            public Image Image;

            public StripButton(bool arrow)
            {
                this.arrow = arrow;
                TabStop = false;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                hot = true;
                Invalidate();
                base.OnMouseEnter(e);
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                hot = false;
                Invalidate();
                base.OnMouseLeave(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.Clear(hot ? SystemColors.ControlLight : Parent.BackColor);

                if (hot)
                    g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);

                if (arrow)
                {
                    int cx = Width / 2, cy = Height / 2;
                    g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) });
                }
                else if (Image != null)
                {
                    g.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
                }
            }
        }
    }
}
