using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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

        [Fact]
        public void Sales_summary_and_item_sales_sum_the_finished_receipts_of_the_period()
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
                    var r = new Receipts { type = (int)Receipts.ReceiptType.Purchase, status = (int)status, finalized = finalized, session = session, createsession = session, clockin = clockin, total_brutto = qty * price };
                    r.ritems.Add(new RItems { receipt = r, article = a, type = (int)RItems.RItemType.Item, status = (int)RItems.RItemStatus.Active, total_qty = qty, total_brutto = qty * price });
                    r.rpayments.Add(new RPayments { receipt = r, payment = cash, status = (int)RPayments.RPaymentStatus.Active, base_brutto = qty * price, total_brutto = qty * price });
                    s.Save(r);
                }
                Sale(burger, 2, 7.50m, Receipts.ReceiptStatus.Finished, now.AddMinutes(-30));
                Sale(salad, 1, 10m, Receipts.ReceiptStatus.Finished, now.AddMinutes(-20));
                Sale(salad, 4, 10m, Receipts.ReceiptStatus.Pending, now.AddMinutes(-10));
                Sale(burger, 9, 7.50m, Receipts.ReceiptStatus.Finished, now.AddDays(-1));
                tx.Commit();
            }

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
    }
}
