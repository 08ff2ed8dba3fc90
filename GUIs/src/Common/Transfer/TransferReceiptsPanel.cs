/*
 * Fills a panel with buttons for the pending receipts of one user, oldest first, leaving out the
 * receipt being transferred from. Each call to ReloadReceipts disposes the previous buttons and
 * builds new ones. A receipt with a desk gets a table button and any other receipt a tab button,
 * and each button is given its receipt and the floor's texts and colours.
 */
using GUIs.Common.Restaurant;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Transfer
{
    /// <summary>
    /// Second step of a transfer: the open tabs and tables of the chosen user, as the floor shows
    /// them, without the receipt being transferred from.
    /// </summary>
    public class TransferReceiptsPanel : UserControl
    {
        private readonly Label lTitle;
        private readonly FlowLayoutPanel flowReceipts;

        public TransferReceiptsPanel()
        {
            lTitle = new Label { Name = "lTitle", Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Verdana", 12F, FontStyle.Bold), ForeColor = Color.White, UseMnemonic = false };
            flowReceipts = new FlowLayoutPanel { Name = "flowReceipts", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(flowReceipts);
            Controls.Add(lTitle);
        }

        public void ReloadReceipts(Users user, Receipts currentReceipt)
        {
            try
            {
                // A null user clears the title and leaves the list empty.
                lTitle.Text = user?.name;
                flowReceipts.SuspendLayout();
                CtrlHelper.ControlsClearAndDispose(flowReceipts);
                if (user != null)
                {
                    // Receipts are matched to the user by UserId; when there is no current
                    // receipt, none are excluded.
                    var receipts = Receipts.ListPending(null, null, "@").Where(r => r.UserId == user.id && (currentReceipt == null || r.id != currentReceipt.id));
                    foreach (var receipt in receipts.OrderBy(r => r.created))
                    {
                        Control btn;
                        if (receipt.desk != null)
                        {
                            // Keyed by the desk id, so the button stands for the table rather than
                            // for the receipt.
                            var table = new TableCtrl(false, receipt.desk.id.ToString()) { CurrentReceipt = receipt };
                            TableCtrl.SetButtonTextAndColors(table, receipt.desk, receipt);
                            btn = table;
                        }
                        else
                        {
                            // With registerEvents false the button does not subscribe to the main
                            // panel's events and will not refresh on its own; calling
                            // ReloadReceipts again rebuilds it.
                            var tab = new TabCtrl(false, receipt.id.ToString()) { CurrentReceipt = receipt };
                            // Called directly, with no event, to apply the receipt's texts and
                            // colours now; this works because CurrentReceipt was set just above.
                            tab.Events_ReloadTextAndColorsCtrl(null, null);
                            btn = tab;
                        }
                        flowReceipts.Controls.Add(btn);
                    }
                }
                flowReceipts.ResumeLayout(true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(TransferReceiptsPanel), false);
            }
        }
    }
}
