/*
 * Unit tests of the till's WinForms controls that need no database: receipts and items are built
 * in memory, the basket grid and check lines are reloaded from them, and the keyboard number boxes
 * and the decimal popup are checked against their parsing and validation switches. The Item helper
 * links each item to its receipt in both directions, Names reads the grid back as strings, and
 * TapDgv routes a row tap through the grid's own cell-click handling.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GUIs.Common.Order;
using GUIs.Common.Popup;
using GUIs.Common.Split;
using GUIs.Keyboard;
using StandardDataDb.Entities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The 007 controls that screens rest on: the receipt basket and the split check lines, and
    /// the number parsing of the keyboard inputs.
    /// </summary>
    public class GUIsTests
    {
        /// <summary>
        /// xUnit constructs the class anew for each test, so this runs before every one of them.
        /// </summary>
        public GUIsTests()
        {
            // With the invariant culture "1.5" parses and the "0.00" format prints with a dot;
            // under a culture with a decimal comma the decimal cases would read differently.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Sets the back-reference to the receipt and adds the item to receipt.ritems, so both
        /// sides agree as the controls expect; displayweight sets the order the basket shows rows
        /// in (A with 1 before B with 2), and every item costs 1.
        /// </summary>
        private static RItems Item(Receipts receipt, string name, int weight, bool voided = false)
        {
            var ritem = new RItems { articlename = name, displayweight = weight, total_brutto = 1, receipt = receipt };
            if (voided)
                ritem.statusEnum = RItems.RItemStatus.Voided;
            receipt.ritems.Add(ritem);
            return ritem;
        }

        /// <summary>
        /// Reads the colName cell of each row in row order; an empty grid gives an empty array.
        /// </summary>
        private static string[] Names(ReceiptBasketCtrl ctrl) =>
            ctrl.Dgv.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colName"].Value).ToArray();

        // A basket tap goes through the grid's cell-click handling.
        private class TapDgv : ReceiptBasketDataGridView
        {
            /// <summary>
            /// The click handler takes no row argument, so the tapped row is given to it through
            /// CurrentCell.
            /// </summary>
            public void Tap(int row)
            {
                CurrentCell = Rows[row].Cells[0];
                HandleOnCellClick();
            }
        }

        [Fact]
        public void Basket_ShowsActiveParentItemsInDisplayOrder_VoidedOnlyOnRequest()
        {
            var receipt = new Receipts();
            var b = Item(receipt, "B", 2);
            var a = Item(receipt, "A", 1);
            Item(receipt, "V", 0, voided: true);
            var child = Item(receipt, "child", 3);
            // Linked to A, the child counts as a sub-item and gets no row of its own in either
            // listing.
            child.parentritem = a;

            using (var ctrl = new ReceiptBasketCtrl())
            {
                // The default reload hides the voided item, and the grid's Tag holds the receipt
                // that was loaded.
                ctrl.Reload(receipt);
                Assert.Equal(new[] { "A", "B" }, Names(ctrl));
                Assert.Same(receipt, ctrl.Dgv.Tag);

                // Through the grid's own Reload the voided item appears, named with " (VOID)", and
                // first because its display weight 0 is the lowest.
                ctrl.Dgv.Reload(receipt, null, false, showVoidedRItems: true);
                Assert.Equal(new[] { "V (VOID)", "A", "B" }, Names(ctrl));

                // A null receipt clears the rows rather than failing.
                ctrl.Reload(null);
                Assert.Empty(Names(ctrl));
            }
        }

        [Fact]
        public void Basket_Highlight_FollowsTapsAllNoneAndReloads()
        {
            var receipt = new Receipts();
            var a = Item(receipt, "A", 1);
            var b = Item(receipt, "B", 2);
            var dgv = new TapDgv();
            // The grid gets the colName column and no new-row line here, so its rows are item rows
            // only.
            dgv.Columns.Add("colName", "Item");
            dgv.AllowUserToAddRows = false;
            using (var form = new Form())
            {
                form.Controls.Add(dgv);
                form.Show();
                dgv.Reload(receipt, null);

                // Row 1 is B; the first tap makes it the only current item and colours it yellow,
                // and a second tap on the same row takes it off again.
                dgv.Tap(1);
                Assert.Equal(new[] { b }, dgv.CurrentRItems);
                Assert.Equal(Color.Yellow, dgv.Rows[1].DefaultCellStyle.BackColor);
                dgv.Tap(1);
                Assert.Empty(dgv.CurrentRItems);

                dgv.HighlightAll();
                Assert.Equal(2, dgv.CurrentRItems.Count);
                // An item gone from the receipt leaves the highlight on the next reload.
                receipt.ritems.Remove(b);
                dgv.Reload(receipt, null);
                Assert.Equal(new[] { a }, dgv.CurrentRItems);
                dgv.HighlightNone();
                Assert.Empty(dgv.CurrentRItems);

                // A voided row shown first is skipped: only active items can be selected.
                Item(receipt, "V", 0, voided: true);
                // V, with weight 0, sorts into row 0; SelectFirstRow passes over it and lands on
                // A.
                dgv.Reload(receipt, null, showVoidedRItems: true);
                dgv.SelectFirstRow();
                Assert.Equal(new[] { a }, dgv.CurrentRItems);
            }
        }

        [Fact]
        public void CheckLine_ShowsItsReceiptAndMarksSelection()
        {
            var receipt = new Receipts { guestnr = 2 };
            Item(receipt, "A", 1);
            // Black is set first so the test can check that deselecting brings back the line's own
            // colour.
            using (var line = new CheckLine { BackColor = Color.Black })
            {
                line.Reload(receipt);
                Assert.Same(receipt, line.Tag);
                Assert.Equal(new[] { "A" }, Names(line.BasketCtrl));
                line.MakeSelected(true);
                Assert.True(line.IsSelected);
                line.MakeSelected(false);
                Assert.Equal(Color.Black, line.BackColor);
            }
        }

        [Fact]
        public void CheckLines_TapOnAnotherCheck_MovesTheHighlightedItems()
        {
            var from = new Receipts { guestnr = 1 };
            var a = Item(from, "A", 1);
            var b = Item(from, "B", 2);
            var to = new Receipts { guestnr = 2 };
            using (var lines = new CheckLines())
            {
                // The two lines are not added to the CheckLines control; the move works through
                // their receipts and the current line.
                var fromLine = new CheckLine();
                var toLine = new CheckLine();
                fromLine.Reload(from);
                toLine.Reload(to);
                // A is highlighted by adding it to CurrentRItems directly rather than by tapping.
                fromLine.BasketCtrl.CurrentRItems.Add(a);
                lines.CurrentBasketLine = fromLine;

                // The handler is private, so reflection calls it as if the target line's basket
                // had been clicked, with that line as sender.
                typeof(CheckLines).GetMethod("basketLineCtrl_BasketDgvClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(lines, new object[] { toLine, EventArgs.Empty });

                // After the move A has left the source receipt, joined the target, points at it,
                // took the target's guestnr 2 as its seat, shows in its grid, and the tapped line
                // is now current and selected.
                Assert.Equal(new[] { b }, from.ritems);
                Assert.Equal(new[] { a }, to.ritems);
                Assert.Same(to, a.receipt);
                Assert.Equal(2, a.seatnr);
                Assert.Equal(new[] { "A" }, Names(toLine.BasketCtrl));
                Assert.Same(toLine, lines.CurrentBasketLine);
                Assert.True(toLine.IsSelected);
            }
        }

        [Theory]
        [InlineData("12", false, false, null, 12.0)]
        [InlineData("", false, false, null, null)]
        [InlineData("-5", false, false, null, null)]
        [InlineData("-5", true, false, null, -5.0)]
        [InlineData("1.5", false, false, null, null)]
        [InlineData("1.5", false, true, null, 1.5)]
        [InlineData("150", false, false, 100.0, 100.0)]
        public void NumericTextBox_ReadsTheNumberItsSwitchesAllow(string text, bool negative, bool decimals, double? max, double? expected)
        {
            // DecimalMin is -1000 in every row, so only AllowNegativeSign decides whether "-5" is
            // read; "150" over a maximum of 100 comes back as 100 rather than null, and Text is
            // assigned after the switches because initializers run in written order.
            using (var tb = new NumericTextBoxKB { AllowNegativeSign = negative, AllowDecimalSeparator = decimals, DecimalMax = (decimal?)max, DecimalMin = 0 - 1000, Text = text })
            {
                Assert.Equal((decimal?)expected, tb.Decimal);
            }
        }

        [Fact]
        public void NumericTextBoxes_IntegerFormatAndTypedCharacters()
        {
            using (var tb = new NumericTextBoxKB())
            using (var dec = new DecimalTextBoxKB { TextFormat = "0.00" })
            {
                tb.Text = "7";
                Assert.Equal(7, tb.Integer);
                tb.Text = "x";
                Assert.Null(tb.Integer);
                // With default switches the box takes digits and backspace but neither a decimal
                // point nor a minus sign.
                Assert.True(tb.IsCharAllowed('5'));
                Assert.True(tb.IsCharAllowed('\b'));
                Assert.False(tb.IsCharAllowed('.'));
                Assert.False(tb.IsCharAllowed('-'));

                // Setting Decimal writes Text through TextFormat: 1.5 with "0.00" gives "1.50".
                dec.Decimal = 1.5m;
                Assert.Equal("1.50", dec.Text);
                // Integer gives null for "2.5" even when decimals are allowed.
                Assert.Null(new NumericTextBoxKB { Text = "2.5", AllowDecimalSeparator = true }.Integer);
                Assert.True(dec.IsCharAllowed('.'));
            }
        }

        [Fact]
        public void DecimalForm_TakesOnlyNumbersWithinItsRules()
        {
            using (var form = new DecimalForm("Guests", "0", null, 1, 10, canBeNegative: false, canBeZero: false, canBePositive: true))
            {
                // Validate returns null for an accepted value and something non-null otherwise; 5
                // is positive and within 1 to 10.
                Assert.Null(form.Validate(5));
                // Null, zero (canBeZero false), a negative and 11 above the maximum of 10 are
                // refused.
                Assert.NotNull(form.Validate(null));
                Assert.NotNull(form.Validate(0));
                Assert.NotNull(form.Validate(-1));
                Assert.NotNull(form.Validate(11));
            }
            using (var form = new DecimalForm("Refund", "0.00", null, null, null, canBeNegative: true, canBeZero: true, canBePositive: false))
            {
                // With no bounds the sign flags alone decide: -2.5 passes, 3 is refused because
                // positives are not allowed.
                Assert.Null(form.Validate(-2.5m));
                Assert.NotNull(form.Validate(3));
            }
        }
    }
}
