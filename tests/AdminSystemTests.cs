/*
 * Tests the back office's admin screens end to end against a PostgreSQL test database. A lazily
 * run setup rebuilds that database from the embedded install script and signs in once. The screens
 * and their edit forms are internal, so the helpers create them by type name and reach their
 * fields, properties and handlers through reflection. Handlers are run directly instead of through
 * clicks, while a timer answers any message box they open. Results are then checked by reading the
 * entities back from the database, or by querying it directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The back office's restaurant, settings, support and system screens (ePOS.GUI.AdminPanels.*,
    /// internal: reached by name) with their edit forms, against a PostgreSQL database made from the
    /// install script, signed in as the seeded Admin on cash register 1.
    /// </summary>
    public class AdminSystemTests
    {
        /// <summary>
        /// Has no database name, so the same prefix reaches the maintenance database "postgres"
        /// and, through Cs, this class's own test database.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_adminsystests";

        /// <summary>
        /// Runs at most once per test run. Null means the database was built and the Admin PIN
        /// signed in; anything else is the error text, which every test's Assert.Null shows on
        /// failure.
        /// </summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // Dropped from the maintenance connection first, so each run starts from the bare
                // install script with nothing left from earlier runs.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_adminsystests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                // A non-null result of the database creation is taken as its error and becomes the
                // setup's result.
                if (created != null) return created;
            }
            // The profile and factory must be set before the login below, which reads the database
            // through them.
            AppHelper.CurrentCfgProfile = new ConfigProfiles(true, "test", Cs);
            DbVars.cfg = new CfgFactory(AppHelper.CurrentCfgProfile);
            DbVars.cfg.InitNHFactory();
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            return login.IsNotOk() ? login.Text : null;
        });

        static readonly Assembly EPos = Assembly.Load("ePOS");
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Searches only the object's own type and its direct base, and takes the first method with
        /// that name and argument count, so overloads that differ only in parameter types are not
        /// told apart.
        /// </summary>
        static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethods(All).Concat(o.GetType().BaseType.GetMethods(All)).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        static object Get(object o, string name)
        {
            // Climbs from the most derived type to object. Fields are tried before properties at
            // each level, and DeclaredOnly keeps each property lookup to the level being searched.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, All);
                if (f != null) return f.GetValue(o);
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>The screen, shown in a window and activated (which lists its rows).</summary>
        static Control Screen(string name)
        {
            Assert.Null(SignedIn.Value);
            // The true argument lets Activator use a non-public parameterless constructor.
            var uc = (Control)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels." + name, true), true);
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            // Both steps must report true; together they list the screen's rows. DoEvents then
            // lets the pending layout and paint messages run.
            Assert.True((bool)Call(uc, "PreActivate") && (bool)Call(uc, "Activate"));
            Application.DoEvents();
            return uc;
        }

        /// <summary>
        /// Arguments go in constructor order: the parsed FormMode, any extra arguments, then the
        /// entity and the owning screen. For example, the licence test passes NEW, true, null and
        /// the screen.
        /// </summary>
        static Form EditForm(string name, string mode, object ent, Control uc, params object[] more) =>
            (Form)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels." + name, true), All, null,
                new[] { Enum.Parse(EPos.GetType("ePOS.GUI.AdminPanels.GlobalUserControl+FormMode", true), mode) }.Concat(more).Concat(new[] { ent, uc }).ToArray(), null);

        /// <summary>Runs the code behind a click; message boxes it opens are answered with answer.</summary>
        static object Click(object o, string handler, DialogResult answer = DialogResult.Yes)
        {
            // A WinForms timer ticks only while a message loop runs, which a modal dialog
            // provides. Every 100 ms it closes open forms whose type name contains MessageBox,
            // using answer. Disposing it after the call stops it.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.DialogResult = answer; };
                timer.Start();
                // Save takes no arguments; every other handler is called with the usual sender and
                // EventArgs pair.
                return handler == "Save" ? Call(o, handler) : Call(o, handler, o, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs the form's Save and treats its bool result as accepted or refused.
        /// </summary>
        static bool Ok(Form form) => (bool)Click(form, "Save");

        /// <summary>
        /// New row through the screen's form (saved), the bad value refused by the entity's validation,
        /// an edit stored, and the row deleted through the screen's own Delete.
        /// </summary>
        static void AddEditDelete<T>(string folder, string screen, string form, string result, Action<T> fill, Action<T> bad, Action<T> change, Func<T, object> read)
            where T : BaseEntity<T>
        {
            var uc = Screen(folder + "." + screen);
            var add = EditForm(folder + "." + form, "NEW", null, uc);
            var ent = (T)Get(add, result);
            fill(ent);
            Assert.True(Ok(add));
            // Read back from the database rather than from ent, so the check sees what was stored.
            var firstValue = read(BaseEntity<T>.Get(null, ent.id));

            var refused = EditForm(folder + "." + form, "NEW", null, uc);
            var other = (T)Get(refused, result);
            fill(other);
            // Fill first, then break one value. For Desks, bad does nothing: the repeated number
            // 901, already taken by the first row, is the refused value.
            bad(other);
            Assert.False(Ok(refused));
            // An id still Guid.Empty shows the refused entity was never stored.
            Assert.Equal(Guid.Empty, other.id);

            // Edits a fresh copy of the stored row, not the instance the add form changed.
            var edit = EditForm(folder + "." + form, "EDIT", ent.ReGet(), uc);
            change((T)Get(edit, result));
            Assert.True(Ok(edit));
            // Compares against the value read after the add. If the edit had not been stored, both
            // reads would be equal.
            Assert.NotEqual(firstValue, read(BaseEntity<T>.Get(null, ent.id)));

            Call(uc, "Reload");
            Call(uc, "SelectBsById", ent.id);
            var dgv = (DataGridView)Get(uc, "Dgv");
            // Clears the selection so that only the row of ent is selected when Delete runs. The
            // default Yes answers its confirmation.
            dgv.ClearSelection();
            dgv.CurrentRow.Selected = true;
            Click(uc, "DeleteButton_Click");
            Assert.Null(BaseEntity<T>.Get(null, ent.id));
        }

        [Fact]
        public void A_user_added_through_the_user_form_signs_in_with_the_pin_typed()
        {
            var add = EditForm("SystemMgmtUC.UserForm", "NEW", null, Screen("SystemMgmtUC.UsersUC"));
            var user = (Users)Get(add, "User");
            user.name = "Bob";
            user.pass = "5678";
            Assert.True(Ok(add));
            // Looking the user up by the typed PIN must find the new id, which shows the PIN was
            // stored in a form the lookup accepts.
            Assert.Equal(user.id, Users.GetByPassword(null, "5678")?.id);
        }

        [Fact]
        public void Restaurant_tables_are_added_edited_deleted_and_a_taken_number_is_refused() =>
            AddEditDelete<Desks>("RestaurantMgmtUC", "DesksUC", "DeskForm", "Desk",
                d => d.nr = 901, d => { }, d => d.nr = 902, d => d.nr);

        [Fact]
        public void Settings_departments_are_added_edited_deleted_and_an_empty_name_is_refused() =>
            AddEditDelete<Departments>("SettingsMgmtUC", "DepartmentsUC", "DepartmentForm", "Department",
                d => d.name = "Bar", d => d.name = "", d => d.name = "Bar 2", d => d.name);

        [Fact]
        public void Settings_permissions_store_the_security_profile_of_a_setting()
        {
            var uc = Screen("SettingsMgmtUC.PermissionsUC");
            var manager = new SecProfiles { name = "Shift manager", displayweight = 50 };
            Assert.True(manager.Save().IsOk());
            ((Control)Get(uc, "cbtnSpExitApp")).Tag = manager; // as the profile picker leaves it
            Click(uc, "btnApplyChanges_Click");
            // The cached setting, not only the stored row, must hold the new profile.
            Assert.Equal(manager.id, AppSetts.GetCachedSecProfile("secpro_exitapp")?.id);
        }

        [Fact]
        public void Support_api_auths_are_added_edited_deleted_and_an_empty_name_is_refused() =>
            AddEditDelete<ApiAuths>("SupportMgmtUC", "ApiAuthsUC", "ApiAuthForm", "ApiAuth",
                a => { a.name = "Test API"; a.endppath = "apiv1http/test"; }, a => a.name = null, a => a.name = "Test API 2", a => a.name);

        [Fact]
        public void System_delete_codes_are_added_edited_deleted_and_an_empty_name_is_refused() =>
            AddEditDelete<DeleteCodes>("SystemMgmtUC", "DeleteCodesUC", "DeleteCodeForm", "DeleteCode",
                d => d.name = "Broken", d => d.name = "", d => d.name = "Broken glass", d => d.name);

        /// <summary>A profile above Admin's level set on the gratuity screens leaves the screen's buttons on; set on store settings it turns them off.</summary>
        [Theory]
        [InlineData("DeleteCodesUC")]
        [InlineData("OrderStatesUC")]
        public void System_screen_buttons_follow_the_store_settings_permission_not_the_gratuity_one(string screen)
        {
            Assert.Null(SignedIn.Value);
            // A display weight of 1000 ranks the profile above the signed-in Admin, so it locks
            // out whatever screens check that setting.
            var owner = new SecProfiles { name = "Owner " + screen, displayweight = 1000 };
            Assert.True(owner.Save().IsOk());
            try
            {
                Assert.True(AppSetts.SetSecProfile(null, "secpro_bo_gratuity", owner));
                Assert.True(((Control)Get(Screen("SystemMgmtUC." + screen), "CrudButtons")).Enabled);
                Assert.True(AppSetts.SetSecProfile(null, "secpro_bo_storesettings", owner));
                Assert.False(((Control)Get(Screen("SystemMgmtUC." + screen), "CrudButtons")).Enabled);
            }
            finally
            {
                AppSetts.SetSecProfile(null, "secpro_bo_gratuity", null);
                AppSetts.SetSecProfile(null, "secpro_bo_storesettings", null);
            }
        }

        [Fact]
        public void Setting_a_licence_is_refused_as_the_licence_check_accepts_none()
        {
            var uc = Screen("SystemMgmtUC.CRsLicenseUC");
            // The extra true goes between the mode and the entity, following EditForm's argument
            // order.
            var form = EditForm("SystemMgmtUC.CashRegisterForm", "NEW", null, uc, true);
            ((CashRegisters)Get(form, "CashRegister")).nr = 77;
            Assert.False(Ok(form));
            Assert.Null(CashRegisters.GetByNrPOSorKDS(null, 77));
        }

        [Fact]
        public void Run_sql_shows_the_query_result_and_the_error_of_a_bad_query()
        {
            var uc = Screen("SupportMgmtUC.RunSqlUC");
            ((Control)Get(uc, "tbSql")).Text = "SELECT name FROM departments WHERE name = 'none'; SELECT 40 + 2";
            Click(uc, "btnRunSql_Click");
            Assert.Equal("42", ((Control)Get(uc, "tbOutput")).Text.Trim());
            ((Control)Get(uc, "tbSql")).Text = "SELECT FROM nowhere";
            Click(uc, "btnRunSql_Click");
            // A bad query is expected to put the server's error text, which names the missing
            // table, in the same output box.
            Assert.Contains("nowhere", ((Control)Get(uc, "tbOutput")).Text);
        }

        [Fact]
        public void New_install_clears_all_devices()
        {
            var uc = Screen("SupportMgmtUC.NewInstallUC");
            // A printer set up for cash register 1 gives the clear action something to remove.
            var dev = new DevConfs(CashRegisters.GetByNrPOSorKDS(null, 1), DevConfs.DevType.Printer) { name = "Kitchen printer" };
            Assert.True(dev.Save().IsOk());
            Click(uc, "btnClearAllDevices_Click");
            Assert.Null(DevConfs.Get(null, dev.id));
        }

        /// <summary>Wipe Out removes the day's voided and deleted orders with their items and payments.</summary>
        [Fact]
        public void Wipe_out_leaves_no_item_or_payment_of_a_wiped_order()
        {
            Assert.Null(SignedIn.Value);
            // A clock-in is needed before the orders below can be opened and charged.
            Assert.False(DbLogin.ClockIn(null, null, null).IsNotOk());
            Receipts NewOrder() => DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, null, null, false, true, Receipts.ReceiptType.Purchase, PriceLevels.GetCachedOrGet(null, PriceLevels.EatInId)).Entity.Single();
            var tea = new Articles { name = "Tea", isactive = true };
            using (var s = DbVars.cfg.InitNHFactory().OpenSession()) { s.Save(tea); s.Flush(); }
            var voided = NewOrder();
            Assert.False(DbOrder.ArticlePurchaseOrRefund(null, voided, voided.pricelvl, DbVars.session, null, tea, null, null, 2m, 1, 0, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, false, true).IsNotOk());
            Assert.False(DbSettle.AddEditPayment(null, false, voided, FnNumbers.Payment_Add, Payments.GetOrCachedById(null, Payments.CashId, "*"), null, 2m, null, null, null, null, null).IsNotOk());
            Assert.False(DbOrder.VoidReceipt(null, voided).IsNotOk());
            var deleted = NewOrder();
            // Closing the receipt with its delete flag set marks it Deleted, as the next assert
            // checks. Together with the voided order, this gives the wipe both kinds of order it
            // removes.
            DbRestaurant.DeactivateReceipts(null, new List<Receipts> { deleted }, true, new List<Receipts> { deleted }, DbVars.user);
            Assert.Equal(Receipts.ReceiptStatus.Deleted, Receipts.Get(null, deleted.id).statusEnum);

            var uc = Screen("SupportMgmtUC.WipeOutUC");
            Click(uc, "btnWipeOut_Click");
            // The wipe finishes outside this call, so events are pumped for up to 100 tries of 50
            // ms each, about 5 seconds, until the result box reports it done.
            for (int i = 0; i < 100 && !((Control)Get(uc, "tbResult")).Text.Contains("Wipe Out done"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.All(new[] { voided, deleted }, r => Assert.Null(Receipts.Get(null, r.id)));
            using (var conn = new NpgsqlConnection(Cs))
            {
                conn.Open();
                // Counts items and payments whose receipt no longer exists; any such row would be
                // left behind by the wipe.
                foreach (var table in new[] { "ritems", "rpayments" })
                    Assert.Equal(0L, new NpgsqlCommand($"SELECT count(*) FROM {table} t WHERE NOT EXISTS (SELECT 1 FROM receipts r WHERE r.id = t.receiptid)", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void Import_from_json_stores_the_entities_of_a_file()
        {
            var uc = Screen("SupportMgmtUC.ImportFromJsonUC");
            var dept = new Departments { name = "Imported" };
            Assert.True(dept.Save().IsOk());
            // The JSON is taken while the name is still Imported. Renaming the row afterwards lets
            // the import show that it overwrites existing rows.
            var json = Syncs.EntitiesToJsonByTableName(null, null, Departments.TableName, dept.id);
            dept.name = "Changed";
            Assert.True(dept.Update().IsOk());
            var file = Path.Combine(Path.GetTempPath(), "Departments.json");
            File.WriteAllText(file, json);
            // The screen's file list is replaced with an empty one of the same type. Its single
            // item is built from the list's element type, with the entity kind and the path.
            var field = uc.GetType().GetField("JsonEntityFilePaths", All);
            var files = Activator.CreateInstance(field.FieldType);
            field.SetValue(uc, files);
            Call(files, "Add", Activator.CreateInstance(files.GetType().GetGenericArguments()[0], DbFactory.EntityValueType.Departments, file));
            Click(uc, "btnStartImport_Click");
            for (int i = 0; i < 100 && !((Control)Get(uc, "tbOutput")).Text.Contains("COMPLETED"); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            // Waits as at the wipe, up to about 5 seconds, for COMPLETED. The report must count
            // the one department as updated, and the stored name must be back to Imported.
            Assert.Contains("1 entities updated", ((Control)Get(uc, "tbOutput")).Text);
            Assert.Equal("Imported", Departments.Get(null, dept.id).name);
        }
    }
}
