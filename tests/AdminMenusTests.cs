/*
 * Exercises the back office's menu and modifier-template screens against one PostgreSQL database
 * that every test in the class shares: the lazy SignedIn value rebuilds it and signs in once, and
 * each test checks that it returned null before it opens a screen. Screens and forms are created
 * with their nonpublic constructors and driven through Call and Get, which look a member up by
 * name on the runtime type and then on each base type. A handler that opens a modal dialog is run
 * while a WinForms timer is ticking; its ticks run on the UI thread while the dialog's message
 * loop pumps, so the timer can answer the dialog. Click, CategoryButton and ClickAnswering differ
 * only in how they answer. Each step is checked by reading the entity back from the database.
 */
using System;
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
    /// The back office's menu screens (ePOS.GUI.AdminPanels.ButtonsMgmtUC, internal: reached by
    /// name) with their edit forms, against a PostgreSQL database made from the install script,
    /// signed in as the seeded Admin on cash register 1.
    /// </summary>
    public class AdminMenusTests
    {
        /// <summary>
        /// Ends with an empty database name, so the same text serves both the maintenance database
        /// "postgres" and the test database.
        /// </summary>
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        /// <summary>
        /// This database name differs from the one used in AdminTests, so neither class drops the
        /// other's database.
        /// </summary>
        const string Cs = Server + "epos_adminmenustests";

        /// <summary>
        /// Returns null once the database is built and the Admin is signed in, and otherwise the
        /// error text. Lazy runs the factory once per process, so the drop and rebuild happen
        /// before the first test and never between tests: later tests see rows that earlier ones
        /// left behind.
        /// </summary>
        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                // Runs against the "postgres" database, because a database cannot be dropped over
                // a connection to itself.
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_adminmenustests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                // A non-null result is taken as the error of the creation and becomes the value
                // every test asserts on, so no test runs on a half-built database.
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                if (created != null) return created;
            }
            // The profile is set on AppHelper as well as being handed to CfgFactory, so code that
            // reads AppHelper.CurrentCfgProfile sees the test database.
            AppHelper.CurrentCfgProfile = new ConfigProfiles(true, "test", Cs);
            DbVars.cfg = new CfgFactory(AppHelper.CurrentCfgProfile);
            DbVars.cfg.InitNHFactory();
            DbVars.cfg.CheckConnection();
            // Signs in with the seeded PIN on the cash register with number 1; a failed login
            // returns its Text, so a test that asserts null reports why it failed.
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            return login.IsNotOk() ? login.Text : null;
        });

        static readonly Assembly EPos = Assembly.Load("ePOS");
        /// <summary>
        /// DeclaredOnly is added at each lookup, so each level of the hierarchy is searched on its
        /// own and a private member of a base class is also found.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        const string Ns = "ePOS.GUI.AdminPanels.";

        /// <summary>
        /// Matches on name and argument count only, not on parameter types; when two overloads have
        /// the same count, the first one that reflection returns is called. An exception that the
        /// method throws reaches the test wrapped in a TargetInvocationException.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            // Walks from the most derived type upwards, so a method declared on the subclass is
            // found before one of the same name on a base.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(name);
        }

        internal static object Get(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                // At each level a property is tried before a field, so a property hides a field of
                // the same name on that level.
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o);
                var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// The '+' in the type name is the reflection separator for a nested type: FormMode is
        /// declared inside GlobalUserControl. Parse throws when the text is not one of its names.
        /// </summary>
        static object Mode(string mode) => Enum.Parse(EPos.GetType(Ns + "GlobalUserControl+FormMode", true), mode);

        /// <summary>The screen, shown in a window and activated (which lists its rows).</summary>
        static Control Screen(string name)
        {
            Assert.Null(SignedIn.Value);
            // The true argument lets Activator use a nonpublic parameterless constructor.
            var uc = (Control)Activator.CreateInstance(EPos.GetType(Ns + name, true), true);
            // Hosting the control in a shown form gives it a window handle; grids and layout are
            // only filled once one exists.
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            // The && means Activate is not called when PreActivate returns false, and the assert
            // fails.
            Assert.True((bool)Call(uc, "PreActivate") && (bool)Call(uc, "Activate"));
            // Processes the messages that the activation queued, so the rows are listed before the
            // test reads them.
            Application.DoEvents();
            return uc;
        }

        /// <summary>Runs the code behind a click; message boxes it opens are answered with Yes.</summary>
        static object Click(object o, string handler, params object[] args)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                // Setting DialogResult on a form shown modally closes it, and the call that showed
                // it then returns that result. The list is copied with ToList before any form is
                // changed.
                timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.DialogResult = DialogResult.Yes; };
                timer.Start();
                // The timer only ticks while this call pumps messages, for instance inside a
                // message box's loop; disposing it at the end of the using block stops it.
                return Call(o, handler, args);
            }
        }

        /// <summary>Deletes a row through the screen's own Delete button.</summary>
        static void Delete(Control uc, Guid id)
        {
            // Reloads first, so a row that was added after the screen was activated is in the grid
            // before it is selected.
            Call(uc, "Reload");
            Call(uc, "SelectBsById", id);
            var dgv = (DataGridView)Get(uc, "Dgv");
            // Clears the selection and marks only the current row, so Delete acts on exactly the
            // row that SelectBsById made current.
            dgv.ClearSelection();
            dgv.CurrentRow.Selected = true;
            // The confirmation that Delete asks for is answered with Yes by Click.
            Click(uc, "DeleteButton_Click", uc, EventArgs.Empty);
        }

        [Fact]
        public void Menus_are_added_edited_and_deleted_through_the_menu_screen_and_its_form()
        {
            var uc = Screen("ButtonsMgmtUC.MenusUC");
            var form = (Form)Activator.CreateInstance(EPos.GetType(Ns + "ButtonsMgmtUC.MenuForm", true), true);
            var menu = new Menus(null, true) { name = "Lunch", ctrlmodeEnum = FlexPanels.CtrlModes.Order, typeEnum = Menus.MenuType.ItemsMiddle };
            // In NEW mode the form is handed an entity that is not stored yet; Save stores it and
            // gives it the id that the assert reads back.
            Call(form, "Reload", Mode("NEW"), menu, uc);
            Assert.True((bool)Click(form, "Save"));
            Assert.Equal("Lunch", Menus.Get(null, menu.id).name);

            // ReGet loads a fresh copy, so the EDIT form works on the stored state and not on the
            // object that the NEW form changed.
            Call(form, "Reload", Mode("EDIT"), menu.ReGet(null), uc);
            ((Menus)Get(form, "MenuEnt")).name = "Dinner";
            Assert.True((bool)Click(form, "Save"));
            Assert.Equal("Dinner", Menus.Get(null, menu.id).name);

            Delete(uc, menu.id);
            Assert.Null(Menus.Get(null, menu.id));
        }

        [Fact]
        public void A_double_click_on_an_empty_cell_of_the_menu_form_stores_a_new_button_through_MenuItemForm()
        {
            var uc = Screen("ButtonsMgmtUC.MenusUC");
            var menu = new Menus(null, true) { name = "Bar", ctrlmodeEnum = FlexPanels.CtrlModes.Order, typeEnum = Menus.MenuType.ItemsMiddle };
            // A category of 2 rows and 3 columns on 1 page, so the first page table has cells at
            // columns 0 to 2 and rows 0 to 1.
            var cat = new MenuCategories { name = "Drinks", rows = 2, columns = 3, pages = 1, isvisible = true, menu = menu };
            var article = new Articles { name = "Espresso" };
            // The menu, its category and the article are stored directly, before the form is
            // opened, so the form loads them in EDIT mode.
            Assert.True(menu.Save().IsOk() && cat.Save().IsOk() && article.Save(null).IsOk());

            var form = (Form)Activator.CreateInstance(EPos.GetType(Ns + "ButtonsMgmtUC.MenuForm", true), true);
            Call(form, "Reload", Mode("EDIT"), menu.ReGet(null), uc);
            form.Show();
            var step = Get(Get(form, "menuTab"), "CurrentMenuStep");
            // GetControlFromPosition takes the column first, so this is the cell in column 1 of
            // row 0; the assert below expects posx 1 and posy 0 for it.
            var cell = ((System.Collections.Generic.List<TableLayoutPanel>)Get(step, "pageTables"))[0].GetControlFromPosition(1, 0);
            using (var timer = new Timer { Interval = 100 })
            {
                // The button editor opens modal: the article is picked and OK pressed on it.
                timer.Tick += (s, e) =>
                {
                    var itemForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MenuItemForm");
                    // Ticks before the button editor has opened do nothing; the editor is found by
                    // its type name.
                    if (itemForm == null) return;
                    // Sets the article on the form's article picker, as if it had been chosen
                    // there.
                    Call(Get(itemForm, "cbArticle"), "SetEntity", article);
                    Call(itemForm, "btnOK_Click", itemForm, EventArgs.Empty);
                };
                timer.Start();
                // Returns only after the modal button editor has closed, so the new button is
                // stored when the next lines read it.
                Call(form, "MenuTab_CellDoubleClicked", cell, EventArgs.Empty);
            }

            // The "*" argument is used here, as elsewhere, when the categories and their items are
            // read; Single fails if there is not exactly one category with exactly one item.
            var item = Menus.Get(null, menu.id, "*").menucats.Single().menuitems.Single();
            Assert.Equal(new object[] { 1, 0, article.id, FnNumbers.Item_Buy_ID }, new object[] { item.posx, item.posy, item.article.id, item.fnnrEnum });
            // The cell also shows the new button: exactly one control in it.
            Assert.Single(cell.Controls);
        }

        /// <summary>Runs a category button of the menu form; the category in the edit form it opens is changed and SAVE pressed.</summary>
        static void CategoryButton(Form menuForm, string handler, Action<MenuCategories> fill)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // EntityEditForm`1 is the runtime name of the generic form; the last visible
                    // one is the form that the button has just opened.
                    var catForm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "EntityEditForm`1" && f.Visible);
                    if (catForm == null) return;
                    // Stops the timer before doing anything else, so a tick that falls inside fill
                    // or during the accept click cannot handle the same form a second time.
                    timer.Stop();
                    // The finally presses the form's accept button even when fill throws, so the
                    // modal call returns and the test fails on the exception instead of hanging.
                    try { fill((MenuCategories)catForm.Controls.OfType<PropertyGrid>().Single().SelectedObject); }
                    finally { ((Button)catForm.AcceptButton).PerformClick(); }
                };
                timer.Start();
                Call(menuForm, handler, menuForm, EventArgs.Empty);
            }
        }

        [Fact]
        public void A_new_menu_is_given_a_category_in_its_form_which_is_edited_and_deleted_there()
        {
            var uc = Screen("ButtonsMgmtUC.MenusUC");
            var form = (Form)Activator.CreateInstance(EPos.GetType(Ns + "ButtonsMgmtUC.MenuForm", true), true);
            var menu = new Menus(null, true) { name = "Brunch", ctrlmodeEnum = FlexPanels.CtrlModes.Restaurant, typeEnum = Menus.MenuType.NavigationTop };
            Call(form, "Reload", Mode("NEW"), menu, uc);
            form.Show();

            // The menu is not stored yet: the new category stores it first, then itself.
            CategoryButton(form, "btnNewCategory_Click", f =>
            {
                f.name = "Starters";
                f.rows = 2;
                f.columns = 3;
                f.isvisible = true;
            });
            var cat = Menus.Get(null, menu.id, "*").menucats.Single();
            // pages is not set in fill, yet it is expected to be 1.
            Assert.Equal(new object[] { "Starters", 2, 3, 1, true }, new object[] { cat.name, cat.rows, cat.columns, cat.pages, cat.isvisible });

            CategoryButton(form, "btnEditCategory_Click", f =>
            {
                f.name = "Mains";
                f.pages = 2;
                f.displayweight = 5;
            });
            // SAVE now updates the stored menu (no second one) and keeps the category as edited.
            Assert.True((bool)Click(form, "Save"));
            // Only one menu named "Brunch" may be stored, so the menu that the new category stored
            // is updated by this SAVE and not stored again.
            Assert.Single(Menus.List(null).Where(m => m.name == "Brunch"));
            cat = Menus.Get(null, menu.id, "*").menucats.Single();
            Assert.Equal(new object[] { "Mains", 2, 3, 2, 5 }, new object[] { cat.name, cat.rows, cat.columns, cat.pages, cat.displayweight });
            form.Close();

            // A new form of the same type in EDIT mode, so the delete works on the stored menu and
            // its category.
            form = (Form)Activator.CreateInstance(form.GetType(), true);
            Call(form, "Reload", Mode("EDIT"), menu.ReGet(null), uc);
            form.Show();
            // The delete confirmation is answered with Yes by Click.
            Click(form, "btnDeleteCategory_Click", form, EventArgs.Empty);
            Assert.Empty(Menus.Get(null, menu.id, "*").menucats);
            Assert.Null(MenuCategories.Get(null, cat.id));
            form.Close();
        }

        /// <summary>Runs the code behind a click; each modal form it opens is handed to answer, which closes it.</summary>
        static void ClickAnswering(object o, string handler, object[] args, Action<Form> answer)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                // A form stays in OpenForms for a moment after its DialogResult is set, until its
                // modal loop ends; the set keeps a later tick from answering it again.
                var answered = new System.Collections.Generic.HashSet<Form>();
                timer.Tick += (s, e) =>
                {
                    // Only visible modal forms are answered, the last opened first, so a dialog
                    // opened by another dialog is answered before the dialog that opened it.
                    var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                    if (modal == null) return;
                    answered.Add(modal);
                    answer(modal);
                };
                timer.Start();
                Call(o, handler, args);
            }
        }

        [Fact]
        public void An_area_of_All_Menus_without_a_default_gets_the_picked_menu_as_default_and_then_edits_it()
        {
            Assert.Null(SignedIn.Value);
            // The area's menu is not the first row of the (hidden) All list that the area's click selects it in.
            var floor = new Menus(null, true) { name = "Floor bar", ctrlmodeEnum = FlexPanels.CtrlModes.Restaurant, typeEnum = Menus.MenuType.NavigationBottom };
            var menu = new Menus(null, true) { name = "Left bar", ctrlmodeEnum = FlexPanels.CtrlModes.Restaurant, typeEnum = Menus.MenuType.NavigationLeft };
            Assert.True(floor.Save().IsOk() && menu.Save().IsOk());
            var uc = Screen("ButtonsMgmtUC.ScreenMenusUC");
            // Reads the picture box of the left restaurant area; it is passed as the sender, which
            // tells the handler which area was clicked.
            var area = Get(uc, "pbRestLeft");

            // The area's menus are offered (the one menu selected) and the popup that follows is closed;
            // the picker reads the screen mode of the main panel, here the back office's.
            GUIs.Manager.GuiVars.CurrentMainPanel = new GUIs.Manager.MainUserControl(FlexPanels.CtrlModes.Admin);
            var shown = new System.Collections.Generic.List<string>();
            ClickAnswering(uc, "btnMenuButton_Click", new[] { area, EventArgs.Empty }, f =>
            {
                shown.Add(f.GetType().Name);
                // The menu popup is confirmed through its own OK handler, so the selection is
                // taken; the popup that follows is closed with OK.
                if (f.GetType().Name.StartsWith("EntityPopup")) Call(f, "btnOK_Click", f, EventArgs.Empty);
                else f.DialogResult = DialogResult.OK;
            });
            // Records which dialogs opened, in order, so a missing or extra dialog fails the test.
            Assert.Equal(new[] { "EntityPopup`1", "ExPopup" }, shown);
            // Reads the default of the left navigation area in Restaurant mode; it must now be the
            // picked menu.
            Assert.Equal(menu.id, Menus.GetOrCached_Default(null, null, false, false, FlexPanels.CtrlModes.Restaurant, Menus.MenuType.NavigationLeft)?.id);

            // The next click opens that default menu in the menu form.
            Menus edited = null;
            ClickAnswering(uc, "btnMenuButton_Click", new[] { area, EventArgs.Empty }, f =>
            {
                // Only a MenuForm counts as editing the menu; any other dialog leaves edited null,
                // and the assert then fails.
                edited = f.GetType().Name == "MenuForm" ? (Menus)Get(f, "MenuEnt") : null;
                f.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(menu.id, edited?.id);
        }

        [Fact]
        public void Modifier_templates_are_added_edited_deleted_and_an_empty_name_is_refused()
        {
            var uc = Screen("ButtonsMgmtUC.ModifTemplatesUC");
            // Uses the constructor that takes the mode, the entity and the screen; the binder and
            // culture are null, and All lets a nonpublic constructor be found.
            Form NewForm(string mode, ModifTemplates ent) => (Form)Activator.CreateInstance(EPos.GetType(Ns + "ButtonsMgmtUC.ModifTemplateForm", true), All, null, new[] { Mode(mode), ent, uc }, null);

            // With a null entity in NEW mode, the form holds its own new ModifTemplate, which is
            // read back through Get.
            var add = NewForm("NEW", null);
            var tmpl = (ModifTemplates)Get(add, "ModifTemplate");
            tmpl.name = "Pizza extras";
            Assert.True((bool)Click(add, "Save"));
            Assert.Equal("Pizza extras", ModifTemplates.Get(null, tmpl.id).name);

            var refused = NewForm("NEW", null);
            ((ModifTemplates)Get(refused, "ModifTemplate")).name = "";
            Assert.False((bool)Click(refused, "Save"));
            // An id that is still Guid.Empty shows that the refused template was never stored.
            Assert.Equal(Guid.Empty, ((ModifTemplates)Get(refused, "ModifTemplate")).id);

            // EDIT is handed a fresh copy from ReGet, so the rename is compared against what is
            // stored.
            var edit = NewForm("EDIT", tmpl.ReGet(null));
            ((ModifTemplates)Get(edit, "ModifTemplate")).name = "Pizza toppings";
            Assert.True((bool)Click(edit, "Save"));
            Assert.Equal("Pizza toppings", ModifTemplates.Get(null, tmpl.id).name);

            Delete(uc, tmpl.id);
            Assert.Null(ModifTemplates.Get(null, tmpl.id));
        }
    }
}
