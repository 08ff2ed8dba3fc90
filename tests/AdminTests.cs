/*
 * Drives back-office screens against a PostgreSQL database of its own, which the lazy SignedIn
 * value rebuilds from the install script and signs into the first time a test reads it; the rows
 * that one test leaves stay for the next. AddEditDelete takes one screen through a whole row
 * lifecycle: EditForm builds and saves the EntityEditForm directly, and PerformDeleteRaw removes
 * the row. Press instead clicks the screen's own Add or Edit handler and works the form that opens
 * from a timer, on the UI thread. Refused checks that an invalid entity fails validation and save
 * and leaves nothing stored. Tests that need history rows write them through an NHibernate session
 * and then pump messages until the screen is enabled again after listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUIs.Manager;
using NHibernate.Linq;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The back-office screens that AdminUC opens, against a PostgreSQL database made from the
    /// install script, signed in as the seeded Admin: each screen lists its rows, its edit form
    /// adds and edits one, the screen's delete removes it, and the entity's validation refuses a
    /// bad value. (The screens are internal to ePOS, so they are reached by name.)
    /// </summary>
    public class AdminTests
    {
        /// <summary>
        /// Ends with an empty database name, so the same text serves both the maintenance database
        /// "postgres" and the test database.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        /// <summary>
        /// The database name differs from the one in AdminMenusTests, so neither class drops the
        /// other's database.
        /// </summary>
        const string Cs = Server + "epos_admintests";
        static readonly Assembly EPos = Assembly.Load("ePOS");

        /// <summary>
        /// Runs once per process, because Lazy caches the result: null once signed in, otherwise
        /// the text of the error that tests report.
        /// </summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // Dropped over a connection to the "postgres" database, because the database to be
                // dropped cannot be the one connected to.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_admintests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                // A non-null result is the creation's error; it is returned before any
                // configuration is set.
                if (created != null) return created;
            }
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            DbVars.cfg.CheckConnection();
            DbVars.cfg.InitNHFactory();
            // Signs in with the seeded PIN on the cash register with number 1; a failed login's
            // Text becomes the message that every test's assert shows.
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            return login.IsNotOk() ? login.Text : null;
        });

        /// <summary>
        /// Opens the screen, adds a row through the edit form (fill), edits it (edit), deletes it
        /// through the screen and checks the database and the screen's list after each step.
        /// </summary>
        static void AddEditDelete<T>(string screen, Action<T> fill, Action<T> edit, Func<T, object> value) where T : BaseEntity<T>
        {
            // Each call opens a fresh screen and disposes it at the end, so several calls in one
            // test do not share a screen.
            var uc = Screen(screen);
            var added = EditForm(uc, "NEW", null, fill);
            Assert.True(uc.Reload());
            // Reload must report true before mainlist is read; the row added through the form must
            // then be listed.
            Assert.Contains(Listed<T>(uc), e => e.id == added.id);

            // value picks the property that edit changes; it is read before the edit and compared
            // with the reloaded row afterwards, so an edit that was not stored fails the test.
            // Banknotes, for example, go from rate 50 to 20.
            var before = value(added);
            var edited = EditForm(uc, "EDIT", added.ReGet(), edit);
            Assert.NotEqual(before, value(edited.ReGet()));

            // Calls the screen's nonpublic delete routine directly, with no confirmation box;
            // rr?.Message becomes the failure text when the result is not OK.
            var rr = (DbRR)uc.GetType().GetMethod("PerformDeleteRaw", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(uc, new object[] { edited });
            Assert.True(rr.IsOk(), rr?.Message);
            // A ReGet that returns null shows the row is gone from the database.
            Assert.Null(edited.ReGet());
            Assert.True(uc.Reload());
            Assert.DoesNotContain(Listed<T>(uc), e => e.id == added.id);
            uc.Dispose();
        }

        /// <summary>
        /// Reads the screen's public mainlist property from the runtime type, so it works for each
        /// screen class; the cast fails when the list does not hold T.
        /// </summary>
        static IEnumerable<T> Listed<T>(BaseUserControl uc) => (IEnumerable<T>)uc.GetType().GetProperty("mainlist").GetValue(uc);

        /// <summary>The screen's edit form (EntityEditForm) in the given mode, changed and saved.</summary>
        static T EditForm<T>(BaseUserControl uc, string mode, T ent, Action<T> change) where T : BaseEntity<T>
        {
            // MakeGenericType closes the generic edit form over T, so the form edits exactly that
            // entity type.
            var formType = EPos.GetType("ePOS.GUI.AdminPanels.EntityEditForm`1", true).MakeGenericType(typeof(T));
            var formMode = Enum.Parse(EPos.GetType("ePOS.GUI.AdminPanels.GlobalUserControl+FormMode", true), mode);
            // The constructor takes the mode, the entity (null for NEW) and the screen; the form
            // is disposed at the end of the using block.
            using (var form = (Form)Activator.CreateInstance(formType, formMode, ent, uc))
            {
                // The entity in the form's single PropertyGrid is the one that Save stores, so
                // changing it here is the same as editing it in the grid.
                var shown = (T)form.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                change(shown);
                Assert.True((bool)formType.GetMethod("Save").Invoke(form, null));
                // Returns the object the form showed; after Save it carries the stored id, which
                // the callers use.
                return shown;
            }
        }

        /// <summary>
        /// Presses the screen's own button (AddButton_Click, EditButton_Click) with the row of the
        /// given id selected; the edit form that opens is changed and saved as a user would (a
        /// message box is answered, a refused form closed). Returns the entity the form showed, or
        /// null when no form opened.
        /// </summary>
        static T Press<T>(BaseUserControl uc, string button, Guid id, Action<T> change) where T : BaseEntity<T>
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Makes the row with the given id current; Guid.Empty is passed when no row is meant
            // to be selected, as for Add.
            uc.GetType().GetMethod("SelectBsById").Invoke(uc, new object[] { id });
            T shown = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Each tick answers every open message box with OK, including the ones that
                    // the posted Save shows.
                    foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) box.DialogResult = DialogResult.OK;
                    // The edit form is recognised by the PropertyGrid on it; the last such form is
                    // the one that opened most recently.
                    var form = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Controls.OfType<PropertyGrid>().Any());
                    // The shown check makes the change run once, so later ticks only answer
                    // message boxes.
                    if (form == null || shown != null) return;
                    shown = (T)form.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    change(shown);
                    // Saved after the tick, so that the timer answers the message boxes it shows.
                    form.BeginInvoke(new Action(() => { form.GetType().GetMethod("Save").Invoke(form, null); form.Close(); }));
                };
                timer.Start();
                // The handler shows the form modally, so this call returns only after the posted
                // Save and Close have run.
                uc.GetType().GetMethod(button, Any).Invoke(uc, new object[] { uc, EventArgs.Empty });
            }
            // Stays null when no form with a PropertyGrid opened while the handler ran.
            return shown;
        }

        static BaseUserControl Screen(string screen)
        {
            // SignedIn.Value is also the assert's message, so a failed setup shows its error.
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            // The screen is not put on a form here, so it has no window handle while it lists.
            var uc = (BaseUserControl)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels." + screen, true), true);
            Assert.True(uc.Activate());
            return uc;
        }

        static void Refused<T>(T bad) where T : BaseEntity<T>
        {
            // The null arguments are the same for each entity type; validation must refuse the bad
            // entity before any save.
            Assert.True(bad.ValidateSaveOrUpdate(null, null, null).IsNotOk());
            Assert.True(bad.Save().IsNotOk());
            // Checks that the refused save left nothing in the database.
            Assert.Null(bad.ReGet());
        }

        [Fact]
        public void Payments_screens_add_edit_delete_and_refuse_an_unnamed_banknote()
        {
            // The new payment takes the first currency in the currency list.
            AddEditDelete<Payments>("PaymentsMgmtUC.PaymentsUC", p => { p.name = "Voucher"; p.currency = Currencies.List(null).First(); }, p => p.name = "Gift voucher", p => p.name);
            AddEditDelete<Banknotes>("PaymentsMgmtUC.BanknotesUC", b => { b.name = "Note 50"; b.rate = 50; }, b => b.rate = 20, b => b.rate);
            AddEditDelete<Currencies>("PaymentsMgmtUC.CurrenciesUC", c => { c.name = "Euro"; c.code = "EUR"; c.unit = "euro"; c.fraction = "cent"; c.rate = 1.1m; }, c => c.rate = 1.2m, c => c.rate);
            // A banknote whose name is empty must be refused.
            Refused(new Banknotes { name = "" });
        }

        [Fact]
        public void Article_screens_add_edit_delete_and_refuse_a_duplicate_group_name()
        {
            AddEditDelete<Groups>("ArticlesMgmtUC.GroupsUC", g => g.name = "Drinks", g => g.descr = "cold", g => g.descr);
            AddEditDelete<Companies>("ArticlesMgmtUC.CompaniesUC", c => c.name = "Acme", c => c.descr = "wholesale", c => c.descr);
            AddEditDelete<Customers>("ArticlesMgmtUC.CustomersUC", c => c.name = "Ann", c => c.descr = "regular", c => c.descr);
            AddEditDelete<Recipes>("ArticlesMgmtUC.RecipesUC", r => r.name = "Soup", r => r.descr = "hot", r => r.descr);
            AddEditDelete<Images>("ArticlesMgmtUC.ImagesUC", i => { i.name = "Logo"; i.filename = "logo.png"; i.filetype = "png"; }, i => i.filename = "logo2.png", i => i.filename);
            // Stores a group named Food first, so that a second group with the same name is a
            // duplicate and must be refused.
            Assert.True(new Groups { name = "Food" }.Save().IsOk());
            Refused(new Groups { name = "Food" });
        }

        [Fact]
        public void Restaurant_settings_and_system_screens_add_edit_delete_and_refuse_an_unnamed_job()
        {
            AddEditDelete<Periods>("RestaurantMgmtUC.PeriodsUC", p => p.name = "Lunch", p => p.name = "Dinner", p => p.name);
            AddEditDelete<RevCenters>("SettingsMgmtUC.RevCentersUC", r => r.name = "Bar", r => r.descr = "counter", r => r.descr);
            AddEditDelete<UserJobs>("SystemMgmtUC.UserJobsUC", j => j.name = "Waiter", j => j.descr = "floor", j => j.descr);
            // ctrlmode is stored as an int, so the Restaurant mode is cast.
            AddEditDelete<FlexPanels>("RestaurantMgmtUC.RestaurantDesignerUC", f => { f.name = "Terrace"; f.ctrlmode = (int)FlexPanels.CtrlModes.Restaurant; }, f => f.descr = "outside", f => f.descr);
            Refused(new UserJobs { name = "" });
        }

        [Fact]
        public void Terminal_permissions_page_opens_with_no_profile_set_and_stores_the_chosen_one()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            var type = EPos.GetType("ePOS.GUI.Controls.Settings.Sett_TerminalPermissions", true);
            var page = (UserControl)Activator.CreateInstance(type, true);
            // Takes the first ComboBox inside the page's first child control, which holds the
            // profile choice.
            var combo = page.Controls[0].Controls.OfType<ComboBox>().First();
            // Index 0 is the entry that the page shows when no profile is set.
            Assert.Equal(0, combo.SelectedIndex);
            combo.SelectedIndex = 1;
            type.GetMethod("SaveSettings").Invoke(page, null);
            // A new instance of the page loads the stored setting, so it must show the profile
            // chosen above.
            var again = (UserControl)Activator.CreateInstance(type, true);
            Assert.Equal(((SecProfiles)combo.SelectedItem).id, ((SecProfiles)again.Controls[0].Controls.OfType<ComboBox>().First().SelectedItem).id);
        }

        [Fact]
        public void Messages_screen_lists_adds_edits_and_deletes_the_users_messages()
        {
            // The message is sent from the signed-in user to himself.
            AddEditDelete<Messages>("ReportsMgmtUC.MessagesUC", m => { m.title = "Hi"; m.fromuser = DbVars.user; m.touser = DbVars.user; }, m => m.body = "see you", m => m.body);
        }

        [Fact]
        public void Customers_edit_shows_the_city_and_keeps_a_changed_one()
        {
            var uc = Screen("ArticlesMgmtUC.CustomersUC");
            var added = EditForm<Customers>(uc, "NEW", null, c => { c.name = "Bob"; c.city = "Leeds"; });
            Assert.True(uc.Reload());
            string shownCity = null;
            // The city is read as the form opens it, before it is changed, to check that the form
            // showed the stored value.
            Press<Customers>(uc, "EditButton_Click", added.id, c => { shownCity = c.city; c.city = "York"; });
            Assert.Equal("Leeds", shownCity);
            // Egr.All is passed when the customer is read back.
            Assert.Equal("York", Customers.Get(null, added.id, Egr.All).city);
        }

        [Fact]
        public void Users_edit_opens_Admin_with_his_security_profile_and_saves_him()
        {
            var uc = Screen("SystemMgmtUC.UsersUC");
            var admin = DbVars.user;
            // A null result would mean no edit form opened for the Admin.
            Assert.NotNull(Press<Users>(uc, "EditButton_Click", admin.id, u => u.descr = "owner"));
            var saved = Users.Get(null, admin.id, Egr.Single);
            // The security profile must come back unchanged after the save.
            Assert.Equal(new object[] { "owner", admin.secprofile_in.id }, new object[] { saved.descr, saved.secprofile_in.id });
        }

        [Fact]
        public void Kitchen_notes_new_stores_a_kitchen_note_that_the_screen_lists()
        {
            var uc = Screen("RestaurantMgmtUC.KitchenNotesUC");
            // Guid.Empty selects no row; only the name is set, so the kitchen-note type must come
            // from the screen.
            var note = Press<Articles>(uc, "AddButton_Click", Guid.Empty, a => a.name = "No onions");
            Assert.Equal(Articles.ArticleType.KitchenNote, note.ReGet()?.typeEnum);
            Assert.True(uc.Reload());
            Assert.Contains(Listed<Articles>(uc), a => a.id == note.id);
        }

        [Fact]
        public void Transactions_advanced_search_shows_its_pickers_and_filters_the_list_by_price_level()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            Receipts eatIn, takeaway;
            // Writes the receipts directly in one transaction, because no screen in this file
            // creates them.
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var ses = new Sessions { user = s.Query<Users>().First(), cashregister = s.Query<CashRegisters>().First() };
                var eod = new Eods { nr = 1, started = DateTime.UtcNow.AddHours(-1) };
                var clockin = new Clockins { user = ses.user, eod = eod, started = DateTime.UtcNow.AddHours(-1) };
                // Both receipts are finished and were finalized five minutes ago; Single fails
                // unless the seeded price level with that name exists exactly once.
                Receipts Sale(string priceLevel) => new Receipts { status = (int)Receipts.ReceiptStatus.Finished, finalized = DateTime.UtcNow.AddMinutes(-5),
                    session = ses, createsession = ses, clockin = clockin, pricelvl = s.Query<PriceLevels>().Single(p => p.name == priceLevel) };
                eatIn = Sale("Eat In");
                takeaway = Sale("Takeaway");
                // Each object is saved after every object it references, as the receipts reference
                // the session and the clock-in, and the clock-in references the end of day.
                foreach (var o in new object[] { ses, eod, clockin, eatIn, takeaway }) s.Save(o);
                tx.Commit();
            }

            var uc = (BaseUserControl)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels.ReportsMgmtUC.ReceiptsUC", true), true);
            // The screen is put on a shown form, so it has a handle for its listing.
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            T Field<T>(string name) => (T)uc.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uc);
            // Asserts that the listing started, then pumps messages until the screen is enabled
            // again, for at most 200 rounds of 25 ms, that is 5 seconds.
            void Listing(bool started) { Assert.True(started); for (int i = 0; i < 200 && !uc.Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); } }
            Listing(uc.Activate());
            // Assert.Subset takes the larger set first, so both new receipts must be in the listed
            // ids.
            Assert.Subset(new HashSet<Guid>(Listed<Receipts>(uc).Select(r => r.id)), new HashSet<Guid> { eatIn.id, takeaway.id });

            Field<CheckBox>("bAdvancedSearch").Checked = true;
            // Checking the box must open the advanced-search panel, which shows a height above
            // zero.
            Assert.True(Field<Control>("pAdvancedSearch").Height > 0);
            // The price-level filter is set through the picker's Tag, not through a selection.
            Field<Control>("cbPriceLevel").Tag = takeaway.pricelvl;
            Listing(uc.Reload());
            // Only the takeaway receipt may be listed once the filter is applied.
            Assert.Equal(new[] { takeaway.id }, Listed<Receipts>(uc).Select(r => r.id));
        }

        [Fact]
        public void Clockins_type_filter_lists_only_the_type_chosen_in_its_list()
        {
            Assert.True(SignedIn.Value == null, SignedIn.Value);
            Clockins worked, rested;
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                var eod = new Eods { nr = 1, started = DateTime.UtcNow.AddHours(-1) };
                worked = new Clockins { user = s.Query<Users>().First(), eod = eod, started = DateTime.UtcNow.AddMinutes(-2) };
                rested = new Clockins { user = worked.user, eod = eod, started = DateTime.UtcNow.AddMinutes(-1), typeEnum = Clockins.ClockinType.Break };
                foreach (var o in new object[] { eod, worked, rested }) s.Save(o);
                tx.Commit();
            }

            // Passes true to the screen's constructor; the flags allow it to be nonpublic.
            var uc = (BaseUserControl)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels.ReportsMgmtUC.ClockinsUC", true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { true }, null);
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            T Field<T>(string name) => (T)uc.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uc);
            void Listing(bool started) { Assert.True(started); for (int i = 0; i < 200 && !uc.Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); } }
            Listing(uc.Activate());
            // The type filter applies only while its check box is ticked.
            Field<CheckBox>("bType").Checked = true;
            Field<ComboBox>("cbType").SelectedIndex = 1; // Break, as picked in the list
            Listing(uc.Reload());
            var listed = Listed<Clockins>(uc).Select(c => c.id).ToList();
            Assert.Contains(rested.id, listed);
            Assert.DoesNotContain(worked.id, listed);
        }

        [Fact]
        public void User_sessions_listed_before_the_screen_has_a_handle_shows_enabled_with_its_rows()
        {
            // Activate starts the listing without a form, so the screen has no handle while it
            // lists.
            var uc = Screen("ReportsMgmtUC.UserSessionsUC"); // lists on a pool thread while the screen has no handle
            // Waits for the listing on the pool thread to finish before the screen gets a handle.
            System.Threading.Thread.Sleep(2000);
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            // Pumps messages for at most 5 seconds, waiting for the screen to be enabled.
            for (int i = 0; i < 200 && !uc.Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); }
            Assert.True(uc.Enabled);
            // At least one session must be listed.
            Assert.NotEmpty(Listed<Sessions>(uc));
        }

        [Fact]
        public void Payments_new_stores_and_lists_the_currency_picked_in_its_form()
        {
            var uc = Screen("PaymentsMgmtUC.PaymentsUC");
            var pound = new Currencies { name = "Pound", code = "GBP", symbol = "£", unit = "pound", fraction = "penny", rate = 0.9m };
            // The pound is stored before the form opens, so it is among the currencies that the
            // form offers.
            Assert.True(pound.Save().IsOk());
            var added = Press<Payments>(uc, "AddButton_Click", Guid.Empty, p =>
            {
                p.name = "Pound Cash";
                // Every ComboBox on the form is set to the pound; Single throws if the pound is
                // missing from a combo's items.
                foreach (var combo in Application.OpenForms.OfType<Form>().Last(f => f.Controls.OfType<PropertyGrid>().Any()).Controls.OfType<ComboBox>())
                    combo.SelectedItem = combo.Items.Cast<Currencies>().Single(c => c.id == pound.id);
            });
            Assert.Equal(pound.id, added.ReGet().CurrencyId);
            Assert.True(uc.Reload());
            // The listed text is the currency's name, its code, then its symbol in parentheses.
            Assert.Equal("Pound GBP (£)", Listed<Payments>(uc).Single(p => p.id == added.id).CurrencyNameWithSymbol);
        }
    }
}
