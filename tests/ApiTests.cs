using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows.Forms;
using ePOS;
using ePOS.Api.Cors;
using ePOS.Api.Json;
using GUIs.Common.Restaurant;
using Newtonsoft.Json.Linq;
using Npgsql;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The REST API (ApiPosServer) over HTTP, hosted on a loopback port the way FormService hosts it
    /// for a local REST row of apiauths, against a PostgreSQL database made from the install script
    /// with that row and an API user added by the README's SQL.
    /// </summary>
    public class ApiTests
    {
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_apitests";
        const string Base = "http://localhost:3931/apiv1http/";

        static readonly Lazy<string> Token = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_apitests", conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
                Assert.Null(DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd()));
            Sql("INSERT INTO apiauths (name, conntype, connmode, connprotocol, endppath, isallow) VALUES ('Local REST', 0, 0, 1, 'apiv1http', true)");
            Sql("UPDATE users SET isapi = true, api_username = 'Admin', api_password = upper(encode(sha256('1234'), 'hex')) WHERE name = 'Admin'");
            DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            DbVars.cfg.CheckConnection();
            DbVars.cfg.InitNHFactory();

            // FormService.WcfLocalServiceReload's REST endpoint.
            var host = new ServiceHost(typeof(NewtonsoftWebHttpBehavior).Assembly.GetType("ePOS.Api.ApiPosServer", true), new Uri(Base.TrimEnd('/')));
            var ep = host.AddServiceEndpoint(typeof(DataDb.Api.IAPIv1), new WebHttpBinding { TransferMode = TransferMode.Streamed, MaxReceivedMessageSize = 1024 * 1024 * 1000, MaxBufferSize = 1024 * 1024 }, "");
            ep.Behaviors.Add(new NewtonsoftWebHttpBehavior());
            ((WebHttpBinding)ep.Binding).ContentTypeMapper = new RawContentTypeMapper();
            ep.Behaviors.Add(new CorsEnabledBehavior());
            host.Open();
            System.Transactions.Transaction.Current = null; // as FormService.WcfLocalServiceReload after Open
            var login = Call("Login", new { Username = "Admin", Password = "1234" }, null).Body;
            return (string)login["Token"];
        });

        public ApiTests() => Assert.NotNull(Token.Value);

        /// <summary>The database as it is: on a connection of its own (not from the pool the program's sessions share).</summary>
        static object Sql(string sql)
        {
            using (var conn = new NpgsqlConnection(Cs + ";Pooling=false"))
            {
                conn.Open();
                return new NpgsqlCommand(sql, conn).ExecuteScalar();
            }
        }

        static (HttpStatusCode Code, JToken Body) Call(string op, object body, string token = "")
        {
            var req = (HttpWebRequest)WebRequest.Create(Base + op);
            if (token == "")
                token = Token.Value;
            if (token != null)
                req.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            if (body != null)
            {
                req.Method = "POST";
                req.ContentType = "application/json";
                using (var w = new StreamWriter(req.GetRequestStream()))
                    w.Write(JToken.FromObject(body).ToString());
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { resp = (HttpWebResponse)ex.Response; }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream()))
            {
                string text = r.ReadToEnd();
                return (resp.StatusCode, text.StartsWith("{") || text.StartsWith("[") || text == "null" ? JToken.Parse(text) : text);
            }
        }

        /// <summary>The call's Item (an EntityResult_Api), after checking it is no error.</summary>
        static JToken Item(string op, object body)
        {
            var (code, json) = Call(op, body);
            Assert.True(code == HttpStatusCode.OK && json.Type == JTokenType.Object && !(bool)json["IsError"], op + ": " + code + " " + json);
            return json["Item"];
        }

        static string[] Names(string op, object body, string field) => Call(op, body).Body["Items"].Select(i => (string)i[field]).ToArray();

        [Fact]
        public void RefusesAnUnauthorisedRequest()
        {
            var none = Call("GetUsers", new { }, null);
            Assert.Equal(HttpStatusCode.Unauthorized, none.Code);
            Assert.Equal(JTokenType.Null, none.Body.Type);
            Assert.Equal(HttpStatusCode.Unauthorized, Call("GetCustomers", new { }, Token.Value.Substring(0, Token.Value.Length - 3) + "abc").Code);

            var wrong = Call("Login", new { Username = "Admin", Password = "999" }, null).Body;
            Assert.True((bool)wrong["IsError"]);
            Assert.Null((string)wrong["Token"]);
        }

        /// <summary>Login (a Task operation) answers its result, and so does Hello; PostOrder answers its own refusal.</summary>
        [Fact]
        public void TaskOperationsAnswerTheirResult()
        {
            var login = Call("Login", new { Username = "Admin", Password = "1234" }, null).Body;
            Assert.Equal("Admin", (string)login["UserName"]);
            Assert.True((bool)login["CanWrite"]);
            Assert.Equal("connected", (string)Call("Hello", null).Body["db_connection_status"]);
            Assert.Equal("Online Order API disabled", (string)Call("PostOrder", new { DeviceApiOrderId = "1", Items = new[] { new { } } }).Body["ErrorDescription"]);
            Assert.Equal(HttpStatusCode.InternalServerError, Call("GetOrderByExternalId?externalId=x", null).Code);
            Assert.Equal("\"up\"", Call("Up", null).Body.ToString());
        }

        /// <summary>An order posted with an ExternalId is found by it through GetOrderByExternalId and GetOrdersByX.</summary>
        [Fact]
        public void PostedOrderIsFoundByItsExternalId()
        {
            AppSetts.OOApi_Enabled = true; // off again at the end, as the other tests find it
            foreach (var pl in new[] { "ooapi_orders_eatinplid", "ooapi_orders_takeawayplid", "ooapi_orders_deliveryplid" })
                AppSetts.SetId(null, pl, PriceLevels.EatInId);
            var posted = Call("PostOrder", new { ExternalId = "71", Items = new[] { new { MenuItemIdx = 1, Quantity = 1, ItemPrice = 2.5 } } }).Body;
            Assert.True((bool)posted["Success"], posted.ToString());
            var id = (string)posted["OrderId"];
            Assert.Equal(id, (string)Call("GetOrderByExternalId?externalId=71", null).Body["Id"]);
            Assert.Equal(new[] { id }, Call("GetOrdersByX", new { Orders = new[] { new { ExternalId = 71 } } }).Body["Orders"].Select(o => (string)o["Id"]));
            AppSetts.OOApi_Enabled = false;
        }

        /// <summary>An order posted to be validated only is answered and not stored; one that fails is answered with the cause and logged.</summary>
        [Fact]
        public void ValidatedAndFailedPostOrders()
        {
            AppSetts.OOApi_Enabled = true; // off again at the end, as the other tests find it
            foreach (var pl in new[] { "ooapi_orders_eatinplid", "ooapi_orders_takeawayplid", "ooapi_orders_deliveryplid" })
                AppSetts.SetId(null, pl, PriceLevels.EatInId);
            var receipts = Sql("SELECT count(*) FROM receipts");
            var validated = Call("PostOrder", new { ValidateOnly = true, ExternalId = "72", Items = new[] { new { MenuItemIdx = 1, Quantity = 1, ItemPrice = 2.5 } } }).Body;
            Assert.True((bool)validated["Success"], validated.ToString());
            Assert.Equal(receipts, Sql("SELECT count(*) FROM receipts"));

            var errors = new System.Collections.Generic.List<string>();
            var apiLog = typeof(FormService).Assembly.GetType("ePOS.Api.ApiPosServer", true).GetEvent("ApiLog");
            EventHandler<RREventArgs> onLog = (o, e) => { if (e.rr.IsError) lock (errors) errors.Add(e.rr.Text); };
            apiLog.AddEventHandler(null, onLog);
            AppSetts.OOApi_Orders_IgnoreQty = true; // off again below
            var failed = Call("PostOrder", new { ExternalId = "73", Items = new object[] { null } }).Body;
            AppSetts.OOApi_Orders_IgnoreQty = false;
            apiLog.RemoveEventHandler(null, onLog);
            Assert.StartsWith("Object reference not set", (string)failed["ErrorDescription"]);
            Assert.Contains(errors, e => e.Contains("NullReferenceException"));
            AppSetts.OOApi_Enabled = false;
        }

        /// <summary>
        /// An order posted with an ExternalId is taken as acknowledged: the floor lists it without !NOT-ACK!, the
        /// terminal opens and settles it, and the service's automatic end of day settles another one.
        /// </summary>
        [Fact]
        public void PostedOrdersAreOpenedOnTheTerminalAndSettledByTheAutomaticEndOfDay()
        {
            AppSetts.OOApi_Enabled = true; // off again at the end, as the other tests find it
            foreach (var pl in new[] { "ooapi_orders_eatinplid", "ooapi_orders_takeawayplid", "ooapi_orders_deliveryplid" })
                AppSetts.SetId(null, pl, PriceLevels.EatInId);
            Sql("UPDATE apiauths SET orgintype = 60"); // the connection's origin: Online Order (back to POS at the end)
            var soup = new Articles { name = "Soup", isactive = true };
            using (var s = DbVars.cfg.InitNHFactory().OpenSession()) { s.Save(soup); s.Flush(); }
            Guid Post(string externalId) => Guid.Parse((string)Call("PostOrder", new { ExternalId = externalId, Items = new[] { new { MenuItemIdx = 1, MenuItemId = soup.id, Quantity = 1, ItemPrice = 2.5 } } }).Body["OrderId"]);
            var posted = Receipts.Get(null, Post("81"), "*");
            var tab = new TabCtrl(false, null);
            TableCtrl.SetButtonTextAndColors(tab, null, posted);
            Assert.DoesNotContain("!NOT-ACK!", tab.Values.ExtraText);

            // The terminal (signed in as Admin) opens it by its tab and settles it in cash.
            Assert.True(DbLogin.Login("1234", null, CashRegisters.GetByNrPOSorKDS(null, 1), null).IsOk());
            var opened = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, posted.id, null, true, false, Receipts.ReceiptType.Purchase, null);
            Assert.False(opened.IsError, opened.Text);
            var cash = Payments.GetOrCachedById(null, Payments.CashId, "*");
            Assert.False(DbSettle.AddEditPayment(null, false, opened.Entity.Single(), FnNumbers.Payment_Add, cash, null, 2.5m, null, null, null, null, null).IsNotOk());
            Assert.False(DbSettle.FinalizeReceipt(null, false, opened.Entity.Single(), DbVars.cashregister, DbVars.CurrentClockin, DbVars.session, ClockHelper.ClockSqlUTC, true).IsNotOk());
            Assert.True(Receipts.Get(null, posted.id).IsFinishedStatus);

            // The service's automatic end of day (FormService.runTimerAutoEod, with the settle-open-orders-to setting) settles the other.
            var left = Post("82");
            AppSetts.SetId(null, "eodautosettleopentoid", cash);
            var settled = DbLogin.EodSettlePendingTo(null, AppSetts.EodAutoSettleOpenTo, DbVars.session, DbVars.CurrentClockin, false, out _);
            Assert.True(Receipts.Get(null, left).IsFinishedStatus, settled?.Text);
            Assert.DoesNotContain("active orders", DbLogin.EodClose(null, DbVars.session, DbVars.CurrentClockin, autoCashupCheckout: AppSetts.EodAutoCashupCheckout, autoCashupCount: AppSetts.EodAutoCashupCount).Text);
            AppSetts.OOApi_Enabled = false;
            Sql("UPDATE apiauths SET orgintype = 0");
        }

        /// <summary>
        /// Store Settings -> End of Day sets the payment open orders are settled to and the closing time, Order State
        /// Options the state of a new order; the service's automatic end of day (FormService.runTimerAutoEod) then stops
        /// at the clocked-in operator of a posted order, and with "Clock out employees automatically" closes the day.
        /// </summary>
        [Fact]
        public void TheAutomaticEndOfDaySetUpInTheBackOfficeClosesTheDay()
        {
            Control Page(string name) => (Control)Activator.CreateInstance(typeof(FormService).Assembly.GetType("ePOS.GUI.AdminPanels.SupportMgmtUC." + name, true), true);
            void Save(Control page) => page.GetType().GetMethod("SaveSettings").Invoke(page, null);
            Control Editor(Control page, string label)
            {
                var table = page.Controls[0].Controls;
                return table[table.IndexOf(table.OfType<Label>().Single(l => l.Text == label)) + 1];
            }
            AppSetts.ReloadCache(); // this database's settings, not those another test class left in the cache
            var states = Page("Sett_OrderStateOptions");
            ((CheckBox)Editor(states, "Enabled")).Checked = true; // off again at the end, as the other tests find it
            var forNew = (ComboBox)Editor(states, "Order state when new");
            forNew.SelectedItem = forNew.Items.OfType<OrderStates>().Single(x => x.name == "Preparing");
            Save(states);
            var eod = Page("Sett_Eod");
            var settleTo = (ComboBox)Editor(eod, "Settle open orders to");
            settleTo.SelectedItem = settleTo.Items.OfType<Payments>().Single(x => x.id == Payments.CashId);
            var closeAt = ClockHelper.Clock.AddHours(-1).ToString("HH:mm");
            Editor(eod, "Run after time (HH:mm)").Text = closeAt;
            Save(eod);
            AppSetts.ReloadCache();
            eod = Page("Sett_Eod");
            Assert.Equal(Payments.CashId, ((Payments)((ComboBox)Editor(eod, "Settle open orders to")).SelectedItem).id);
            Assert.Equal(closeAt, Editor(eod, "Run after time (HH:mm)").Text);

            AppSetts.OOApi_Enabled = true; // off again at the end, as the other tests find it
            foreach (var pl in new[] { "ooapi_orders_eatinplid", "ooapi_orders_takeawayplid", "ooapi_orders_deliveryplid" })
                AppSetts.SetId(null, pl, PriceLevels.EatInId);
            var posted = Guid.Parse((string)Call("PostOrder", new { ExternalId = "91", Items = new[] { new { MenuItemIdx = 1, Quantity = 1, ItemPrice = 2.5 } } }).Body["OrderId"]);
            Assert.Equal("Preparing", Receipts.Get(null, posted, "*").orderstate?.name);
            Sql("UPDATE eods SET started = started - interval '3 hours' WHERE ended IS NULL");
            // The service window's own start (shown from its constructor under Mono) would close this database.
            var service = FormatterServices.GetUninitializedObject(typeof(FormService));
            void Tick() => typeof(FormService).GetMethod("runTimerAutoEod", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
            long Open(string table) => (long)Sql($"SELECT count(*) FROM {table} WHERE ended IS NULL");
            Tick();
            Assert.Equal(1L, Open("eods")); // There is 1 clocked in employees!
            Assert.NotEqual(0L, Open("clockins"));
            ((CheckBox)Editor(eod, "Clock out employees automatically")).Checked = true;
            // An hour limit of 0 sets none: before its closing time the day stays open.
            Editor(eod, "Do not run within (hours)").Text = "0";
            Editor(eod, "Run after time (HH:mm)").Text = ClockHelper.Clock.AddHours(1).ToString("HH:mm");
            Save(eod);
            Tick();
            Assert.Equal(1L, Open("eods"));
            eod = Page("Sett_Eod");
            Editor(eod, "Run after time (HH:mm)").Text = closeAt;
            Save(eod);
            Tick();
            Assert.Equal(0L, Open("eods")); // End Of Day #N has been closed
            Assert.Equal(0L, Open("clockins"));
            AppSetts.OOApi_Enabled = false;
            AppSetts.SetBool(null, "orderstates_enabled", false);
        }

        [Fact]
        public void Users()
        {
            var sp = Sql("SELECT id FROM secprofiles").ToString();
            var id = (string)Item("CreateUser", new { user_name = "Bob", user_nr = 7, user_is_active = true, user_new_pin = "4321", user_pin_enabled = true, user_secprofile_id = sp })["user_id"];
            Assert.Equal("Bob", Sql($"SELECT name FROM users WHERE id = '{id}'"));
            Item("UpdateUser", new { user_id = id, user_name = "Bobby", user_nr = 7, user_is_active = true, user_pin_enabled = true, user_secprofile_id = sp });
            Assert.Equal("Bobby", (string)Item("GetUser", new { Id = id })["user_name"]);
            Assert.Contains("Bobby", Names("GetUsers", new { }, "user_name"));
            Item("DeleteUser", new { Id = id });
            Assert.Null(Sql($"SELECT name FROM users WHERE id = '{id}' AND NOT isdeleted"));
        }

        [Fact]
        public void Articles()
        {
            var group = (string)Item("CreateGroup", new { group_name = "Drinks" })["group_id"];
            var dept = (string)Item("CreateDepartment", new { department_name = "Bar", department_is_active = true })["department_id"];
            Assert.Equal("Please choose a group.", (string)Call("CreateArticle", new { article_name = "Cola" }).Body["Message"]);
            var id = (string)Item("CreateArticle", new { article_name = "Cola", article_is_active = true, article_group_id = group, article_department_id = dept })["article_id"];
            Item("UpdateArticle", new { article_id = id, article_name = "Cola Zero", article_is_active = true, article_group_id = group, article_department_id = dept });
            Assert.Equal("Cola Zero", Sql($"SELECT name FROM articles WHERE id = '{id}'"));
            Assert.Equal("Drinks", (string)Item("GetArticle", new { Id = id })["article_group_name"]);
            Item("DeleteArticle", new { Id = id });
            Assert.Equal(true, Sql($"SELECT isdeleted FROM articles WHERE id = '{id}'"));
            Assert.DoesNotContain("Cola Zero", Names("GetArticles", new { IncludeInactive = true }, "article_name"));
        }

        /// <summary>Customers, with the list rules: page of PageSize rows after PageIndex pages, sort by the mapped name, size 0 is the largest page.</summary>
        [Fact]
        public void CustomersAndListPaging()
        {
            var ids = new[] { "Cid", "Ann", "Bea" }.Select(n => (string)Item("CreateCustomer", new { customer_name = n, customer_is_active = true })["customer_id"]).ToArray();
            Item("UpdateCustomer", new { customer_id = ids[0], customer_name = "Cy", customer_is_active = true });
            Assert.Equal("Cy", (string)Item("GetCustomer", new { Id = ids[0] })["customer_name"]);

            Assert.Equal(new[] { "Ann", "Bea", "Cy" }, Names("GetCustomers", new { }, "customer_name"));
            Assert.Equal(new[] { "Cy", "Bea", "Ann" }, Names("GetCustomers", new { SortBy = "customer_name", SortDesc = true }, "customer_name"));
            var page = Call("GetCustomers", new { PageIndex = 1, PageSize = 2 }).Body;
            Assert.Equal(new[] { "Cy" }, page["Items"].Select(i => (string)i["customer_name"]));
            Assert.Equal(3, (int)page["TotalCount"]);
            Assert.Equal(1000, (int)Call("GetCustomers", new { PageIndex = -1, PageSize = 0 }).Body["PageSize"]);
            Assert.Equal(new[] { "Bea" }, Names("GetCustomers", new { Search = "e" }, "customer_name"));

            foreach (var id in ids)
                Item("DeleteCustomer", new { Id = id });
            Assert.Equal(3L, Sql("SELECT count(*) FROM customers WHERE isdeleted"));
            Assert.Empty(Names("GetCustomers", new { }, "customer_name"));
        }

        /// <summary>Two families of the *_Api.svc pieces: discounts and banknotes.</summary>
        [Fact]
        public void DiscountsAndBanknotes()
        {
            var d = (string)Item("CreateDiscount", new { discount_name = "Ten", discount_is_active = true, discount_value = 10, discount_is_receipt = true })["discount_id"];
            Assert.Contains("Ten", Names("GetDiscounts", new { }, "discount_name"));
            Item("DeleteDiscount", new { Id = d });
            Assert.Equal(true, Sql($"SELECT isdeleted FROM discounts WHERE id = '{d}'"));

            var b = (string)Item("CreateBanknote", new { banknote_name = "5", banknote_rate = 5, banknote_is_active = true })["banknote_id"];
            Item("UpdateBanknote", new { banknote_id = b, banknote_name = "Five", banknote_rate = 5, banknote_is_active = true });
            Assert.Equal("Five", Sql($"SELECT name FROM banknotes WHERE id = '{b}'"));
            Item("DeleteBanknote", new { Id = b });
            Assert.DoesNotContain("Five", Names("GetBanknotes", new { }, "banknote_name"));
        }
    }
}
