// Stand-in for the wyDay.Controls PromptedTextBox control: a TextBox that shows its PromptText in
// grey while it is empty and does not have the focus. The prompt is only drawn: Text stays empty.
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class PromptedTextBox : TextBox
    {
        string promptText = string.Empty;

        /// <summary>Grey hint shown while the box is empty and unfocused.</summary>
        public string PromptText
        {
            get { return promptText; }
            set
            {
                promptText = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == PromptPainter.WM_PAINT)
                PromptPainter.Draw(this, promptText);
        }
    }

    /// <summary>
    /// Draws a text box's prompt over the box after the box has painted itself (the TextBox
    /// paints natively on Windows and in its own code on Mono, so OnPaint is not called).
    /// </summary>
    static class PromptPainter
    {
        internal const int WM_PAINT = 0x000F;

        internal static void Draw(TextBox box, string prompt)
        {
            if (prompt.Length == 0 || box.TextLength != 0 || box.Focused)
                return;

            Rectangle area = box.ClientRectangle;
            area.Inflate(-1, 0);

            using (Graphics g = box.CreateGraphics())
            {
                TextRenderer.DrawText(g, prompt, box.Font, area, SystemColors.GrayText, box.BackColor,
                                      TextFormatFlags.TextBoxControl | TextFormatFlags.NoPadding |
                                      TextFormatFlags.EndEllipsis | (box.Multiline ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine));
            }
        }
    }
}
