// Stand-in for the wyDay.Controls StatusPanel control: the floating box that tells how a build or
// upload goes. It paints its Text with a mark in front: none while the job runs, a green tick after
// Sucess(), a red cross after Fail() and an orange "!" after Warn(). A new Text, or showing the
// panel again, clears the mark (the job runs again).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class StatusPanel : Panel
    {
        const int Pad = 8;
        const int MarkSize = 14;

        enum Status
        {
            Working,
            Success,
            Failure,
            Warning
        }

        Status status;

        public StatusPanel(IContainer container)
        {
            container.Add(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public void Sucess()
        {
            SetStatus(Status.Success);
        }

        public void Fail()
        {
            SetStatus(Status.Failure);
        }

        public void Warn()
        {
            SetStatus(Status.Warning);
        }

        void SetStatus(Status value)
        {
            status = value;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            SetStatus(Status.Working);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
                SetStatus(Status.Working);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            int textLeft = Pad;

            if (status != Status.Working)
            {
                Rectangle m = new Rectangle(Pad, Pad, MarkSize, MarkSize);
                textLeft = m.Right + Pad / 2;

                g.SmoothingMode = SmoothingMode.AntiAlias;

                using (Brush b = new SolidBrush(status == Status.Success ? Color.ForestGreen : status == Status.Failure ? Color.Firebrick : Color.DarkOrange))
                    g.FillEllipse(b, m);

                using (Pen p = new Pen(Color.White, 2))
                {
                    switch (status)
                    {
                        case Status.Success:
                            g.DrawLines(p, new[] { new Point(m.Left + 3, m.Top + 7), new Point(m.Left + 6, m.Top + 10), new Point(m.Left + 11, m.Top + 4) });
                            break;
                        case Status.Failure:
                            g.DrawLine(p, m.Left + 4, m.Top + 4, m.Right - 4, m.Bottom - 4);
                            g.DrawLine(p, m.Left + 4, m.Bottom - 4, m.Right - 4, m.Top + 4);
                            break;
                        case Status.Warning:
                            g.DrawLine(p, m.Left + 7, m.Top + 3, m.Left + 7, m.Top + 8);
                            g.DrawLine(p, m.Left + 7, m.Top + 10, m.Left + 7, m.Top + 12);
                            break;
                    }
                }

                g.SmoothingMode = SmoothingMode.Default;
            }

            TextRenderer.DrawText(g, Text, Font, new Rectangle(textLeft, Pad - 2, Width - textLeft - Pad, Font.Height + 2), ForeColor,
                                  TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }
    }
}
