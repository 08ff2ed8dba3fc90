using GUIs.Common.Order;
using StandardDataDb.Entities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Split
{
    /// <summary>
    /// One check of a split: a heading with the check's guest number (or, when moving items
    /// between tables, its tab or table) and total, over the check's basket. The receipt is kept
    /// in Tag; a tap anywhere on the check raises BasketDgvClick.
    /// </summary>
    public class CheckLine : UserControl
    {
        private static readonly Color SelectedColor = Color.Orange;
        private readonly Label lHeader;
        private Color unselectedBackColor = Color.Empty;

        public CheckLine()
        {
            BasketCtrl = new ReceiptBasketCtrl
            {
                Name = "BasketCtrl",
                Dock = DockStyle.Fill,
                PanelInputBoxVisible = false,
                PanelTotalVisible = false,
                PanelColumnHeadersVisible = false,
                PanelColumnSentVisible = false,
                PanelCustomerHidden = true,
                PanelPriceLevelHidden = true,
                PanelTagHidden = true,
                PanelLoopHidden = true,
                PanelLoyaltyBoxHidden = true,
                PanelPromisedHidden = true,
                PanelSplitTotalHidden = true,
            };
            lHeader = new Label
            {
                Name = "lHeader",
                Dock = DockStyle.Top,
                Height = 28,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Verdana", 10F, FontStyle.Bold),
                ForeColor = Color.White,
                UseMnemonic = false,
            };
            BasketCtrl.Dgv.MouseClick += (s, e) => OnBasketDgvClick(e);
            lHeader.Click += (s, e) => OnBasketDgvClick(e);
            Controls.Add(BasketCtrl);
            Controls.Add(lHeader);
        }

        public ReceiptBasketCtrl BasketCtrl { get; }

        /// <summary>
        /// Heads the check with its tab or table instead of its guest number.
        /// </summary>
        public bool TransferItemsMode { get; set; }

        public event EventHandler BasketDgvClick;

        protected virtual void OnBasketDgvClick(EventArgs e)
        {
            BasketDgvClick?.Invoke(this, e);
        }

        public void Reload(Receipts receipt)
        {
            Tag = receipt;
            lHeader.Text = receipt == null ? string.Empty
                : (TransferItemsMode ? receipt.TabTagTableNrInfo : $"Check {receipt.guestnr}") + $"  {receipt.total_brutto:N2}";
            BasketCtrl.Reload(receipt);
        }

        /// <summary>
        /// Frames the selected check in SelectedColor; deselecting restores its own colour.
        /// </summary>
        public void MakeSelected(bool selected)
        {
            if (selected)
            {
                if (BackColor != SelectedColor)
                    unselectedBackColor = BackColor;
                BackColor = SelectedColor;
            }
            else if (BackColor == SelectedColor)
                BackColor = unselectedBackColor;
        }

        public bool IsSelected => BackColor == SelectedColor;
    }
}
