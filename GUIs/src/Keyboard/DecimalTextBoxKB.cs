namespace GUIs.Keyboard
{
    /// <summary>
    /// Numeric text box for numbers with a fraction.
    /// </summary>
    public class DecimalTextBoxKB : NumericTextBoxKB
    {
        public DecimalTextBoxKB()
        {
            AllowDecimalSeparator = true;
            TextFormat = "0.###";
        }
    }
}
