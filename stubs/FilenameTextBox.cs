// Stand-in for the wyDay.Controls FilenameTextBox control: a TextBox that refuses the characters
// a Windows file name cannot hold (\ / : * ? " < > | and control characters); they are dropped
// as they are typed or pasted.
using System;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class FilenameTextBox : TextBox
    {
        // The names are for Windows machines, so the Windows set is used on every platform.
        const string InvalidChars = "\\/:*?\"<>|";

        static bool Allowed(char c)
        {
            return c >= ' ' && InvalidChars.IndexOf(c) == -1;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (TextBoxFilter.Apply(this, text => TextBoxFilter.KeepChars(text, Allowed)))
                return; // the filtered text raised its own TextChanged

            base.OnTextChanged(e);
        }
    }
}
