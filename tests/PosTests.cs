/*
 * Tests that run the till's ordering, settling, seat split, tab move, check transfer, open-price,
 * void and kitchen jobs against a PostgreSQL database rebuilt from the embedded install script.
 * The lazy SignedIn value rebuilds the database, configures the NHibernate factory, signs in and
 * clocks in; each test asserts it is null before it touches the shared DbVars state. Order builds
 * a fresh receipt through Article and Buy, so tests share the database but not their receipts.
 * Where a test calls screen code, it first sets DbVars.receipt and allreceipts, and a WinForms
 * Timer answers modal popups while a reflected screen method blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devices;
using GUIs.Common.Kitchen;
using GUIs.Common.Order;
using Microsoft.PointOfService;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The till's jobs as its screens run them (OrderUC, SettleUC, SplitUC/TransferUC, KdsUC), through
    /// the data calls those screens make, against a PostgreSQL database made from the install script,
    /// signed in as the seeded Admin on cash register 1.
    /// </summary>
    public class PosTests
    {
        /// <summary>
        /// The database name is appended: "postgres" for the maintenance connection that drops the
        /// test database, the test database's own name for Cs.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_postests";

        /// <summary>
        /// Null when every setup step succeeded, else the text of the first step that failed; being
        /// Lazy, this runs once and every later test sees the same result, a failure included.
        /// </summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // PostgreSQL cannot drop the database a connection is using, so this runs over the
                // maintenance database; dropping first makes every run start from the install
                // script alone.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_postests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                // CreateDatabase yields null on success; anything else is returned as the reason
                // setup stopped.
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                if (created != null) return created;
            }
            // The configuration must be set before the session factory is built, and the login
            // below needs both.
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            DbVars.cfg.InitNHFactory();
            // Signs in as the seeded Admin on the register numbered 1; the login result's text
            // becomes the failure reason.
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            if (login.IsNotOk()) return login.Text;
            // Order passes DbVars.CurrentClockin to ActivateReceipts, so a clock-in must exist
            // before any order is made.
            var clockIn = DbLogin.ClockIn(null, null, null);
            return clockIn.IsNotOk() ? clockIn.Text : null;
        });

        /// <summary>
        /// Saves a new active article with one eat-in price, and links it to the kitchen group if
        /// one is given so that sending the order routes it there. Every call adds a new row, so
        /// names like Burger repeat across tests; tests therefore find lines through their own
        /// receipt, never by name alone.
        /// </summary>
        static Articles Article(string name, decimal price, DevGroups kitchen = null)
        {
            var a = new Articles { name = name, isactive = true };
            // The price points back to its article, so both sides of the relation agree when the
            // article is saved.
            a.prices = new HashSet<Prices> { new Prices { article = a, pricelvl = Eatin, brutto = price, isactive = true } };
            if (kitchen != null) a.article2devgroups.Add(new Article2DevGroups { article = a, devgroup = kitchen });
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(a);
                tx.Commit();
            }
            return a;
        }

        /// <summary>
        /// Every price and ring-up in these tests uses the eat-in level.
        /// </summary>
        static PriceLevels Eatin => PriceLevels.GetCachedOrGet(null, PriceLevels.EatInId);

        /// <summary>A new order with a 10.00 burger (+1.50 cheese modifier; sent to the kitchen group given) and a 2.50 drink.</summary>
        static Receipts Order(DevGroups kitchen = null)
        {
            // The message argument shows the setup failure text instead of a bare false.
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            var rr = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, null, null, false, true, Receipts.ReceiptType.Purchase, Eatin);
            Assert.False(rr.IsError, rr.Text);
            // Single asserts that exactly one receipt was activated.
            var receipt = rr.Entity.Single();
            // With isaddcost set, the cheese's 1.50 is added to the order: 10.00 + 1.50 + 2.50 =
            // 14.00.
            var cheese = new ModifItemActs { modifitem = new ModifItems { article = Article("Cheese", 1.5m) }, isaddcost = true, isactive = true };
            Buy(receipt, Article("Burger", 10m, kitchen), 10m, new List<(ModifItemActs, decimal?)> { (cheese, null) });
            Buy(receipt, Article("Drink", 2.5m), 2.5m, null);
            return receipt;
        }

        static void Buy(Receipts receipt, Articles article, decimal price, IList<(ModifItemActs, decimal?)> modifs)
        {
            var rr = DbOrder.ArticlePurchaseOrRefund(null, receipt, Eatin, DbVars.session, null, article, null, modifs,
                price, 1, 0, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, false, true);
            // GetText carries the reason into the failure message.
            Assert.False(rr.IsNotOk(), rr.GetText());
        }

        [Fact]
        public void An_order_of_two_articles_with_a_modifier_is_saved_and_totals_right()
        {
            var receipt = Order();
            var saved = Receipts.Get(null, receipt.id, "ritems");
            // 14.00 is the burger 10.00, the cheese 1.50 and the drink 2.50.
            Assert.Equal(14m, saved.total_brutto);
            // The modifier is saved as its own line, so burger, cheese and drink make three.
            Assert.Equal(3, saved.ritems.Count(i => !i.IsDeletedStatus));
            Assert.Equal(1.5m, saved.ritems.Single(i => i.articlename == "Cheese").total_brutto);
        }

        [Fact]
        public void The_order_list_shows_an_items_modifier_in_its_row()
        {
            var receipt = Order();
            using (var basket = new ReceiptBasketCtrl())
            {
                basket.Reload(receipt);
                var rows = basket.Dgv.Rows.Cast<DataGridViewRow>().ToList();
                // The modifier is not a row of its own but sits in the burger's name cell on a new
                // line, indented three spaces, with its price to two decimals; that extra line
                // makes the row taller.
                Assert.Equal(new[] { "Burger" + Environment.NewLine + "   Cheese 1.50", "Drink" }, rows.Select(r => (string)r.Cells["colName"].Value));
                Assert.True(rows[0].Height > rows[1].Height);
            }
        }

        [Fact]
        public void Settling_with_cash_closes_the_receipt_and_records_the_payment()
        {
            var receipt = Order();
            Payments.ReloadCache(null, Payments.PreCachedListVid, true); // as SettleUC does when it opens
            var cash = Payments.GetOrCachedById(null, Payments.CashId, "*");
            // 20.00 is tendered against a 14.00 total.
            var rr = DbSettle.AddEditPayment(null, false, receipt, FnNumbers.Payment_Add, cash, null, 20m, null, null, null, null, null);
            Assert.False(rr.IsNotOk(), rr.GetText());
            rr = DbSettle.FinalizeReceipt(null, false, receipt, DbVars.cashregister, DbVars.CurrentClockin, DbVars.session, ClockHelper.ClockSqlUTC, true);
            Assert.False(rr.IsNotOk(), rr.GetText());

            var saved = Receipts.Get(null, receipt.id, "rpayments");
            Assert.True(saved.IsFinishedStatus);
            Assert.NotNull(saved.finalized);
            var payment = saved.rpayments.Single(p => p.IsActiveStatus);
            Assert.Equal(Payments.CashId, payment.payment.id);
            // The base is the receipt total and the cashback the rest: 20.00 − 14.00 = 6.00.
            Assert.Equal(14m, payment.base_brutto);
            Assert.Equal(6m, payment.cashback_brutto);
        }

        [Fact]
        public void Splitting_by_seat_moves_the_seated_item_and_its_total_to_a_new_check()
        {
            var receipt = Order();
            var drink = receipt.ritems.Single(i => i.articlename == "Drink");
            // Only the drink gets seat 2; the burger and its cheese stay unseated.
            Assert.False(DbOrder.SetSeat(null, receipt, new[] { drink }, 2, FnNumbers.NotSet).IsNotOk());
            // The split works on the receipts held in DbVars, as SplitUC leaves them.
            DbVars.receipt = receipt;
            DbVars.allreceipts = new List<Receipts> { receipt };

            var checks = Receipts.CloneForSplit(receipt, true);
            var rr = DbSplit.FinalizeSplitAndTransfer(null, receipt, checks, null, null, null, FnNumbers.Split_Check, false, null, null);
            Assert.False(rr.IsNotOk(), rr.GetText());

            var first = Receipts.Get(null, receipt.id, "ritems");
            Assert.Equal(new[] { "Burger", "Cheese" }, first.ritems.Where(i => i.IsActiveStatus).Select(i => i.articlename).OrderBy(n => n));
            // The original check keeps 10.00 + 1.50 = 11.50 once the 2.50 drink has moved.
            Assert.Equal(11.5m, first.total_brutto);
            var second = Receipts.Get(null, checks.Single(c => c.guestnr == 2).id, "ritems");
            Assert.Equal("Drink", second.ritems.Single(i => i.IsActiveStatus).articlename);
            // Both checks share one split number, which ties them to the same split.
            Assert.Equal(first.splitnr, second.splitnr);
        }

        [Fact]
        public void Moving_a_tab_to_a_table_takes_its_items_along()
        {
            var receipt = Order();
            // The tab is deactivated first, as the screen leaves it before a move.
            DbRestaurant.DeactivateReceipts(null, new List<Receipts> { receipt });
            var table = new Desks { name = "T1", isactive = true };
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(table);
                tx.Commit();
            }

            var rr = DbRestaurant.MoveTableOrTab(null, null, null, receipt, table, null, FnNumbers.Tab_Move);
            Assert.False(rr.IsNotOk(), rr.GetText());

            var moved = Receipts.Get(null, receipt.id, "ritems", "desk");
            Assert.Equal(table.id, moved.desk.id);
            // All three lines, the modifier included, follow the receipt to the table.
            Assert.Equal(3, moved.ritems.Count(i => i.IsActiveStatus));
        }

        [Fact]
        public void Transfer_lines_show_the_current_check_and_the_picked_check_once_each()
        {
            var receipt = Order();
            var target = Order();
            DbVars.receipt = receipt;
            DbVars.allreceipts = new List<Receipts> { receipt };
            using (var lines = new ePOS.GUI.Controls.Restaurant.TransferCheckLines())
            {
                lines.ShowCheckLines(new List<Receipts> { target });
                // The current check comes first and the picked one second; the current check is
                // not repeated even though it is also DbVars.receipt.
                Assert.Equal(new[] { receipt.id, target.id }, lines.GetAllReceipts().Select(r => r.id));
            }
        }

        [Fact]
        public void An_open_price_item_rung_up_with_a_quantity_keeps_it_and_takes_the_typed_price()
        {
            var receipt = Order();
            var tax = new Taxes { rate = 7m, descr = "Open" };
            var open = new Articles { name = "Open", isactive = true };
            // A zero price with isopenprice set makes ringing the article up ask for a price.
            open.prices = new HashSet<Prices> { new Prices { article = open, pricelvl = Eatin, brutto = 0m, isopenprice = true, tax = tax, isactive = true } };
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(tax);
                s.Save(open);
                tx.Commit();
            }
            DbVars.receipt = receipt;
            DbVars.allreceipts = new List<Receipts> { receipt };
            DbVars.CR_LicenseValidationRR = new RR(false);
            var orderType = typeof(ePOS.Program).Assembly.GetType("ePOS.GUI.MainPanels.Order.OrderUC", true);
            if (ePOS.FormMain.me == null) new ePOS.FormMain(); // the order screen joins the main window's basket refresh
            using (var order = (Control)Activator.CreateInstance(orderType, true))
            using (var timer = new Timer { Interval = 100 })
            {
                // The open-price popup is answered as a user would: a price typed, OK pressed.
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) box.DialogResult = DialogResult.OK;
                    var form = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "OpenPriceForm");
                    if (form == null) return;
                    // Recursively lists every nested control, so the text box is found however
                    // deeply the form nests it.
                    IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
                    // The typed 4.00 times the quantity 3 gives the 12.00 checked below.
                    All(form).OfType<TextBox>().First().Text = "4.00";
                    ((Button)form.AcceptButton).PerformClick();
                };
                // Invoke blocks inside the popup's modal loop, which still pumps messages, so Tick
                // runs there and answers the popup.
                timer.Start();
                // The "3" argument is the quantity typed before the article button is pressed.
                orderType.GetMethod("Func_PurchaseRefundArticle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(order, new object[] { open, null, null, "3", null, null, null, false }); // as its button, which carries the item
            }
            var line = Receipts.Get(null, receipt.id, "ritems").ritems.Single(i => i.articlename == "Open" && i.IsActiveStatus);
            Assert.Equal(3, line.total_qty);
            Assert.Equal(12m, line.total_brutto);
        }

        /// <summary>Void order (F7) answered No at "Void order ...?" leaves every item; answered Yes it voids the order.</summary>
        [Fact]
        public void Voiding_an_order_answered_no_keeps_its_items_and_answered_yes_voids_it()
        {
            var receipt = Order();
            DbVars.receipt = receipt;
            DbVars.allreceipts = new List<Receipts> { receipt };
            DbVars.CR_LicenseValidationRR = new RR(false);
            var orderType = typeof(ePOS.Program).Assembly.GetType("ePOS.GUI.MainPanels.Order.OrderUC", true);
            if (ePOS.FormMain.me == null) new ePOS.FormMain();
            // No runs first on purpose: the items must still be active for the Yes pass to void
            // them.
            foreach (var answer in new[] { "btnNo", "btnYes" })
                using (var order = (Control)Activator.CreateInstance(orderType, true))
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        foreach (var box in Application.OpenForms.OfType<GUIs.Common.Popup.YesNoForm>().ToList())
                            ((Button)box.Controls.Find(box.Controls.Find("lText", true)[0].Text.StartsWith("Void order") ? answer : "btnYes", true)[0]).PerformClick();
                    };
                    timer.Start();
                    orderType.GetMethod("Func_Receipt_Void", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(order, null);
                    var saved = Receipts.Get(null, receipt.id, "ritems");
                    // After No all three lines stay active; after Yes none do and the receipt is
                    // voided.
                    Assert.Equal(answer == "btnNo" ? 3 : 0, saved.ritems.Count(i => i.IsActiveStatus));
                    Assert.Equal(answer == "btnYes", saved.statusEnum == Receipts.ReceiptStatus.Voided);
                }
        }

        /// <summary>A kitchen group printing on the printer given (or none), loaded as the till loads its devices.</summary>
        static DevGroups Kitchen(DevConfs printer)
        {
            var kitchen = new DevGroups { name = "Kitchen" };
            if (printer != null) kitchen.devconf2devgroups.Add(new DevConf2DevGroups { devgroup = kitchen, devconf = printer });
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(kitchen);
                tx.Commit();
            }
            // ReloadDevices returns null on success, and reloading is what lets the device manager
            // see the new group and its printer.
            Assert.Null(DeviceManager.ReloadDevices(null, false, null));
            return kitchen;
        }

        /// <summary>Fires the order as the order screen's Send does.</summary>
        static void Send(Receipts receipt) => Assert.True((bool)typeof(ePOS.Program).Assembly.GetType("ePOS.GUI.MainPanels.MainHelper")
            .GetMethod("SendToKitchen").Invoke(null, new object[] { new List<Receipts> { receipt }, null, false, false, true, false }));

        [Fact]
        public void A_fired_order_shows_on_the_kds_card_with_its_modifier_under_it_and_is_bumped()
        {
            // A group without a printer, so the fired order only reaches the KDS.
            var receipt = Order(Kitchen(null));
            Send(receipt);

            var onKds = KTickets.ListActiveForKds(null, true, "*").Single(t => t.receipt.id == receipt.id);
            using (var card = new TicketBasketCtrl())
            {
                card.Reload(onKds);
                // Only the kitchen-linked burger and its indented cheese appear; the drink belongs
                // to no group.
                Assert.Equal(new[] { "Burger", "   Cheese" }, card.Dgv.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colName"].Value));
            }
            Assert.False(DbKds.BumpTicket(null, onKds, DbVars.cashregister, DbVars.user, null).IsNotOk());
            Assert.True(KTickets.Get(null, onKds.id).IsBumpedStatus);
            // A bumped ticket drops out of the active KDS list.
            Assert.DoesNotContain(KTickets.ListActiveForKds(null, true), t => t.id == onKds.id);
            // Bumping the same ticket again fails, since it is already bumped.
            Assert.True(DbKds.BumpTicket(null, onKds, DbVars.cashregister, DbVars.user, null).IsNotOk());
        }

        [Fact]
        public void A_fired_order_prints_its_kitchen_slip_with_the_modifier_on_its_groups_printer()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            Assert.True(DeviceManager.Inititalize(null)); // as the till's start: the stand-in devices join the register's configuration
            // Single asserts that the register has exactly one OPOS printer after initialization.
            var printer = DevConfs.List(null, DbVars.cashregister, DevConfs.DevType.Printer, DevConfs.DevDriverType.OPOS).Single();
            var receipt = Order(Kitchen(printer));
            // The printer writes its slip to a file named after the device in the
            // PosExplorer.StandInDir directory; deleting it first means the read below sees only
            // this send.
            var slip = Path.Combine(PosExplorer.StandInDir, printer.devname + ".txt");
            File.Delete(slip);

            Send(receipt);
            var printed = File.ReadAllText(slip);
            Assert.Contains("Burger", printed);
            Assert.Contains("Cheese", printed);
            // The drink has no kitchen group, so it must not be on the slip.
            Assert.DoesNotContain("Drink", printed);
        }
    }
}
