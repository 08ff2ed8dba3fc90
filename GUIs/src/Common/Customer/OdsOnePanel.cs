using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Customer
{
    /// <summary>
    /// One column of the order display: a title over the numbers of the finished orders whose
    /// order state is one of OrderStateIds, newest first. The main panel made current while it is
    /// built becomes its owner; the column reloads when the owner activates or refreshes its
    /// tables.
    /// </summary>
    public class OdsOnePanel : UserControl
    {
        protected MainUserControl OwnerMainPanel;
        private readonly Label lTitle;
        private readonly FlowLayoutPanel flowOrders;

        public OdsOnePanel()
        {
            lTitle = new Label
            {
                Name = "lTitle",
                Dock = DockStyle.Top,
                Height = 60,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Verdana", 20F, FontStyle.Bold),
                ForeColor = Color.White,
                UseMnemonic = false,
            };
            flowOrders = new FlowLayoutPanel { Name = "flowOrders", Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(flowOrders);
            Controls.Add(lTitle);
            if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
            {
                OwnerMainPanel = GuiVars.CurrentMainPanel;
                OwnerMainPanel.ActivateMainPanel += Events_Reload;
                OwnerMainPanel.RefreshTables += Events_Reload;
            }
        }

        [Category("Simple")]
        public Guid[] OrderStateIds { get; set; }

        [Category("Simple")]
        public string TitleText
        {
            get { return lTitle.Text; }
            set { lTitle.Text = value; }
        }

        [Category("Simple")]
        public Color TitleBackColor
        {
            get { return lTitle.BackColor; }
            set { lTitle.BackColor = value; }
        }

        private void Events_Reload(object sender, EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Shows the numbers of the orders in the column's states; nothing changes while the
        /// database is away.
        /// </summary>
        public void Reload()
        {
            try
            {
                if (!DbVars.CurrentCfgIsConnected)
                    return;
                var receipts = Receipts.ListForOds(null, null, true, OrderStateIds?.ToList());
                flowOrders.SuspendLayout();
                CtrlHelper.ControlsClearAndDispose(flowOrders);
                foreach (var receipt in receipts)
                    flowOrders.Controls.Add(new Label
                    {
                        Text = receipt.Number,
                        AutoSize = true,
                        Margin = new Padding(10),
                        Font = new Font("Verdana", 28F, FontStyle.Bold),
                        ForeColor = Color.White,
                        UseMnemonic = false,
                    });
                flowOrders.ResumeLayout(true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OdsOnePanel), false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && OwnerMainPanel != null)
            {
                OwnerMainPanel.ActivateMainPanel -= Events_Reload;
                OwnerMainPanel.RefreshTables -= Events_Reload;
            }
            base.Dispose(disposing);
        }
    }
}
