using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// Text box for a number: typing is limited to the characters its Allow switches let through,
    /// Decimal reads the text as a number kept within DecimalMin and DecimalMax, and writing
    /// Decimal shows the number in TextFormat.
    /// </summary>
    public class NumericTextBoxKB : TextBoxKB
    {
        [Category("Simple")]
        public bool AllowDecimalSeparator { get; set; }
        [Category("Simple")]
        public bool AllowGroupSeparator { get; set; }
        [Category("Simple")]
        public bool AllowNegativeSign { get; set; }
        [Category("Simple")]
        public bool AllowSpace { get; set; }
        /// <summary>
        /// Lets a reader's prefix and suffix characters through, so the panel can record the data
        /// they wrap; they never count as part of the number.
        /// </summary>
        [Category("Simple")]
        public bool AllowHiddenBarcodeData { get; set; }
        [Category("Simple")]
        public decimal? DecimalMin { get; set; }
        [Category("Simple")]
        public decimal? DecimalMax { get; set; }
        [Category("Simple")]
        public string TextFormat { get; set; } = "0";

        public NumericTextBoxKB()
        {
            KeyboardUseNumericOnly = true;
        }

        /// <summary>
        /// The text as a number, raised to DecimalMin or lowered to DecimalMax; null when empty or
        /// not a number the Allow switches permit, e.g. "-5" without AllowNegativeSign.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal? Decimal
        {
            get
            {
                var text = Text;
                if (AllowHiddenBarcodeData && text != null)
                    text = text.Replace(KeyHelper.Prefix.ToString(), string.Empty).Replace(KeyHelper.Suffix.ToString(), string.Empty);
                if (AllowSpace && text != null)
                    text = text.Replace(" ", string.Empty);
                if (string.IsNullOrWhiteSpace(text))
                    return null;
                var styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite;
                if (AllowNegativeSign)
                    styles |= NumberStyles.AllowLeadingSign;
                if (AllowDecimalSeparator)
                    styles |= NumberStyles.AllowDecimalPoint;
                if (AllowGroupSeparator)
                    styles |= NumberStyles.AllowThousands;
                if (!decimal.TryParse(text, styles, CultureInfo.CurrentCulture, out decimal value))
                    return null;
                if (DecimalMin != null && value < DecimalMin.Value)
                    value = DecimalMin.Value;
                if (DecimalMax != null && value > DecimalMax.Value)
                    value = DecimalMax.Value;
                return value;
            }
            set
            {
                Text = value?.ToString(TextFormat ?? string.Empty, CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }

        /// <summary>
        /// Decimal as a whole number; null when it is empty, has a fraction or is out of int range.
        /// </summary>
        [Browsable(false)]
        public int? Integer
        {
            get
            {
                var value = Decimal;
                if (value == null || value.Value != Math.Truncate(value.Value) || value.Value < int.MinValue || value.Value > int.MaxValue)
                    return null;
                return (int)value.Value;
            }
        }

        /// <summary>
        /// Whether the character may be typed: control keys and digits always, the others as the
        /// Allow switches say.
        /// </summary>
        public bool IsCharAllowed(char c)
        {
            if (char.IsControl(c) && c != KeyHelper.Prefix && c != KeyHelper.Suffix)
                return true;
            if (char.IsDigit(c))
                return true;
            var nf = CultureInfo.CurrentCulture.NumberFormat;
            var s = c.ToString();
            if (AllowDecimalSeparator && s == nf.NumberDecimalSeparator)
                return true;
            if (AllowGroupSeparator && s == nf.NumberGroupSeparator)
                return true;
            if (AllowNegativeSign && s == nf.NegativeSign)
                return true;
            if (AllowSpace && c == ' ')
                return true;
            return AllowHiddenBarcodeData && (c == KeyHelper.Prefix || c == KeyHelper.Suffix);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!IsCharAllowed(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
