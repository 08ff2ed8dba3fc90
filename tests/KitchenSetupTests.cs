/*
 * Tests that drive back-office screens from the ePOS assembly through their private click
 * handlers, answer each dialog those open, and then check that the till's order, kitchen and
 * modifier paths use what the screens saved. Setup builds its own database as KdsTests does, and
 * also sets AppHelper.CurrentCfgProfile. Screen shows and activates a screen; Press runs a handler
 * while a timer hands each new modal form to an answer that runs inside that form's loop; Shown,
 * Accept and Pick act on such a form. Call and Get come from AdminMenusTests through the static
 * import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Devices;
using GUIs.Common.Customer;
using GUIs.Manager;
using GUIs.Raw;
using Microsoft.PointOfService;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;
using static Tests.AdminMenusTests;

namespace Tests
{
    /// <summary>
    /// The kitchen set up from the back office's own buttons (printer groups, order-state options,
    /// modifier templates), then used by the till's jobs, on a database made from the install
    /// script, signed in as Admin on cash register 1.
    /// </summary>
    public class KitchenSetupTests
    {
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_kitchensetuptests";
        /// <summary>
        /// Screens and forms are looked up in this assembly by full type name and reached through
        /// reflection.
        /// </summary>
        static readonly Assembly EPos = Assembly.Load("ePOS");

        static readonly Lazy<string> SignedIn = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_kitchensetuptests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
            {
                var created = DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
                if (created != null) return created;
            }
            // The profile is set before the configuration is built from it.
            AppHelper.CurrentCfgProfile = new ConfigProfiles(true, "test", Cs);
            DbVars.cfg = new CfgFactory(AppHelper.CurrentCfgProfile);
            DbVars.cfg.InitNHFactory();
            var login = DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null);
            if (login.IsNotOk()) return login.Text;
            var clockIn = DbLogin.ClockIn(null, null, null);
            return clockIn.IsNotOk() ? clockIn.Text : null;
        });

        /// <summary>The back-office screen, shown in a window and activated (which lists its rows).</summary>
        static Control Screen(string name)
        {
            Assert.Null(SignedIn.Value);
            // Screen types may have non-public constructors, hence the true argument.
            var uc = (Control)Activator.CreateInstance(EPos.GetType("ePOS.GUI.AdminPanels." + name, true), true);
            new Form { Width = 1024, Height = 768, Controls = { uc } }.Show();
            // PreActivate must succeed before Activate is called; && skips Activate when it fails.
            Assert.True((bool)Call(uc, "PreActivate") && (bool)Call(uc, "Activate"));
            // Lets messages queued by activation run before the test presses anything.
            Application.DoEvents();
            return uc;
        }

        /// <summary>
        /// Presses the screen's button (its click handler); each modal form that opens is handed
        /// once to answer, from that form's own loop, which closes it. Message boxes are answered Yes.
        /// </summary>
        static void Press(Control uc, string handler, Action<Form> answer) => Press(() => Call(uc, handler, uc, EventArgs.Empty), answer);

        static void Press(Action press, Action<Form> answer)
        {
            // The timer keeps ticking while a form stays open, so this set makes sure each modal
            // is handed to the answer only once.
            var answered = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Setting DialogResult closes a modal form, so any open message box is
                    // answered Yes on the next tick.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) box.DialogResult = DialogResult.Yes;
                    // The last unanswered visible modal in OpenForms is the most recently opened,
                    // which is the innermost one when dialogs nest.
                    var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                    if (modal == null) return;
                    answered.Add(modal);
                    // BeginInvoke queues the answer to run from the modal's own loop after the
                    // tick returns, so an answer may open further dialogs that later ticks hand
                    // on.
                    modal.BeginInvoke(new Action(() => answer(modal)));
                };
                timer.Start();
                // This blocks while the handler's modals are shown; leaving the using block
                // disposes the timer.
                press();
            }
        }

        /// <summary>
        /// Gives the object edited by the form's only property grid, as T; null when there is no
        /// grid or it edits another type.
        /// </summary>
        static T Shown<T>(Form form) where T : class => form.Controls.OfType<PropertyGrid>().SingleOrDefault()?.SelectedObject as T;

        /// <summary>
        /// Clicks the form's accept button, which must be a Button for the cast.
        /// </summary>
        static void Accept(Form form) => ((Button)form.AcceptButton).PerformClick();

        /// <summary>Picks the row of the entity popup (its list may load after it shows).</summary>
        static void Pick(Form popup, Guid id)
        {
            var list = Get(popup, "ucContent");
            // Retries up to 100 times with a 50 ms pause, about five seconds, until SelectBsById
            // finds the row; OK is clicked afterwards whether or not it did.
            for (var i = 0; i < 100 && Call(list, "SelectBsById", id) == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Call(popup, "btnOK_Click", popup, EventArgs.Empty);
        }

        static PriceLevels Eatin => PriceLevels.GetCachedOrGet(null, PriceLevels.EatInId);

        static Articles Article(string name, decimal price, DevGroups kitchen = null)
        {
            Assert.Null(SignedIn.Value);
            var a = new Articles { name = name, isactive = true };
            a.prices = new HashSet<Prices> { new Prices { article = a, pricelvl = Eatin, brutto = price, isactive = true } };
            // Linked to the device group before saving, so the article goes to that kitchen group.
            if (kitchen != null) a.article2devgroups.Add(new Article2DevGroups { article = a, devgroup = kitchen });
            Assert.True(a.Save(null).IsOk());
            return a;
        }

        /// <summary>
        /// As Order in KdsTests but one article at 10.00 with optional modifier picks; it does not
        /// set DbVars.receipt.
        /// </summary>
        static Receipts Order(Articles article, IList<(ModifItemActs, decimal?)> modifs = null)
        {
            var rr = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, null, null, false, true, Receipts.ReceiptType.Purchase, Eatin);
            Assert.False(rr.IsError, rr.Text);
            var receipt = rr.Entity.Single();
            var bought = DbOrder.ArticlePurchaseOrRefund(null, receipt, Eatin, DbVars.session, null, article, null, modifs,
                10m, 1, 0, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, false, true);
            Assert.False(bought.IsNotOk(), bought.GetText());
            return receipt;
        }

        [Fact]
        public void A_printer_group_made_on_its_screen_with_the_printer_and_a_kds_prints_and_shows_its_articles_tickets()
        {
            Assert.Null(SignedIn.Value);
            Assert.True(DeviceManager.Inititalize(null)); // the stand-in printer joins the register, as at the till's start
            // The single OPOS printer configured for this register.
            var printer = DevConfs.List(null, DbVars.cashregister, DevConfs.DevType.Printer, DevConfs.DevDriverType.OPOS).Single();
            var uc = Screen("SettingsMgmtUC.DevGroupsUC");
            Press(uc, "AddButton_Click", form =>
            {
                // The new group is named Grill and only the printer and the KDS of register 1 are
                // ticked in the device list.
                Shown<DevGroups>(form).name = "Grill";
                var devices = (CheckedListBox)form.Controls["clbDevices"];
                for (var i = 0; i < devices.Items.Count; i++)
                    devices.SetItemChecked(i, devices.Items[i].ToString().Contains(printer.devname) || devices.Items[i].ToString().StartsWith("KDS: POS #1 "));
                Accept(form);
            });
            var grill = DevGroups.List(null, "*").Single(g => g.name == "Grill");
            // Two device links are saved: one to the printer, one to the KDS.
            Assert.Equal(2, grill.devconf2devgroups.Count);

            var receipt = Order(Article("Steak", 10m, grill));
            // The printer's output is read from a text file named after the device; deleting it
            // first means only this send is checked.
            var slip = Path.Combine(PosExplorer.StandInDir, printer.devname + ".txt");
            File.Delete(slip);
            // SendToKitchen is static on MainHelper and is called with the receipt in a list.
            Assert.True((bool)EPos.GetType("ePOS.GUI.MainPanels.MainHelper").GetMethod("SendToKitchen")
                .Invoke(null, new object[] { new List<Receipts> { receipt }, null, false, false, true, false })); // the order screen's Send
            Assert.Contains("Steak", File.ReadAllText(slip));
            // A ticket for the receipt is also listed for the KDS and belongs to this register.
            Assert.True(KTickets.ListActiveForKds(null, true, "*").Single(t => t.receipt.id == receipt.id).IsDestinedForCR(DbVars.cashregister));
        }

        [Fact]
        public void The_order_states_chosen_in_the_store_settings_are_taken_by_a_paid_order_on_the_ods_and_when_bumped()
        {
            var uc = Screen("SettingsMgmtUC.StoreSettingsUC");
            Press(uc, "btnOrderStateOptions_Click", form =>
            {
                IEnumerable<Control> Under(Control c) => c.Controls.Cast<Control>().SelectMany(x => Under(x).Prepend(x));
                Under(form).OfType<CheckBox>().Single().Checked = true;
                foreach (var (name, id) in new[] { ("orderstate_for_finalizedid", OrderStates.PreparingId), ("orderstate_for_bumpedid", OrderStates.BumpedId) })
                {
                    var combo = Under(form).OfType<ComboBox>().Single(c => c.Name == name);
                    combo.SelectedItem = combo.Items.OfType<OrderStates>().Single(x => x.id == id);
                }
                Under(form).OfType<Button>().Single(b => b.Text == "SAVE").PerformClick();
            });

            var receipt = Order(Article("Soup", 10m));
            // The saved mapping, not set in code, gives the paid order the Preparing state.
            var ticket = new KTickets(KTickets.KTicketType.Sent, KTickets.KTicketStatus.Sent, receipt, 1, DateTime.UtcNow, DbVars.cashregister);
            Assert.True(ticket.Save().IsOk());
            Assert.False(DbSettle.AddEditPayment(null, false, receipt, FnNumbers.Payment_Add, Payments.GetOrCachedById(null, Payments.CashId, "*"), null, 20m, null, null, null, null, null).IsNotOk());
            Assert.False(DbSettle.FinalizeReceipt(null, false, receipt, DbVars.cashregister, DbVars.CurrentClockin, DbVars.session, ClockHelper.ClockSqlUTC, true).IsNotOk());
            Assert.Equal(OrderStates.PreparingId, Receipts.Get(null, receipt.id).OrderStateId);

            // Sets the register's licence validation result before the display is activated.
            DbVars.CR_LicenseValidationRR = new RR(false);
            var ods = (MainUserControl)Activator.CreateInstance(EPos.GetType("ePOS.GUI.MainPanels.Customer.OdsUC", true), true);
            Assert.True(ods.PreActivate() && ods.Activate());
            ods.timerRefresh_Tick(null, EventArgs.Empty);
            IEnumerable<Control> AllOf(Control c) => c.Controls.Cast<Control>().SelectMany(x => AllOf(x).Prepend(x));
            var preparing = AllOf(ods).OfType<OdsOnePanel>().Single(p => p.TitleText == "Preparing");
            Assert.Contains(Receipts.Get(null, receipt.id).Number, preparing.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Control>().Select(c => c.Text));

            // Bumping and then running the service step moves the order to Bumped.
            Assert.False(DbKds.BumpTicket(null, ticket, DbVars.cashregister, DbVars.user, null).IsNotOk());
            Receipts.SetFinishedNotBusyToBumped_WhenAllKTicketsAreBumped(null, AppSetts.OrderState_for_Bumped.id); // the service's step
            Assert.Equal(OrderStates.BumpedId, Receipts.Get(null, receipt.id).OrderStateId);
        }

        [Fact]
        public void A_modifier_template_made_edited_and_duplicated_on_its_screen_is_offered_for_its_article_on_the_order_screen()
        {
            var cheese = Article("Cheese", 1.5m);
            var ham = Article("Ham", 2m);
            var uc = Screen("ButtonsMgmtUC.ModifTemplatesUC");
            GuiVars.CurrentMainPanel = new MainUserControl(FlexPanels.CtrlModes.Admin); // the back office's, which the pickers read
            // The actions list opens first: its answer clicks Add, which opens a nested action
            // editor handed to this same answer, named Extra and accepted; when the Add click
            // returns, the list is closed.
            Press(uc, "btnActionsEdit_Click", form =>
            {
                if (Shown<ModifActions>(form) is ModifActions action)
                {
                    action.name = "Extra";
                    Accept(form);
                    return;
                }
                ((Button)Get(Get(form, "ucContent"), "AddButton")).PerformClick();
                form.Close();
            });
            var extra = ModifActions.List(null).Single(a => a.name == "Extra");

            // The two article pickers take Cheese, then Ham, in the order they open.
            var articles = new Queue<Articles>(new[] { cheese, ham });
            // The answer branches on the dialog's type: entity popups pick the next article or the
            // Extra action, the template form builds the tree, and any other dialog is a category
            // or item editor.
            Press(uc, "AddButton_Click", form =>
            {
                if (form.GetType().Name.StartsWith("EntityPopup"))
                    Pick(form, form.GetType().GetGenericArguments()[0] == typeof(Articles) ? articles.Dequeue().id : extra.id);
                else if (form.GetType().Name == "ModifTemplateForm")
                {
                    var tree = (TreeView)form.Controls["tvCats"];
                    // Selects the first node whose text starts with the given name, among root
                    // nodes and their direct children, then clicks the catBar button; each click
                    // opens dialogs answered by this same lambda.
                    void Do(string button, string node = null)
                    {
                        if (node != null) tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Prepend(n)).First(n => n.Text.StartsWith(node));
                        ((Button)form.Controls["catBar"].Controls[button]).PerformClick();
                    }
                    Shown<ModifTemplates>(form).name = "Pizza extras";
                    // One Toppings category, two items added under it (Cheese and Ham from the
                    // queue), and an action under Cheese that picks Extra, which the popup later
                    // lists as "Extra Cheese".
                    Do("btnNewCategory");
                    Do("btnNewItem", "Toppings");
                    Do("btnNewItem", "Toppings");
                    Do("btnNewAction", "Cheese");
                    Accept(form);
                }
                else
                {
                    // Category editors set Toppings with at most 2 picks; item-action editors add
                    // a cost of 1.00.
                    if (Shown<ModifCategories>(form) is ModifCategories cat) { cat.name = "Toppings"; cat.maxselected = 2; }
                    if (Shown<ModifItemActs>(form) is ModifItemActs act) { act.isaddcost = true; act.brutto = 1m; }
                    Accept(form);
                }
            });
            var made = ModifTemplates.List(null, "*").Single(t => t.name == "Pizza extras");

            // The edit sets a description; the duplicate takes a new name and keeps it.
            Press(uc, "EditButton_Click", form => { Shown<ModifTemplates>(form).descr = "on pizzas"; Accept(form); });
            Press(uc, "DuplicateButton_Click", form => { Shown<ModifTemplates>(form).name = "Pizza extras 2"; Accept(form); });
            var copy = ModifTemplates.List(null, "*").Single(t => t.name == "Pizza extras 2");
            Assert.Equal("on pizzas", copy.descr);
            // The copy's category has its own id, so the duplicate has its own category rather
            // than sharing the original's.
            Assert.NotEqual(made.modifcats.Single().id, copy.modifcats.Single().id);

            // The order screen's modifier popup for an article of the copy (OrderUC.HandleArticleModifiers_RAW).
            var pizza = Article("Pizza", 8m);
            // The pizza uses the copy, and the cache is reloaded so the modifier form built from
            // the cached template sees the change.
            pizza.modiftemplate = copy;
            Assert.True(pizza.Update().IsOk());
            Assert.True(ModifTemplates.ReloadCache(null, null, true));
            var popup = (Form)Activator.CreateInstance(EPos.GetType("ePOS.GUI.Forms.ModifierForm", true), ModifTemplates.CachedList.Single(t => t.id == pizza.ModifTempId));
            var items = popup.Controls.OfType<CheckedListBox>().Single();
            // Entries read as "category: item"; they are sorted before comparing.
            Assert.Equal(new[] { "Toppings: Cheese", "Toppings: Extra Cheese", "Toppings: Ham" }, items.Items.Cast<string>().OrderBy(x => x));
            items.SetItemChecked(items.Items.IndexOf("Toppings: Extra Cheese"), true);
            // GetCheckedItems turns the ticked entries into ResultModifItemActs, which the order
            // takes as its modifier picks.
            Call(popup, "GetCheckedItems");
            var receipt = Order(pizza, (IList<(ModifItemActs, decimal?)>)Get(popup, "ResultModifItemActs"));
            // The Extra Cheese line carries the 1.00 add-cost set in the item editor.
            Assert.Equal(1m, Receipts.Get(null, receipt.id, "ritems").ritems.Single(i => i.articlename == "Extra Cheese").total_brutto);
        }

        [Fact]
        public void A_modifier_category_of_max_2_refuses_three_ticked_items_on_ok_and_two_ring_up()
        {
            var toppings = new ModifCategories { name = "Toppings", maxselected = 2 };
            // Built in code: one Toppings category allowing 2 picks, over three items that show
            // their article names.
            var template = new ModifTemplates { name = "Salad extras", modifcats = { toppings } };
            toppings.modiftemplate = template;
            foreach (var name in new[] { "Olives", "Onion", "Feta" })
                toppings.modifitems.Add(new ModifItems(true) { article = Article(name, 1m), modifcat = toppings, usearticlename = true });
            Assert.True(template.Save(null).IsOk());

            // Shown as the order screen shows it (OrderUC.HandleArticleModifiers_RAW); the refusal's message is closed.
            var popup = (Form)Activator.CreateInstance(EPos.GetType("ePOS.GUI.Forms.ModifierForm", true), template);
            string refusal = null;
            var openAfterRefusal = false;
            // ShowDialog is the press, so the answer runs inside the modifier form's own loop.
            Press(() => popup.ShowDialog(), form =>
            {
                // The refusal is a nested modal opened by the OK click; its text is kept and it is
                // accepted, letting the OK click return.
                if (form is GUIs.Common.Popup.MsgForm) { refusal = form.Controls["lText"].Text; Accept(form); return; }
                var items = form.Controls.OfType<CheckedListBox>().Single();
                var ok = form.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK");
                // Three ticks exceed the maximum of 2: the form stays open without success, then
                // with Feta unticked the second OK succeeds.
                for (var i = 0; i < 3; i++) items.SetItemChecked(i, true);
                ok.PerformClick();
                openAfterRefusal = form.Visible && !(bool)Get(form, "IsSuccess");
                items.SetItemChecked(2, false);
                ok.PerformClick();
            });
            Assert.Equal("Toppings: select at most 2", refusal);
            Assert.True(openAfterRefusal);
            Assert.True((bool)Get(popup, "IsSuccess"));
            var receipt = Order(Article("Salad", 6m), (IList<(ModifItemActs, decimal?)>)Get(popup, "ResultModifItemActs"));
            // The salad plus the two picked toppings make three lines.
            Assert.Equal(3, Receipts.Get(null, receipt.id, "ritems").ritems.Count);
        }
    }
}
