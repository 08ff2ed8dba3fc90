namespace GUIs.Keyboard
{
    /// <summary>
    /// Numeric text box for money: two decimals.
    /// </summary>
    public class CurrencyTextBoxKB : DecimalTextBoxKB
    {
        public CurrencyTextBoxKB()
        {
            TextFormat = "0.00";
        }
    }
}
