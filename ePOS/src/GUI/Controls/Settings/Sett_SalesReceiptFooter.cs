namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The footer lines of a receipt (appsettName: salesreceipt_footer or guestcheck_footer).
    /// </summary>
    internal class Sett_SalesReceiptFooter : SettingsLinesPage
    {
        public Sett_SalesReceiptFooter(string appsettName) : base("Footer - " + appsettName, appsettName)
        {
        }
    }
}
