/*
 * Lists store-wide kitchen slip print flags.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// How kitchen slips print.
    /// </summary>
    internal class Sett_KitchenSlipOptions : SettingsPage
    {
        /// <summary>
        /// virtualkitchenprinterenabled also sits on the Devices page. Both pages write the same
        /// store-wide key, and each saves it only when its own box changed.
        /// </summary>
        public Sett_KitchenSlipOptions() : base("Kitchen Slip - Options",
            B("kitchenreceipt_consolidate", "Consolidate equal items"),
            B("kitchenreceipt_groupby", "Group items"),
            B("kitchenreceipt_itemspace", "Space between items"),
            B("sendtokitchen_afterfinalization", "Send to kitchen after finalization"),
            B("virtualkitchenprinterenabled", "Virtual kitchen printer"))
        {
        }
    }
}
