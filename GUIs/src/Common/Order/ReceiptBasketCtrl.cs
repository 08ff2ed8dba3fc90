/*
 * Shows a receipt as a basket panel: info text at the top, an item grid whose rows UpdateRowCells
 * fills, and a total and numeric input box at the bottom. Reload is the one refresh path. It
 * remembers the receipt, hands it to the grid, then rebuilds the info lines and total. The voided
 * switch calls it again with rows rebuilt. Most Panel* properties only toggle visibility or drop
 * an info line, so an info switch shows on the next Reload. Navigation and highlight calls go
 * straight to the grid.
 */
namespace GUIs.Common.Order
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  using GUIs.Keyboard;
  using GUIs.Manager;

  using StandardDataDb.Entities;

  using StandardPure;

  using StandardUtilities;

  /// <summary>
  /// The basket of a receipt: info lines about the receipt (customer, price level, discount, ...)
  /// above its item grid, the total below, and an input box for typed numbers and scans. The
  /// Panel* properties hide or show each part. The main panel made current while it is built
  /// becomes its owner.
  /// </summary>
  public class ReceiptBasketCtrl : UserControl
  {
    #region Fields

    /// <summary>
    /// Set only outside the designer and only when a main panel is current at construction;
    /// otherwise it stays null.
    /// </summary>
    protected MainUserControl OwnerMainPanel;

    private readonly Label lInfo;
    private readonly Label lTotal;
    private readonly CheckBox cbShowVoided;
    private readonly DataGridViewTextBoxColumn colQty, colName, colSeat, colSent, colPrice;
    /// <summary>
    /// Receipt of the most recent Reload, null until the first one, so the voided switch can reload
    /// it without the caller.
    /// </summary>
    private Receipts lastReceipt;

    #endregion

    #region Constructors and Destructors

    public ReceiptBasketCtrl()
    {
      if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
      {
        this.OwnerMainPanel = GuiVars.CurrentMainPanel;
      }

      this.Dgv = new ReceiptBasketDataGridView
      {
        Name = "Dgv",
        Dock = DockStyle.Fill,
        AllowUserToAddRows = false,
        AllowUserToDeleteRows = false,
        AllowUserToResizeRows = false,
        RowHeadersVisible = false,
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        MultiSelect = false,
      };
      // In Fill sizing the width is split by FillWeight. Of 117 in all the item name gets 55,
      // about 47% of the width when every column shows.
      this.colQty = new DataGridViewTextBoxColumn { Name = "colQty", HeaderText = "Qty", FillWeight = 15 };
      this.colName = new DataGridViewTextBoxColumn { Name = "colName", HeaderText = "Item", FillWeight = 55 };
      this.colSeat = new DataGridViewTextBoxColumn { Name = "colSeat", HeaderText = "Seat", FillWeight = 12 };
      this.colSent = new DataGridViewTextBoxColumn { Name = "colSent", HeaderText = "Sent", FillWeight = 10 };
      this.colPrice = new DataGridViewTextBoxColumn { Name = "colPrice", HeaderText = "Price", FillWeight = 25 };
      // Lets the modifier lines that UpdateRowCells joins with line breaks stand one under
      // another; the row height is set there to fit them.
      this.colName.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      this.colPrice.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.Dgv.Columns.AddRange(this.colQty, this.colName, this.colSeat, this.colSent, this.colPrice);
      // ReloadBasket passes the grid itself as the first argument, which is where the static
      // UpdateRowCells reads its font and template height.
      this.Dgv.UpdateRowFields = UpdateRowCells;

      this.lInfo = new Label { Name = "lInfo", Dock = DockStyle.Top, AutoSize = true, UseMnemonic = false };
      this.cbShowVoided = new CheckBox { Name = "cbShowVoided", Dock = DockStyle.Top, Text = "Show voided", Visible = false };
      // Toggling reloads lastReceipt with no selection and all rows rebuilt. Before the first
      // Reload that receipt is null, so the basket empties.
      this.cbShowVoided.CheckedChanged += (s, e) => this.Reload(this.lastReceipt, null, true);
      this.lTotal = new Label { Name = "lTotal", Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleRight, UseMnemonic = false, Height = 30 };
      this.InputBox = new TextBoxKB { Name = "InputBox", Dock = DockStyle.Bottom, KeyboardUseNumericOnly = true };

      // Docking follows the order of Controls, and the last added takes its edge first. So the
      // input box lies at the very bottom under the total, the info text sits at the very top
      // above the voided switch, and the grid, added first, fills the rest.
      this.Controls.Add(this.Dgv);
      this.Controls.Add(this.cbShowVoided);
      this.Controls.Add(this.lInfo);
      this.Controls.Add(this.lTotal);
      this.Controls.Add(this.InputBox);
    }

    #endregion

    #region Properties

    [Browsable(false)]
    public ReceiptBasketDataGridView Dgv { get; }

    [Browsable(false)]
    public TextBox InputBox { get; }

    /// <summary>
    /// The highlighted items.
    /// </summary>
    [Browsable(false)]
    public BindingList<RItems> CurrentRItems => this.Dgv.CurrentRItems;

    [Category("Simple")]
    public float BasketFontSize
    {
      // Falls back to the control's own font size while the grid style has no font of its own.
      get { return this.Dgv.DefaultCellStyle.Font?.Size ?? this.Font.Size; }
      // Builds a regular font of the control's family at the given point size, so any bold or
      // other style is not kept.
      set { this.Dgv.DefaultCellStyle.Font = new Font(this.Font.FontFamily, value); }
    }

    [Category("Simple")]
    public bool PanelColumnHeadersVisible
    {
      get { return this.Dgv.ColumnHeadersVisible; }
      set { this.Dgv.ColumnHeadersVisible = value; }
    }

    [Category("Simple")]
    public bool PanelColumnSeatVisible
    {
      get { return this.colSeat.Visible; }
      set { this.colSeat.Visible = value; }
    }

    [Category("Simple")]
    public bool PanelColumnSentVisible
    {
      get { return this.colSent.Visible; }
      set { this.colSent.Visible = value; }
    }

    [Category("Simple")]
    public bool PanelInputBoxVisible
    {
      get { return this.InputBox.Visible; }
      set { this.InputBox.Visible = value; }
    }

    [Category("Simple")]
    public bool PanelTotalVisible
    {
      get { return this.lTotal.Visible; }
      set { this.lTotal.Visible = value; }
    }

    [Category("Simple")]
    public int PanelTotalHeight
    {
      get { return this.lTotal.Height; }
      set { this.lTotal.Height = value; }
    }

    [Category("Simple")]
    public float PanelTotalFontSize
    {
      get { return this.lTotal.Font.Size; }
      // Always bold, in the control's font family.
      set { this.lTotal.Font = new Font(this.Font.FontFamily, value, FontStyle.Bold); }
    }

    /// <summary>
    /// Shows the switch that lists voided items too.
    /// </summary>
    [Category("Simple")]
    public bool PanelShowVoidedVisible
    {
      get { return this.cbShowVoided.Visible; }
      set { this.cbShowVoided.Visible = value; }
    }

    /// <summary>
    /// Shows the count and amount of the highlighted items in the info lines.
    /// </summary>
    [Category("Simple")]
    public bool PanelSelectedVisible { get; set; }

    // Each hides one info line.
    [Category("Simple")]
    public bool PanelCustomerHidden { get; set; }
    [Category("Simple")]
    public bool PanelDiscountHidden { get; set; }
    [Category("Simple")]
    public bool PanelGratuityHidden { get; set; }
    [Category("Simple")]
    public bool PanelHoldHidden { get; set; }
    [Category("Simple")]
    public bool PanelLoopHidden { get; set; }
    [Category("Simple")]
    public bool PanelLoyaltyBoxHidden { get; set; }
    [Category("Simple")]
    public bool PanelPaymentsHidden { get; set; }
    [Category("Simple")]
    public bool PanelPriceLevelHidden { get; set; }
    [Category("Simple")]
    public bool PanelPromisedHidden { get; set; }
    [Category("Simple")]
    public bool PanelRefundHidden { get; set; }
    [Category("Simple")]
    public bool PanelShowVoidedHidden { get; set; }
    [Category("Simple")]
    public bool PanelSplitTotalHidden { get; set; }
    [Category("Simple")]
    public bool PanelTagHidden { get; set; }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Shows the receipt's items (voided ones too when the switch is on), its info lines and
    /// total; a null receipt empties the basket.
    /// </summary>
    public bool Reload(Receipts receipt, object selectedObject = null, bool forceClearRows = false)
    {
      this.lastReceipt = receipt;
      // The last argument asks for voided items only when the switch is checked and
      // PanelShowVoidedHidden is off, so that flag overrides a checked box. A selectedObject that
      // is not an RItems is passed as null.
      bool ok = this.Dgv.Reload(receipt, selectedObject as RItems, forceClearRows, this.cbShowVoided.Checked && !this.PanelShowVoidedHidden);
      // Built after the grid reload, so the Selected line reads the highlight as the grid left it.
      // With no lines the label is empty.
      this.lInfo.Text = string.Join(Environment.NewLine, this.GetInfoLines(receipt));
      // Two decimals, e.g. 12.5 shows as "Total 12.50".
      this.lTotal.Text = receipt == null ? string.Empty : $"Total {receipt.total_brutto:N2}";
      // Reports only the grid's reload; the info and total are set either way.
      return ok;
    }

    /// <summary>
    /// Puts the keyboard focus in the input box, or in the grid when the box is hidden.
    /// </summary>
    public void SetFocus()
    {
      // Visible is false also when a parent is hidden, and CanFocus needs the box enabled and
      // shown, so a box that cannot take focus hands it to the grid.
      if (this.InputBox.Visible && this.InputBox.CanFocus)
      {
        this.InputBox.Focus();
      }
      else
      {
        this.Dgv.Focus();
      }
    }

    public void MoveUp() => this.Dgv.MoveUp();

    public void MoveUpEnd() => this.Dgv.MoveUpEnd();

    public void MoveDown() => this.Dgv.MoveDown();

    public void MoveDownEnd() => this.Dgv.MoveDownEnd();

    public void HighlightAll() => this.Dgv.HighlightAll();

    public void HighlightNone() => this.Dgv.HighlightNone();

    /// <summary>
    /// The info lines shown for the receipt; each Panel*Hidden switch drops its line, and a line
    /// with nothing to say is left out.
    /// </summary>
    public IList<string> GetInfoLines(Receipts receipt)
    {
      var lines = new List<string>();
      // A null receipt gives no lines, leaving the info label empty.
      if (receipt == null)
      {
        return lines;
      }

      if (!this.PanelTagHidden && !string.IsNullOrEmpty(receipt.TabTagTableNrInfo))
      {
        lines.Add(receipt.TabTagTableNrInfo);
      }

      if (!this.PanelCustomerHidden && receipt.customer != null)
      {
        lines.Add("Customer: " + receipt.customer.name);
      }

      if (!this.PanelPriceLevelHidden && receipt.pricelvl != null)
      {
        lines.Add("Price level: " + receipt.pricelvl.name);
      }

      if (!this.PanelDiscountHidden && receipt.discount_brutto != 0)
      {
        // The discount's name is added only when a discount object is set; e.g. discount_brutto of
        // -5 without one shows "Discount: -5.00".
        lines.Add($"Discount{(receipt.discount != null ? " " + receipt.discount.name : null)}: {receipt.discount_brutto:N2}");
      }

      if (!this.PanelGratuityHidden && receipt.total_gratuity_brutto != 0)
      {
        lines.Add($"Gratuity: {receipt.total_gratuity_brutto:N2}");
      }

      if (!this.PanelHoldHidden && receipt.iskitchenhold)
      {
        lines.Add("Kitchen HOLD");
      }

      if (!this.PanelPromisedHidden && receipt.promisedLocal != null)
      {
        lines.Add($"Promised: {receipt.promisedLocal:g}");
      }

      if (!this.PanelRefundHidden && receipt.IsRefundType)
      {
        lines.Add("REFUND");
      }

      if (!this.PanelLoopHidden && !string.IsNullOrEmpty(receipt.loop_orderid))
      {
        lines.Add($"Loop: {receipt.loop_orderid} {receipt.loop_status}");
      }

      if (!this.PanelLoyaltyBoxHidden && !string.IsNullOrEmpty(receipt.lb_foundbyvalue))
      {
        lines.Add("Loyalty Box: " + receipt.lb_foundbyvalue);
      }

      if (!this.PanelPaymentsHidden && receipt.rp_total_brutto != 0)
      {
        // Appears only once something is paid, with the rest shown beside the paid amount.
        lines.Add($"Paid: {receipt.rp_total_brutto:N2}, rest {receipt.total_rest_brutto:N2}");
      }

      if (!this.PanelSplitTotalHidden && receipt.splitnr != null)
      {
        // Shown whenever the receipt has a split number, but labelled with guestnr and the
        // receipt's own total.
        lines.Add($"Split check #{receipt.guestnr}: {receipt.total_brutto:N2}");
      }

      // Sums total_brutto of the highlighted items; e.g. two at 3.50 and 2.00 give "Selected: 2
      // (5.50)". Nothing shows without PanelSelectedVisible or a highlight.
      if (this.PanelSelectedVisible && this.CurrentRItems.Count > 0)
      {
        decimal selected = 0;
        foreach (var ritem in this.CurrentRItems)
        {
          selected += ritem.total_brutto;
        }

        lines.Add($"Selected: {this.CurrentRItems.Count} ({selected:N2})");
      }

      return lines;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Fills a row from its item: quantity (or measure), name with its active modifiers under it
    /// (as the kitchen slip lists them, with their price), seat, a tick once sent to the kitchen,
    /// and total. The row is as high as its lines.
    /// </summary>
    private static DataGridViewRow UpdateRowCells(Krypton.Toolkit.KryptonDataGridView dgv, DataGridViewRow row, RItems ritem)
    {
      // The first line is the item name, with " (VOID)" when voided. Below it come the active
      // modifier children in displayweight order, each indented by three spaces. A modifier's
      // quantity part is passed only when its quantity is neither 1 nor 0, its measure only when
      // not 1, and its price only when nonzero; otherwise null is passed. E.g. quantity 2 passes
      // "2 *", while quantity 1 passes null.
      var lines = new[] { ritem.IsVoidedStatus ? ritem.articlename + " (VOID)" : ritem.articlename }.Concat(ritem.childritems.GetInitOrEmpty()
        .Where(c => c.IsActiveStatus && c.IsModifierType).OrderBy(c => c.displayweight)
        .Select(c => "   " + StrHelper.JoinNotNOE(" ", c.total_qty != 1 && c.total_qty != 0 ? $"{c.total_qty} *" : null, c.one_measure != 1 ? $"{c.one_measure:0.###} *" : null,
          c.articlename, c.total_brutto != 0 ? c.total_brutto.ToString("N2") : null))).ToList();
      // Shows the quantity when the measure equals it, otherwise the measure to at most three
      // decimals; e.g. quantity 1 with measure 0.25 shows 0.25.
      row.Cells["colQty"].Value = ritem.total_measure == ritem.total_qty ? ritem.total_qty.ToString() : ritem.total_measure.ToString("0.###");
      row.Cells["colName"].Value = string.Join(Environment.NewLine, lines);
      // One font height per line plus 6, never below the template height; e.g. three lines at a
      // 15-pixel font give 51.
      row.Height = Math.Max(dgv.RowTemplate.Height, lines.Count * (dgv.DefaultCellStyle.Font ?? dgv.Font).Height + 6);
      // A seat of 0 or below shows blank.
      row.Cells["colSeat"].Value = ritem.seatnr > 0 ? ritem.seatnr.ToString() : string.Empty;
      // A check mark once kitchenprinted is set, otherwise blank.
      row.Cells["colSent"].Value = ritem.kitchenprinted != null ? "\u2713" : string.Empty;
      row.Cells["colPrice"].Value = ritem.total_brutto.ToString("N2");
      return row;
    }

    #endregion
  }
}
