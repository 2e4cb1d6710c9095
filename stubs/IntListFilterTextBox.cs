// Stand-in for the wyDay.Controls IntListFilterTextBox control: a TextBox for a comma-separated
// list of whole numbers ("5, 12, -1"). Characters other than digits, minus signs, commas and
// spaces are dropped as they are typed or pasted. Like PromptedTextBox it shows a grey PromptText
// while empty and unfocused.
using System;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class IntListFilterTextBox : TextBox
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

        static bool Allowed(char c)
        {
            return (c >= '0' && c <= '9') || c == '-' || c == ',' || c == ' ';
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (TextBoxFilter.Apply(this, text => TextBoxFilter.KeepChars(text, Allowed)))
                return; // the filtered text raised its own TextChanged

            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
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
}
