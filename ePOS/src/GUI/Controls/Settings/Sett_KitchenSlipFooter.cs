namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The footer lines of the kitchen slip.
    /// </summary>
    internal class Sett_KitchenSlipFooter : SettingsLinesPage
    {
        public Sett_KitchenSlipFooter() : base("Kitchen Slip - Footer", "kitchenreceipt_footer")
        {
        }
    }
}
