/*
 * Shows receipts in a grid and narrows it to the receipts behind the table and tab controls that
 * the caller reports as visible, in their on-screen order. The base receipts control works through
 * the Dgv, Bs, navigation and menu overrides. ApplySearchFilterAndSort keeps CurrentVisibleIds and
 * installs filter and sort lambdas that read that field. A click on the frozen button column does
 * one of two things: it passes the receipt to the main panel as a function call, or, when logged
 * out and previews are enabled, it opens a preview dialog. Cell formatting tints the price level
 * cell from the receipt's stored colour, and clicks on the grid or the navigation return focus to
 * the main panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GUIs;
using GUIs.Common;
using GUIs.Manager;
using GUIs.Raw;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using DbVars = StandardDataDb.Provider.DbVars;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Restaurant-floor view of receipts filtered to currently visible tables and delivery orders.
    /// </summary>
    internal class FloorReceiptsUC : VS.VSReceiptsUC
    {
        /// <summary>
        /// Taken once in the constructor. A main panel that becomes current later is not picked up
        /// by an existing instance.
        /// </summary>
        protected GUIs.Manager.MainUserControl OwnerMainPanel;
        /// <summary>
        /// Null until the first non-null list arrives. After that it holds the visible receipt ids
        /// in screen order, and the filter and sort lambdas read it each time they are evaluated.
        /// </summary>
        private List<Guid> CurrentVisibleIds;

        public FloorReceiptsUC()
        {
            InitializeComponent();
            Text = "Pending Orders";
            // Only the button column accepts clicks. The grid itself and every data column stay
            // read-only.
            col_openbtn.ReadOnly = false;
            // GuiVars is not read in the designer. When no main panel exists yet, OwnerMainPanel
            // stays null and every use of it is null-guarded.
            if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
            {
                OwnerMainPanel = GuiVars.CurrentMainPanel;
            }
        }

        /// <summary>
        /// These overrides hand the designer-created grid, binding source, navigation panel and
        /// context menu to the base receipts control, so it works on this control's own instances.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;

        public override BindingSource Bs => bsMain;

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;

        public override ContextMenuStrip CmsMenu => cmsMain;

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;

        public override bool FrozenDgvReadonly => true;

        /// <summary>
        /// A constant, so every instance of this control uses the same column configuration suffix.
        /// </summary>
        protected override string ColumnsConfigSuffix => "FloorReceiptsUC";

        /// <summary>
        /// Activate and Reload share one template. The flag passed in distinguishes a reload from a
        /// first activation.
        /// </summary>
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(false);
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Repeated calls with an unchanged ordered list only refresh the button column's
        /// visibility and header. Any exception is logged and swallowed, so the grid keeps its
        /// previous state.
        /// </summary>
        public void ApplySearchFilterAndSort(List<GUIs.Common.Restaurant.ITabTableCtrl> visibleCtrls)
        {
            try
            {
                // An empty but non-null list is different from null: it installs a filter that
                // matches no receipt, so the grid shows no rows.
                if (visibleCtrls != null)
                {
                    // Ids are taken in the order the tables are on screen, and that order drives
                    // the sort below. Every control must have a non-null CurrentReceipt, or the
                    // lambda throws and the catch leaves the previous filter in place.
                    var newVisibleIds = visibleCtrls.Select(c => c.CurrentReceipt.GetId()).ToList();
                    // Filter and sort are only rebuilt when the visible set or its order changes.
                    // SequenceEqual compares order as well as membership, so the same tables
                    // rearranged still trigger a re-sort.
                    if (CurrentVisibleIds == null || !CurrentVisibleIds.SequenceEqual(newVisibleIds))
                    {
                        CurrentVisibleIds = newVisibleIds;
                        // Both lambdas capture the field, not a local copy. Later replacements of
                        // CurrentVisibleIds therefore apply to any re-evaluation of the filter or
                        // sort.
                        ApplyFilter(c => CurrentVisibleIds.Contains(c.id));
                        // Rows follow their table's position on screen. For example, with visible
                        // ids [B, A, C], rows sort B, A, C. Contains and IndexOf are linear, so
                        // each comparison costs O(n) on the visible count.
                        ApplySort((x, y) => CurrentVisibleIds.IndexOf(x.id).CompareTo(CurrentVisibleIds.IndexOf(y.id)));
                    }

                    // The column shows when staff are logged in, or when logged-out previews are
                    // enabled. The same two conditions gate the click handler.
                    col_openbtn.Visible = DbVars.IsLoggedIn || AppSetts.RestaurantShowPopupWhenLoggedOut;
                    // The header follows the login state only as of this call. A login change
                    // shows up after the next call.
                    col_openbtn.HeaderText = DbVars.IsLoggedIn ? "Open" : "Preview";
                }
                else
                {
                    // A null list clears both filter and sort. CurrentVisibleIds is cleared
                    // too, so the next non-null list is always reapplied.
                    RemoveFilter();
                    RemoveSort();
                    CurrentVisibleIds = null;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(FloorReceiptsUC)); }
        }

        /// <summary>
        /// Returns false only when an exception was caught and logged. Every path that completes
        /// returns true.
        /// </summary>
        protected override bool Dgv_ButtonCellClick(object sender, DataGridViewCellEventArgs e, Receipts receipt)
        {
            try
            {
                if (e.ColumnIndex == col_openbtn.Index) //Grid Control Button -> Open/Preview
                {
                    // The login state is read again at click time rather than taken from the
                    // header text. If it changed since the last refresh, the current state picks
                    // the branch.
                    if (DbVars.IsLoggedIn)
                    {
                        // Table receipts and other receipts are opened through different function
                        // numbers. Without an owner panel the click does nothing but still reports
                        // as handled.
                        OwnerMainPanel?.CallFunction(receipt, receipt.IsTable ? FnNumbers.Table_OpenBy_ID : FnNumbers.Tab_OpenBy_ID);
                    }
                    else if (AppSetts.RestaurantShowPopupWhenLoggedOut)
                    {
                        // The button cell's text, bound to TabTagTableNrInfo, becomes the form's
                        // first argument. A null cell value throws here and the handler returns
                        // false.
                        GUIsHelper.ShowDialogFormMainAndDispose(new Forms.ReceiptBasketForm(dgvMain.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), receipt, true), this);
                    }
                }
                // Clicks on any other column also return true.
                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(FloorReceiptsUC)); }
            // Reached only through the catch above.
            return false;
        }

        /// <summary>
        /// Runs for every cell that is painted. Cells in other columns fall through without a
        /// receipt lookup.
        /// </summary>
        private void dgvMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Only the price level cell is tinted, not the whole row.
                if (e.ColumnIndex == col_PriceLevelName.Index)
                {
                    // RowIndex is resolved through the binding source, so the lookup follows the
                    // filtered and sorted view.
                    var receipt = GetBsByIndex(e.RowIndex);
                    // A row with no receipt behind it keeps whatever style the grid already
                    // supplied.
                    if (receipt == null) return;
                    if (receipt.PriceLevelBackcolor.HasValue)
                    {
                        // The stored value is a packed ARGB int. Its alpha is kept, so a value
                        // with zero alpha gives a transparent cell.
                        var bgColor = System.Drawing.Color.FromArgb(receipt.PriceLevelBackcolor.Value);
                        e.CellStyle.BackColor = bgColor;
                        e.CellStyle.SelectionBackColor = bgColor;
                        // White text is assumed to read well on any configured price level colour.
                        e.CellStyle.ForeColor = System.Drawing.Color.White;
                        e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                    }
                    else
                    {
                        // Both branches set every style property. Formatting runs per paint, so a
                        // row without a colour must reset explicitly to avoid keeping a previous
                        // colour.
                        e.CellStyle.BackColor = System.Drawing.Color.Empty;
                        e.CellStyle.SelectionBackColor = System.Drawing.Color.Empty;
                        e.CellStyle.ForeColor = System.Drawing.Color.Black;
                        e.CellStyle.SelectionForeColor = System.Drawing.Color.Black;
                    }
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(FloorReceiptsUC)); }
        }
        /// <summary>
        /// One handler serves both the grid's MouseUp and the navigation's AnyButtonClicked, which
        /// is why it takes plain EventArgs.
        /// </summary>
        private void dgv_SetFocusToOwnerMainPanel(object sender, EventArgs e)
        {
            // Mouse-up on the grid and navigation clicks hand focus back to the main panel and
            // restart its logout timer, so browsing counts as activity.
            OwnerMainPanel?.SetFocusAndRestartLogoutTimer(true, true);
        }

        /// <summary>
        /// The components container owns the context menu and the binding source. They are disposed
        /// only on an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Created first in InitializeComponent, so that cmsMain and bsMain can be registered with
        /// it for disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        /// <summary>
        /// Bound to TabTagTableNrInfo and frozen. It is the one column the constructor makes
        /// editable, and Dgv_ButtonCellClick compares against its index.
        /// </summary>
        private Krypton.Toolkit.KryptonDataGridViewButtonColumn col_openbtn;
        /// <summary>
        /// Frozen next to the button column. Its cells are coloured per receipt in
        /// dgvMain_CellFormatting rather than through a fixed style.
        /// </summary>
        private DataGridViewTextBoxColumn col_PriceLevelName;
        private DataGridViewTextBoxColumn StatusEnum;
        private DataGridViewTextBoxColumn finalized;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn CashRegisterNr;
        private DataGridViewTextBoxColumn nrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn EodNr;
        private DataGridViewTextBoxColumn nr;
        private DataGridViewTextBoxColumn ClockinUserName;
        private DataGridViewTextBoxColumn deskname;
        private DataGridViewTextBoxColumn descr;
        private DataGridViewTextBoxColumn guestsqty;
        private DataGridViewTextBoxColumn totalbruttoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn TypeName;
        private DataGridViewTextBoxColumn total_discount_brutto;
        private DataGridViewTextBoxColumn discount_brutto;
        private DataGridViewTextBoxColumn discount_rate;
        private DataGridViewTextBoxColumn DiscountName;
        private DataGridViewTextBoxColumn discountcomment;
        private DataGridViewTextBoxColumn DiscountUserName;
        private DataGridViewTextBoxColumn DiscountExeUserName;
        private DataGridViewTextBoxColumn rp_tip_brutto;
        private DataGridViewTextBoxColumn printedDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn printed_qty;
        private DataGridViewTextBoxColumn printed_first;
        private DataGridViewTextBoxColumn reprinted_firstLocal;
        private DataGridViewTextBoxColumn openTimeSpan;
        private DataGridViewTextBoxColumn OpenDurationTotalSeconds;
        private DataGridViewTextBoxColumn OpenDurationTotalMinutes;
        private DataGridViewTextBoxColumn createdLocal;
        private DataGridViewTextBoxColumn CreatedUserName;
        private DataGridViewTextBoxColumn crnr;
        private DataGridViewTextBoxColumn LastUserName;
        private DataGridViewTextBoxColumn DrawerPOSDisplay;
        private DataGridViewTextBoxColumn CustomerName;
        private DataGridViewTextBoxColumn CustomerTelWithAreaCode;
        private DataGridViewTextBoxColumn CustomerEmail;
        private DataGridViewTextBoxColumn kticketnr;
        private DataGridViewTextBoxColumn kitchenprintedLocal;
        private DataGridViewTextBoxColumn voidkitchenprintedLocal;
        private DataGridViewTextBoxColumn changekitchenprintedLocal;
        private DataGridViewTextBoxColumn lastopenLocal;
        private DataGridViewTextBoxColumn copies_qty;
        private DataGridViewTextBoxColumn copiedLocal;
        private DataGridViewTextBoxColumn rp_changedLocal;
        private DataGridViewTextBoxColumn rp_changed_qty;
        private DataGridViewTextBoxColumn rp_changed_firstLocal;
        private DataGridViewTextBoxColumn OrginTypeDisplay;
        private DataGridViewTextBoxColumn OrginStatusDisplay;
        private DataGridViewTextBoxColumn OrginExtStatusDisplay;
        private DataGridViewTextBoxColumn orginid;
        private DataGridViewTextBoxColumn orginguid;
        private DataGridViewTextBoxColumn orginorderedLocal;
        private DataGridViewTextBoxColumn total_comm_brutto;
        private DataGridViewTextBoxColumn CommUserExeName;
        private DataGridViewTextBoxColumn commtypeEnum;
        private DataGridViewTextBoxColumn CommUserId;
        private DataGridViewTextBoxColumn CommUserName;
        private DataGridViewTextBoxColumn preordermsg;
        private DataGridViewTextBoxColumn preorderedLocal;
        private DataGridViewTextBoxColumn splittedLocal;
        private DataGridViewTextBoxColumn paylinktel;
        private DataGridViewTextBoxColumn paylinktelsentLocal;
        private DataGridViewTextBoxColumn modifiedLocal;
        /// <summary>
        /// Shows the same id value that ApplySearchFilterAndSort filters and sorts on.
        /// </summary>
        private DataGridViewTextBoxColumn id;

        /// <summary>
        /// Designer layout. It creates every column, binds the grid to bsMain typed as Receipts,
        /// and wires CellFormatting, MouseUp and AnyButtonClicked. AutoGenerateColumns is off, so
        /// only the listed columns appear, and header texts, widths and sizes come from the
        /// resource file. Date columns use the G format, amounts N2 and the discount rate a
        /// percentage format.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloorReceiptsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.col_openbtn = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_PriceLevelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.finalized = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CashRegisterNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClockinUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deskname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.guestsqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalbruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.total_discount_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discount_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discount_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscountName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountcomment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscountUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscountExeUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rp_tip_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printed_qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printed_first = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reprinted_firstLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openTimeSpan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpenDurationTotalSeconds = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpenDurationTotalMinutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreatedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.crnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DrawerPOSDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustomerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustomerTelWithAreaCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustomerEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kticketnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidkitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changekitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastopenLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.copies_qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.copiedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rp_changedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rp_changed_qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rp_changed_firstLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrginTypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrginStatusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrginExtStatusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orginid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orginguid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orginorderedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.total_comm_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserExeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commtypeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.preordermsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.preorderedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splittedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paylinktel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paylinktelsentLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modifiedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.col_openbtn, this.col_PriceLevelName, this.StatusEnum, this.finalized, this.UserName, this.CashRegisterNr, this.nrDataGridViewTextBoxColumn, this.EodNr, this.nr, this.ClockinUserName, this.deskname, this.descr, this.guestsqty, this.totalbruttoDataGridViewTextBoxColumn, this.TypeName, this.total_discount_brutto, this.discount_brutto, this.discount_rate, this.DiscountName, this.discountcomment, this.DiscountUserName, this.DiscountExeUserName, this.rp_tip_brutto, this.printedDataGridViewTextBoxColumn, this.printed_qty, this.printed_first, this.reprinted_firstLocal, this.openTimeSpan, this.OpenDurationTotalSeconds, this.OpenDurationTotalMinutes, this.createdLocal, this.CreatedUserName, this.crnr, this.LastUserName, this.DrawerPOSDisplay, this.CustomerName, this.CustomerTelWithAreaCode, this.CustomerEmail, this.kticketnr, this.kitchenprintedLocal, this.voidkitchenprintedLocal, this.changekitchenprintedLocal, this.lastopenLocal, this.copies_qty, this.copiedLocal, this.rp_changedLocal, this.rp_changed_qty, this.rp_changed_firstLocal, this.OrginTypeDisplay, this.OrginStatusDisplay, this.OrginExtStatusDisplay, this.orginid, this.orginguid, this.orginorderedLocal, this.total_comm_brutto, this.CommUserExeName, this.commtypeEnum, this.CommUserId, this.CommUserName, this.preordermsg, this.preorderedLocal, this.splittedLocal, this.paylinktel, this.paylinktelsentLocal, this.modifiedLocal, this.id });
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.MultiSelect = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.RowTemplate.Height = 48;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMain.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMain_CellFormatting);
            this.dgvMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgv_SetFocusToOwnerMainPanel);
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.itemConfigColumns });
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemConfigColumns
            // 
            this.itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(this.itemConfigColumns, "itemConfigColumns");
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Receipts);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = false;
            this.pNavigation.TabStop = false;
            this.pNavigation.AnyButtonClicked += new System.EventHandler(this.dgv_SetFocusToOwnerMainPanel);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // col_openbtn
            // 
            this.col_openbtn.DataPropertyName = "TabTagTableNrInfo";
            this.col_openbtn.Frozen = true;
            resources.ApplyResources(this.col_openbtn, "col_openbtn");
            this.col_openbtn.Name = "col_openbtn";
            // 
            // col_PriceLevelName
            // 
            this.col_PriceLevelName.DataPropertyName = "PriceLevelName";
            this.col_PriceLevelName.Frozen = true;
            resources.ApplyResources(this.col_PriceLevelName, "col_PriceLevelName");
            this.col_PriceLevelName.Name = "col_PriceLevelName";
            this.col_PriceLevelName.ReadOnly = true;
            // 
            // StatusEnum
            // 
            this.StatusEnum.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(this.StatusEnum, "StatusEnum");
            this.StatusEnum.Name = "StatusEnum";
            this.StatusEnum.ReadOnly = true;
            // 
            // finalized
            // 
            this.finalized.DataPropertyName = "finalizedLocal";
            dataGridViewCellStyle1.Format = "G";
            this.finalized.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.finalized, "finalized");
            this.finalized.Name = "finalized";
            this.finalized.ReadOnly = true;
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "UserName";
            resources.ApplyResources(this.UserName, "UserName");
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            // 
            // CashRegisterNr
            // 
            this.CashRegisterNr.DataPropertyName = "CashRegisterNr";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CashRegisterNr.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.CashRegisterNr, "CashRegisterNr");
            this.CashRegisterNr.Name = "CashRegisterNr";
            this.CashRegisterNr.ReadOnly = true;
            // 
            // nrDataGridViewTextBoxColumn
            // 
            this.nrDataGridViewTextBoxColumn.DataPropertyName = "Number";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.nrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.nrDataGridViewTextBoxColumn, "nrDataGridViewTextBoxColumn");
            this.nrDataGridViewTextBoxColumn.Name = "nrDataGridViewTextBoxColumn";
            this.nrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // EodNr
            // 
            this.EodNr.DataPropertyName = "eodnr";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.EodNr.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.EodNr, "EodNr");
            this.EodNr.Name = "EodNr";
            this.EodNr.ReadOnly = true;
            // 
            // nr
            // 
            this.nr.DataPropertyName = "nr";
            resources.ApplyResources(this.nr, "nr");
            this.nr.Name = "nr";
            this.nr.ReadOnly = true;
            // 
            // ClockinUserName
            // 
            this.ClockinUserName.DataPropertyName = "ClockinUserName";
            resources.ApplyResources(this.ClockinUserName, "ClockinUserName");
            this.ClockinUserName.Name = "ClockinUserName";
            this.ClockinUserName.ReadOnly = true;
            // 
            // deskname
            // 
            this.deskname.DataPropertyName = "DeskAndSeatName";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.deskname.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.deskname, "deskname");
            this.deskname.Name = "deskname";
            this.deskname.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            this.descr.ReadOnly = true;
            // 
            // guestsqty
            // 
            this.guestsqty.DataPropertyName = "guestsqty";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.guestsqty.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.guestsqty, "guestsqty");
            this.guestsqty.Name = "guestsqty";
            this.guestsqty.ReadOnly = true;
            // 
            // totalbruttoDataGridViewTextBoxColumn
            // 
            this.totalbruttoDataGridViewTextBoxColumn.DataPropertyName = "total_brutto";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "N2";
            this.totalbruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.totalbruttoDataGridViewTextBoxColumn, "totalbruttoDataGridViewTextBoxColumn");
            this.totalbruttoDataGridViewTextBoxColumn.Name = "totalbruttoDataGridViewTextBoxColumn";
            this.totalbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // TypeName
            // 
            this.TypeName.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(this.TypeName, "TypeName");
            this.TypeName.Name = "TypeName";
            this.TypeName.ReadOnly = true;
            // 
            // total_discount_brutto
            // 
            this.total_discount_brutto.DataPropertyName = "total_discount_brutto";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "N2";
            this.total_discount_brutto.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.total_discount_brutto, "total_discount_brutto");
            this.total_discount_brutto.Name = "total_discount_brutto";
            this.total_discount_brutto.ReadOnly = true;
            // 
            // discount_brutto
            // 
            this.discount_brutto.DataPropertyName = "discount_brutto";
            dataGridViewCellStyle19.Format = "N2";
            this.discount_brutto.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.discount_brutto, "discount_brutto");
            this.discount_brutto.Name = "discount_brutto";
            this.discount_brutto.ReadOnly = true;
            // 
            // discount_rate
            // 
            this.discount_rate.DataPropertyName = "discount_rate";
            dataGridViewCellStyle20.Format = "0.###%";
            this.discount_rate.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.discount_rate, "discount_rate");
            this.discount_rate.Name = "discount_rate";
            this.discount_rate.ReadOnly = true;
            // 
            // DiscountName
            // 
            this.DiscountName.DataPropertyName = "DiscountName";
            resources.ApplyResources(this.DiscountName, "DiscountName");
            this.DiscountName.Name = "DiscountName";
            this.DiscountName.ReadOnly = true;
            // 
            // discountcomment
            // 
            this.discountcomment.DataPropertyName = "discountcomment";
            resources.ApplyResources(this.discountcomment, "discountcomment");
            this.discountcomment.Name = "discountcomment";
            this.discountcomment.ReadOnly = true;
            // 
            // DiscountUserName
            // 
            this.DiscountUserName.DataPropertyName = "DiscountUserName";
            resources.ApplyResources(this.DiscountUserName, "DiscountUserName");
            this.DiscountUserName.Name = "DiscountUserName";
            this.DiscountUserName.ReadOnly = true;
            // 
            // DiscountExeUserName
            // 
            this.DiscountExeUserName.DataPropertyName = "DiscountExeUserName";
            resources.ApplyResources(this.DiscountExeUserName, "DiscountExeUserName");
            this.DiscountExeUserName.Name = "DiscountExeUserName";
            this.DiscountExeUserName.ReadOnly = true;
            // 
            // rp_tip_brutto
            // 
            this.rp_tip_brutto.DataPropertyName = "rp_tip_brutto";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "N2";
            this.rp_tip_brutto.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.rp_tip_brutto, "rp_tip_brutto");
            this.rp_tip_brutto.Name = "rp_tip_brutto";
            this.rp_tip_brutto.ReadOnly = true;
            // 
            // printedDataGridViewTextBoxColumn
            // 
            this.printedDataGridViewTextBoxColumn.DataPropertyName = "printedLocal";
            dataGridViewCellStyle22.Format = "G";
            this.printedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(this.printedDataGridViewTextBoxColumn, "printedDataGridViewTextBoxColumn");
            this.printedDataGridViewTextBoxColumn.Name = "printedDataGridViewTextBoxColumn";
            this.printedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // printed_qty
            // 
            this.printed_qty.DataPropertyName = "printed_qty";
            resources.ApplyResources(this.printed_qty, "printed_qty");
            this.printed_qty.Name = "printed_qty";
            this.printed_qty.ReadOnly = true;
            // 
            // printed_first
            // 
            this.printed_first.DataPropertyName = "printed_firstLocal";
            dataGridViewCellStyle23.Format = "G";
            this.printed_first.DefaultCellStyle = dataGridViewCellStyle23;
            resources.ApplyResources(this.printed_first, "printed_first");
            this.printed_first.Name = "printed_first";
            this.printed_first.ReadOnly = true;
            // 
            // reprinted_firstLocal
            // 
            this.reprinted_firstLocal.DataPropertyName = "reprinted_firstLocal";
            dataGridViewCellStyle24.Format = "G";
            this.reprinted_firstLocal.DefaultCellStyle = dataGridViewCellStyle24;
            resources.ApplyResources(this.reprinted_firstLocal, "reprinted_firstLocal");
            this.reprinted_firstLocal.Name = "reprinted_firstLocal";
            this.reprinted_firstLocal.ReadOnly = true;
            // 
            // openTimeSpan
            // 
            this.openTimeSpan.DataPropertyName = "OpenDurationHmmssDisplay";
            resources.ApplyResources(this.openTimeSpan, "openTimeSpan");
            this.openTimeSpan.Name = "openTimeSpan";
            this.openTimeSpan.ReadOnly = true;
            // 
            // OpenDurationTotalSeconds
            // 
            this.OpenDurationTotalSeconds.DataPropertyName = "OpenDurationTotalSeconds";
            resources.ApplyResources(this.OpenDurationTotalSeconds, "OpenDurationTotalSeconds");
            this.OpenDurationTotalSeconds.Name = "OpenDurationTotalSeconds";
            this.OpenDurationTotalSeconds.ReadOnly = true;
            // 
            // OpenDurationTotalMinutes
            // 
            this.OpenDurationTotalMinutes.DataPropertyName = "OpenDurationTotalMinutes";
            resources.ApplyResources(this.OpenDurationTotalMinutes, "OpenDurationTotalMinutes");
            this.OpenDurationTotalMinutes.Name = "OpenDurationTotalMinutes";
            this.OpenDurationTotalMinutes.ReadOnly = true;
            // 
            // createdLocal
            // 
            this.createdLocal.DataPropertyName = "createdLocal";
            dataGridViewCellStyle25.Format = "G";
            this.createdLocal.DefaultCellStyle = dataGridViewCellStyle25;
            resources.ApplyResources(this.createdLocal, "createdLocal");
            this.createdLocal.Name = "createdLocal";
            this.createdLocal.ReadOnly = true;
            // 
            // CreatedUserName
            // 
            this.CreatedUserName.DataPropertyName = "CreatedUserName";
            resources.ApplyResources(this.CreatedUserName, "CreatedUserName");
            this.CreatedUserName.Name = "CreatedUserName";
            this.CreatedUserName.ReadOnly = true;
            // 
            // crnr
            // 
            this.crnr.DataPropertyName = "crnr";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.crnr.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(this.crnr, "crnr");
            this.crnr.Name = "crnr";
            this.crnr.ReadOnly = true;
            // 
            // LastUserName
            // 
            this.LastUserName.DataPropertyName = "LastUserName";
            resources.ApplyResources(this.LastUserName, "LastUserName");
            this.LastUserName.Name = "LastUserName";
            this.LastUserName.ReadOnly = true;
            // 
            // DrawerPOSDisplay
            // 
            this.DrawerPOSDisplay.DataPropertyName = "DrawerPOSDisplay";
            resources.ApplyResources(this.DrawerPOSDisplay, "DrawerPOSDisplay");
            this.DrawerPOSDisplay.Name = "DrawerPOSDisplay";
            this.DrawerPOSDisplay.ReadOnly = true;
            // 
            // CustomerName
            // 
            this.CustomerName.DataPropertyName = "CustomerName";
            resources.ApplyResources(this.CustomerName, "CustomerName");
            this.CustomerName.Name = "CustomerName";
            this.CustomerName.ReadOnly = true;
            // 
            // CustomerTelWithAreaCode
            // 
            this.CustomerTelWithAreaCode.DataPropertyName = "CustomerTelWithAreaCode";
            resources.ApplyResources(this.CustomerTelWithAreaCode, "CustomerTelWithAreaCode");
            this.CustomerTelWithAreaCode.Name = "CustomerTelWithAreaCode";
            this.CustomerTelWithAreaCode.ReadOnly = true;
            // 
            // CustomerEmail
            // 
            this.CustomerEmail.DataPropertyName = "CustomerEmail";
            resources.ApplyResources(this.CustomerEmail, "CustomerEmail");
            this.CustomerEmail.Name = "CustomerEmail";
            this.CustomerEmail.ReadOnly = true;
            // 
            // kticketnr
            // 
            this.kticketnr.DataPropertyName = "kticketnr";
            resources.ApplyResources(this.kticketnr, "kticketnr");
            this.kticketnr.Name = "kticketnr";
            this.kticketnr.ReadOnly = true;
            // 
            // kitchenprintedLocal
            // 
            this.kitchenprintedLocal.DataPropertyName = "kitchenprintedLocal";
            dataGridViewCellStyle27.Format = "G";
            this.kitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle27;
            resources.ApplyResources(this.kitchenprintedLocal, "kitchenprintedLocal");
            this.kitchenprintedLocal.Name = "kitchenprintedLocal";
            this.kitchenprintedLocal.ReadOnly = true;
            // 
            // voidkitchenprintedLocal
            // 
            this.voidkitchenprintedLocal.DataPropertyName = "voidkitchenprintedLocal";
            dataGridViewCellStyle28.Format = "G";
            this.voidkitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle28;
            resources.ApplyResources(this.voidkitchenprintedLocal, "voidkitchenprintedLocal");
            this.voidkitchenprintedLocal.Name = "voidkitchenprintedLocal";
            this.voidkitchenprintedLocal.ReadOnly = true;
            // 
            // changekitchenprintedLocal
            // 
            this.changekitchenprintedLocal.DataPropertyName = "changekitchenprintedLocal";
            dataGridViewCellStyle29.Format = "G";
            this.changekitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(this.changekitchenprintedLocal, "changekitchenprintedLocal");
            this.changekitchenprintedLocal.Name = "changekitchenprintedLocal";
            this.changekitchenprintedLocal.ReadOnly = true;
            // 
            // lastopenLocal
            // 
            this.lastopenLocal.DataPropertyName = "lastopenLocal";
            dataGridViewCellStyle30.Format = "G";
            this.lastopenLocal.DefaultCellStyle = dataGridViewCellStyle30;
            resources.ApplyResources(this.lastopenLocal, "lastopenLocal");
            this.lastopenLocal.Name = "lastopenLocal";
            this.lastopenLocal.ReadOnly = true;
            // 
            // copies_qty
            // 
            this.copies_qty.DataPropertyName = "copies_qty";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.copies_qty.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(this.copies_qty, "copies_qty");
            this.copies_qty.Name = "copies_qty";
            this.copies_qty.ReadOnly = true;
            // 
            // copiedLocal
            // 
            this.copiedLocal.DataPropertyName = "copiedLocal";
            dataGridViewCellStyle32.Format = "G";
            this.copiedLocal.DefaultCellStyle = dataGridViewCellStyle32;
            resources.ApplyResources(this.copiedLocal, "copiedLocal");
            this.copiedLocal.Name = "copiedLocal";
            this.copiedLocal.ReadOnly = true;
            // 
            // rp_changedLocal
            // 
            this.rp_changedLocal.DataPropertyName = "rp_changedLocal";
            dataGridViewCellStyle33.Format = "G";
            this.rp_changedLocal.DefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(this.rp_changedLocal, "rp_changedLocal");
            this.rp_changedLocal.Name = "rp_changedLocal";
            this.rp_changedLocal.ReadOnly = true;
            // 
            // rp_changed_qty
            // 
            this.rp_changed_qty.DataPropertyName = "rp_changed_qty";
            resources.ApplyResources(this.rp_changed_qty, "rp_changed_qty");
            this.rp_changed_qty.Name = "rp_changed_qty";
            this.rp_changed_qty.ReadOnly = true;
            // 
            // rp_changed_firstLocal
            // 
            this.rp_changed_firstLocal.DataPropertyName = "rp_changed_firstLocal";
            dataGridViewCellStyle34.Format = "G";
            this.rp_changed_firstLocal.DefaultCellStyle = dataGridViewCellStyle34;
            resources.ApplyResources(this.rp_changed_firstLocal, "rp_changed_firstLocal");
            this.rp_changed_firstLocal.Name = "rp_changed_firstLocal";
            this.rp_changed_firstLocal.ReadOnly = true;
            // 
            // OrginTypeDisplay
            // 
            this.OrginTypeDisplay.DataPropertyName = "OrginTypeDisplay";
            resources.ApplyResources(this.OrginTypeDisplay, "OrginTypeDisplay");
            this.OrginTypeDisplay.Name = "OrginTypeDisplay";
            this.OrginTypeDisplay.ReadOnly = true;
            // 
            // OrginStatusDisplay
            // 
            this.OrginStatusDisplay.DataPropertyName = "OrginStatusDisplay";
            resources.ApplyResources(this.OrginStatusDisplay, "OrginStatusDisplay");
            this.OrginStatusDisplay.Name = "OrginStatusDisplay";
            this.OrginStatusDisplay.ReadOnly = true;
            // 
            // OrginExtStatusDisplay
            // 
            this.OrginExtStatusDisplay.DataPropertyName = "OrderStateName";
            resources.ApplyResources(this.OrginExtStatusDisplay, "OrginExtStatusDisplay");
            this.OrginExtStatusDisplay.Name = "OrginExtStatusDisplay";
            this.OrginExtStatusDisplay.ReadOnly = true;
            // 
            // orginid
            // 
            this.orginid.DataPropertyName = "orginid";
            resources.ApplyResources(this.orginid, "orginid");
            this.orginid.Name = "orginid";
            this.orginid.ReadOnly = true;
            // 
            // orginguid
            // 
            this.orginguid.DataPropertyName = "orginguid";
            resources.ApplyResources(this.orginguid, "orginguid");
            this.orginguid.Name = "orginguid";
            this.orginguid.ReadOnly = true;
            // 
            // orginorderedLocal
            // 
            this.orginorderedLocal.DataPropertyName = "orginorderedLocal";
            dataGridViewCellStyle35.Format = "G";
            this.orginorderedLocal.DefaultCellStyle = dataGridViewCellStyle35;
            resources.ApplyResources(this.orginorderedLocal, "orginorderedLocal");
            this.orginorderedLocal.Name = "orginorderedLocal";
            this.orginorderedLocal.ReadOnly = true;
            // 
            // total_comm_brutto
            // 
            this.total_comm_brutto.DataPropertyName = "total_comm_brutto";
            dataGridViewCellStyle36.Format = "N2";
            this.total_comm_brutto.DefaultCellStyle = dataGridViewCellStyle36;
            resources.ApplyResources(this.total_comm_brutto, "total_comm_brutto");
            this.total_comm_brutto.Name = "total_comm_brutto";
            this.total_comm_brutto.ReadOnly = true;
            // 
            // CommUserExeName
            // 
            this.CommUserExeName.DataPropertyName = "CommUserExeName";
            resources.ApplyResources(this.CommUserExeName, "CommUserExeName");
            this.CommUserExeName.Name = "CommUserExeName";
            this.CommUserExeName.ReadOnly = true;
            // 
            // commtypeEnum
            // 
            this.commtypeEnum.DataPropertyName = "commtypeEnum";
            resources.ApplyResources(this.commtypeEnum, "commtypeEnum");
            this.commtypeEnum.Name = "commtypeEnum";
            this.commtypeEnum.ReadOnly = true;
            // 
            // CommUserId
            // 
            this.CommUserId.DataPropertyName = "CommUserId";
            resources.ApplyResources(this.CommUserId, "CommUserId");
            this.CommUserId.Name = "CommUserId";
            this.CommUserId.ReadOnly = true;
            // 
            // CommUserName
            // 
            this.CommUserName.DataPropertyName = "CommUserName";
            resources.ApplyResources(this.CommUserName, "CommUserName");
            this.CommUserName.Name = "CommUserName";
            this.CommUserName.ReadOnly = true;
            // 
            // preordermsg
            // 
            this.preordermsg.DataPropertyName = "preordermsg";
            resources.ApplyResources(this.preordermsg, "preordermsg");
            this.preordermsg.Name = "preordermsg";
            this.preordermsg.ReadOnly = true;
            // 
            // preorderedLocal
            // 
            this.preorderedLocal.DataPropertyName = "preorderedLocal";
            dataGridViewCellStyle37.Format = "G";
            this.preorderedLocal.DefaultCellStyle = dataGridViewCellStyle37;
            resources.ApplyResources(this.preorderedLocal, "preorderedLocal");
            this.preorderedLocal.Name = "preorderedLocal";
            this.preorderedLocal.ReadOnly = true;
            // 
            // splittedLocal
            // 
            this.splittedLocal.DataPropertyName = "splittedLocal";
            dataGridViewCellStyle38.Format = "G";
            this.splittedLocal.DefaultCellStyle = dataGridViewCellStyle38;
            resources.ApplyResources(this.splittedLocal, "splittedLocal");
            this.splittedLocal.Name = "splittedLocal";
            this.splittedLocal.ReadOnly = true;
            // 
            // paylinktel
            // 
            this.paylinktel.DataPropertyName = "paylinktel";
            resources.ApplyResources(this.paylinktel, "paylinktel");
            this.paylinktel.Name = "paylinktel";
            this.paylinktel.ReadOnly = true;
            // 
            // paylinktelsentLocal
            // 
            this.paylinktelsentLocal.DataPropertyName = "paylinktelsentLocal";
            dataGridViewCellStyle39.Format = "G";
            this.paylinktelsentLocal.DefaultCellStyle = dataGridViewCellStyle39;
            resources.ApplyResources(this.paylinktelsentLocal, "paylinktelsentLocal");
            this.paylinktelsentLocal.Name = "paylinktelsentLocal";
            this.paylinktelsentLocal.ReadOnly = true;
            // 
            // modifiedLocal
            // 
            this.modifiedLocal.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle40.Format = "G";
            this.modifiedLocal.DefaultCellStyle = dataGridViewCellStyle40;
            resources.ApplyResources(this.modifiedLocal, "modifiedLocal");
            this.modifiedLocal.Name = "modifiedLocal";
            this.modifiedLocal.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // FloorReceiptsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "FloorReceiptsUC";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
