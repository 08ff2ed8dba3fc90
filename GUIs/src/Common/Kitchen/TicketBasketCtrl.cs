/*
 * Shows a kitchen ticket's items in a three-column basket grid. The control builds the grid, its
 * columns and the row filler held in UpdateRowFields. TicketBasketDataGridView.Reload flattens the
 * ticket into parents, each followed by its children, and passes that list to ReloadBasket, which
 * runs the filler for each row it refills.
 */
using GUIs.Common.Order;
using StandardDataDb.Entities;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace GUIs.Common.Kitchen
{
    /// <summary>
    /// The items of a kitchen ticket: status symbol, quantity and name, children indented under
    /// their parent.
    /// </summary>
    public class TicketBasketCtrl : UserControl
    {
        public TicketBasketCtrl()
        {
            Dgv = new TicketBasketDataGridView
            {
                Name = "Dgv",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                MultiSelect = false,
            };
            Dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colStatus", FillWeight = 10 });
            Dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colQty", FillWeight = 15 });
            Dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName", FillWeight = 75 });
            // Cells are found by the column names above. Child items get three leading spaces and
            // void items get a " (VOID)" suffix. With no ritem the quantity is null and the name
            // holds only the indent and suffix.
            Dgv.UpdateRowFields = (dgv, row, kritem) =>
            {
                row.Cells["colStatus"].Value = kritem.StatusSymbol;
                row.Cells["colQty"].Value = kritem.ritem?.total_qty.ToString();
                row.Cells["colName"].Value = (kritem.IsChild ? "   " : null) + kritem.ritem?.articlename + (kritem.IsVoidType ? " (VOID)" : null);
                return row;
            };
            Controls.Add(Dgv);
        }

        [Browsable(false)]
        public TicketBasketDataGridView Dgv { get; }

        /// <summary>
        /// The highlighted items.
        /// </summary>
        [Browsable(false)]
        public BindingList<KRItems> CurrentKRItems => Dgv.CurrentEnts;

        public void Reload(KTickets ticket) => Dgv.Reload(ticket);

        public void MoveUp() => Dgv.MoveUp();

        public void MoveUpEnd() => Dgv.MoveUpEnd();

        public void MoveDown() => Dgv.MoveDown();

        public void MoveDownEnd() => Dgv.MoveDownEnd();

        public void HighlightAll() => Dgv.HighlightAll();

        public void HighlightNone() => Dgv.HighlightNone();
    }

    public class TicketBasketDataGridView : EntityBasketDataGridView<KRItems>
    {
        /// <summary>
        /// Lists each parent item followed by its children, parents in display order.
        /// </summary>
        public bool Reload(KTickets ticket)
        {
            // Items that are not parents appear only through a parent's childkritems. Example:
            // parent A (weight 2, child a1) and parent B (weight 1) give B, A, a1, and a parent
            // without a ritem sorts at 0. A null ticket or null kritems yields null, which
            // ReloadBasket treats as an empty list.
            var items = ticket?.kritems?.Where(k => k.IsParent).OrderBy(k => k.ritem?.displayweight ?? 0)
                .SelectMany(k => new[] { k }.Concat(k.childkritems ?? Enumerable.Empty<KRItems>()))
                .ToList();
            // Rows are rebuilt only when the ticket differs by reference from the owner the last
            // reload stored in Tag, and no item is pre-selected.
            return ReloadBasket(ticket, items, null, ticket != Tag);
        }
    }
}
