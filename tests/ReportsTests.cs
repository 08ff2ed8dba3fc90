using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ePOS.GUI.Controls.Report;
using GUIs.Manager;
using Microsoft.Reporting.WinForms;
using NHibernate.Linq;
using Npgsql;
using ReportDb.ReportsUI;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reports' queries against a PostgreSQL database (localhost, postgres/postgres) made from the
    /// shipped install script and filled with a few sales.
    /// </summary>
    public class ReportsTests
    {
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_reportstests";

        static List<T> Rows<T>(LocalReport lp, string name) => ((IEnumerable<T>)lp.DataSources.Single(d => d.Name == name).Value).ToList();

        /// <summary>The database with the sales below, made once for the class.</summary>
        static readonly Lazy<bool> Sales = new Lazy<bool>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_reportstests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
                Assert.Null(DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd()));
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "reports", Cs));

            // Two finished purchases (2 x 7.50 and 1 x 10.00, paid cash) and one pending receipt
            // that the reports leave out; a finished receipt from yesterday lies outside the period.
            // Each is released (not busy) with printable items, as the order screen leaves them.
            var now = DateTime.UtcNow;
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var user = s.Query<Users>().First();
                var cash = s.Get<Payments>(Payments.CashId);
                var session = new Sessions { user = user, cashregister = s.Query<CashRegisters>().First() };
                var eod = new Eods { nr = 1, started = now.AddHours(-2) };
                var clockin = new Clockins { user = user, eod = eod, started = now.AddHours(-2) };
                var food = new Departments { name = "Food" };
                var mains = new Groups { name = "Mains" };
                var burger = new Articles { name = "Burger", department = food, group = mains };
                var salad = new Articles { name = "Salad", department = food, group = mains };
                foreach (var o in new object[] { session, eod, clockin, food, mains, burger, salad }) s.Save(o);
                void Sale(Articles a, int qty, decimal price, Receipts.ReceiptStatus status, DateTime finalized)
                {
                    var r = new Receipts { isbusy = false, type = (int)Receipts.ReceiptType.Purchase, status = (int)status, finalized = finalized, session = session, createsession = session, clockin = clockin, total_brutto = qty * price };
                    r.ritems.Add(new RItems { isprint = true, receipt = r, article = a, articlename = a.name, type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Active, total_qty = qty, total_brutto = qty * price });
                    r.rpayments.Add(new RPayments { receipt = r, payment = cash, status = (int)RPayments.RPaymentStatus.Active, base_brutto = qty * price, total_brutto = qty * price });
                    s.Save(r);
                }
                Sale(burger, 2, 7.50m, Receipts.ReceiptStatus.Finished, now.AddMinutes(-30));
                Sale(salad, 1, 10m, Receipts.ReceiptStatus.Finished, now.AddMinutes(-20));
                Sale(salad, 4, 10m, Receipts.ReceiptStatus.Pending, now.AddMinutes(-10));
                Sale(burger, 9, 7.50m, Receipts.ReceiptStatus.Finished, now.AddDays(-1));
                tx.Commit();
            }
            return true;
        });

        [Fact]
        public void Sales_summary_and_item_sales_sum_the_finished_receipts_of_the_period()
        {
            Assert.True(Sales.Value);
            var period = new List<ReportFilters> { new ReportFilters(ReportFilters.ReportFilterType.Date_Range,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Date_Range, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1))) };

            var summary = BaseReportUI.CreateReportUI(new Reports(Reports.ReportType.Sales_Summary, "Sales Summary"), period);
            Assert.True(summary.Generate());
            var lp = summary.SetLocalReport(null);
            var totals = Rows<SalesSummaryReport>(lp, "reportDS").Single();
            Assert.Equal(25m, totals.PurchaseTotalBrutto);
            Assert.Equal(2, totals.ReceiptsQtyTotal);
            var payment = Rows<SalesSummaryReport.PaymentSum>(lp, "paymentsDS").Single();
            Assert.Equal(25m, payment.total_brutto);
            Assert.Equal(2, payment.qty);

            var items = BaseReportUI.CreateReportUI(new Reports(Reports.ReportType.Item_Sales, "Item Sales"), period);
            Assert.True(items.Generate());
            var sold = Rows<ItemSalesReport.ArticleSum>(items.SetLocalReport(null), "purchaseDS").ToDictionary(a => a.article_name);
            Assert.Equal(2, sold.Count);
            Assert.Equal((2, 15m), (sold["Burger"].total_qty, sold["Burger"].total_brutto));
            Assert.Equal((1, 10m), (sold["Salad"].total_qty, sold["Salad"].total_brutto));

            // The invoice of one receipt reads the receipt's payments and items after its query.
            Receipts receipt;
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
                receipt = s.Query<Receipts>().First(r => r.total_brutto == 15m);
            var invoice = BaseReportUI.CreateReportUI(new Reports(Reports.ReportType.Invoice, "Invoice"), new List<ReportFilters> { new ReportFilters(ReportFilters.ReportFilterType.Receipt,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Receipt, receipt)) });
            Assert.True(invoice.Generate());
            Assert.Equal(15m, Rows<RPayments>(invoice.SetLocalReport(null), "rpaymentsDS").Single().total_brutto);

            // The terminal's flash reports (ReportSetsForm, internal): each set comes with its reports.
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var set = new ReportSets { name = "Sales", isactive = true, run_visible = true };
                s.Save(set);
                s.Save(new Reports(Reports.ReportType.Sales_Summary, "Sales Summary") { reportset = set, isactive = true, run_visible = true });
                tx.Commit();
            }
            using (var form = (Form)Activator.CreateInstance(typeof(ePOS.Program).Assembly.GetType("ePOS.GUI.Forms.ReportSetsForm"), true))
            {
                form.Show();
                var tab = form.Controls.Cast<Control>().Single(c => c.GetType().Name == "ReportsTab");
                Assert.Equal("Sales Summary", ((Reports)tab.GetType().GetProperty("CurrentReport").GetValue(tab)).name);
            }
        }

        /// <summary>A drawer cashup generated again counts its balance payments once, not twice.</summary>
        [Fact]
        public void A_drawer_cashup_generated_twice_keeps_its_balance_payment_total()
        {
            Assert.True(Sales.Value);
            Cashups cashup;
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var session = s.Query<Sessions>().First();
                cashup = new Cashups { nr = 1, drawercr = session.cashregister, createsession = session };
                s.Save(cashup);
                var r = new Receipts { isbusy = false, type = (int)Receipts.ReceiptType.BalancePayment, status = (int)Receipts.ReceiptStatus.Finished, finalized = DateTime.UtcNow.AddDays(-3), session = session, createsession = session, cashup = cashup, total_brutto = 20m };
                s.Save(r);
                tx.Commit();
            }
            var report = BaseReportUI.CreateReportUI(new Reports(Reports.ReportType.Drawer_Cashup, "Drawer Cashup"), new List<ReportFilters> { new ReportFilters(ReportFilters.ReportFilterType.Cashup,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Cashup, cashup)) });
            Assert.True(report.Generate());
            Assert.True(report.Generate());
            Assert.Equal(20m, ((DrawerCashupReport)report).BalancePaymentTotalBrutto);
        }

        /// <summary>
        /// Two cash-ups of five days ago (outside the other tests' periods), each with one finished
        /// sale of 10.00 to one customer with an item, a voided item, a cash payment by them, a tip, a
        /// commission and a discount (1.00 and 2.00), an audit entry and under it an item transfer,
        /// a payment change and a reprint.
        /// </summary>
        static readonly Lazy<Cashups[]> TwoCashups = new Lazy<Cashups[]>(() =>
        {
            Assert.True(Sales.Value);
            CashupsMade = DateTime.Now;
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var first = s.Query<Receipts>().First(r => r.total_brutto == 15m);
                var guest = new Customers { name = "Guest" };
                s.Save(guest);
                var cashups = new[] { 1m, 2m }.Select(tip =>
                {
                    var c = new Cashups { nr = 10, drawercr = first.session.cashregister, createsession = first.session };
                    var r = new Receipts { isbusy = false, type = (int)Receipts.ReceiptType.Purchase, status = (int)Receipts.ReceiptStatus.Finished, finalized = DateTime.UtcNow.AddDays(-5), session = first.session, createsession = first.session, clockin = first.clockin, cashup = c, customer = guest, total_brutto = 10m, rp_tip_brutto = tip, discount_brutto = tip, total_discount_brutto = tip };
                    r.ritems.Add(new RItems { isprint = true, receipt = r, article = first.ritems.First().article, articlename = "Cashup " + tip, type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Active, total_qty = 1, total_brutto = 10m, ringup_session = first.session, total_comm_brutto = tip, commuser = first.session.user });
                    r.ritems.Add(new RItems { receipt = r, articlename = "Voided " + tip, type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Voided, total_qty = 1 });
                    r.rpayments.Add(new RPayments { receipt = r, payment = s.Get<Payments>(Payments.CashId), customer = guest, status = (int)RPayments.RPaymentStatus.Active, base_brutto = 10m, tip_brutto = tip, total_brutto = 10m + tip });
                    s.Save(c);
                    s.Save(r);
                    var log = new SecLogs { fnnr = 1, session = first.session, clockin = first.clockin, receipt = r, comment = "Cashup " + tip };
                    s.Save(log);
                    foreach (var fn in new[] { FnNumbers.Item_Transfer, FnNumbers.Receipt_PaymentChange, FnNumbers.Order_RePrint })
                        s.Save(new SecLogs { fnnr = (int)fn, parentseclog = log, session = first.session, clockin = first.clockin, receipt = r, comment = "Cashup " + tip });
                    return c;
                }).ToArray();
                tx.Commit();
                return cashups;
            }
        });

        /// <summary>The local time the two cash-ups were made at: the time of day of their sales and entries.</summary>
        static DateTime CashupsMade;

        /// <summary>The report of the given type generated with only the first of the two cash-ups (and the given filters) as its filters.</summary>
        static LocalReport ForFirstCashup(Reports.ReportType type, params ReportFilters[] more)
        {
            var report = BaseReportUI.CreateReportUI(new Reports(type, type.ToString()), new List<ReportFilters> { new ReportFilters(ReportFilters.ReportFilterType.Cashup,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Cashup, TwoCashups.Value[0])) }.Concat(more).ToList());
            Assert.True(report.Generate());
            return report.SetLocalReport(null);
        }

        /// <summary>The reports that take a cash-up as a filter read only the receipts of that cash-up.</summary>
        [Fact]
        public void Reports_with_a_cashup_filter_read_only_that_cashup()
        {
            Assert.Equal(1m, Rows<GratuityReport.UserSum>(ForFirstCashup(Reports.ReportType.Gratuity), "usersclosedDS").Single().total_addl_gratuity_brutto);
            Assert.Equal("Cashup 1", Rows<ItemHistoryReport.RItemSum>(ForFirstCashup(Reports.ReportType.Item_History), "ritemsDS").Single().ritem_articlename);
            Assert.Equal(new[] { "Cashup 1" }, Rows<AuditTrialReport.AuditSum>(ForFirstCashup(Reports.ReportType.Audit_Trail), "auditDS").Select(a => a.seclog_comment).Distinct());
            Assert.Equal("Cashup 1", Rows<OrdersDetailReport.OrderItemSum>(ForFirstCashup(Reports.ReportType.Orders_Detail), "ritemsDS").Single().ritem_articlename);
            Assert.Equal(10m, Rows<ItemSalesReport.ArticleSum>(ForFirstCashup(Reports.ReportType.Item_Sales), "purchaseDS").Single().total_brutto);
            Assert.Equal(10m, Rows<CustomerSalesReport.CustomerDepartmentSum>(ForFirstCashup(Reports.ReportType.Customer_Sales), "purchaseDS").Single().total_brutto);
            Assert.Equal("Voided 1", Rows<DeletedItemsReport.ItemSum>(ForFirstCashup(Reports.ReportType.Deleted_Items), "manualitemsDS").Single().ritem_articlename);
            Assert.Equal(1m, Rows<CommissionReport.RItemCommissionSum>(ForFirstCashup(Reports.ReportType.Commission), "ritemsDS").Single().ritem_total_comm_brutto);
            Assert.Contains("Cashup 1", Rows<CustomerDetailReport.OrderSum>(ForFirstCashup(Reports.ReportType.Customer_Detail), "ordersDS").Single().receipt_Preview);
            Assert.Equal(1m, Rows<DiscountItemsReport.DiscountCheckSum>(ForFirstCashup(Reports.ReportType.Discount_Items), "discountchecksDS").Single().receipt_discount_brutto);
            Assert.Equal(1m, Rows<EmployeeSalesReport.UserSum>(ForFirstCashup(Reports.ReportType.Employee_Sales), "usersDS").Single().total_tip_brutto);
            Assert.Equal(10m, Rows<EodRangeReport.EodSum>(ForFirstCashup(Reports.ReportType.Eod_Range), "eodsDS").Single().total_brutto);
            Assert.Equal(11m, Rows<SalesDetailReport.RPaymentSum>(ForFirstCashup(Reports.ReportType.Sales_Detail), "rpaymentsDS").Single().rpayment_total_brutto);
            Assert.Equal(10m, Rows<SalesSummaryReport>(ForFirstCashup(Reports.ReportType.Sales_Summary), "reportDS").Single().PurchaseTotalBrutto);
            Assert.Equal("Cashup 1", Rows<ItemsTransferReport.TransferSum>(ForFirstCashup(Reports.ReportType.Items_Transfer), "auditDS").Single().seclog_comment);
            Assert.Equal("Cashup 1", Rows<PaymentChangeReport.PaymentChangeSum>(ForFirstCashup(Reports.ReportType.Payment_Change), "auditDS").Single().seclog_comment);
            Assert.Equal("Cashup 1", Rows<RePrintReport.RePrintSum>(ForFirstCashup(Reports.ReportType.RePrint), "auditDS").Single().seclog_comment);
            Assert.Equal(11m, Rows<AccountDetailReport.RPaymentSum>(ForFirstCashup(Reports.ReportType.Account_Detail), "rpaymentsDS").Single().rpayment_paid_brutto);
        }

        /// <summary>
        /// The reports that take a time range read only what happened in that time of day: the
        /// cash-up's rows from an hour before to an hour after they were made, none from one to two
        /// hours after.
        /// </summary>
        [Fact]
        public void Reports_with_a_time_range_read_only_that_time_of_day()
        {
            Assert.NotNull(TwoCashups.Value);
            ReportFilters Hours(int from, int to) => new ReportFilters(ReportFilters.ReportFilterType.Time_Range,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Time_Range, CashupsMade.AddHours(from), CashupsMade.AddHours(to)));
            foreach (var (type, rows) in new[] { (Reports.ReportType.Gratuity, "usersclosedDS"), (Reports.ReportType.Audit_Trail, "auditDS"), (Reports.ReportType.Item_History, "ritemsDS"),
                (Reports.ReportType.Orders_Detail, "ritemsDS") })
            {
                Assert.NotEmpty(Rows<object>(ForFirstCashup(type, Hours(-1, 1)), rows));
                Assert.Empty(Rows<object>(ForFirstCashup(type, Hours(1, 2)), rows));
            }
        }

        /// <summary>
        /// A customer, and a finished sale of six days ago with one item of 10.00 (with a commission)
        /// and a voided item, paid by two valid on-account payments of 5.00 to that customer.
        /// </summary>
        static readonly Lazy<Customers> TwoOnAccountPayments = new Lazy<Customers>(() =>
        {
            Assert.True(Sales.Value);
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var first = s.Query<Receipts>().First(r => r.total_brutto == 15m);
                var customer = new Customers { name = "Ann" };
                s.Save(customer);
                var r = new Receipts { isbusy = false, type = (int)Receipts.ReceiptType.Purchase, status = (int)Receipts.ReceiptStatus.Finished, finalized = DateTime.UtcNow.AddDays(-6), session = first.session, createsession = first.session, clockin = first.clockin, customer = customer, total_brutto = 10m };
                r.ritems.Add(new RItems { isprint = true, receipt = r, article = first.ritems.First().article, articlename = "On account", type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Active, total_qty = 1, total_brutto = 10m, ringup_session = first.session, total_comm_brutto = 1m, commuser = first.session.user });
                r.ritems.Add(new RItems { receipt = r, articlename = "Voided on account", type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Voided, total_qty = 1 });
                foreach (var half in new[] { 5m, 5m })
                    r.rpayments.Add(new RPayments { receipt = r, payment = s.Get<Payments>(Payments.OnAccountId), customer = customer, status = (int)RPayments.RPaymentStatus.Active, base_brutto = half, total_brutto = half });
                s.Save(r);
                tx.Commit();
                return customer;
            }
        });

        /// <summary>
        /// A receipt paid by two payments to the on-account customer of the filter gives each of its
        /// rows (items, payments) once, also when the two joined rows fall on two pages (a page of
        /// one row).
        /// </summary>
        [Fact]
        public void An_on_account_filter_gives_each_row_once_across_pages()
        {
            var filter = new List<ReportFilters> { new ReportFilters(ReportFilters.ReportFilterType.OnAccount,
                new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.OnAccount, TwoOnAccountPayments.Value)) };
            LocalReport Paged(Reports.ReportType type)
            {
                var report = BaseReportUI.CreateReportUI(new Reports(type, type.ToString()), filter);
                report.PageSize = 1;
                Assert.True(report.Generate());
                return report.SetLocalReport(null);
            }
            Assert.Single(Rows<OrdersDetailReport.OrderItemSum>(Paged(Reports.ReportType.Orders_Detail), "ritemsDS"));
            Assert.Single(Rows<ItemHistoryReport.RItemSum>(Paged(Reports.ReportType.Item_History), "ritemsDS"));
            Assert.Equal(10m, Rows<ItemSalesReport.ArticleSum>(Paged(Reports.ReportType.Item_Sales), "purchaseDS").Single().total_brutto);
            Assert.Single(Rows<DeletedItemsReport.ItemSum>(Paged(Reports.ReportType.Deleted_Items), "manualitemsDS"));
            Assert.Single(Rows<CommissionReport.RItemCommissionSum>(Paged(Reports.ReportType.Commission), "ritemsDS"));
            Assert.Equal(2, Rows<SalesDetailReport.RPaymentSum>(Paged(Reports.ReportType.Sales_Detail), "rpaymentsDS").Count);
            Assert.Equal(2, Rows<AccountDetailReport.RPaymentSum>(Paged(Reports.ReportType.Account_Detail), "rpaymentsDS").Count);
        }

        /// <summary>Null once the seeded Admin is signed in on cash register 1 (as on the floor); else why not.</summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            Assert.True(Sales.Value);
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            return login.IsOk() ? null : login.Text;
        });

        /// <summary>
        /// A Receipt Detail report with one filter of the given type in the flash reports' filter table
        /// (FiltersTable), signed in on the floor. Unless no receipt is given, the filter's Choose opens
        /// the receipts screen as its picker (modal), where the given receipts are made current and
        /// checked and SELECT pressed. The report takes the table's filters as ReportSetsForm hands them.
        /// </summary>
        static BaseReportUI ReceiptDetail(ReportFilters.ReportFilterType type, params Receipts[] chosen)
        {
            Assert.Null(SignedIn.Value);
            GuiVars.CurrentMainPanel = new MainUserControl(FlexPanels.CtrlModes.Restaurant);
            var report = new Reports(Reports.ReportType.Receipt_Detail, "Receipt Detail");
            report.reportfilters.Add(new ReportFilters { typeEnum = type, report = report });
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var form = new Form())
            using (var timer = new Timer { Interval = 100 })
            {
                var table = new FiltersTable(report, false) { Dock = DockStyle.Fill };
                form.Controls.Add(table);
                form.Show();
                timer.Tick += (s, e) =>
                {
                    var popup = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "EntityPopup`1");
                    var uc = popup?.GetType().GetField("ucContent", Private).GetValue(popup);
                    var rows = uc?.GetType().GetProperty("mainlist").GetValue(uc) as IEnumerable<Receipts>;
                    if (rows == null || !chosen.All(c => rows.Any(r => r.id == c.id))) return;
                    uc.GetType().GetMethod("SelectBsById").Invoke(uc, new object[] { chosen[0].id });
                    uc.GetType().GetMethod("SetCheckedEntities").Invoke(uc, new object[] { rows.Where(r => chosen.Any(c => c.id == r.id)).ToList() });
                    popup.GetType().GetMethod("btnOK_Click", Private).Invoke(popup, new object[] { popup, EventArgs.Empty });
                };
                timer.Start();
                var filter = table.GetFilterUserControls(false).Single();
                if (chosen.Length > 0)
                    filter.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Choose").PerformClick();
                return BaseReportUI.CreateReportUI(report, new List<ReportFilters> { new ReportFilters(filter.FilterType, filter.GetValues().ToArray()) });
            }
        }

        /// <summary>The two finished receipts of the last hour, which the receipts screen lists.</summary>
        static List<Receipts> Finished()
        {
            Assert.True(Sales.Value);
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
                return s.Query<Receipts>().Where(r => r.status == (int)Receipts.ReceiptStatus.Finished && r.finalized > DateTime.UtcNow.AddHours(-1)).OrderBy(r => r.total_brutto).ToList();
        }

        /// <summary>
        /// The receipt chosen in the Receipt filter is the one Receipt Detail shows, with its items; with
        /// the filter left empty the report is not generated (and the flash reports say so).
        /// </summary>
        [Fact]
        public void Receipt_detail_shows_the_receipt_chosen_in_its_filter()
        {
            Assert.False(ReceiptDetail(ReportFilters.ReportFilterType.Receipt).Generate());

            var burger = Finished().Single(r => r.total_brutto == 15m);
            var report = ReceiptDetail(ReportFilters.ReportFilterType.Receipt, burger);
            Assert.True(report.Generate());
            var row = Rows<ReceiptDetailReport.OrderSum>(report.SetLocalReport(null), "reportDS").Single();
            Assert.Equal(burger.id, row.receipt_id);
            Assert.Contains("Burger", row.receipt_Preview);
        }

        /// <summary>A _Multiple filter takes every receipt checked in the picker, not only the current one.</summary>
        [Fact]
        public void A_multiple_receipt_filter_takes_every_receipt_checked()
        {
            var both = Finished();
            var report = ReceiptDetail(ReportFilters.ReportFilterType.Receipt_Multiple, both.ToArray());
            Assert.True(report.Generate());
            Assert.Equal(both.Select(r => r.id).OrderBy(id => id), Rows<ReceiptDetailReport.OrderSum>(report.SetLocalReport(null), "reportDS").Select(r => r.receipt_id).OrderBy(id => id));
        }
    }
}
