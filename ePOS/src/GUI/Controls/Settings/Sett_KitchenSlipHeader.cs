namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The header lines of the kitchen slip.
    /// </summary>
    internal class Sett_KitchenSlipHeader : SettingsLinesPage
    {
        public Sett_KitchenSlipHeader() : base("Kitchen Slip - Header", "kitchenreceipt_header")
        {
        }
    }
}
