namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The header lines of a receipt (appsettName: salesreceipt_header or guestcheck_header).
    /// </summary>
    internal class Sett_SalesReceiptHeader : SettingsLinesPage
    {
        public Sett_SalesReceiptHeader(string appsettName) : base("Header - " + appsettName, appsettName)
        {
        }
    }
}
