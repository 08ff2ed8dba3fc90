using GUIs.Manager;
using StandardDataDb.Entities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Kitchen
{
    /// <summary>
    /// One kitchen ticket card: a heading with the ticket number, its order and the time it was
    /// sent, over the ticket's items. The ticket is kept in Tag; a tap raises BasketDgvClick.
    /// </summary>
    public class TicketLine : UserControl
    {
        private static readonly Color SelectedColor = Color.Orange;
        private readonly Label lHeader;
        private Color unselectedBackColor = Color.Empty;

        public TicketLine()
        {
            BasketCtrl = new TicketBasketCtrl { Name = "BasketCtrl", Dock = DockStyle.Fill };
            lHeader = new Label
            {
                Name = "lHeader",
                Dock = DockStyle.Top,
                Height = 40,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font("Verdana", 10F, FontStyle.Bold),
                ForeColor = Color.White,
                UseMnemonic = false,
            };
            BasketCtrl.Dgv.MouseClick += (s, e) => BasketDgvClick?.Invoke(this, e);
            lHeader.Click += (s, e) => BasketDgvClick?.Invoke(this, e);
            Controls.Add(BasketCtrl);
            Controls.Add(lHeader);
        }

        public TicketBasketCtrl BasketCtrl { get; }

        public event EventHandler BasketDgvClick;

        public void Reload(KTickets ticket)
        {
            Tag = ticket;
            lHeader.Text = ticket == null ? string.Empty
                : $"#{ticket.Number}  {ticket.ReceiptNumber}{Environment.NewLine}{ticket.sentLocal:t}";
            BasketCtrl.Reload(ticket);
        }

        /// <summary>
        /// Frames the selected card in SelectedColor; with makeFocus the main panel on show takes
        /// the keyboard focus back.
        /// </summary>
        public void MakeSelected(bool selected, bool makeFocus = false)
        {
            if (selected)
            {
                if (BackColor != SelectedColor)
                    unselectedBackColor = BackColor;
                BackColor = SelectedColor;
            }
            else if (BackColor == SelectedColor)
                BackColor = unselectedBackColor;
            if (makeFocus)
                GuiVars.CurrentMainPanel?.SetFocus();
        }
    }
}
