// Stand-in for the wyDay.Controls MLLabel control: a Label that wraps its text over as many lines
// as its width needs and keeps its height equal to the wrapped text, so that callers can place
// other controls under its Bottom after changing its width or text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class MLLabel : Label
    {
        int HeightFor(int width)
        {
            Size text = TextRenderer.MeasureText(Text, Font, new Size(Math.Max(1, width - Padding.Horizontal), int.MaxValue),
                                                 TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);

            return Math.Max(text.Height, Font.Height) + Padding.Vertical;
        }

        // The height always follows the text at the width being set.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, HeightFor(width), specified);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Height = HeightFor(Width);
            base.OnTextChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Height = HeightFor(Width);
            base.OnFontChanged(e);
        }
    }
}
