// Stand-in for the wyDay.Controls NumericFilterTextBox control and its IntType enum: a TextBox
// that, while EnableFiltering is on, accepts a whole number only (digits, and a leading minus
// sign where the settings allow one); other characters are dropped as they are typed or pasted.
// GetInt32/GetInt64 read the number (0 when the box holds none).
using System;
using System.Text;
using System.Windows.Forms;

namespace wyDay.Controls
{
    /// <summary>
    /// How a NumericFilterTextBox treats a minus sign. The value 0 has no name (the designer
    /// writes it as a cast): it lets negative numbers through.
    /// </summary>
    public enum IntType
    {
        /// <summary>Minus signs are refused: digits only.</summary>
        OnlyPositive = 1,

        /// <summary>Minus signs are refused: digits only.</summary>
        ForceNonNegative = 2,

        /// <summary>A minus sign may be typed, but the number is turned into its non-negative
        /// value: the getters return it, and the text is rewritten when the box loses focus.</summary>
        ForceToNonNegative = 3
    }

    public class NumericFilterTextBox : TextBox
    {
        bool enableFiltering;
        IntType int64Numbers;
        bool positiveNumbersOnly;

        /// <summary>Whether the box accepts a number only; off, it takes any text.</summary>
        public bool EnableFiltering
        {
            get { return enableFiltering; }
            set
            {
                enableFiltering = value;

                // Text typed before filtering was turned on, or before the sign rules changed, is
                // filtered now.
                if (enableFiltering)
                    TextBoxFilter.Apply(this, Keep);
            }
        }

        /// <summary>How a minus sign is treated.</summary>
        public IntType Int64Numbers
        {
            get { return int64Numbers; }
            set
            {
                int64Numbers = value;

                if (enableFiltering)
                    TextBoxFilter.Apply(this, Keep);
            }
        }

        /// <summary>Refuses minus signs, whatever Int64Numbers says.</summary>
        public bool PositiveNumbersOnly
        {
            get { return positiveNumbersOnly; }
            set
            {
                positiveNumbersOnly = value;

                if (enableFiltering)
                    TextBoxFilter.Apply(this, Keep);
            }
        }

        bool MinusAllowed
        {
            get
            {
                return !PositiveNumbersOnly &&
                       (int64Numbers == 0 || int64Numbers == IntType.ForceToNonNegative);
            }
        }

        /// <summary>The number in the box, limited to the Int32 range; 0 if there is none.</summary>
        public int GetInt32()
        {
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, GetInt64()));
        }

        /// <summary>The number in the box; 0 if there is none.</summary>
        public long GetInt64()
        {
            long value;
            if (!long.TryParse(Text, out value))
                return 0;

            if (Int64Numbers == IntType.ForceToNonNegative && value < 0)
                value = -value;

            return value;
        }

        // Digits, and one minus sign in front where it is allowed.
        string Keep(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);

            foreach (char c in text)
            {
                if ((c >= '0' && c <= '9') || (c == '-' && sb.Length == 0 && MinusAllowed))
                    sb.Append(c);
            }

            return sb.ToString();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (enableFiltering && TextBoxFilter.Apply(this, Keep))
                return; // the filtered text raised its own TextChanged

            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (enableFiltering && Int64Numbers == IntType.ForceToNonNegative && Text.StartsWith("-"))
                Text = Text.Substring(1);

            base.OnLeave(e);
        }
    }
}
