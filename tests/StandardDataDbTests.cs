/*
 * Runs the data entities against a live local PostgreSQL database and against entities built only
 * in memory. The database is built lazily, one time for the whole run: it is dropped, created
 * again and filled by the install script embedded in the data assembly. Reading Created.Value
 * triggers that setup and also points the static DbVars.cfg at the new database, so a test must
 * read it before opening any session or touching settings. Rows saved by one test stay for the
 * tests after it, so each test either makes its own rows or uses seeded fixed ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

// The data jobs keep their state in statics (DbVars.cfg, the settings caches), so test classes that
// sign in or read settings must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Rules of the data entities that the jobs rest on: settings lookups and cache, entity
    /// validation and receipt totals, and the fixed rows the install script seeds for them.
    /// </summary>
    public class StandardDataDbTests
    {
        /// <summary>
        /// Connection prefix for the local server's default superuser. The database name is
        /// appended: "postgres" for the drop and create steps, and the test database for everything
        /// else.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_sddbtests";

        /// <summary>
        /// Lazy&lt;T&gt; runs the setup one time. In its default thread-safe mode a thrown
        /// exception is cached, so every later read of Value throws that same exception again. The
        /// null it returns gives tests something to assert on, and the assert is what forces the
        /// setup to run.
        /// </summary>
        static readonly Lazy<string> Created = new Lazy<string>(() =>
        {
            // PostgreSQL cannot drop the database a connection is using, so both the drop and the
            // create connect through the postgres maintenance database.
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // WITH (FORCE) ends any sessions still open on the test database, which would
                // otherwise block the drop.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_sddbtests WITH (FORCE)", conn).ExecuteNonQuery();
            }
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("CREATE DATABASE epos_sddbtests", conn).ExecuteNonQuery();
            }
            // The script is read in full and run as one command text. It creates the schema and
            // the seeded rows that later tests look up by fixed id.
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            using (var conn = new NpgsqlConnection(Cs))
            {
                conn.Open();
                new NpgsqlCommand(new StreamReader(s).ReadToEnd(), conn).ExecuteNonQuery();
            }
            // From here on, every session and settings call made by the entities goes to the test
            // database.
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            return null;
        });

        /// <summary>
        /// Sets one flag at three scopes and reads it back through the cache. The narrowest row
        /// that matches the register and user wins, and the lookup falls back outward when no
        /// narrower row matches.
        /// </summary>
        [Fact]
        public void Settings_cache_takes_the_narrowest_row_for_the_register_and_user()
        {
            Assert.Null(Created.Value);
            var cr = new CashRegisters();
            var user = new Users { name = "T" };
            var manager = new SecProfiles { name = "Manager", displayweight = 5 };
            // The register, user and profile are saved and committed first, so the settings below
            // can point at them.
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(cr);
                s.Save(user);
                s.Save(manager);
                tx.Commit();
            }

            // The global row, with no register and no user.
            Assert.True(AppSetts.SetBool(null, "t_flag", true));
            AppSetts.SetBool(null, "t_flag", false, cr);
            // The narrowest row: this register together with this user. The null between them
            // leaves the middle scope unset.
            AppSetts.SetBool(null, "t_flag", true, cr, null, user);
            AppSetts.SetSecProfile(null, "t_secpro", manager);
            // The GetCached calls below read the cache, not the table, so the cache is reloaded
            // after the writes.
            Assert.True(AppSetts.ReloadCache(null, null, true));

            // Each default passed in is the opposite of the expected value, so falling back to the
            // default would fail the check. Traced: global gives true, the register gives false,
            // register plus user gives true. Register plus an unknown user finds no user row and
            // falls back to the register row, giving false.
            Assert.True(AppSetts.GetCachedBool("t_flag", false));
            Assert.False(AppSetts.GetCachedBool("t_flag", true, cr));
            Assert.True(AppSetts.GetCachedBool("t_flag", false, cr, null, user));
            Assert.False(AppSetts.GetCachedBool("t_flag", true, cr, null, new Users()));
            // A name with no row at any scope returns the supplied default.
            Assert.Equal(7, AppSetts.GetCachedInt("t_missing", 7));

            // A security profile setting gates by level; no profile set means no gate.
            DbVars.ExeLevel = 3;
            // Level 3 is below the Manager profile's displayweight of 5, so the gated name is
            // refused. A name with no profile row is allowed.
            Assert.False(AppSetts.HasLevelCurrents("t_secpro"));
            Assert.True(AppSetts.HasLevelCurrents("t_no_secpro"));
            // At level 5 the level equals the weight, and the check passes.
            DbVars.ExeLevel = 5;
            Assert.True(AppSetts.HasLevelCurrents("t_secpro"));
            // Resets the static execution level so later tests are not gated.
            DbVars.ClearExeLevel();

            // Deleting only the register row leaves the global row. After a reload, the register
            // lookup falls back to it and reads true.
            AppSetts.DeleteExactSetting(null, "t_flag", cr);
            Assert.True(AppSetts.ReloadCache(null, null, true));
            Assert.True(AppSetts.GetCachedBool("t_flag", false, cr));
        }

        /// <summary>The back office's Labels and Kitchen Notes: a new one takes the fixed department (and group) the install script seeds.</summary>
        [Fact]
        public void A_new_label_and_kitchen_note_save_into_their_fixed_department_and_group()
        {
            // Forces the database setup before any entity opens a session.
            Assert.Null(Created.Value);
            var label = new Articles { name = "Specials", typeEnum = Articles.ArticleType.Label };
            var note = new Articles { name = "No onions", typeEnum = Articles.ArticleType.KitchenNote };
            Assert.True(label.Save(null).IsOk());
            Assert.True(note.Save(null).IsOk());
            // Each article is loaded again by id, so the checks see what was stored rather than
            // the objects in memory.
            Assert.Equal(Departments.LabelId, Articles.Get(null, label.id, "*").department.id);
            Assert.Equal(Departments.KitchenNoteId, Articles.Get(null, note.id, "*").department.id);
            Assert.Equal(Groups.KitchenNoteId, Articles.Get(null, note.id, "*").group.id);
        }

        [Fact]
        public void The_seeded_dollar_saves_unchanged()
        {
            Assert.Null(Created.Value);
            // The seeded default currency is loaded and saved back unchanged, and it must still
            // pass validation.
            Assert.True(Currencies.Get(null, Currencies.DefaultId).Save().IsOk());
        }

        /// <summary>An end of day draws its number from the seeded counter, and Wipe Out runs over it.</summary>
        [Fact]
        public void An_end_of_day_is_numbered_from_one_and_wipe_out_runs_over_it()
        {
            Assert.Null(Created.Value);
            // The constructor takes the next number from the seeded counter. On the fresh database
            // that is 1, because no other test here creates an end of day.
            var eod = new Eods(null, Eods.EodType.EOD, null, DateTime.UtcNow);
            Assert.Equal(1, eod.nr);
            Assert.True(eod.Save().IsOk());
            // The last argument is a delegate the wipe-out can call; this one always returns
            // false.
            Assert.True(DbSupport.WipeoutOldReceipts(null, eod, () => false));
        }

        /// <summary>The floor asks DbFn for each table and tab: the seeded Admin may open them all.</summary>
        [Fact]
        public void The_seeded_admin_may_open_every_table_and_tab()
        {
            Assert.Null(Created.Value);
            // The super user id is one of the fixed rows the install script seeds.
            var admin = Users.Get(null, Users.SuperUserId);
            // A fresh Guid is an id that no table or tab row has, yet the admin is still allowed
            // to open it.
            Assert.True(DbFn.IsFunctionAllowed(FlexPanels.CtrlModes.Restaurant, admin, FnNumbers.Table_OpenBy_ID, Guid.NewGuid().ToString(), null, null));
            Assert.True(DbFn.IsFunctionAllowed(FlexPanels.CtrlModes.Restaurant, admin, FnNumbers.Tab_OpenBy_ID, Guid.NewGuid().ToString(), null, null));
        }

        /// <summary>
        /// Works on an in-memory set, so the database setup is not forced.
        /// </summary>
        [Fact]
        public void Settings_set_lookups_fall_back_to_the_default_for_missing_and_null_values()
        {
            var profile = new SecProfiles { name = "Manager", displayweight = 5 };
            // Each row fills one typed column. "no_int" has a null int next to a string, to show
            // that each typed lookup reads only its own column.
            ISet<AppSetts> set = new HashSet<AppSetts>
            {
                new AppSetts("kds_rows") { valueint = 3 },
                new AppSetts("no_int") { valueint = null, valuestr = "x" },
                new AppSetts("print") { valuebool = false },
                new AppSetts("secpro_bo_users") { valuesecprofile = profile },
            };

            // Traced: the existing int gives 3 and a missing name gives 7. A null int on an
            // existing row also gives the default 7, while the nullable lookup gives null. The
            // string column of that same row is still read.
            Assert.Equal(3, set.GetInt("kds_rows", 7));
            Assert.Equal(7, set.GetInt("missing", 7));
            Assert.Equal(7, set.GetInt("no_int", 7));
            Assert.Null(set.GetIntNullable("no_int"));
            Assert.Equal("x", set.GetStr("no_int"));
            Assert.False(set.GetBool("print", true));
            // The differently cased name matches no row, so the default true comes back.
            Assert.True(set.GetBool("Print", true)); // names are case sensitive
            Assert.Same(profile, set.GetSecProfile("secpro_bo_users"));
            // The lookups are extension methods that accept a null set and return the default.
            Assert.Equal(9, ((ISet<AppSetts>)null).GetInt("kds_rows", 9));
        }

        [Fact]
        public void Validation_rejects_an_empty_name_and_a_zero_rate()
        {
            // With a rate of 10 and an empty name, the note fails on the name alone. Filling in
            // the name makes the same note valid.
            var note = new Banknotes { name = "", rate = 10 };
            Assert.Equal(DbRR.DbResult.ERROR_INVALID, note.ValidateSaveOrUpdate(null, null, null).GetResult());
            note.name = "Ten";
            Assert.True(note.ValidateSaveOrUpdate(null, null, null).IsOk());
            // The last two arguments check one property against a proposed value, not the stored
            // one. So 0 is refused even though the note's rate is 10.
            Assert.Equal("Rate cannot be zero!", note.ValidateSaveOrUpdate(null, Banknotes.Properties.rate, 0m).GetMessage());
            // A company with nothing set fails on its empty name.
            Assert.Equal("Name cannot be empty!", new Companies().ValidateSaveOrUpdate(null, null, null).GetMessage());
        }

        [Fact]
        public void Receipt_totals_count_active_items_discount_and_payments_into_the_rest_due()
        {
            var receipt = new Receipts { typeEnum = Receipts.ReceiptType.Purchase, discount_rate = 0.1m };
            receipt.ritems = new HashSet<RItems>
            {
                new RItems { typeEnum = RItems.RItemType.Item, statusEnum = RItems.RItemStatus.Active, total_brutto = 10m, total_netto = 10m, total_qty = 1 },
                new RItems { typeEnum = RItems.RItemType.Item, statusEnum = RItems.RItemStatus.Active, total_brutto = 5m, total_netto = 5m, total_qty = 2 },
                new RItems { typeEnum = RItems.RItemType.Item, statusEnum = RItems.RItemStatus.Voided, total_brutto = 3m, total_netto = 3m, total_qty = 1 },
            };
            receipt.rpayments = new HashSet<RPayments>
            {
                new RPayments { statusEnum = RPayments.RPaymentStatus.Active, total_brutto = 10m, base_brutto = 10m },
                new RPayments { statusEnum = RPayments.RPaymentStatus.Voided, total_brutto = 99m, base_brutto = 99m },
            };

            // Worked totals: the active items give 10 + 5 = 15 brutto and 1 + 2 = 3 qty, and the
            // voided item's 3 counts only in the void total. The 0.1 rate gives a discount of
            // -1.5, so the total is 13.5. Only the active payment of 10 counts, leaving 3.5 due;
            // the voided 99 is ignored.
            receipt.CalculateTotals();

            Assert.Equal(15m, receipt.ri_total_brutto);
            Assert.Equal(3, receipt.ri_total_qty);
            Assert.Equal(3m, receipt.ri_total_void_brutto);
            Assert.Equal(-1.5m, receipt.discount_brutto);
            Assert.Equal(13.5m, receipt.total_brutto);
            Assert.Equal(10m, receipt.rp_base_brutto);
            Assert.Equal(3.5m, receipt.total_rest_brutto);
        }

        /// <summary>Sales settled without a register move the one overall stock row of the article.</summary>
        [Fact]
        public void Stock_sold_twice_without_a_register_is_booked_on_one_overall_row()
        {
            Assert.Null(Created.Value);
            // A fresh article, so no stock row exists for it yet.
            var cola = new Articles { name = "Cola" };
            Assert.True(cola.Save(null).IsOk());
            var receipt = new Receipts { ritems = new HashSet<RItems>
            {
                new RItems { typeEnum = RItems.RItemType.Item, statusEnum = RItems.RItemStatus.Active, isstock = true, article = cola, total_measure = 2m },
            } };

            // With a null register, both calls book against the article's overall row, and each
            // call takes 2 off it.
            Assert.True(StockQty.HandleRItemsStock(null, receipt, null));
            Assert.True(StockQty.HandleRItemsStock(null, receipt, null));

            // Two sales of 2 give -4, held on exactly one row.
            Assert.Equal(-4m, Assert.Single(StockQty.ListWhere(null, q => q.article == cola)).qty);
        }

        /// <summary>A synced job role saves every setting it brings, whatever other table holds the same id.</summary>
        [Fact]
        public void A_synced_job_role_keeps_a_setting_whose_id_an_article_also_has()
        {
            Assert.Null(Created.Value);
            var tea = new Articles { name = "Tea" };
            Assert.True(tea.Save(null).IsOk());
            // The job carries its own id. Its setting reuses the id the article just got, so two
            // tables hold the same Guid.
            var job = new UserJobs { id = Guid.NewGuid(), name = "Barista" };
            job.appsetts.Add(new AppSetts("t_job_sett") { id = tea.id, valueint = 5, userjob = job });

            // SaveSync has to store the setting despite that shared id, and the single row read
            // back with 5 confirms it.
            Assert.True(job.SaveSync(null, null).IsOk());

            Assert.Equal(5, Assert.Single(AppSetts.ListWhere(null, a => a.userjob == job)).valueint);
        }

        /// <summary>Giving a device a printer and a drawer role takes each from the device that held it alone.</summary>
        [Fact]
        public void A_device_given_two_roles_takes_each_from_the_device_holding_only_that_one()
        {
            Assert.Null(Created.Value);
            // One register holds all three devices; each of the first two starts with one role.
            var cr = new CashRegisters();
            var printer = new DevConfs(cr, DevConfs.DevType.Printer, devName: "Old printer") { apptarget1Enum = DevConfs.DevAppTarget1.ReceiptPrinter };
            var drawer = new DevConfs(cr, DevConfs.DevType.CashDrawer, devName: "Old drawer") { apptarget2Enum = DevConfs.DevAppTarget2.CashDrawerA };
            var newPrinter = new DevConfs(cr, DevConfs.DevType.Printer, devName: "New printer");
            using (var s = DbVars.cfg.InitNHFactory().OpenSession())
            using (var tx = s.BeginTransaction())
            {
                s.Save(cr);
                s.Save(printer);
                s.Save(drawer);
                s.Save(newPrinter);
                tx.Commit();
            }

            // SetDefault returns null on success. One call gives the new printer both roles.
            Assert.Null(DevConfs.SetDefault(null, newPrinter, cr, DevConfs.DevAppTarget1.ReceiptPrinter, DevConfs.DevAppTarget2.CashDrawerA));

            var devs = DevConfs.List(null, cr, null, null);
            // Each role now sits on the new printer alone, so the old printer and the old drawer
            // each lost theirs.
            Assert.Equal(new[] { "New printer" }, devs.Where(d => d.apptarget1Enum == DevConfs.DevAppTarget1.ReceiptPrinter).Select(d => d.devname));
            Assert.Equal(new[] { "New printer" }, devs.Where(d => d.apptarget2Enum == DevConfs.DevAppTarget2.CashDrawerA).Select(d => d.devname));
        }

        /// <summary>A filter's values saved as one ';'-joined string load back as the same values.</summary>
        [Fact]
        public void Report_filter_values_saved_joined_load_back_one_by_one()
        {
            // Both values are joined into one string, the form in which a filter row stores them.
            var filter = new ReportFilters
            {
                valuestr = ReportFilters.GetStrFromFilterValues(new[] { new ReportFilters.ReportFilterValues("a@shop.com"), new ReportFilters.ReportFilterValues("b@shop.com") })
            };

            // Loading splits the string back apart and fills FilterValues on each filter passed
            // in.
            Assert.True(ReportFilters.LoadFilterValuesFromValueStr(null, new[] { filter }));

            Assert.Equal(new[] { "a@shop.com", "b@shop.com" }, filter.FilterValues.Select(v => v.ValueStr));
        }

        /// <summary>The receipt's "DISCOUNT excl VAT" line prints the discount without VAT.</summary>
        [Fact]
        public void The_discount_excl_VAT_line_of_a_receipt_prints_the_net_discount()
        {
            Assert.Null(Created.Value);
            // One totals line asking for the discount without VAT. It is stored as XML in the
            // setting the printout reads.
            var lines = new List<StandardDataDb.EntitiesExt.ReceiptHeaderLine> { new StandardDataDb.EntitiesExt.ReceiptHeaderLine { text = "DISCOUNT_EX_TAX" } };
            Assert.True(AppSetts.SetStr(null, "salesreceipt_totals", XmlHelper.SerializeToXml(lines)));
            // Printing reads the setting from the cache, so the cache is reloaded after the write.
            Assert.True(AppSetts.ReloadCache(null, null, true));
            var receipt = new Receipts { typeEnum = Receipts.ReceiptType.Purchase, discount_rate = 0.1m };
            receipt.ritems = new HashSet<RItems>
            {
                new RItems { typeEnum = RItems.RItemType.Item, statusEnum = RItems.RItemStatus.Active, isprint = true, total_brutto = 12m, total_netto = 10m, total_qty = 1 },
            };
            // Worked: brutto 12 and netto 10 at a rate of 0.1 give a net discount of 10 × 0.1 =
            // 1.00, printed as (-1.00). The gross discount would be 1.20.
            receipt.CalculateTotals();

            string printed = StandardDataDb.Translate.Print2String.Receipt2String(receipt, LType.NONE);

            Assert.Contains("DISCOUNT excl VAT:", printed);
            // Only the line carrying the label is searched, so the amount must appear on that same
            // line.
            Assert.Contains("(-1.00)", printed.Split('\n').Single(l => l.Contains("DISCOUNT excl VAT:")));
        }

        /// <summary>Buttons -> Menus -> Duplicate: the copy's navigation buttons lead to its own categories, the source menu's stay as they were.</summary>
        [Fact]
        public void A_duplicated_menu_links_its_own_categories_and_leaves_the_source_menu_alone()
        {
            // Food holds a button that leads to Drinks, and the menu being copied owns both
            // categories.
            var drinks = new MenuCategories { id = Guid.NewGuid(), name = "Drinks", menuitems = new HashSet<MenuItems>() };
            var toDrinks = new MenuItems { id = Guid.NewGuid(), name = "Drinks", linkmenucat = drinks };
            var food = new MenuCategories { id = Guid.NewGuid(), name = "Food", menuitems = new HashSet<MenuItems> { toDrinks } };
            var menu = new Menus { id = Guid.NewGuid(), name = "Main", menucats = new HashSet<MenuCategories> { food, drinks } };

            // The copy gets its own categories, and links inside it are pointed at those new
            // categories.
            var copy = menu.ShallowCopyNoId();

            // The source button still leads to the original Drinks.
            Assert.Same(drinks, toDrinks.linkmenucat);
            var copiedLink = copy.menucats.Single(c => c.name == "Food").menuitems.Single().linkmenucat;
            // The copied Food button leads to the copied Drinks, found by name, and not to the
            // source one.
            Assert.Same(copy.menucats.Single(c => c.name == "Drinks"), copiedLink);
        }
    }
}
