// Stand-in for the wyDay.Controls Popup: a small window that holds one control and opens just under
// another control (e.g. a button). It closes when it loses focus or on Escape; when Resizable the
// user can size it, and Size tells the size it has.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class Popup : Form
    {
        public Popup(Control content)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            Text = "";

            ClientSize = content.Size;
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
        }

        /// <summary>Whether the user can resize the popup.</summary>
        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.SizableToolWindow; }
            set { FormBorderStyle = value ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow; }
        }

        /// <summary>Opens the popup under the control (at the mouse when there is none).</summary>
        public void Show(Control control)
        {
            Point at = control != null ? control.PointToScreen(new Point(0, control.Height)) : MousePosition;
            Rectangle screen = Screen.GetWorkingArea(at);

            // keep it on the screen: above the control when there is no room below
            if (at.Y + Height > screen.Bottom && control != null)
                at.Y = control.PointToScreen(Point.Empty).Y - Height;

            at.X = Math.Max(screen.Left, Math.Min(at.X, screen.Right - Width));
            at.Y = Math.Max(screen.Top, Math.Min(at.Y, screen.Bottom - Height));
            Location = at;

            Form owner = control != null ? control.FindForm() : null;

            if (!Visible)
            {
                if (owner != null && owner != this)
                    base.Show(owner);
                else
                    base.Show();
            }

            Activate();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Hide();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
                Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // closed by the user (e.g. Alt+F4) it only hides, to be shown again later
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
