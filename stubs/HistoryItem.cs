// Stand-in for the wyDay.Controls HistoryItem control: a large flat button of the start page that
// shows an image, a bold title (TitleText), the Text beneath it and, when set, the date the file
// was modified. HistoryList uses it for its own buttons and for each recent project.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class HistoryItem : Button
    {
        const int Pad = 6;

        string titleText;
        DateTime? dateModified;
        bool hot;

        public HistoryItem()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value;
                Invalidate();
            }
        }

        /// <summary>The file the item stands for (null for the New and Open buttons).</summary>
        public string FileName { get; set; }

        public DateTime? DateModified
        {
            get { return dateModified; }
            set
            {
                dateModified = value;
                Invalidate();
            }
        }

        string DateText
        {
            get { return dateModified == null ? null : "Modified: " + dateModified.Value.ToString("g"); }
        }

        // a file's path keeps to one line, shortened in the middle; other text wraps
        TextFormatFlags TextFlags
        {
            get
            {
                return FileName != null
                    ? TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.PathEllipsis
                    : TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
            }
        }

        int TextHeight(int width)
        {
            return FileName != null ? Font.Height : TextRenderer.MeasureText(Text, Font, new Size(width, 0), TextFlags).Height;
        }

        int TextLeft
        {
            get { return Pad + (Image == null ? 0 : Image.Width + Pad); }
        }

        /// <summary>The height the item needs to show everything at the given width.</summary>
        public int HeightFor(int width)
        {
            int textWidth = Math.Max(1, width - TextLeft - Pad);
            int h = Pad;

            using (Font bold = new Font(Font, FontStyle.Bold))
                h += TextRenderer.MeasureText(TitleText ?? "", bold, new Size(textWidth, 0), TextFormatFlags.WordBreak).Height;

            if (!string.IsNullOrEmpty(Text))
                h += TextHeight(textWidth);

            if (DateText != null)
                h += Font.Height;

            h += Pad;

            if (Image != null)
                h = Math.Max(h, Image.Height + 2 * Pad);

            return Math.Max(h, MinimumSize.Height);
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

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color back = Parent != null ? Parent.BackColor : SystemColors.Window;

            g.Clear(back);

            if (hot)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(40, SystemColors.Highlight)))
                    g.FillRectangle(b, ClientRectangle);

                using (Pen p = new Pen(Color.FromArgb(120, SystemColors.Highlight)))
                    g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }

            if (Image != null)
                g.DrawImage(Image, Pad, (Height - Image.Height) / 2, Image.Width, Image.Height);

            int x = TextLeft;
            int width = Math.Max(1, Width - x - Pad);
            int y = Pad;

            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                Size s = TextRenderer.MeasureText(TitleText ?? "", bold, new Size(width, 0), TextFormatFlags.WordBreak);
                TextRenderer.DrawText(g, TitleText, bold, new Rectangle(x, y, width, s.Height), SystemColors.ControlText, TextFormatFlags.WordBreak);
                y += s.Height;
            }

            if (!string.IsNullOrEmpty(Text))
            {
                int h = TextHeight(width);
                TextRenderer.DrawText(g, Text, Font, new Rectangle(x, y, width, h), SystemColors.GrayText, TextFlags);
                y += h;
            }

            if (DateText != null)
                TextRenderer.DrawText(g, DateText, Font, new Rectangle(x, y, width, Font.Height), SystemColors.GrayText, TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);

            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, new Rectangle(2, 2, Width - 4, Height - 4));
        }
    }
}
