/*
 * Shows a split-check screen: one fixed check line for the current receipt, plus further check
 * lines laid out four per page (two columns by two rows) in a tabbed navigator, and lets the user
 * move, split, unsplit and combine receipt items between them. Events_ActivateMainPanel clones the
 * receipts from DbVars into fresh lines through Reload, then snapshots item ownership for the
 * audit trail. Clicks on any line's grid come to basketLineCtrl_BasketDgvClick, which picks
 * HandleSplit, HandleUnsplit or HandleMove according to the owner panel's mode and then moves the
 * selection highlight. GetAllReceipts and GetAllBasketLines walk the same layout in the same order
 * (fixed slot first, then each page row by row), and the whole-screen actions CombineAll and
 * SplitEvenly build on that walk. State shared across calls lives in CurrentBasketLine,
 * MaxGuestNr, RemovedRItems and the item map.
 */
using Krypton.Navigator;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUIs.Manager;
using GUIs.Common.Popup;
using StandardDataDb;

namespace GUIs.Common.Split
{
    public partial class CheckLines : UserControl
    {
        /// <summary>
        /// Main panel that was current when this control was built; it supplies the mode flags read
        /// on each click and the activation event that triggers a reload. It stays null in designer
        /// mode or when no main panel was current.
        /// </summary>
        protected MainUserControl OwnerMainPanel;
        /// <summary>
        /// Line that currently holds the selection; it is the source for moves and splits and the
        /// target for CombineAll. Reload resets it to basketLineCurrent, and each click handler run
        /// reassigns it.
        /// </summary>
        public CheckLine CurrentBasketLine;
        /// <summary>
        /// Items that HandleUnsplit took out of their receipts while merging split pieces, child
        /// items included; Reload starts it as a new empty list.
        /// </summary>
        public List<RItems> RemovedRItems;
        /// <summary>
        /// Snapshot, keyed by item, of which receipt each active parent item belonged to when the
        /// screen was last loaded; RebuildRitemsMapForAuditTrail fills it.
        /// </summary>
        public Dictionary<RItems, Receipts> RitemsMapBeforeSplitTransfer;
        /// <summary>
        /// Line for the current receipt; Reload puts it back into the fixed slot at column 0, row 0
        /// of tableAll.
        /// </summary>
        protected internal CheckLine basketLineCurrent;

        private const int MaxColumnsCount = 2;
        private const int MaxRowsCount = 2;
        /// <summary>
        /// Capacity of one page's table; when a table reaches this count, the next line goes onto a
        /// new page.
        /// </summary>
        private const int MaxTableControlsCount = MaxColumnsCount * MaxRowsCount; // 4
        /// <summary>
        /// Highest guest number in use; RawAddEmpty increments it to number each new empty check.
        /// </summary>
        private int MaxGuestNr = 1;

        /// <summary>
        /// When set, Reload passes its negation to Receipts.CloneForSplit, and
        /// CreateExtraBasketLine copies it into each extra line it builds.
        /// </summary>
        public bool TransferItemsMode { get; set; }

        public CheckLines()
        {
            InitializeComponent();

            // In the designer there is no running main panel, so the control skips registration
            // and stays a bare layout.
            if (!GUIsHelper.IsDesignerMode)
            {
                if (GuiVars.CurrentMainPanel != null)
                {
                    OwnerMainPanel = GuiVars.CurrentMainPanel;
                    OwnerMainPanel.ActivateMainPanel += Events_ActivateMainPanel;

                    // Registration is first-come; Dispose clears it only when it still points at
                    // this instance.
                    if (OwnerMainPanel.CurrentSplitLines == null) // Only 1 split lines are allowed, only the first created
                    {
                        OwnerMainPanel.CurrentSplitLines = this;
                    }
                }
            }

        }

        /// <summary>
        /// Runs when the owner panel is activated and rebuilds the whole screen from
        /// DbVars.allreceipts and DbVars.receipt.
        /// </summary>
        protected virtual void Events_ActivateMainPanel(object sender, EventArgs e)
        {
            try
            {
                // Seed is 1 when the current receipt has no split number; otherwise it is the
                // stored maximum for that split.
                MaxGuestNr = DbVars.receipt?.splitnr == null ? 1
                    : Receipts.GetMaxGuestNr(null, (Guid)DbVars.receipt.splitnr);

                // Raises the seed to the largest guestnr among the loaded receipts, so a new empty
                // check cannot reuse a number already shown. Example: seed 2 and guest numbers 1,
                // 3, 4 give MaxGuestNr 4. Skipped when IsNOE is true for the list.
                if (!DbVars.allreceipts.IsNOE())
                {
                    int max = DbVars.allreceipts.Max(r => r.guestnr);
                    if (max > MaxGuestNr)
                    {
                        MaxGuestNr = max;
                    }
                }

                Reload(DbVars.allreceipts, DbVars.receipt);

                // Runs after Reload so the map describes the freshly cloned receipts held by the
                // new lines.
                RebuildRitemsMapForAuditTrail();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
            }
        }

        /// <summary>
        /// Works on clones from Receipts.CloneForSplit, not on the passed receipts. The clone whose
        /// id equals orgCurrentReceipt goes to the fixed line; every other clone goes to the paged
        /// lines, in guestnr order within each source receipt.
        /// </summary>
        protected void Reload(IList<Receipts> orgAllReceipts, Receipts orgCurrentReceipt)
        {
            try
            {
                // Layout stays suspended while controls are removed, disposed and added; the
                // finally block resumes it even if a step throws.
                this.SuspendLayout(true, true);

                List<Receipts> orgAdditionalReceipts = new List<Receipts>();
                Receipts orgCurrentReceiptClone = null;

                if (orgAllReceipts != null)
                {
                    foreach (Receipts r in orgAllReceipts)
                    {
                        // A single source receipt can produce several clones (its seats); ordering
                        // them by guestnr fixes the order in which they fill the pages.
                        IEnumerable<Receipts> seatReceipts = Receipts.CloneForSplit(r, !TransferItemsMode).OrderBy(c => c.guestnr);
                        foreach (Receipts rClone in seatReceipts)
                        {
                            // Only the clone whose id matches goes to the fixed line; when
                            // orgCurrentReceipt is null, every clone goes to the pages.
                            if (orgCurrentReceipt != null && rClone.id == orgCurrentReceipt.id)
                            {
                                orgCurrentReceiptClone = rClone;
                            }
                            else
                            {
                                orgAdditionalReceipts.Add(rClone);
                            }
                        }
                    }
                }

                CurrentBasketLine = null;
                RemovedRItems = new List<RItems>();

                // Ensure 1st tab, PANE1-1, has first receipt
                Control basketLineCurrentOnThisScreen = tableAll.GetControlFromPosition(0, 0); //maybe it's not basketLineCurrent, it can be one of the others with BasketDgv updated!
                // Adding basketLineCurrent back through Controls.Add also takes it away from any
                // page table it was moved into, so it is out of the pages before they are cleared
                // and disposed below.
                if (basketLineCurrentOnThisScreen != basketLineCurrent)
                {
                    CtrlHelper.ControlsRemoveAndDispose(tableAll, basketLineCurrentOnThisScreen);
                    tableAll.Controls.Add(basketLineCurrent, 0, 0);
                }

                // Every page and the lines on it are discarded before the extra lines are rebuilt.
                CtrlHelper.PagesClearAndDispose(tabLines);

                // With no matching clone, the fixed line is not reloaded and keeps what it showed
                // before.
                if (orgCurrentReceiptClone != null)
                {
                    basketLineCurrent.Reload(orgCurrentReceiptClone);
                }

                // One page is created even when there are no extra receipts, so RawAddEmpty always
                // finds a last page with a table after a reload.
                TableLayoutPanel table1 = null;
                CreateExtraPage(out table1);

                foreach (Receipts orgR in orgAdditionalReceipts)
                {
                    if (table1.Controls.Count == MaxTableControlsCount)
                    {
                        CreateExtraPage(out table1);
                    }

                    CheckLine checkLine = CreateExtraBasketLine(orgR);
                    // Fills cells row by row from the current count: 0 goes to (col 0, row 0), 1
                    // to (1, 0), 2 to (0, 1) and 3 to (1, 1).
                    table1.Controls.Add(checkLine, table1.Controls.Count % MaxColumnsCount, table1.Controls.Count / MaxColumnsCount);
                }

                // A single page is shown as a plain header tab; with two or more pages, a bar of
                // check buttons lets the user switch between them.
                tabLines.NavigatorMode = tabLines.Pages.Count > 1 ? NavigatorMode.BarCheckButtonGroupOutside : NavigatorMode.HeaderGroupTab;
                tabLines.SelectedPage = tabLines.Pages.FirstOrDefault();

                // After a reload the fixed line is the selected one.
                CurrentBasketLine = basketLineCurrent;
                CurrentBasketLine.MakeSelected(true);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }



        /// <summary>
        /// Appends one empty check after the existing lines and updates the navigator style, since
        /// the new check may have opened a new page.
        /// </summary>
        public void AddEmpty()
        {
            try
            {
                this.SuspendLayout(true, true);

                RawAddEmpty();

                tabLines.NavigatorMode = tabLines.Pages.Count > 1 ? NavigatorMode.BarCheckButtonGroupOutside : NavigatorMode.HeaderGroupTab;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }


        /// <summary>
        /// Builds the new line in the first free cell of the last page, opening a new page when
        /// that page is full. Returns null when no page or table exists, or when a step throws.
        /// </summary>
        private CheckLine RawAddEmpty()
        {
            try
            {
                KryptonPage lastPage = tabLines.Pages.LastOrDefault();
                if (lastPage == null)
                {
                    return null; // assert false
                }

                // Each extra page holds a single TableLayoutPanel as its first child, as created
                // by CreateExtraPage.
                TableLayoutPanel table = lastPage.HasChildren ? lastPage.Controls[0] as TableLayoutPanel : null;
                if (table == null)
                {
                    return null; // assert false
                }

                if (table.Controls.Count == MaxTableControlsCount)
                {
                    CreateExtraPage(out table);
                }

                // With no existing receipts, the check gets guest 1 of 1 and MaxGuestNr is left
                // alone.
                int guestnr = 1;
                int maxQty = 1;
                IList<Receipts> allReceipts = GetAllReceipts();
                if (allReceipts != null && allReceipts.Count > 0)
                {
                    // Takes the next guest number and widens the guest count of every receipt on
                    // screen when the new number exceeds the smallest count. Example: MaxGuestNr 3
                    // with counts 3 and 4 gives guestnr 4, which is greater than 3, so every
                    // receipt gets guestsqty 4.
                    guestnr = ++MaxGuestNr;
                    maxQty = allReceipts.Min(r => r.guestsqty);
                    if (guestnr > maxQty)
                    {
                        maxQty = guestnr;
                        foreach (Receipts r in allReceipts)
                        {
                            r.guestsqty = maxQty;
                        }
                    }
                }

                // The new purchase receipt copies its price level, session, clock-in, last-open,
                // split number and last session from DbVars.receipt, so that receipt must be set
                // before this runs.
                var receipt = new Receipts(null, Receipts.ReceiptType.Purchase, DbVars.receipt.pricelvl, DbVars.receipt.session, DbVars.receipt.clockin,
                                            DbVars.StartupDesk, false, null, DbVars.receipt.lastopen, null, false)
                {
                    guestnr = guestnr,
                    guestsqty = maxQty,
                    splitnr = DbVars.receipt.splitnr,
                    lastsession = DbVars.receipt.lastsession
                };

                CheckLine linesRight = CreateExtraBasketLine(receipt);
                table.Controls.Add(linesRight, table.Controls.Count % MaxColumnsCount, table.Controls.Count / MaxColumnsCount);

                return linesRight;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null; // assert false
            }
        }

        /// <summary>
        /// Collects the Receipts held in each line's Tag: the fixed slot first, then each page row
        /// by row, left to right. Controls without a Receipts tag are skipped. Returns null on an
        /// exception, so callers must check.
        /// </summary>
        public IList<Receipts> GetAllReceipts()
        {
            try
            {
                IList<Receipts> receipts = new List<Receipts>();

                Control basketLineCurrentRightControl = this.tableAll.GetControlFromPosition(0, 0);
                if (basketLineCurrentRightControl != null)
                {
                    Receipts receipt = basketLineCurrentRightControl.Tag as Receipts;
                    if (receipt != null)
                    {
                        receipts.Add(receipt);
                    }
                }

                foreach (KryptonPage page in tabLines.Pages)
                {
                    TableLayoutPanel table = page.HasChildren ? page.Controls[0] as TableLayoutPanel : null;
                    if (table != null)
                    {
                        // Walks by cell position rather than through Controls, so the order
                        // follows the on-screen layout even after ReplaceBasketLines has swapped
                        // controls.
                        for (int row = 0; row < MaxRowsCount; row++)
                        {
                            for (int col = 0; col < MaxColumnsCount; col++)
                            {
                                Control control = table.GetControlFromPosition(col, row);
                                if (control != null)
                                {
                                    Receipts receipt = control.Tag as Receipts;
                                    if (receipt != null)
                                    {
                                        receipts.Add(receipt);
                                    }
                                }
                            }
                        }
                    }
                }

                return receipts;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null;
            }
        }

        /// <summary>
        /// Same walk and order as GetAllReceipts, but returns the line controls. Each call builds a
        /// fresh list, so callers may remove entries without touching the layout.
        /// </summary>
        private IList<CheckLine> GetAllBasketLines()
        {
            try
            {
                IList<CheckLine> lines = new List<CheckLine>();

                CheckLine basketLineCurrentRightControl = this.tableAll.GetControlFromPosition(0, 0) as CheckLine;
                if (basketLineCurrentRightControl != null)
                {
                    lines.Add(basketLineCurrentRightControl);
                }

                foreach (KryptonPage page in tabLines.Pages)
                {
                    TableLayoutPanel table = page.HasChildren ? page.Controls[0] as TableLayoutPanel : null;

                    if (table != null)
                    {
                        for (int row = 0; row < MaxRowsCount; row++)
                        {
                            for (int col = 0; col < MaxColumnsCount; col++)
                            {
                                CheckLine control = table.GetControlFromPosition(col, row) as CheckLine;
                                if (control != null)
                                {
                                    lines.Add(control);
                                }
                            }
                        }
                    }
                }

                return lines;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null;
            }
        }

        /// <summary>
        /// Maps every active parent item on screen to its receipt at this moment. ToDictionary
        /// throws if the same item appears twice; that exception is not caught here and reaches the
        /// caller's handler. When GetAllReceipts returns null, the map becomes null.
        /// </summary>
        protected void RebuildRitemsMapForAuditTrail()
        {
            RitemsMapBeforeSplitTransfer =
                    GetAllReceipts()
                    ?.SelectMany(r => r.ritems)
                    .Where(i => i.IsActiveStatus && i.IsParent)
                    .ToDictionary(i => i, i => i.receipt);
        }

        /// <summary>
        /// Adds a page titled with the seat range it covers. With 0 pages the title is "2-5"; with
        /// 1 page it is "6-9" (start = pages*4+2, end = (pages+1)*4+1). The new table is returned
        /// through the out parameter, which is left null if creation throws.
        /// </summary>
        private KryptonPage CreateExtraPage(out TableLayoutPanel table)
        {
            table = null;
            try
            {
                int seatNrStart = tabLines.Pages.Count * MaxTableControlsCount + 2;
                int seatNrEnd = (tabLines.Pages.Count + 1) * MaxTableControlsCount + 1;

                var page = KryptonHelper.NewKryptonPageNoMinSize($"{seatNrStart}-{seatNrEnd}");
                table = CreateExtraTableLayoutPanel();
                page.Controls.Add(table);
                tabLines.Pages.Add(page);

                return page;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null;
            }
        }

        /// <summary>
        /// Builds a table with two equal columns and two equal rows (50% each). AddRows would let
        /// it grow, but callers open a new page once it holds four controls.
        /// </summary>
        private TableLayoutPanel CreateExtraTableLayoutPanel()
        {
            try
            {
                var table1 = new TableLayoutPanel
                {
                    Margin = new Padding(0),
                    Dock = DockStyle.Fill,
                    BackColor = System.Drawing.Color.Black,
                    GrowStyle = TableLayoutPanelGrowStyle.AddRows,
                    ColumnCount = MaxColumnsCount
                };

                for (int i = 0; i < MaxColumnsCount; i++)
                {
                    table1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / MaxColumnsCount));
                }

                for (int i = 0; i < MaxRowsCount; i++)
                {
                    table1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / MaxRowsCount));
                }

                return table1;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null;
            }
        }

        /// <summary>
        /// Builds one extra line that fills its cell and is wired to the shared click handler
        /// before its receipt is loaded. Returns null if anything throws.
        /// </summary>
        private CheckLine CreateExtraBasketLine(Receipts extraReceipt)
        {
            try
            {
                CheckLine linesRight = new CheckLine
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                    Margin = new Padding(0),
                    Padding = new Padding(3),
                    TransferItemsMode = TransferItemsMode
                };

                linesRight.BasketDgvClick += basketLineCtrl_BasketDgvClick;

                linesRight.Reload(extraReceipt);

                return linesRight;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return null;
            }
        }

        /// <summary>
        /// Handles a click on any line's grid. The owner panel's mode flags are read before the try
        /// block so the finally block can use them even after a failure. Select mode does not pick
        /// a handler; it only changes how the selection is restored afterwards.
        /// </summary>
        private void basketLineCtrl_BasketDgvClick(object sender, EventArgs e)
        {
            CheckLine clickedBasketLine = null;
            CheckLine prevBasketLine = null;
            bool success = false;

            bool isSelectMode = OwnerMainPanel != null && OwnerMainPanel.IsSelectMode;
            bool isCombineMode = OwnerMainPanel != null && OwnerMainPanel.IsCombineMode;
            bool isSplitItemMode = OwnerMainPanel != null && OwnerMainPanel.IsSplitItemMode;
            bool isUnsplitItemMode = OwnerMainPanel != null && OwnerMainPanel.IsUnsplitItemMode;

            try
            {
                this.SuspendLayout(true, true);

                clickedBasketLine = sender as CheckLine;
                if (clickedBasketLine == null)
                {
                    return;
                }

                // Captured before the handlers run, because this line is the source for a move or
                // split and is deselected at the end.
                prevBasketLine = CurrentBasketLine;

                if (isSplitItemMode)
                {
                    // Split mode splits only the items selected on the previous line into the
                    // clicked line.
                    success = HandleSplit(new List<CheckLine> { clickedBasketLine }, prevBasketLine, false);
                }
                else if (isUnsplitItemMode)
                {
                    success = HandleUnsplit(clickedBasketLine);
                }
                else
                {
                    success = HandleMove(clickedBasketLine, prevBasketLine);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
            }
            finally
            {
                if (clickedBasketLine != null)
                {
                    if (isSelectMode)
                    {
                        // After a successful move in select mode, the two references are swapped
                        // so the selection returns to the source line, whose first row is then
                        // selected. Without the swap, the destination would become current.
                        if (success)
                        {
                            var sourceBasketLine = clickedBasketLine;
                            clickedBasketLine = prevBasketLine;
                            prevBasketLine = sourceBasketLine;
                            clickedBasketLine.BasketCtrl.Dgv.SelectFirstRow();
                            clickedBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                        }
                        else
                        {
                            // A failed action leaves the clicked line selected but clears its row
                            // highlights.
                            clickedBasketLine.BasketCtrl.Dgv.HighlightNone();
                        }
                    }
                    else if (isCombineMode)
                    {
                        // Combine mode highlights every row of the clicked line.
                        clickedBasketLine.BasketCtrl.Dgv.HighlightAll();
                        clickedBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                    }
                    else if (isSplitItemMode)
                    {
                        // Same swap as in select mode: the line items were split from stays
                        // current, so repeated clicks keep splitting from it.
                        if (success)
                        {
                            var sourceBasketLine = clickedBasketLine;
                            clickedBasketLine = prevBasketLine;
                            prevBasketLine = sourceBasketLine;
                            clickedBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                        }
                    }
                    else if (isUnsplitItemMode)
                    {
                        clickedBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                    }
                    else
                    {
                        if (success)
                        {
                            clickedBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                        }
                    }
                    clickedBasketLine.MakeSelected(true);
                }

                // The line that did not end up current is deselected and its grid cursor cleared;
                // nothing happens if both references are the same line.
                if (prevBasketLine != null && clickedBasketLine != prevBasketLine)
                {
                    prevBasketLine.BasketCtrl.Dgv.CurrentCell = null;
                    prevBasketLine.MakeSelected(false);
                }

                CurrentBasketLine = clickedBasketLine;

                this.ResumeLayout(true, true);
            }
        }

        /// <summary>
        /// Moves the items selected on prevBasketLine, with their child items, onto the clicked
        /// line's receipt. Returns false when there is no distinct source, nothing is selected, or
        /// either grid lacks a Receipts tag.
        /// </summary>
        private bool HandleMove(CheckLine newBasketLine, CheckLine prevBasketLine)
        {
            try
            {
                if (prevBasketLine == null) return false;
                if (newBasketLine == prevBasketLine) return false;
                if (prevBasketLine.BasketCtrl.CurrentRItems == null || prevBasketLine.BasketCtrl.CurrentRItems.Count == 0) return false;

                Receipts prevReceipt = prevBasketLine.BasketCtrl.Dgv.Tag as Receipts;
                Receipts newReceipt = newBasketLine.BasketCtrl.Dgv.Tag as Receipts;
                if (prevReceipt == null || newReceipt == null) return false;

                DateTime clockNowSql = ClockHelper.ClockSqlUTC;

                // Snapshot of the selected active parent items, so the receipts' item collections
                // can change inside the loop; taken in displayweight order so they are appended to
                // the destination in that order.
                IList<RItems> toBeMovedRitems = prevBasketLine.BasketCtrl.CurrentRItems.Where(i => i.IsActiveStatus && i.IsParent).OrderBy(i => i.displayweight).ToList();


                foreach (RItems ri in toBeMovedRitems)
                {
                    prevReceipt.ritems.Remove(ri);
                    newReceipt.ritems.Add(ri);
                    ri.receipt = newReceipt;
                    // Each moved item takes the destination's NextRItemDisplayWeight as it is
                    // added, and its seat becomes the destination's guest number.
                    ri.displayweight = newReceipt.NextRItemDisplayWeight;
                    ri.seatnr = newReceipt.guestnr;
                    ri.modified = clockNowSql;
                    // Child items travel with their parent and get the same receipt, seat and
                    // timestamp.
                    if (ri.childritems != null)
                    {
                        foreach (RItems sub in ri.childritems)
                        {
                            prevReceipt.ritems.Remove(sub);
                            newReceipt.ritems.Add(sub);
                            sub.receipt = newReceipt;
                            sub.displayweight = newReceipt.NextRItemDisplayWeight;
                            sub.seatnr = newReceipt.guestnr;
                            sub.modified = clockNowSql;
                        }
                    }
                }

                prevReceipt.CalculateTotals(null);
                newReceipt.CalculateTotals(null);

                // Both selections are cleared before reloading, so the moved items are no longer
                // marked as selected on either line.
                prevBasketLine.BasketCtrl.CurrentRItems.Clear();
                newBasketLine.BasketCtrl.CurrentRItems.Clear();

                newBasketLine.Reload(newReceipt);
                prevBasketLine.Reload(prevReceipt);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
        }

        /// <summary>
        /// Merges every piece of one split item back into the item under the clicked line's current
        /// row. The row's item must carry a splitnr, and the grid must be tagged with a Receipts.
        /// </summary>
        private bool HandleUnsplit(CheckLine newBasketLine)
        {
            try
            {
                if (newBasketLine.BasketCtrl.Dgv.CurrentRow == null) return false;
                RItems newRItem = newBasketLine.BasketCtrl.Dgv.CurrentRow.Tag as RItems;
                if (newRItem == null) return false;
                if (newRItem.splitnr == null) return false;
                if (!(newBasketLine.BasketCtrl.Dgv.Tag is Receipts)) return false;

                var basketLines = GetAllBasketLines();
                if (basketLines == null || basketLines.Count == 0) return false;

                List<RItems> selectedRitems = new List<RItems>();
                // The index advances only when the entry is kept, because RemoveAt shifts later
                // entries down. A line is dropped from the refresh list when it holds no other
                // piece of this split, unless it is the clicked line.
                for (int i = 0; i < basketLines.Count;)
                {
                    CheckLine basketLine = basketLines[i];

                    var ritems = ((Receipts)basketLine.Tag).ritems.Where(r => r.IsActiveStatus && r.IsParent &&
                                                                                   (r.splitnr == newRItem.splitnr) && r != newRItem)
                                                                  .ToList();
                    if (ritems.Count > 0)
                    {
                        selectedRitems.AddRange(ritems);
                    }
                    else if (basketLine != newBasketLine)
                    {
                        basketLines.RemoveAt(i);
                        continue;
                    }

                    i++;
                }

                DateTime clockNowSql = ClockHelper.ClockSqlUTC;

                // Kept so the child items can be rescaled from the old total to the merged total.
                decimal initialTotalMeasure = newRItem.total_measure;

                // Each other piece adds its measure to the clicked item and is removed from its
                // own receipt, together with its children; all of them are recorded in
                // RemovedRItems. Example: pieces 0.333, 0.333 and 0.334, with the first clicked,
                // merge into 1.000.
                foreach (RItems preExistingRitem in selectedRitems)
                {
                    newRItem.total_measure += preExistingRitem.total_measure;
                    RemovedRItems.Add(preExistingRitem);

                    Receipts clonedOldReceipt = preExistingRitem.receipt;
                    clonedOldReceipt.ritems.Remove(preExistingRitem);
                    if (preExistingRitem.HasChilds)
                    {
                        RemovedRItems.AddRange(preExistingRitem.childritems);
                        clonedOldReceipt.ritems.ExceptWith(preExistingRitem.childritems);
                    }
                }

                // Children are rescaled before the parent's measure is applied, then the parent is
                // forced to the merged total and its totals are recalculated.
                RItems.ChangeChildsTotalMeasure(null, initialTotalMeasure, newRItem.total_measure, newRItem, false);
                newRItem.ChangeTotalMeasure(newRItem.total_measure, validateOnly: false, forcedChange: true, calculateTotals: true);

                // Clearing splitnr makes the merged item an ordinary item again, so it can be
                // split afresh.
                newRItem.splitnr = null;
                newRItem.modified = clockNowSql;

                foreach (CheckLine basketLine in basketLines)
                {
                    Receipts receipt = (Receipts)basketLine.Tag;
                    receipt.CalculateTotals(null);
                    basketLine.BasketCtrl.CurrentRItems.Clear();
                    basketLine.Reload(receipt);
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
        }

        /// <summary>
        /// Splits source items from prevBasketLine into each target line. With
        /// takeAllFromPrevBasketLine set, the source is every active parent item on that line;
        /// otherwise it is the line's selected items. Returns false unless at least one target
        /// differs from the source and the screen holds more than one line.
        /// </summary>
        private bool HandleSplit(IList<CheckLine> newBasketLines, CheckLine prevBasketLine, bool takeAllFromPrevBasketLine)
        {
            try
            {
                if (prevBasketLine == null || newBasketLines == null || newBasketLines.Count == 0 || newBasketLines.All(b => b == prevBasketLine)) return false;

                Receipts prevReceipt = prevBasketLine.BasketCtrl.Dgv.Tag as Receipts;
                if (prevReceipt == null || prevReceipt.ritems.IsEmpty()) return false;

                IList<RItems> prevRitems = takeAllFromPrevBasketLine ? prevReceipt.ritems.Where(i => i.IsActiveStatus && i.IsParent).ToList()
                                                                    : prevBasketLine.BasketCtrl.CurrentRItems;
                if (prevRitems == null || prevRitems.Count == 0) return false;

                var basketLines = GetAllBasketLines();
                if (basketLines == null || basketLines.Count <= 1) return false; //nothing to add

                // Lines that need totals recalculated and a reload at the end; the source line is
                // always among them.
                var lineReceipts = new List<CheckLine> { prevBasketLine };

                DateTime clockNowSql = ClockHelper.ClockSqlUTC;

                foreach (CheckLine newBasketLine in newBasketLines) //each new basket line that Is NOT prevBasketLine
                {
                    if (newBasketLine == prevBasketLine) continue;

                    Receipts newReceipt = newBasketLine.BasketCtrl.Dgv.Tag as Receipts;
                    if (newReceipt == null) continue;

                    lineReceipts.Add(newBasketLine);

                    foreach (RItems prevRItem in prevRitems.Where(i => i.IsActiveStatus && i.IsParent).OrderBy(i => i.displayweight)) //each prev basket line's ritem to be added to new basket line
                    {
                        // An item already in a split keeps its split id, so all pieces stay
                        // linked; an unsplit item starts a new split.
                        var splitnr = prevRItem.splitnr ?? Guid.NewGuid();
                        var toBeSplittedRitems = new List<RItems>();

                        if (prevRItem.splitnr != null)
                        {
                            bool toBeCancelled = false;

                            // Gathers the existing pieces of this split from every line. If the
                            // target already holds one, this item is skipped for this target, so a
                            // line never gets two pieces of the same split.
                            foreach (CheckLine basketLine in basketLines)
                            {
                                IList<RItems> ritems = ((Receipts)basketLine.Tag).ritems.Where(r => r.IsActiveStatus && r.IsParent &&
                                                                                                   (
                                                                                                    (r.splitnr == null && prevRItem.splitnr == null) ||
                                                                                                    (r.splitnr == prevRItem.splitnr)
                                                                                                   )
                                                                                              ).ToList();
                                if (ritems.Count > 0)
                                {
                                    if (basketLine == newBasketLine)
                                    {
                                        toBeCancelled = true;
                                        break;
                                    }
                                    else
                                    {
                                        toBeSplittedRitems.AddRange(ritems);
                                        if (!lineReceipts.Contains(basketLine))
                                        {
                                            lineReceipts.Add(basketLine);
                                        }
                                    }
                                }
                            }

                            if (toBeCancelled)
                            {
                                continue;
                            }
                        }

                        // An unsplit item has no pieces yet, so the source item itself becomes the
                        // first piece to share its measure.
                        if (!toBeSplittedRitems.Contains(prevRItem))
                        {
                            toBeSplittedRitems.Add(prevRItem);
                        }

                        // The measure is shared among the existing pieces plus one new piece,
                        // rounded to three decimals. Example: an unsplit item of 3 gives count 1,
                        // so avg = 3/2 = 1.5, and the source keeps 1.5.
                        decimal totalSum = toBeSplittedRitems.Sum(r => r.total_measure);
                        decimal avg = totalSum / (toBeSplittedRitems.Count + 1);
                        avg = Math.Round(avg, 3);

                        foreach (RItems basketLineItem in toBeSplittedRitems)
                        {
                            var trueTotalMeasure = basketLineItem.total_measure;
                            RItems.ChangeChildsTotalMeasure(null, trueTotalMeasure, avg, basketLineItem, false);
                            basketLineItem.ChangeTotalMeasure(avg, validateOnly: false, forcedChange: true, calculateTotals: true);

                            basketLineItem.splitnr = splitnr;
                            basketLineItem.modified = clockNowSql;
                        }

                        // The new piece, copied from the source item with its active children, is
                        // made for the target receipt and placed on the target's seat.
                        var evenlySplittedRItem = prevRItem.ShallowCopy(zeroId: true, zeroSharedCollections: true, cloneChilds: true, cloneOnlyActiveChilds: true, destReceipt: newReceipt);
                        evenlySplittedRItem.seatnr = newReceipt.guestnr;
                        // The new piece takes whatever the rounded shares leave, so the pieces
                        // still add up to totalSum. Example: two existing pieces totalling 1 give
                        // avg 1/3, rounded to 0.333, and a remainder of 1 - 0.666 = 0.334.
                        decimal remainder = totalSum - (avg * toBeSplittedRitems.Count);

                        var evenlySplittedTotalMeasure = evenlySplittedRItem.total_measure;
                        RItems.ChangeChildsTotalMeasure(null, evenlySplittedTotalMeasure, remainder, evenlySplittedRItem, false);
                        evenlySplittedRItem.ChangeTotalMeasure(remainder, validateOnly: false, forcedChange: true, calculateTotals: true);

                        evenlySplittedRItem.splitnr = splitnr;
                        evenlySplittedRItem.modified = clockNowSql;
                    }
                }

                foreach (CheckLine basketLine in lineReceipts)
                {
                    Receipts receipt = (Receipts)basketLine.Tag;
                    receipt.CalculateTotals(null);
                    // The source line's selection is left in place; every other refreshed line has
                    // its selection cleared.
                    if (basketLine != prevBasketLine)
                    {
                        basketLine.BasketCtrl.CurrentRItems.Clear();
                    }
                    basketLine.Reload(receipt);
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
        }

        /// <summary>
        /// Swaps the screen positions of the two lines whose Tag is exactly fromReceipt and
        /// toReceipt, matched by reference. They may sit in the fixed slot, on one page or on two
        /// different pages. Returns false when the receipts are null or equal, or when either line
        /// is not found.
        /// </summary>
        public bool ReplaceBasketLines(Receipts fromReceipt, Receipts toReceipt)
        {
            try
            {
                this.SuspendLayout(true, true);

                if (fromReceipt == null || toReceipt == null || fromReceipt == toReceipt) return false;

                CheckLine fromBasketLine = null, toBasketLine = null;
                TableLayoutPanel fromTable = null, toTable = null;

                // The fixed slot can match only one of the two receipts; the other is searched for
                // on the pages.
                CheckLine basketLineCurrentRightControl = tableAll.GetControlFromPosition(0, 0) as CheckLine;
                if (basketLineCurrentRightControl != null)
                {
                    if (basketLineCurrentRightControl.Tag == fromReceipt)
                    {
                        fromBasketLine = basketLineCurrentRightControl;
                        fromTable = tableAll;
                    }
                    else if (basketLineCurrentRightControl.Tag == toReceipt)
                    {
                        toBasketLine = basketLineCurrentRightControl;
                        toTable = tableAll;
                    }
                }

                foreach (KryptonPage page in tabLines.Pages)
                {
                    var table1 = page.HasChildren ? page.Controls[0] as TableLayoutPanel : null;
                    if (table1 != null)
                    {
                        foreach (CheckLine basketLine in table1.Controls.OfType<CheckLine>())
                        {
                            if (basketLine.Tag == fromReceipt)
                            {
                                fromBasketLine = basketLine;
                                fromTable = table1;
                            }
                            else if (basketLine.Tag == toReceipt)
                            {
                                toBasketLine = basketLine;
                                toTable = table1;
                            }

                            if (fromBasketLine != null && toBasketLine != null)
                                break;
                        }

                        if (fromBasketLine != null && toBasketLine != null)
                            break;
                    }
                }

                if (fromBasketLine == null || fromTable == null || toBasketLine == null || toTable == null)
                    return false; //assert false

                // Positions are read before the controls are removed, since a removed control no
                // longer has a cell.
                TableLayoutPanelCellPosition fromPos = fromTable.GetPositionFromControl(fromBasketLine);
                TableLayoutPanelCellPosition toPos = toTable.GetPositionFromControl(toBasketLine);

                fromTable.Controls.Remove(fromBasketLine);
                toTable.Controls.Remove(toBasketLine);

                // If a paged line lands in the fixed slot, the next Reload puts basketLineCurrent
                // back there.
                fromTable.Controls.Add(toBasketLine, fromPos.Column, fromPos.Row);
                toTable.Controls.Add(fromBasketLine, toPos.Column, toPos.Row);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }

        /// <summary>
        /// Moves every active parent item, with its children, from all other lines onto the current
        /// line's receipt. Each emptied line is recalculated and reloaded, and the current line is
        /// refreshed last. Returns false with no current line or with one line or fewer.
        /// </summary>
        public bool CombineAll()
        {
            try
            {
                this.SuspendLayout(true, true);

                if (CurrentBasketLine == null) return false;

                IList<CheckLine> basketLines = GetAllBasketLines();
                if (basketLines == null || basketLines.Count <= 1) return false;

                Receipts receipt = CurrentBasketLine.BasketCtrl.Dgv.Tag as Receipts;
                if (receipt == null) return false;

                DateTime clockNowSql = ClockHelper.ClockSqlUTC;

                foreach (CheckLine basketLine in basketLines)
                {
                    if (basketLine == CurrentBasketLine) continue;

                    Receipts receiptInSplit = basketLine.BasketCtrl.Dgv.Tag as Receipts;
                    if (receiptInSplit == null) continue;

                    foreach (RItems ri in receiptInSplit.ritems.Where(i => i.IsActiveStatus && i.IsParent).OrderBy(i => i.displayweight))
                    {
                        receiptInSplit.ritems.Remove(ri);
                        receipt.ritems.Add(ri);
                        ri.receipt = receipt;
                        // Items take the current receipt's next display weight and its guest
                        // number as the seat, in the order of their old display weights.
                        ri.displayweight = receipt.NextRItemDisplayWeight;
                        ri.seatnr = receipt.guestnr;
                        ri.modified = clockNowSql;
                        if (ri.childritems != null)
                        {
                            foreach (RItems sub in ri.childritems)
                            {
                                receiptInSplit.ritems.Remove(sub);
                                receipt.ritems.Add(sub);
                                sub.receipt = receipt;
                                sub.displayweight = receipt.NextRItemDisplayWeight;
                                sub.seatnr = receipt.guestnr;
                                sub.modified = clockNowSql;
                            }
                        }
                    }

                    receiptInSplit.CalculateTotals(null);
                    basketLine.BasketCtrl.CurrentRItems.Clear();
                    basketLine.Reload(receiptInSplit);
                }

                receipt.CalculateTotals(null);
                CurrentBasketLine.BasketCtrl.CurrentRItems.Clear();
                CurrentBasketLine.Reload(receipt);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }

        /// <summary>
        /// Asks how many guests should share the check, matches the number of lines to that answer,
        /// then splits every item of the current line evenly across those lines through
        /// HandleSplit.
        /// </summary>
        public bool SplitEvenly()
        {
            const int minUnits = 2;
            try
            {
                this.SuspendLayout(true, true);

                if (CurrentBasketLine == null) return false;

                var basketLines = GetAllBasketLines();
                if (basketLines == null || basketLines.Count == 0) return false;

                // The popup result is cast to a nullable int; a cancelled or too small answer
                // (null, or 1 or less) ends the method without changes.
                int? nrOfGuests = (int?)DecimalForm.ShowPopup("How many guests?", "0", basketLines.Count, minUnits, null, false, false, true);
                if (nrOfGuests == null || nrOfGuests <= 1) return false;


                // Fewer guests than checks drops the last other checks from the split; more guests adds
                // empty checks until the count matches.
                if (nrOfGuests < basketLines.Count)
                {
                    while (nrOfGuests < basketLines.Count)
                    {
                        // Lines removed here are only left out of the split; their controls stay
                        // on screen. The current line is never removed.
                        basketLines.Remove(basketLines.Last(b => b != CurrentBasketLine));
                    }
                }
                else if (nrOfGuests > basketLines.Count)
                {
                    // Adds one empty check for each missing guest. Example: 3 lines and an answer
                    // of 5 add two empty checks.
                    for (int i = basketLines.Count; i < nrOfGuests; i++)
                    {
                        basketLines.Add(RawAddEmpty());
                    }

                    // New checks may have opened a second page, so the navigator style is
                    // recomputed here.
                    tabLines.NavigatorMode = tabLines.Pages.Count > 1 ? NavigatorMode.BarCheckButtonGroupOutside : NavigatorMode.HeaderGroupTab;
                }

                return this.HandleSplit(basketLines, CurrentBasketLine, true);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(CheckLines));
                return false;
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }


        /// <summary>
        /// Unsubscribes from the owner panel and frees its split-lines slot when this instance
        /// holds it, so a disposed control is not reloaded or referenced later.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (OwnerMainPanel != null)
            {
                OwnerMainPanel.ActivateMainPanel -= Events_ActivateMainPanel;

                if (OwnerMainPanel.CurrentSplitLines == this)
                {
                    OwnerMainPanel.CurrentSplitLines = null;
                }
            }


            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
