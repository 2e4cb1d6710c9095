// Helper of the wyDay.Controls text box stand-ins (FilenameTextBox, IntListFilterTextBox,
// NumericFilterTextBox): drops the characters a box refuses, whether typed or pasted.
using System;
using System.Text;
using System.Windows.Forms;

namespace wyDay.Controls
{
    static class TextBoxFilter
    {
        /// <summary>
        /// Replaces the box's text with <paramref name="keep"/>(text) and keeps the caret after
        /// the same kept characters. <paramref name="keep"/> must read the text from left to
        /// right, so that what it keeps of a prefix is a prefix of what it keeps of the whole.
        /// Returns true if the text had to be changed (setting it raised TextChanged again).
        /// </summary>
        internal static bool Apply(TextBox box, Func<string, string> keep)
        {
            string text = box.Text;
            string kept = keep(text);

            if (kept == text)
                return false;

            int caret = keep(text.Substring(0, Math.Min(box.SelectionStart, text.Length))).Length;
            box.Text = kept;
            box.SelectionStart = caret;
            return true;
        }

        internal static string KeepChars(string text, Func<char, bool> allowed)
        {
            StringBuilder sb = new StringBuilder(text.Length);

            foreach (char c in text)
            {
                if (allowed(c))
                    sb.Append(c);
            }

            return sb.ToString();
        }
    }
}
