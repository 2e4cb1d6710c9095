// Stand-in for the wyDay.Controls Tab: one tab of a TabStrip, a child control that paints its
// caption (and a close cross when closable), selects its page on a left click and closes on a click
// of the cross. ExtraText is shown as its tooltip.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class Tab : Control
    {
        const int CloseSize = 8;
        const int Pad = 8;

        readonly TabStrip strip;
        string extraText;

        internal readonly Control Page;
        internal readonly bool Closable;

        internal Tab(TabStrip strip, string text, Control page, bool closable)
        {
            this.strip = strip;
            Page = page;
            Closable = closable;
            Text = text;
            TabStop = false;

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>The position of the tab in its strip.</summary>
        public int ItemIndex { get; internal set; }

        /// <summary>Extra text shown as the tab's tooltip (e.g. the project's filename).</summary>
        public string ExtraText
        {
            get { return extraText; }
            set
            {
                extraText = value;
                strip.ToolTip.SetToolTip(this, value);
            }
        }

        bool Selected
        {
            get { return strip.SelectedIndex == ItemIndex; }
        }

        Rectangle CloseBounds
        {
            get { return new Rectangle(Width - Pad - CloseSize, (Height - CloseSize) / 2, CloseSize, CloseSize); }
        }

        /// <summary>The width the caption (and the close cross) needs.</summary>
        internal int PreferredWidth
        {
            get
            {
                int w = TextRenderer.MeasureText(Text, Font).Width + 2 * Pad;
                return Closable ? w + CloseSize + Pad / 2 : w;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (Parent != null)
                Parent.PerformLayout();

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left && !(Closable && CloseBounds.Contains(e.Location)))
                strip.Select(ItemIndex);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left && Closable && CloseBounds.Contains(e.Location))
                strip.CloseTab(ItemIndex);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(0, 0, Width - 1, Height);

            using (Brush back = new SolidBrush(Selected ? SystemColors.Window : SystemColors.ControlLight))
                g.FillRectangle(back, r);

            // a selected tab is open at the bottom, so it joins the page below the strip
            g.DrawLine(SystemPens.ControlDark, 0, 0, Width - 1, 0);
            g.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height - 1);
            g.DrawLine(SystemPens.ControlDark, Width - 1, 0, Width - 1, Height - 1);

            if (!Selected)
                g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width - 1, Height - 1);

            Rectangle textBounds = new Rectangle(Pad, 0, (Closable ? CloseBounds.Left - Pad / 2 : Width - Pad) - Pad, Height);
            TextRenderer.DrawText(g, Text, Font, textBounds, SystemColors.ControlText,
                                  TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);

            if (Closable)
            {
                Rectangle c = CloseBounds;

                using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
                {
                    g.DrawLine(pen, c.Left, c.Top, c.Right, c.Bottom);
                    g.DrawLine(pen, c.Left, c.Bottom, c.Right, c.Top);
                }
            }
        }
    }
}
