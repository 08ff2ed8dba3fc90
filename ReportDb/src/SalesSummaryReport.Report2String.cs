/*
 * Renders the sales summary as fixed-width text. The base header comes first, then every section
 * whose Show…_Receipt flag is set, in the fixed order of the code, then the base footer. Each
 * section reads collections and totals exposed by the report's members and only sorts, groups,
 * formats and sums them. Section headings and total lines go through Print2String with the
 * caller's ltype, while plain rows are laid out for 42-character lines to match the separator
 * rules. If any exception occurs while building the text, the method returns null instead of a
 * partial report.
 */
using System;
using System.Linq;
using System.Text;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        /// <summary>
        /// Builds the whole report in one StringBuilder. ltype is passed to every Print2String call
        /// and to both base calls, so headings and the footer match the requested output. The order
        /// of the blocks below is the print order, so moving a block moves that section on the
        /// printout.
        /// </summary>
        public override string Report2String(LType ltype)
        {
            try
            {
                // T collects every piece of text in order, and nothing leaves the method until the
                // final ToString. An exception part-way through therefore produces no partial
                // output.
                var T = new StringBuilder();

                // The base header goes first and Report2String_End closes the report at the end,
                // so every section must stay between those two calls.
                T.Append(base.Report2String(ltype));

                if (ShowPendingSales_Receipt)
                {
                    T.Append(Print2String.GenTextB("PENDING SALES\n", ltype));
                    T.Append("==========================================\n");

                    // OrderBy before GroupBy sets the group order. LINQ GroupBy yields groups in
                    // the order their keys first appear and keeps source order inside each group,
                    // so users come out sorted by name. Grouping is by id, so two users with the
                    // same name still get separate blocks. Each block is labelled from its first
                    // row, and a group is never empty, so First always finds a row.
                    foreach (var userGroup in PendingSums.OrderBy(v => v.receipt_UserName).GroupBy(v => v.receipt_UserId))
                    {
                        T.AppendFormat("user {0}:\n", userGroup.First().receipt_UserName);
                        // The header and rows share column widths 20+8+14 = 42, the width of the
                        // separator lines.
                        T.AppendFormat("{0,-20}{1,8}{2,14}\n", "Date Opened", "Table", "Total");
                        foreach (var p in userGroup.OrderBy(v => v.receipt_createdLocal))
                        {
                            // Format g prints the local creation time as a short date and time in
                            // the current culture. The table name is passed through Truncate(8)
                            // for its 8-wide column, since alignment only pads and never cuts
                            // text.
                            T.AppendFormat("{0,-20:g}{1,8}{2,14:0.00}\n", p.receipt_createdLocal, p.receipt_DeskAndSeatName.Truncate(8), p.receipt_total_brutto);
                        }
                    }
                    T.Append("------------------------------------------\n");
                    // The label is padded to 29 and the sum right-aligned in 13, making a 42-wide
                    // line. For example, a sum of 1234.5 prints as 1234.50 after six spaces.
                    // Summing an empty PendingSums gives 0.00, so the total line appears even when
                    // there are no pending sales.
                    T.Append(Print2String.GenTextB($"{"PENDING SALES TOTAL",-29}{PendingSums.Sum(v => v.receipt_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // The header widths 6+10+13+13 = 42 line up with the row format below. Payment
                    // is left-aligned and the two amounts are right-aligned.
                    T.Append($"{"Qty",-6}{"Payment",-10}{"Total",13}{"Gratuity",13}\n");
                    T.Append("------------------------------------------\n");
                    // Only the Values of the keyed PaymentSums are used. Rows are sorted by
                    // payment name rather than taken in dictionary order.
                    foreach (var p in PaymentSums.Values.OrderBy(p => p.name))
                    {
                        T.AppendFormat("{0,-6}{1,-10}{2,13:0.00}{3,13:0.00}\n", p.qty, p.name.Truncate(10), p.amount_brutto, p.tip_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    // The label is padded to 16 so that the two sums fall under the Total and
                    // Gratuity columns, which start after 6+10 = 16 characters.
                    T.Append(Print2String.GenTextB($"{"PAYMENTS TOTAL",-16}{PaymentSums.Values.Sum(p => p.amount_brutto),13:0.00}{PaymentSums.Values.Sum(p => p.tip_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                    
                    // The revenue block follows the payment table under the same flag. It prints
                    // totals as they are held and does not derive them from PaymentSums.
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "Revenue", RevenuesTotalBrutto);
                    // The two sub-lines are indented three spaces and left-align their amount in a
                    // 23-wide field, so the amount sits just after the label instead of in the
                    // right-hand column.
                    T.AppendFormat("   {0,-16}{1,-23:0.00}\n", "Tax Amount", RevenuesTotalTaxAmount);
                    T.AppendFormat("   {0,-16}{1,-23:0.00}\n", "Excl. Tax", RevenuesTotalNetto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "Auto Gratuities", AutoGratuityTotalBrutto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "Manual Gratuities", ManualGratuityTotalBrutto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "Addl Gratuities", AddlGratuityTotalBrutto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "Rounding", RevenuesTotalRoundBrutto);
                    // An empty first argument pads 29 spaces, placing the 13 dashes under the
                    // amount column. The line below prints RevenuesAllTotal as held, not a sum of
                    // the lines above it.
                    T.AppendFormat("{0,-29}{1,13}\n", "", new string('-',13));
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "", RevenuesAllTotal);
                    T.Append("\n\n");

                    // Cash due lines are sorted by name, and their sum is printed as CASH DUE. An
                    // empty CashdueSums yields only the dash rule and a total of 0.00.
                    foreach (var c in CashdueSums.OrderBy(c=>c.name))
                    {
                        T.AppendFormat("{0,-29}{1,13:0.00}\n", c.name, c.amount_brutto);
                    }
                    T.AppendFormat("{0,-29}{1,13}\n", "", new string('-', 13));
                    T.Append(Print2String.GenTextB($"{"CASH DUE",-29}{CashdueSums.Sum(p => p.amount_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowDepartments_Receipt)
                {
                    T.Append(Print2String.GenTextB("DEPARTMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // Departments, groups and customers use the same two-column layout, a 29-wide
                    // left-aligned name and a 13-wide right-aligned amount, each with a summed
                    // total line.
                    T.Append($"{"Department",-29}{"Total",13}\n");
                    T.Append("------------------------------------------\n");
                    foreach (var d in DepartmentSums.Values.OrderBy(d=>d.department_name))
                    {
                        T.AppendFormat("{0,-29}{1,13:0.00}\n", d.department_name, d.total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"DEPARTMENTS TOTAL",-29}{DepartmentSums.Values.Sum(g => g.total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowGroups_Receipt)
                {
                    T.Append(Print2String.GenTextB("GROUPS\n", ltype));
                    T.Append("==========================================\n");

                    T.Append($"{"Group",-29}{"Total",13}\n");
                    T.Append("------------------------------------------\n");
                    foreach (var c in GroupSums.Values.OrderBy(g=>g.group_name))
                    {
                        T.AppendFormat("{0,-29}{1,13:0.00}\n", c.group_name, c.total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"GROUPS TOTAL",-29}{GroupSums.Values.Sum(g => g.total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowPriceLevels_Receipt)
                {
                    T.Append(Print2String.GenTextB("PRICE LEVELS\n", ltype));
                    T.Append("==========================================\n");

                    // Price levels are ordered by pl_displayweight rather than by name. Each level
                    // gets a four-line indented block followed by its own rule.
                    foreach (var pl in PriceLevelSums.Values.OrderBy(sum => sum.pl_displayweight))
                    {
                        T.AppendFormat("{0}:\n", pl.pl_name);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Total", pl.total_brutto);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "VAT", pl.total_taxamount);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Excl. VAT", pl.total_netto);
                        // Orders is printed without a format string, so the count appears as a
                        // plain number right-aligned in 18.
                        T.AppendFormat("   {0,-21}{1,18}\n", "Orders", pl.total_receipts_count);
                        T.Append("------------------------------------------\n");
                    }
                    T.Append("------------------------------------------\n");
                    T.AppendFormat("{0}:\n", "PRICE LEVELS TOTAL");
                    // The total block repeats the same four lines, each summed over all price
                    // levels.
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Total", PriceLevelSums.Values.Sum(u => u.total_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "VAT", PriceLevelSums.Values.Sum(u => u.total_taxamount));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Excl. VAT", PriceLevelSums.Values.Sum(u => u.total_netto));
                    T.AppendFormat("   {0,-21}{1,18}\n", "Orders", PriceLevelSums.Values.Sum(u => u.total_receipts_count));
                    T.Append("\n\n");
                }

                if (ShowTaxes_Receipt)
                {
                    T.Append(Print2String.GenTextB("TAXES\n", ltype));
                    T.Append("==========================================\n");

                    // The header widths are 15+12+15 = 42. In the rows, the unlabelled rate column
                    // and the tax amount share the first 15 characters (5 + 10).
                    T.Append($"{"Tax Amount",15}{"Excl. Tax",12}{"Incl. Tax",15}\n");
                    T.Append("------------------------------------------\n");
                    foreach (var t in TaxSums.Values.OrderBy(t=>t.rate))
                    {
                        // The format 0.###% multiplies the rate by 100 and keeps up to three
                        // decimals, so 0.15 prints as 15% and 0.075 as 7.5%, left-aligned in 5.
                        // Rows are ordered by rate.
                        T.AppendFormat("{0,-5:0.###%}{1,10:0.00}{2,12:0.00}{3,15:0.00}\n", t.rate, t.total_taxamount, t.total_netto, t.total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    // The total line has no rate, so the three sums are written straight under the
                    // amount columns.
                    T.Append(Print2String.GenTextB($"{TaxSums.Values.Sum(t => t.total_taxamount),14:0.00}{TaxSums.Values.Sum(t => t.total_netto),13:0.00}{TaxSums.Values.Sum(t => t.total_brutto),15:0.00}\n", ltype));
                    T.Append("\n\n");

                }

                if (ShowCustomers_Receipt)
                {
                    T.Append(Print2String.GenTextB("CUSTOMERS\n", ltype));
                    T.Append("==========================================\n");

                    T.Append($"{"Customer",-29}{"Net Sales",13}\n");
                    T.Append("------------------------------------------\n");
                    // Customers are listed by name. The column headed Net Sales shows
                    // total_brutto, which is the same field summed in CUSTOMERS TOTAL.
                    foreach (var c in CustomerSums.Values.OrderBy(c => c.customer_name))
                    {
                        T.AppendFormat("{0,-29}{1,13:0.00}\n", c.customer_name, c.total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"CUSTOMERS TOTAL",-29}{CustomerSums.Values.Sum(g => g.total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowLabels_Receipt)
                {
                    T.Append(Print2String.GenTextB("LABELS\n", ltype));
                    T.Append("==========================================\n");

                    T.AppendFormat("  {0,-20}{1,7}{2,13}\n", "Label", "Orders", "Total");
                    T.Append("------------------------------------------\n");
                    // Labels are grouped by group_id and listed in group_name order, with articles
                    // sorted by article_name inside each group. Rows are indented two spaces,
                    // giving 2+20+7+13 = 42.
                    foreach (var labelGroup in LabelSums.Values.OrderBy(v=>v.group_name).GroupBy(v=>v.group_id))
                    {
                        T.AppendFormat("{0}:\n", labelGroup.First().group_name);
                        foreach (var l in labelGroup.OrderBy(v=>v.article_name))
                        {
                            T.AppendFormat("  {0,-20}{1,7}{2,13:0.00}\n", l.article_name, l.total_count, l.total_brutto);
                        }
                    }
                    T.Append("------------------------------------------\n");
                    // The total label is padded to 22 so the count and amount fall under the
                    // Orders and Total columns (2 + 20 = 22).
                    T.Append(Print2String.GenTextB($"{"LABELS TOTAL",-22}{LabelSums.Values.Sum(l => l.total_count),7}{LabelSums.Values.Sum(l => l.total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowOnAccountPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("ON ACCOUNT PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // Only the per-customer blocks depend on the detail flag. The totals below are
                    // always printed, so the section still shows its sums when details are off.
                    if (ShowOnAccountPayments_Receipt_Detail)
                        foreach (var b in OnAccountSums.Values.OrderBy(c=>c.customer_name))
                        {
                            T.AppendFormat("{0}:\n", b.customer_name);
                            T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", b.total_rp_tip_brutto);
                            T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Base Amount", b.total_rp_base_brutto);
                            T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", b.total_rp_total_brutto);
                            T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Balance Payment", b.total_rp_balance_payment_brutto);
                            T.Append("------------------------------------------\n");
                        }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));

                    T.Append("------------------------------------------\n");
                    T.AppendFormat("{0}:\n", "ON ACCOUNT PAYMENTS TOTAL");
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", OnAccountSums.Values.Sum(g => g.total_rp_tip_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Base Amount", OnAccountSums.Values.Sum(g => g.total_rp_base_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", OnAccountSums.Values.Sum(g => g.total_rp_total_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Balance Payment", OnAccountSums.Values.Sum(g => g.total_rp_balance_payment_brutto));
                    T.Append("\n\n");
                }

                if (ShowBalancePayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("BALANCE PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // Payments are ordered by receipt_finalized and then grouped by
                    // receipt_finalized_Date, so days come out in time order. The inner OrderBy
                    // keeps the rows of each day in the same time order.
                    foreach (var b in BalancePaymentSums.OrderBy(v=>v.receipt_finalized).GroupBy(v=>v.receipt_finalized_Date))
                    {
                        // {0:d} prints the group key as a short date in the current culture.
                        T.AppendFormat("{0:d}:\n", b.Key);
                        // Each row is 18+12+12 = 42 wide: customer, payment name and amount, with
                        // both names passed through Truncate to their column widths.
                        foreach (var bb in b.OrderBy(v=>v.receipt_finalized))
                            T.AppendFormat("{0,-18}{1,-12}{2,12:0.00}\n", bb.rpayment_CustomerName.Truncate(18), bb.rpayment_PaymentName.Truncate(12), bb.rpayment_total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"BALANCE PAYMENTS TOTAL",-29}{BalancePaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowCashPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("CASH PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // The cash, credit card, Zapper and loyalty box sections share one pattern.
                    // When the detail flag is set they print a date-grouped list, and otherwise a
                    // centred [details disabled] line. The total after it is always summed over
                    // the whole collection.
                    if (ShowCashPayments_Receipt_Detail)
                    {
                        foreach (var byDate in CashPaymentSums.OrderBy(v=>v.receipt_finalized).GroupBy(v=>v.receipt_finalized_Date))
                        {
                            T.AppendFormat("{0:d}:\n", byDate.Key);
                            foreach (var c in byDate.OrderBy(v=>v.receipt_finalized))
                                T.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", c.receipt_Number, c.rpayment_PaymentName.Truncate(14), c.rpayment_total_brutto);
                        }
                    }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));
                    
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"CASH PAYMENTS TOTAL",-29}{CashPaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowCCPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("CREDIT CARD PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    if (ShowCCPayments_Receipt_Detail)
                    {
                        foreach (var byDate in CcPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            T.AppendFormat("{0:d}:\n", byDate.Key);
                            foreach (var c in byDate.OrderBy(v => v.receipt_finalized))
                                T.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", c.receipt_Number, c.rpayment_PaymentName.Truncate(14), c.rpayment_total_brutto);
                        }
                    }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));
                    
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"CREDIT CARD PAYMENTS TOTAL",-29}{CcPaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowZapperPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("ZAPPER PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    if (ShowZapperPayments_Receipt_Detail)
                    {
                        foreach (var byDate in ZapperPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            T.AppendFormat("{0:d}:\n", byDate.Key);
                            foreach (var c in byDate.OrderBy(v => v.receipt_finalized))
                                T.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", c.receipt_Number, c.rpayment_PaymentName.Truncate(14), c.rpayment_total_brutto);
                        }
                    }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));
                    
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"ZAPPER PAYMENTS TOTAL",-29}{ZapperPaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowLoyaltyBoxPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("LOYALTY BOX PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    if (ShowLoyaltyBoxPayments_Receipt_Detail)
                    {
                        foreach (var byDate in LbPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            T.AppendFormat("{0:d}:\n", byDate.Key);
                            // Loyalty box rows show the member name in the second column, where
                            // the other payment sections show the payment name.
                            foreach (var c in byDate.OrderBy(v => v.receipt_finalized))
                                T.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", c.receipt_Number, c.rpayment_LbMemberName.Truncate(14), c.rpayment_total_brutto);
                        }
                    }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));
                    
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"LOYALTY BOX PAYMENTS TOTAL",-29}{LbPaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowHmsPayments_Receipt)
                {
                    T.Append(Print2String.GenTextB("HMS PAYMENTS\n", ltype));
                    T.Append("==========================================\n");

                    // The HMS detail flag is read once into a local variable before the loop that
                    // checks it for each room.
                    var detailedHmsPayments = ShowHmsPayments_Receipt_Detail;
                    T.Append($"{"Room",-22}{"Qty",-7}{"Total",13}\n");
                    T.Append("------------------------------------------\n");
                    // Grouping is by the room display string itself, so rows with the same display
                    // text fall into one group. Each room line shows the Count and Sum of its
                    // group; for example, payments of 50 and 30 give a Qty of 2 and 80.00.
                    foreach (var roomGroup in HmsPaymentSums.OrderBy(v=>v.rpayment_HmsRoomDisplay).GroupBy(v => v.rpayment_HmsRoomDisplay))
                    {
                        T.AppendFormat("{0,-22}{1,-7}{2,13:0.00}\n", roomGroup.Key.Truncate(22), roomGroup.Count(), roomGroup.Sum(x=>x.rpayment_total_brutto));
                        // With details on, each payment of the room follows on an indented line
                        // with its date (d), receipt number and amount, padded to 3+11+15+10+3 =
                        // 42.
                        if (detailedHmsPayments)
                            foreach (var p in roomGroup.OrderBy(x=>x.receipt_finalized))
                                T.AppendFormat("   {0,-11:d}{1,-15}{2,10:0.00}   \n", p.receipt_finalized, p.receipt_Number, p.rpayment_total_brutto);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"HMS PAYMENTS TOTAL",-29}{HmsPaymentSums.Sum(b => b.rpayment_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowEmployees_Receipt)
                {
                    T.Append(Print2String.GenTextB("EMPLOYEES\n", ltype));
                    T.Append("==========================================\n");

                    // Each user block prints per-user values as held on the entry, including the
                    // three ratios, which are not computed here.
                    foreach (var u in UserSums.Values.OrderBy(u => u.user_name))
                    {
                        T.AppendFormat("{0}:\n", u.user_name);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", u.total_brutto);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Discounts", u.total_discount_brutto);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Gross Sales", u.total_nodiscount_brutto);
                        T.AppendFormat("   {0,-21}{1,18}\n", "Orders", u.total_receipts_count);
                        T.AppendFormat("   {0,-21}{1,18}\n", "Guests", u.total_guests_count);
                        T.AppendFormat("   {0,-21}{1,18:0.#}\n", "Guests / Orders", u.guests_count_divby_receipts_count);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales / Orders", u.brutto_divby_receipts_count);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales / Guests", u.brutto_divby_guests_count);
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", u.total_tip_brutto);
                        T.Append("------------------------------------------\n");
                    }
                    T.Append("------------------------------------------\n");
                    T.AppendFormat("{0}:\n", "EMPLOYEES TOTAL");
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", UserSums.Values.Sum(u=>u.total_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Discounts", UserSums.Values.Sum(u=>u.total_discount_brutto));
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Gross Sales", UserSums.Values.Sum(u=>u.total_nodiscount_brutto));
                    T.AppendFormat("   {0,-21}{1,18}\n", "Orders", UserSums.Values.Sum(u=>u.total_receipts_count));
                    T.AppendFormat("   {0,-21}{1,18}\n", "Guests", UserSums.Values.Sum(u=>u.total_guests_count));
                    // ords and ppl hold the summed order and guest counts, and the ratios in the
                    // totals are taken from these sums rather than averaged over users. For
                    // example, one user with 2 guests and 1 order and another with 6 guests and 3
                    // orders give 8 / 4 = 2 for Guests / Orders.
                    var ords = UserSums.Values.Sum(u => u.total_receipts_count);
                    var ppl = UserSums.Values.Sum(u => u.total_guests_count);
                    // The cast makes this a decimal division, so a fraction such as 7 / 2 = 3.5 is
                    // kept. The format 0.# then shows at most one decimal.
                    T.AppendFormat("   {0,-21}{1,18:0.#}\n", "Guests / Orders", (decimal)UserSums.Values.Sum(u => u.total_guests_count) / ords.Return1When0());
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales / Orders", UserSums.Values.Sum(u => u.total_brutto) / ords.Return1When0());
                    // Net Sales / Guests divides by ppl, the guest sum, while the line above
                    // divides by ords, the order sum.
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales / Guests", UserSums.Values.Sum(u => u.total_brutto) / ppl.Return1When0());
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", UserSums.Values.Sum(u => u.total_tip_brutto));
                    T.Append("\n\n");

                }

                if (ShowClockins_Receipt)
                {
                    T.Append(Print2String.GenTextB("CLOCK IN/OUT\n", ltype));
                    T.Append("==========================================\n");

                    // Clock-ins are grouped per user id in order of report name, and each user's
                    // shifts are listed by start time.
                    foreach (var c in ClockinSums.Values.OrderBy(c => c.clockin_UserReportName).GroupBy(c=>c.clockin_UserId))
                    {
                        var first = c.First();
                        T.AppendFormat("{0}:\n", first.clockin_UserReportName);
                        foreach (var cc in c.OrderBy(x => x.clockin_createdLocal))
                        {
                            T.AppendFormat("   {0,-10}{1,29}\n", "Job", cc.clockin_UserJobName);
                            // Format g prints the start and end as a short date and time,
                            // right-aligned in 29 after the 3-space indent and the 10-wide label.
                            T.AppendFormat("   {0,-10}{1,29:g}\n", "Start", cc.clockin_createdLocal);
                            T.AppendFormat("   {0,-10}{1,29:g}\n", "End", cc.clockin_endedLocal);
                            T.AppendFormat("   {0,-10}{1,29}\n", "Duration", cc.clockin_DurationHmmDisplay);
                            T.AppendFormat("   {0,-21}{1,18}\n", "Orders", cc.total_receipts_count);
                            T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", cc.total_brutto);
                            // The two breakage lines appear only for shifts whose
                            // breakagefee_brutto has a value. Other shifts print without them.
                            if (cc.breakagefee_brutto.HasValue)
                            {
                                T.AppendFormat("   {0,-12}{1,27}\n", "B.Fee Rate", cc.clockin_BreakageFeeRateBruttoDisplay);
                                T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Breakage Fee", cc.breakagefee_brutto);
                            }
                            // A 29-dash rule under the value column separates shifts of the same
                            // user, and the full-width rule after the inner loop separates users.
                            T.AppendFormat("   {0,-10}{1,29}\n", "", new string('-',29));
                        }
                        T.Append("------------------------------------------\n");
                    }
                    T.Append("------------------------------------------\n");
                    T.AppendFormat("{0}:\n", "CLOCK IN/OUT TOTAL");
                    T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", ClockinSums.Values.Sum(c => c.total_brutto));
                    T.AppendFormat("   {0,-21}{1,18}\n", "Orders", ClockinSums.Values.Sum(c => c.total_receipts_count));
                    // This sums the nullable fee values. LINQ's Sum leaves out null entries.
                    var trr = ClockinSums.Values.Sum(c => c.breakagefee_brutto);
                    if (trr.HasValue)
                    {
                        T.AppendFormat("   {0,-21}{1,18:0.00}\n", "Breakage Fee", trr);
                    }
                    T.Append("\n\n");
                }

                if (ShowItemDiscounts_Receipt)
                {
                    T.Append(Print2String.GenTextB("ITEM DISCOUNTS\n", ltype));
                    T.Append("==========================================\n");

                    // The first part prints one line per discount. Rows are ordered by display
                    // weight and grouped by discount id, so each discount appears once with the
                    // sum of its item amounts, named from its first row.
                    foreach (var discGroup in DiscountItemSums.OrderBy(d=>d.ritem_DiscountDisplayweight).GroupBy(d => d.ritem_DiscountId))
                    {
                        var name = discGroup.First().ritem_DiscountName;
                        var tsum = discGroup.Sum(x=>x.ritem_discount_brutto); 
                        T.Append($"{name.Truncate(22),-22}{tsum,20:0.00}\n");
                    }
                    T.Append("------------------------------------------\n");

                    // The second part lists the same items by day, then by order number in
                    // finalize order, then by item display weight. Each line shows the article and
                    // its ritem_discount_Info text without an amount, and the section total is
                    // summed over all items.
                    foreach (var discGroup in DiscountItemSums.OrderBy(d=>d.receipt_finalized).GroupBy(d => d.receipt_finalized_day))
                    {
                        T.AppendFormat("day {0:d}:\n", discGroup.Key);
                        foreach (var rec in discGroup.OrderBy(d=>d.receipt_finalized).GroupBy(d=>d.receipt_Number))
                        {
                            T.AppendFormat("order #{0}:\n", rec.Key);
                            
                            foreach (var c in rec.OrderBy(d=>d.ritem_displayweight))
                                T.AppendFormat("  {0,-20}{1,20}\n", c.ritem_articlename.Truncate(20), c.ritem_discount_Info);
                        }
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"ITEM DISCOUNTS TOTAL",-29}{DiscountItemSums.Sum(d=>d.ritem_discount_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowCheckDiscounts_Receipt)
                {
                    T.Append(Print2String.GenTextB("CHECK DISCOUNTS\n", ltype));
                    T.Append("==========================================\n");

                    // Check discounts follow the same two-part layout at receipt level: a
                    // per-discount summary, then one line per receipt under each day.
                    foreach (var discGroup in DiscountCheckSums.OrderBy(d=>d.receipt_DiscountDisplayweight).GroupBy(d => d.receipt_DiscountId))
                    {
                        var name = discGroup.First().receipt_DiscountName;
                        var tsum = discGroup.Sum(x=>x.receipt_discount_brutto); 
                        T.Append($"{name.Truncate(22),-22}{tsum,20:0.00}\n");
                    }
                    T.Append("------------------------------------------\n");

                    foreach (var discGroup in DiscountCheckSums.OrderBy(d=>d.receipt_finalized).GroupBy(d => d.receipt_finalized_day))
                    {
                        T.AppendFormat("day {0:d}:\n", discGroup.Key);
                        
                        foreach (var c in discGroup.OrderBy(d=>d.receipt_finalized))
                            T.AppendFormat("  {0,-20}{1,20}\n", c.receipt_Number, c.receipt_discount_Info);
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"CHECK DISCOUNTS TOTAL",-29}{DiscountCheckSums.Sum(d=>d.receipt_discount_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowVoidedItems_Receipt)
                {
                    T.Append(Print2String.GenTextB("VOIDED ITEMS\n", ltype));
                    T.Append("==========================================\n");

                    // This chooses which voided items count, both in the detail list and in the
                    // totals. With ShowVoidedItems_BSBP_Receipt off, items flagged
                    // ritem_IsBeforeSendAndBeforePrint are left out. With it on but
                    // ShowVoidedItems_BSBP_AR_Receipt off, only items that also have
                    // ritem_IsAfterReorder set are left out. With both switches on, every item is
                    // kept, so an item with both flags true appears only in that case.
                    var showVoidedItems = !ShowVoidedItems_BSBP_Receipt
                        ? VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint).ToList()
                        : !ShowVoidedItems_BSBP_AR_Receipt
                            ? VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint || !v.ritem_IsAfterReorder).ToList()
                            : VoidItemSums;
                    if (ShowVoidedItems_Receipt_Detail)
                    {
                        T.Append("[P] printed; kitchen [S] sent & [V] void; [r] reorder\n");
                        T.Append("--------------------------------\n");
                        // Items are nested by user, then day of voiding, then article, then the
                        // ritem_isprinted_symbols string. One line is written per distinct symbol
                        // string, with quantity and amount summed; for example, two voids of one
                        // article with the same symbols and quantities 1 and 2 print as a single
                        // line with quantity 3.
                        foreach (var userGroup in showVoidedItems.OrderBy(v=>v.ritem_VoidedUserName).GroupBy(v=>v.ritem_VoidedUserId))
                        {
                            var userName = userGroup.First().ritem_VoidedUserName;
                            foreach (var dayGroup in userGroup.OrderBy(v=>v.ritem_voided).GroupBy(v=>v.ritem_voided_Date))
                            {
                                DateTime day = dayGroup.Key;
                                T.Append($"{userName} {day:d}\n");
                                foreach(var gart in dayGroup.OrderBy(v=>v.ritem_articlename).GroupBy(v=>v.ritem_articleid))
                                {
                                    var artName = gart.First().ritem_articlename;
                                    foreach (var gnot in gart.OrderBy(v=>v.ritem_isprinted_symbols).GroupBy(v=>v.ritem_isprinted_symbols))
                                    {
                                        var notStr = gnot.First().ritem_isprinted_symbols;
                                        T.Append($"   {gnot.Sum(v=>v.ritem_total_qty)} [{notStr}] {artName} {gnot.Sum(v=>v.ritem_total_brutto):0.00}\n");
                                    }    
                                }    
                            }
                            // A blank line closes each user's block.
                            T.Append("\n");
                        }
                    }
                    else
                        T.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center));
                    
                    T.Append("------------------------------------------\n");
                    // Both totals use showVoidedItems, the filtered list, so they follow the two
                    // BSBP switches even when details are disabled.
                    T.Append(Print2String.GenTextB($"{"VOIDED ITEMS TOTAL QTY",-29}{showVoidedItems.Sum(v=>v.ritem_total_qty),13}\n", ltype));
                    T.Append(Print2String.GenTextB($"{"VOIDED ITEMS TOTAL",-29}{showVoidedItems.Sum(v=>v.ritem_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");

                }

                if (ShowRefunds_Receipt)
                {
                    T.Append(Print2String.GenTextB("REFUNDS\n", ltype));
                    T.Append("==========================================\n");

                    // Refund lines are grouped per user in name order, like pending sales, and
                    // listed by finalize time. The header and rows both use 12+15+6+9 = 42.
                    foreach (var userGroup in RefundSums.OrderBy(v=>v.receipt_UserName).GroupBy(v=>v.receipt_UserId))
                    {
                        T.AppendFormat("user {0}:\n", userGroup.First().receipt_UserName);
                        T.AppendFormat("{0,-12}{1,-15}{2,6}{3,9}\n", "Date", "Item", "Qty", "Total");
                        foreach(var i in userGroup.OrderBy(v=>v.receipt_finalized))
                        {
                            T.AppendFormat("{0,-12:d}{1,-15}{2,6}{3,9:0.00}\n", i.receipt_finalized, i.ritem_articlename.Truncate(15), i.ritem_total_qty, i.ritem_total_brutto);
                        }        
                    }
                    

                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"REFUNDS TOTAL QTY",-29}{RefundSums.Sum(v=>v.ritem_total_qty),13}\n", ltype));
                    T.Append(Print2String.GenTextB($"{"REFUNDS TOTAL",-29}{RefundSums.Sum(v=>v.ritem_total_brutto),13:0.00}\n", ltype));
                    T.Append("\n\n");

                }

                if (ShowItemTransfer_Receipt)
                {
                    T.Append(Print2String.GenTextB("ITEM TRANSFER\n", ltype));
                    T.Append("==========================================\n");

                    // Item transfers are listed by day, then by source receipt id labelled with
                    // its receipt number, then by log time. Each line shows the article and the
                    // user, and no total is printed.
                    foreach (var dayGroup in ItemTransferSums.OrderBy(v=>v.seclog_created).GroupBy(v=>v.seclog_created_day))
                    {
                        T.AppendFormat("day {0:d}:\n", dayGroup.Key);

                        foreach (var recGroup in dayGroup.OrderBy(v=>v.seclog_created).GroupBy(v=>v.seclog_FromReceiptId))
                        {
                            T.AppendFormat("order #{0}:\n", recGroup.First().seclog_FromReceiptNumber);
                            
                            foreach (var c in recGroup.OrderBy(v=>v.seclog_created))
                            {
                                T.AppendFormat("  {0,-20} {1,19}\n", c.seclog_RItemArticleName.Truncate(20), c.seclog_UserName);
                            }
                        }
                    }

                    T.Append("\n\n");
                }

                if (ShowSplitCheck_Receipt)
                {
                    T.Append(Print2String.GenTextB("SPLIT CHECK\n", ltype));
                    T.Append("==========================================\n");

                    // The split check section uses the same day, receipt and time nesting and the
                    // same line layout as item transfers, also without a total.
                    foreach (var dayGroup in SplitCheckSums.OrderBy(v=>v.seclog_created).GroupBy(v=>v.seclog_created_day))
                    {
                        T.AppendFormat("day {0:d}:\n", dayGroup.Key);

                        foreach (var recGroup in dayGroup.OrderBy(v=>v.seclog_created).GroupBy(v=>v.seclog_FromReceiptId))
                        {
                            T.AppendFormat("order #{0}:\n", recGroup.First().seclog_FromReceiptNumber);
                            
                            foreach (var c in recGroup.OrderBy(v=>v.seclog_created))
                            {
                                T.AppendFormat("  {0,-20} {1,19}\n", c.seclog_RItemArticleName.Truncate(20), c.seclog_UserName);
                            }
                        }
                    }

                    T.Append("\n\n");
                }

                if (ShowPaidInOutHistory_Receipt)
                {
                    T.Append(Print2String.GenTextB("PAID IN / OUT HISTORY\n", ltype));
                    T.Append("==========================================\n");
                    
                    // Entries print in clog_nr order as a three-line block: type, user and amount
                    // first, then the drawer display, then the creation time (format G).
                    foreach(var p in CashupLogSums.OrderBy(l=>l.clog_nr))
                    {
                        T.AppendFormat("{0,-10}{1,-18}{2,14:0.00}\n", p.clog_TypeName, p.clog_createsessionUserName.Truncate(18), p.clog_total_brutto);
                        T.AppendFormat("   {0}\n", p.cashup_DrawerPOSDisplay);
                        // No newline is written here, so the optional comment lands on the same
                        // line in parentheses. It is added only when IsNOE returns false, and the
                        // Append below ends the line and adds a blank one.
                        T.AppendFormat("   {0:G}", p.clog_created);
                        if (!p.clog_comment.IsNOE())
                            T.AppendFormat(" ({0})", p.clog_comment);
                        T.Append("\n\n");
                    }
                    T.Append("------------------------------------------\n");
                    T.Append(Print2String.GenTextB($"{"PAID IN/OUT TOTAL:",-18}{CashupLogSums.Sum(l=>l.clog_total_brutto),24}\n", ltype));
                    T.Append("\n\n");
               }

               if (ShowCashupSummary_Receipt)
               {
                    T.Append(Print2String.GenTextB("CASHUPS SUMMARY\n", ltype));
                    T.Append("==========================================\n");

                    // SelectMany flattens the values of every inner dictionary in CashupSums into
                    // one sequence of per-payment rows. The rows are ordered by cashup_nr and
                    // grouped by cashup_id, so each group is one cashup with its payment rows.
                    foreach (var cashup in CashupSums.Values.SelectMany(x=>x.Values).OrderBy(c=>c.cashup_nr).GroupBy(c=>c.cashup_id))
                    {
                        // Cashup-wide fields (drawer, number, status and comment) are taken from
                        // the group's first row.
                        var c = cashup.First();

                        T.Append(Print2String.GenText($"{(c.cashup_DrawerPOSDisplay)} (#{c.cashup_nr}):\n", ltype, LAlign.left, LFontSize.normal, true, false, true));
                        T.AppendFormat("{0,-20}{1,22}\n", "   STATUS:", c.cashup_status);
                        // Payments inside a cashup are ordered by payment_displayweight, and each
                        // block is headed by the payment name in upper case.
                        foreach (var p in cashup.OrderBy(p => p.payment_displayweight))
                        {
                            T.AppendFormat("{0}:\n", p.payment_name.ToUpper());
                            T.AppendFormat("{0,-20}{1,22:0.00}\n", "   SALES:", p.payment_base_brutto);
                            T.AppendFormat("{0,-20}{1,22:0.00}\n", "   BALANCE PAYMENT:", p.payment_base_bp_brutto);
                            T.AppendFormat("{0,-20}{1,22:0.00}\n", "   GRATUITY:", p.payment_tip_brutto);
                            T.AppendFormat("{0,-20}{1,22:0.00}\n", "   CASHBACK:", p.payment_cashback_brutto);
                            // The float and paid ins/outs lines are printed only for payments that
                            // have payment_IsSystemCash set.
                            if (p.payment_IsSystemCash)
                            {
                                T.AppendFormat("{0,-20}{1,22:0.00}\n", "   FLOAT:", p.cash_cashuplogs_float_brutto);
                                T.AppendFormat("{0,-20}{1,22:0.00}\n", "   PAID INS / OUTS:", p.cash_cashuplogs_total_paidinsouts_brutto);
                            }
                            T.Append(new string(' ', 20) + new string('-', 22) + "\n");
                            // Default-currency payments show one total, sales_total_brutto. Other
                            // payments show the amount in their own currency, then
                            // payment_total_brutto labelled with Currencies.DefaultCode, or with
                            // DefaultSymbol when the code is null.
                            if (p.payment_IsDefaultCurrency)
                            {
                                T.AppendFormat("{0,-20}{1,22:0.00}\n", "   TOTAL:", p.sales_total_brutto);
                            }
                            else
                            {
                                T.AppendFormat("{0,-20}{1,22:0.00}\n", "   TOTAL:", p.payment_total_currency_brutto);
                                var s = Currencies.DefaultCode ?? Currencies.DefaultSymbol;
                                T.AppendFormat("{0,-20}{1,22:0.00}\n", $"   TOTAL {s}:", p.payment_total_brutto);
                            }

                            T.AppendFormat("{0,-20}{1,22:0.00}\n", "   COUNTED:", p.declared_total_brutto);
                            T.Append(new string(' ', 20) + new string('-', 22) + "\n");
                            // DifferenceTotalWithInfo is printed as held, right-aligned in 26
                            // after a 16-wide label.
                            T.AppendFormat("{0,-16}{1,26}\n\n", "   DIFFERENCE:", p.DifferenceTotalWithInfo);

                        }
                        T.Append("------------------------------------------\n");
                        // The cashup difference sums DifferenceTotal over the cashup's payment
                        // rows and gets a prefix by sign. For example, -2.5 prints as (short)
                        // -2.50, 3 prints as (over) 3.00, and zero prints as plain 0.00,
                        // right-aligned in 24 after an 18-wide label.
                        var difftot =cashup.Sum(x => x.DifferenceTotal);
                        var difftots = (difftot < 0 ? "(short) " : (difftot > 0 ? "(over) " : "")) + difftot.ToString("0.00");
                        T.Append(Print2String.GenTextB($"{"CASHUP DIFFERENCE:", -18}{difftots,24}\n", ltype));
                        T.Append(Print2String.GenText($"{"CASHUP COMMENT:"} {c.cashup_comment}\n", ltype, LAlign.left, LFontSize.normal, false));
                        

                        T.Append("\n\n");
                    }
                    T.Append("------------------------------------------\n");
                    // The grand difference sums DifferenceTotal over every payment row of every
                    // cashup and uses the same sign prefixes.
                    var difftotAll = CashupSums.Values.SelectMany(x => x.Values).Sum(c => c.DifferenceTotal);
                    var difftotsAll = (difftotAll < 0 ? "(short) " : (difftotAll > 0 ? "(over) " : "")) + difftotAll.ToString("0.00");
                    T.Append(Print2String.GenTextB($"{"TOTAL DIFFERENCE:", -18}{difftotsAll,24}\n", ltype));
                    T.Append("\n\n");
                }

                if (ShowTotals_Receipt)
                {
                    T.Append(Print2String.GenTextB("TOTALS\n", ltype));
                    T.Append("==========================================\n");
                    // The totals section prints four values as held, without deriving them from
                    // the sections above.
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "TOTAL PURCHASES:", PurchaseTotalBrutto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "TOTAL REFUNDS:", RefundTotalBrutto);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "TOTAL CHANGE:", ChangeTotal);
                    T.AppendFormat("{0,-29}{1,13:0.00}\n", "TOTAL CASH BACK:", CashbackTotal);
                    T.Append("------------------------------------------\n");
                }
                
                // The footer is added after every enabled section and just before the text is
                // returned.
                T.Append(base.Report2String_End(ltype));
                
                return T.ToString();
            }
            catch (Exception ex)
            {
                // Any exception discards the text built so far. After ex.Ex is called with the
                // report type, the method returns null, so callers must expect null rather than a
                // partial report.
                ex.Ex(typeof(SalesSummaryReport), false, false);
                return null;
            }
        }
    }
}
