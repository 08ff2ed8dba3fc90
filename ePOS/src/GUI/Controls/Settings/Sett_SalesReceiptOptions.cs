/*
 * Lists store-wide sales receipt print settings.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// How sales receipts print.
    /// </summary>
    internal class Sett_SalesReceiptOptions : SettingsPage
    {
        /// <summary>
        /// Copies and the group-by mode are int boxes. The mode accepts any int that parses, not
        /// only 0, 1 or 2, and an empty box clears it on save.
        /// </summary>
        public Sett_SalesReceiptOptions() : base("Sales Receipt - Options",
            B("salesreceipt_printenabled", "Print sales receipt"),
            B("salesreceipt_printprompt", "Ask before printing"),
            B("salesreceipt_consolidate", "Consolidate equal items"),
            B("salesreceipt_groupby", "Group items"),
            B("salesreceipt_logotype_enabled", "Print logotype"),
            I("salesreceipt_copiesqty", "Copies"),
            I("receipt_groupbymode", "Group by (0 consolidate, 1 item/price/extra, 2 report group)"))
        {
        }
    }
}
