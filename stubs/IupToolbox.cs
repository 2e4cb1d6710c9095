// Stand-in for the wyDay.Controls IupToolbox control: the designer's section list on the left.
// It lists groups, each a heading (item 0 of the group) followed by its items, with an icon and a
// title each (the description is the tooltip). A click selects a row and raises SelectChanged; the
// button at the top collapses the list to its icons and back, raising CollapseChanged before and
// after.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public delegate void ChangeHandler(object sender, ToolboxEventArgs e);

    public class ToolboxEventArgs : EventArgs
    {
        public int GroupNumber;
        public int ItemNumber;
        public bool BeforeCollapse;

        public ToolboxEventArgs(int group, int item, bool beforeCollapse)
        {
            GroupNumber = group;
            ItemNumber = item;
            BeforeCollapse = beforeCollapse;
        }
    }

    public class IupToolbox : Control
    {
        const int Pad = 4;
        const int IconSize = 16;
        const int ItemIndent = 10;
        const int GroupGap = 8;

        class Row
        {
            public int Group, Item;
            public string Title, Description;
            public Image Image;
            public Rectangle Bounds;
        }

        readonly List<List<Row>> groups = new List<List<Row>>();
        readonly ToolTip toolTip = new ToolTip();
        Row tipRow;

        bool collapsed;
        int expandedWidth;

        public event ChangeHandler SelectChanged;
        public event ChangeHandler CollapseChanged;

        public IupToolbox(IContainer container)
        {
            container.Add(this);

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int SelectedGroupIndex { get; private set; }

        public int SelectedItemIndex { get; private set; }

        /// <summary>Shows only the icons (narrow) when true.</summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (value == collapsed)
                    return;

                if (CollapseChanged != null)
                    CollapseChanged(this, new ToolboxEventArgs(SelectedGroupIndex, SelectedItemIndex, true));

                if (value)
                    expandedWidth = Width;

                collapsed = value;
                Width = collapsed ? CollapsedWidth : Math.Max(expandedWidth, CollapsedWidth);
                Invalidate();

                if (CollapseChanged != null)
                    CollapseChanged(this, new ToolboxEventArgs(SelectedGroupIndex, SelectedItemIndex, false));
            }
        }

        int CollapsedWidth
        {
            get { return IconSize + 2 * Pad + 2; }
        }

        int RowHeight
        {
            get { return Math.Max(IconSize, Font.Height) + 2 * Pad; }
        }

        Rectangle ToggleBounds
        {
            get { return new Rectangle(Width - CollapsedWidth, 0, CollapsedWidth, RowHeight); }
        }

        /// <summary>Adds a group; its heading is item 0 of the group.</summary>
        public void AddGroup(string title, string description, Image image)
        {
            groups.Add(new List<Row>());
            AddItem(groups.Count - 1, title, description, image);
        }

        public void AddItem(int group, string title, string description, Image image)
        {
            groups[group].Add(new Row { Group = group, Item = groups[group].Count, Title = title, Description = description, Image = image });
            Invalidate();
        }

        /// <summary>Sets the (expanded) width to fit the longest title.</summary>
        public void FitText()
        {
            int widest = 0;

            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (List<Row> rows in groups)
                    foreach (Row row in rows)
                        widest = Math.Max(widest, TextRenderer.MeasureText(row.Title, row.Item == 0 ? bold : Font).Width + (row.Item == 0 ? 0 : ItemIndent));
            }

            // icon, text and a margin on each side, plus the border line
            expandedWidth = Pad + IconSize + Pad + widest + 2 * Pad + 1;

            if (!collapsed)
                Width = expandedWidth;

            Invalidate();
        }

        /// <summary>Selects an item of a group, raising SelectChanged when the selection changes.</summary>
        public void Select(int group, int item)
        {
            if (group < 0 || group >= groups.Count || item < 0 || item >= groups[group].Count)
                return;

            if (group == SelectedGroupIndex && item == SelectedItemIndex)
                return;

            SelectedGroupIndex = group;
            SelectedItemIndex = item;
            Invalidate();

            if (SelectChanged != null)
                SelectChanged(this, new ToolboxEventArgs(group, item, false));
        }

        void LayoutRows()
        {
            int y = RowHeight;

            foreach (List<Row> rows in groups)
            {
                foreach (Row row in rows)
                {
                    row.Bounds = new Rectangle(0, y, Width, RowHeight);
                    y += RowHeight;
                }

                y += GroupGap;
            }
        }

        Row RowAt(Point p)
        {
            foreach (List<Row> rows in groups)
                foreach (Row row in rows)
                    if (row.Bounds.Contains(p))
                        return row;

            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left)
                return;

            if (ToggleBounds.Contains(e.Location))
            {
                Collapsed = !Collapsed;
                return;
            }

            LayoutRows();
            Row row = RowAt(e.Location);

            if (row != null)
                Select(row.Group, row.Item);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            LayoutRows();
            Row row = RowAt(e.Location);

            if (row == tipRow)
                return;

            tipRow = row;

            if (row == null)
                toolTip.SetToolTip(this, ToggleBounds.Contains(e.Location) ? (collapsed ? "Expand" : "Collapse") : null);
            else
                toolTip.SetToolTip(this, collapsed ? row.Title + ": " + row.Description : row.Description);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.DrawLine(SystemPens.ControlDark, Width - 1, 0, Width - 1, Height);

            // the collapse button: an arrow pointing the way the toolbox will go
            Rectangle t = ToggleBounds;
            int cx = t.Left + t.Width / 2, cy = t.Top + t.Height / 2;
            g.FillPolygon(SystemBrushes.ControlText, collapsed
                ? new[] { new Point(cx - 2, cy - 4), new Point(cx + 2, cy), new Point(cx - 2, cy + 4) }
                : new[] { new Point(cx + 2, cy - 4), new Point(cx - 2, cy), new Point(cx + 2, cy + 4) });

            LayoutRows();

            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (List<Row> rows in groups)
                {
                    foreach (Row row in rows)
                    {
                        Rectangle r = row.Bounds;
                        bool selected = row.Group == SelectedGroupIndex && row.Item == SelectedItemIndex;

                        if (selected)
                            g.FillRectangle(SystemBrushes.Highlight, r.Left, r.Top, r.Width - 1, r.Height);

                        int x = Pad + (row.Item == 0 || collapsed ? 0 : ItemIndent);

                        if (row.Image != null)
                            g.DrawImage(row.Image, collapsed ? Pad : x, r.Top + (r.Height - IconSize) / 2, IconSize, IconSize);

                        if (!collapsed)
                        {
                            Rectangle textBounds = new Rectangle(x + IconSize + Pad, r.Top, Width - x - IconSize - 2 * Pad, r.Height);
                            TextRenderer.DrawText(g, row.Title, row.Item == 0 ? bold : Font, textBounds,
                                                  selected ? SystemColors.HighlightText : ForeColor,
                                                  TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();

            base.Dispose(disposing);
        }
    }
}
