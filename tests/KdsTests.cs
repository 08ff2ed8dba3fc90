/*
 * Database tests: a lazy initializer drops and recreates a PostgreSQL database from the install
 * script embedded in the data assembly, points the static DbVars configuration at it, signs in and
 * clocks in, and holds any error text. Each database test asserts on that value first; Order then
 * opens a table receipt and rings up a burger and a drink through the order screen's data calls
 * and leaves it in DbVars.receipt and DbVars.allreceipts, where the split code reads it. Because
 * DbVars is static, all tests of the class share one database and one signed-in session, and each
 * Order adds new articles to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUIs.Common.Customer;
using GUIs.Common.Split;
using GUIs.Common.Transfer;
using GUIs.Manager;
using GUIs.Raw;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The split screen's own buttons: SplitUC applies the split on Finalize, leaves it on Logout
    /// and adds a check on Order_Add, and no other control of the screen sends these.
    /// Then the kitchen, order display, split and transfer jobs through the data calls their screens make, on a
    /// database made from the install script, signed in as Admin on cash register 1.
    /// </summary>
    public class KdsTests
    {
        [Fact]
        public void The_split_navigation_offers_apply_cancel_and_add_check()
        {
            using (var nav = new SplitNavigation())
            {
                // Takes each control of the navigation and its direct children, keeps the function
                // buttons and reads their function numbers.
                var fns = nav.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c))
                    .OfType<IFunctionButton>().Select(b => b.FunctionNumber).ToList();
                Assert.Contains(FnNumbers.Finalize, fns);
                Assert.Contains(FnNumbers.Logout, fns);
                Assert.Contains(FnNumbers.Order_Add, fns);
                // No function number appears twice, so each of the three actions has a single
                // button.
                Assert.Equal(fns.Count, fns.Distinct().Count());
            }
        }

        /// <summary>
        /// A connection string without a database name: "postgres" is appended to reach the server
        /// for the drop, the test database name for everything else.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_kdstests";

        /// <summary>
        /// Lazy runs this once, on the first access from any test; the value is null on success,
        /// else the text of the step that failed, and later steps are then skipped.
        /// </summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // Dropping first gives every run a fresh database built from the script, without
                // rows of an earlier run.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_kdstests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                // A non-null result from CreateDatabase is returned as the failure text and
                // nothing else is set up.
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                if (created != null) return created;
            }
            // Every later data call in these tests goes through this global configuration.
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            DbVars.cfg.InitNHFactory();
            // Signs in on cash register number 1; clocking in follows only a successful login.
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            if (login.IsNotOk()) return login.Text;
            var clockIn = DbLogin.ClockIn(null, null, null);
            return clockIn.IsNotOk() ? clockIn.Text : null;
        });

        static PriceLevels Eatin => PriceLevels.GetCachedOrGet(null, PriceLevels.EatInId);

        /// <summary>
        /// Saves the entities in one session and transaction in the order given and commits them
        /// together; a failure before Commit leaves the transaction uncommitted when it is
        /// disposed.
        /// </summary>
        static void Save(params object[] entities)
        {
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                foreach (var e in entities) s.Save(e);
                tx.Commit();
            }
        }

        /// <summary>A new table order with a 10.00 burger and a 2.50 drink.</summary>
        static Receipts Order(Articles burger = null)
        {
            // Passing the setup text as the message shows why sign-in failed.
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            // Opens a new purchase receipt at the eat-in level; Single requires exactly one
            // receipt back.
            var rr = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, null, null, false, true, Receipts.ReceiptType.Purchase, Eatin);
            Assert.False(rr.IsError, rr.Text);
            var receipt = rr.Entity.Single();
            // A caller's burger (one set up for the kitchen) replaces the fresh 10.00 one; each
            // article is bought once at its price.
            foreach (var (a, price) in new[] { (burger ?? Article("Burger", 10m), 10m), (Article("Drink", 2.5m), 2.5m) })
            {
                var bought = DbOrder.ArticlePurchaseOrRefund(null, receipt, Eatin, DbVars.session, null, a, null, null,
                    price, 1, 0, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, false, true);
                Assert.False(bought.IsNotOk(), bought.GetText());
            }
            // Split and finalize code read the current table from these globals.
            DbVars.receipt = receipt;
            DbVars.allreceipts = new List<Receipts> { receipt };
            return receipt;
        }

        /// <summary>
        /// One active eat-in price per article, with an optional tax; the article is saved at once.
        /// </summary>
        static Articles Article(string name, decimal price, Taxes tax = null)
        {
            var a = new Articles { name = name, isactive = true };
            a.prices = new HashSet<Prices> { new Prices { article = a, pricelvl = Eatin, brutto = price, isactive = true, tax = tax } };
            Save(a);
            return a;
        }

        [Fact]
        public void A_sent_ticket_shows_on_the_kds_its_articles_print_group_is_set_for()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            var cr = CashRegisters.GetByNrPOSorKDS(null, 1);
            // The kitchen group is linked to register 1 and to the burger, so a ticket for the
            // burger belongs to this register.
            var kitchen = new DevGroups { name = "Kitchen", isactive = true };
            var burger = new Articles { name = "Kitchen burger", isactive = true };
            burger.prices = new HashSet<Prices> { new Prices { article = burger, pricelvl = Eatin, brutto = 10m, isactive = true } };
            Save(kitchen, new DevConf2DevGroups { devgroup = kitchen, cashregister = cr }, burger, new Article2DevGroups { devgroup = kitchen, article = burger });
            var receipt = Order(burger);
            // One sent kitchen item per receipt line, each tied to the ticket and its receipt
            // item.
            var ticket = new KTickets(KTickets.KTicketType.Sent, KTickets.KTicketStatus.Sent, receipt, 1, DateTime.UtcNow, cr);
            foreach (var ri in receipt.ritems) ticket.kritems.Add(new KRItems(null, KRItems.KRItemType.Sent, KRItems.KRItemStatus.Sent, ticket, ri));
            Save(ticket);

            // The ticket is read back through the KDS query, so the checks below see what that
            // query loads rather than the objects built above.
            var shown = KTickets.ListActiveForKds(null, true, "*").Single(t => t.id == ticket.id);
            Assert.True(shown.IsDestinedForCR(cr)); // the print group of the articles is loaded
            Assert.All(shown.kritems, k => Assert.True(k.childkritems.IsInit())); // the KDS basket lists them
        }

        /// <summary>
        /// The seeded order states on the order display (behind the licence check): paid with a ticket in the
        /// kitchen it is Preparing, bumped (the KDS, then the service window's step) Bumped, and set
        /// Ready For Collection (the order screen's OrderState_Set) in the collect column.
        /// </summary>
        [Fact]
        public void A_paid_order_moves_through_its_order_states_on_the_ods()
        {
            var receipt = Order();
            var ticket = new KTickets(KTickets.KTicketType.Sent, KTickets.KTicketStatus.Sent, receipt, 1, DateTime.UtcNow, DbVars.cashregister);
            Save(ticket);
            // Turns order states on and maps finalizing to Preparing and bumping to Bumped.
            AppSetts.OrderStates_Enabled = true;
            AppSetts.SetId(null, "orderstate_for_finalizedid", OrderStates.Get(null, OrderStates.PreparingId));
            AppSetts.SetId(null, "orderstate_for_bumpedid", OrderStates.Get(null, OrderStates.BumpedId));
            DbVars.CR_LicenseValidationRR = new RR(false);
            // The order display is in the ePOS assembly, loaded by name; the true argument allows
            // a non-public constructor.
            var ods = (MainUserControl)Activator.CreateInstance(Assembly.Load("ePOS").GetType("ePOS.GUI.MainPanels.Customer.OdsUC", true), true);
            Assert.True(ods.PreActivate() && ods.Activate());
            // Forces a refresh tick, then finds the one column with that title and returns the
            // texts of its entries, one per receipt number.
            string[] Column(string title)
            {
                ods.timerRefresh_Tick(null, EventArgs.Empty);
                IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
                var column = All(ods).OfType<OdsOnePanel>().Single(p => p.TitleText == title);
                return column.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Control>().Select(c => c.Text).ToArray();
            }

            // 20.00 in cash covers the 12.50 order; finalizing then gives it the Preparing state.
            Assert.False(DbSettle.AddEditPayment(null, false, receipt, FnNumbers.Payment_Add, Payments.GetOrCachedById(null, Payments.CashId, "*"), null, 20m, null, null, null, null, null).IsNotOk());
            Assert.False(DbSettle.FinalizeReceipt(null, false, receipt, DbVars.cashregister, DbVars.CurrentClockin, DbVars.session, ClockHelper.ClockSqlUTC, true).IsNotOk());
            var number = Receipts.Get(null, receipt.id).Number;
            Assert.Equal(OrderStates.PreparingId, Receipts.Get(null, receipt.id).OrderStateId);
            Assert.Equal(new[] { number }, Column("Preparing"));

            // After the bump, the service step moves receipts whose tickets are all bumped to
            // Bumped and returns their ids, here only this receipt; the order still shows in the
            // Preparing column.
            Assert.False(DbKds.BumpTicket(null, ticket, DbVars.cashregister, DbVars.user, null).IsNotOk());
            Assert.Equal(new[] { receipt.id }, Receipts.SetFinishedNotBusyToBumped_WhenAllKTicketsAreBumped(null, AppSetts.OrderState_for_Bumped.id));
            Assert.Equal(OrderStates.BumpedId, Receipts.Get(null, receipt.id).OrderStateId);
            Assert.Equal(new[] { number }, Column("Preparing"));

            // Ready For Collection takes the order out of Preparing and into the "Please Collect"
            // column.
            Assert.False(DbOrder.SetOrderState(null, Receipts.Get(null, receipt.id, "*"), OrderStates.Get(null, OrderStates.ReadyForCollectionId), true, DbVars.user, FnNumbers.OrderState_Set).IsNotOk());
            Assert.Empty(Column("Preparing"));
            Assert.Equal(new[] { number }, Column("Please Collect"));
        }

        [Fact]
        public void A_price_read_with_its_article_carries_its_tax_rate()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            var tax = new Taxes { rate = 7m, descr = "Reduced" };
            Save(tax);
            var a = Article("Taxed drink", 2.5m, tax);
            // Read back with its prices, the price's TaxRate is the 7 of the linked tax.
            Assert.Equal(7m, BaseEntity<Articles>.Get(null, a.id, "prices").prices.Single().TaxRate);
        }

        [Fact]
        public void A_check_added_on_the_split_screen_is_applied_with_the_item_moved_to_it()
        {
            var receipt = Order();
            using (var lines = new CheckLines())
            {
                // Reload is private and is called with the table's receipts and the current one,
                // as the split screen loads them.
                typeof(CheckLines).GetMethod("Reload", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lines, new object[] { new List<Receipts> { receipt }, receipt });
                // The added empty check comes after the original, so the original is index 0 and
                // the new one index 1.
                lines.AddEmpty();
                var checks = lines.GetAllReceipts();
                Assert.Equal(2, checks.Count); // the added check is among the checks applied
                // The drink is moved by hand: removed, added, and its receipt reference reset, so
                // both sides agree before the split is applied.
                var drink = checks[0].ritems.Single(i => i.articlename == "Drink");
                checks[0].ritems.Remove(drink);
                checks[1].ritems.Add(drink);
                drink.receipt = checks[1];
                // The split is applied with empty transfer lists: only the checks of this table
                // take part.
                var rr = DbSplit.FinalizeSplitAndTransfer(null, receipt, checks, new List<Receipts>(), new List<RItems>(), null, FnNumbers.Split_Check, false, null, null);
                Assert.False(rr.IsNotOk(), rr?.Text);
            }
            // Both checks are now marked as split, and the stored copy of the new check holds only
            // the drink.
            Assert.Equal(2, DbVars.allreceipts.Count); // the new check stays open with the table
            Assert.All(DbVars.allreceipts, r => Assert.NotNull(r.splitted));
            Assert.Equal("Drink", Receipts.Get(null, DbVars.allreceipts[1].id, "*").ritems.Single().articlename);
        }

        [Fact]
        public void Split_evenly_from_the_last_check_shares_its_items_among_as_many_checks_as_guests()
        {
            var receipt = Order();
            using (var lines = new CheckLines())
            using (var timer = new Timer { Interval = 200 })
            {
                typeof(CheckLines).GetMethod("Reload", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lines, new object[] { new List<Receipts> { receipt }, receipt });
                lines.AddEmpty();
                lines.AddEmpty();
                var checks = lines.GetAllReceipts();
                // ToList copies the items, so they can be removed from the check while looping;
                // all of them go to the last check.
                foreach (var item in checks[0].ritems.ToList())
                {
                    checks[0].ritems.Remove(item);
                    checks[2].ritems.Add(item);
                    item.receipt = checks[2];
                }
                // The waiter taps the last check, then splits it evenly between 2 guests.
                lines.CurrentBasketLine = ((IList<CheckLine>)typeof(CheckLines).GetMethod("GetAllBasketLines", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lines, null))[2];
                timer.Tick += (s, e) =>
                {
                    // Ticks before the popup shows return early; then 2 is typed into tbValue and
                    // the private Accept closes it.
                    var form = Application.OpenForms.OfType<GUIs.Common.Popup.DecimalForm>().FirstOrDefault(f => f.Visible);
                    if (form == null) return;
                    form.Controls.Find("tbValue", true)[0].Text = "2";
                    typeof(GUIs.Common.Popup.DecimalForm).GetMethod("Accept", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                };
                timer.Start();
                Assert.True(lines.SplitEvenly());
                timer.Stop();

                // The single burger shared between 2 guests becomes two active burger lines of 0.5
                // each, and the middle check, not involved, stays empty.
                var burgers = checks.SelectMany(c => c.ritems).Where(i => i.articlename == "Burger" && i.IsActiveStatus).ToList();
                Assert.Equal(new[] { 0.5m, 0.5m }, burgers.Select(i => i.total_measure));
                Assert.Empty(checks[1].ritems);
            }
        }

        [Fact]
        public void The_transfer_screen_lists_the_open_orders_of_the_chosen_user()
        {
            var receipt = Order();
            // Deactivated, the receipt is no longer the till's current order, and the panel built
            // for the signed-in user lists at least one order button.
            DbRestaurant.DeactivateReceipts(null, new List<Receipts> { receipt });
            using (var panel = new TransferReceiptsPanel())
            {
                panel.ReloadReceipts(DbVars.user, null);
                var listed = panel.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Control>();
                Assert.NotEmpty(listed); // a button per open order of the user
            }
        }
    }
}
