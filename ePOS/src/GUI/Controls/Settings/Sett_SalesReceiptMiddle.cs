namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The fields of a receipt's body (appsettName: salesreceipt_totals or guestcheck_totals): one
    /// row per field the receipt prints, keyed by its tag.
    /// </summary>
    internal class Sett_SalesReceiptMiddle : SettingsLinesPage
    {
        private static readonly string[] Tags =
        {
            "EXTRANO", "NUMBER", "COPY", "ISNEW", "ISPAID", "DATE", "CREATED", "CLOSED", "OPENDURATION", "POSNAME",
            "USER", "TABLE", "GUESTQTY", "TAG", "ORGINTYPE", "PRICELEVEL", "CUSTOMER", "DELIVERY", "DELIVERY_INSTR",
            "GROUPBY", "GROUPBY_SEPARATOR", "ITEMS", "SUBTOTAL_EX_DISCOUNT", "DISCOUNT", "DISCOUNT_EX_TAX", "SUBTOTAL",
            "SERVICE", "TAX", "TIP", "ROUNDING", "TOTAL", "PAYMENTS", "CASHBACK", "CHANGE", "BALANCE",
        };

        public Sett_SalesReceiptMiddle(string appsettName) : base("Middle - " + appsettName, appsettName, Tags)
        {
        }
    }
}
