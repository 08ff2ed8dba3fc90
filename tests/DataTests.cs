/*
 * Tests the data layer against a PostgreSQL database on localhost that is built from the embedded
 * install script. The Lazy Created builds it the first time a test reads its Value, and later
 * reads reuse the stored result. Each test that needs the database asserts that this result is
 * null before it goes on. The tests then go through CfgFactory, DbFactory's NHibernate session
 * factories, SqlHelper bulk scripts and raw Npgsql readers. The discount test swaps the shared
 * DbVars.cfg and puts it back in its finally block.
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

namespace Tests
{
    /// <summary>
    /// The data layer against the PostgreSQL on localhost (postgres/postgres): one database, made
    /// once from the shipped install script through DbSupport.CreateDatabase.
    /// </summary>
    public class DataTests
    {
        const string DbName = "epos_datatests";
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + DbName;

        /// <summary>
        /// The result is CreateDatabase's return value, which the tests expect to be null when it
        /// succeeds. The drop runs on the postgres maintenance database because PostgreSQL cannot
        /// drop the database a connection is using. IF EXISTS lets a rerun replace a database left
        /// from an earlier run.
        /// </summary>
        static readonly Lazy<string> Created = new Lazy<string>(() =>
        {
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + DbName, conn).ExecuteNonQuery();
            }
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.install_postgresql.sql"))
                return DbSupport.CreateDatabase(Cs, new StreamReader(s).ReadToEnd());
        });

        [Fact]
        public void CreateDatabase_runs_the_install_script_and_the_check_reads_it()
        {
            // Reading Value here builds the database if no earlier test has done so.
            Assert.Null(Created.Value);
            var cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
            Assert.Null(cfg.CheckConnection());
            // CpSqlDbName must equal the database name given at the end of Cs.
            Assert.Equal(DbName, cfg.CpSqlDbName);
            Assert.True(cfg.IsDbVersionValid);
        }

        [Fact]
        public void CheckConnection_reports_a_bad_password_and_a_missing_database()
        {
            // Neither check needs Created. A wrong password and a database that does not exist
            // must each return a non-null error.
            Assert.NotNull(CfgFactory.CheckConnection(Cs.Replace("Password=postgres", "Password=wrong")));
            Assert.NotNull(CfgFactory.CheckConnection(Server + "epos_no_such_db"));
        }

        [Fact]
        public void Every_mapped_entity_saves_and_loads_and_receipts_cascade_their_items()
        {
            Assert.Null(Created.Value);
            var sf = DbFactory.CreateSessionFactory(Cs);
            Assert.NotNull(sf);
            var failed = new List<string>();
            // Every mapped class is saved as a bare instance in its own session and transaction.
            // Passing true to Activator allows a non-public parameterless constructor. Failures
            // are collected instead of thrown, so the single assert below lists every failing
            // entity.
            foreach (var type in sf.GetAllClassMetadata().Values.Select(m => m.MappedClass))
            {
                try
                {
                    object id;
                    using (var s = sf.OpenSession())
                    using (var tx = s.BeginTransaction())
                    {
                        id = s.Save(Activator.CreateInstance(type, true));
                        tx.Commit();
                    }
                    // A new session makes Get read the row from the database rather than from the
                    // saving session's cache.
                    using (var s = sf.OpenSession())
                        if (s.Get(type, id) == null)
                            failed.Add(type.Name + ": not loaded");
                }
                catch (Exception ex)
                {
                    failed.Add(type.Name + ": " + ex.GetBaseException().Message);
                }
            }
            Assert.Empty(failed);

            using (var s = sf.OpenSession())
                Assert.True((DateTime.Now - s.GetNamedQuery(DbFactory.CurrentDateNameQuery).UniqueResult<DateTime>()).Duration() < TimeSpan.FromMinutes(5));

            // The cascading factory saves a receipt's items with it; the one without does not.
            foreach (var noCascade in new[] { false, true })
            {
                // With noCascade false the item is saved along with the receipt and reloads as a
                // count of 1. With true it is not saved, and the count is 0.
                var f = DbFactory.CreateSessionFactory(Cs, noCascade);
                var receipt = new Receipts();
                // The item points back to its receipt and sits in the receipt's collection, so
                // both sides of the relation agree before saving.
                receipt.ritems.Add(new RItems { receipt = receipt });
                using (var s = f.OpenSession())
                using (var tx = s.BeginTransaction())
                {
                    s.Save(receipt);
                    tx.Commit();
                }
                using (var s = f.OpenSession())
                    Assert.Equal(noCascade ? 0 : 1, s.Get<Receipts>(receipt.id).ritems.Count);
            }
        }

        [Fact]
        public void Nav_menus_and_reports_scripts_run_twice_and_hold_every_back_office_screen_and_report()
        {
            Assert.Null(Created.Value);
            string script;
            using (var s = typeof(DbFactory).Assembly.GetManifestResourceStream("StandardDataDb.Sql.nav_menus_postgresql.sql"))
                script = new StreamReader(s).ReadToEnd();
            Assert.Null(SqlHelper.SqlTransaction_BulkScript(Cs, script));
            // The second run must also return null, which shows the script can be run again on a
            // database that already has its rows.
            Assert.Null(SqlHelper.SqlTransaction_BulkScript(Cs, script));
            var fnnrs = new List<int>();
            using (var conn = new NpgsqlConnection(Cs))
            {
                conn.Open();
                // Collects the function numbers of the items on the menu that the appsetts row
                // 'menudef_10_13' points to.
                using (var r = new NpgsqlCommand("SELECT i.fnnr FROM menuitems i JOIN menucats c ON c.id = i.menucatid JOIN appsetts a ON a.valueid = c.menuid AND a.name = 'menudef_10_13'", conn).ExecuteReader())
                    while (r.Read())
                        fnnrs.Add(r.GetInt32(0));
            }
            var admin = Enum.GetValues(typeof(FnNumbers)).Cast<FnNumbers>().Where(f => f.ToString().StartsWith("GoTo_Admin_")).Select(f => (int)f);
            // Both lists are sorted, so order does not matter, but every GoTo_Admin_ number must
            // appear exactly as often as in the enum.
            Assert.Equal(admin.OrderBy(f => f), fnnrs.OrderBy(f => f));

            // New Install -> Restore Reports: every report type once, each with a filter its report reads.
            string reports = new System.Resources.ResourceManager("ePOS.Properties.Resources", typeof(ePOS.Program).Assembly).GetString("sql_reports");
            Assert.Null(SqlHelper.SqlTransaction_BulkScript(Cs, reports));
            // A second run must succeed too. Any duplicate rows it left would then make the
            // dictionary below throw.
            Assert.Null(SqlHelper.SqlTransaction_BulkScript(Cs, reports));
            var filters = new Dictionary<int, int>();
            using (var conn = new NpgsqlConnection(Cs))
            {
                conn.Open();
                using (var r = new NpgsqlCommand("SELECT p.type, f.type FROM reports p JOIN reportfilters f ON f.reportid = p.id", conn).ExecuteReader())
                    while (r.Read())
                        filters.Add(r.GetInt32(0), r.GetInt32(1));
            }
            // If a report type has no row, the indexer throws KeyNotFoundException. Each filter
            // that is found must be one the report's UI supports.
            foreach (Reports.ReportType type in Enum.GetValues(typeof(Reports.ReportType)))
                Assert.Contains((ReportFilters.ReportFilterType)filters[(int)type], ReportDb.ReportsUI.BaseReportUI.GetUISupportedFilterTypes(type));
        }

        [Fact]
        public void Clock_out_is_offered_to_a_clocked_in_user_and_not_to_a_clocked_out_one()
        {
            var user = new Users();
            // This test needs no database. A user with no clockins is refused Clock_Out, and
            // adding one Clockins is enough to allow it.
            Assert.False(DbFn.IsFunctionAllowed(null, user, FnNumbers.Clock_Out, null, null, null));
            user.clockins.Add(new Clockins());
            Assert.True(DbFn.IsFunctionAllowed(null, user, FnNumbers.Clock_Out, null, null, null));
        }

        [Fact]
        public void A_discount_amount_given_to_several_items_caps_each_item_on_its_own_price()
        {
            Assert.Null(Created.Value);
            // DbVars.cfg is static and shared, so the earlier value is kept here and restored in
            // finally.
            var cfg = DbVars.cfg;
            try
            {
                DbVars.cfg = new CfgFactory(new ConfigProfiles(true, "test", Cs));
                var receipt = new Receipts();
                foreach (var price in new[] { 2.5m, 10m })
                {
                    var ritem = new RItems { receipt = receipt, one_brutto = price };
                    // The totals are worked out from one_brutto before saving, so the discount
                    // starts from priced items.
                    ritem.CalculateTotals();
                    receipt.ritems.Add(ritem);
                }
                using (var s = DbVars.cfg.InitNHFactory().OpenSession())
                using (var tx = s.BeginTransaction())
                {
                    s.Save(receipt);
                    tx.Commit();
                }

                // 5.00 off each: the 2.50 item is capped at its price, the 10.00 item still gets 5.00.
                var ritems = receipt.ritems.OrderBy(i => i.one_brutto).ToList();
                var rr = DbOrder.DiscountItems(null, receipt, ritems, 5m, 0m);
                Assert.False(rr.IsNotOk(), rr.GetText());
                Assert.Equal(new[] { -2.5m, -5m }, ritems.Select(i => i.discount_brutto));
                // The total is read back from the database: 2.50 + 10.00 = 12.50, minus 2.50 +
                // 5.00 of discount, gives 5.00.
                Assert.Equal(5m, Receipts.Get(null, receipt.id, "ritems").total_brutto);
            }
            finally
            {
                DbVars.cfg = cfg;
            }
        }

        /// <summary>GetMenu reads the online-ordering menu with JsonV1Helper: a size priced with cents is read too.</summary>
        [Fact]
        public void An_online_ordering_menu_with_a_size_priced_with_cents_is_read()
        {
            var menu = JsonV1Helper.DeserializeFromJson<StandardDataDb.Api.ApiGloriaFood.GfWebMenu>(
                "{\"id\":1,\"categories\":[{\"id\":2,\"items\":[{\"id\":3,\"name\":\"Pizza\",\"price\":8.5,\"sizes\":[{\"id\":4,\"name\":\"Large\",\"price\":12.5}]}]}]}");
            // The size's 12.5 must come through as the decimal 12.5 and not be rejected or
            // rounded.
            Assert.Equal(12.5m, menu.categories[0].items[0].sizes[0].price);
        }

        [Fact]
        public async System.Threading.Tasks.Task The_hotel_guest_list_is_read_whole_when_it_arrives_in_two_packets()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // the client connects.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var server = System.Threading.Tasks.Task.Run(async () =>
            {
                using (var client = await listener.AcceptTcpClientAsync())
                {
                    var stream = client.GetStream();
                    // The fake server reads one request of up to 4096 bytes without looking at it,
                    // then replies.
                    await stream.ReadAsync(new byte[4096], 0, 4096);
                    string reply = "{\"result\":\"ok\",\"Inhouse\":[{\"room\":\"101\",\"surname\":\"Smith\",\"resno\":7,\"split\":\"A\"},{\"room\":\"102\",\"surname\":\"Jones\",\"resno\":8,\"split\":\"A\"}]}";
                    // The reply is split after 40 characters, with a flush and a 300 ms pause
                    // after each part. The client therefore receives the JSON in two pieces and
                    // has to keep reading until it holds all of it.
                    foreach (var part in new[] { reply.Substring(0, 40), reply.Substring(40) })
                    {
                        var bytes = System.Text.Encoding.ASCII.GetBytes(part);
                        await stream.WriteAsync(bytes, 0, bytes.Length);
                        await stream.FlushAsync();
                        await System.Threading.Tasks.Task.Delay(300);
                    }
                }
            });
            try
            {
                var rr = await StandardDataDb.Api.ApiHotelier.InhouseAsync("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, 1);
                var resp = rr.GetTagAs<StandardDataDb.Api.ApiHotelier.InhouseResponse>();
                Assert.False(StandardDataDb.Api.ApiHotelier.IsError(resp));
                Assert.Equal(new[] { "Smith", "Jones" }, resp.Inhouse.Select(l => l.surname));
                // Awaiting the server task brings any exception it raised into this test.
                await server;
            }
            finally
            {
                // The listener is stopped even when an assertion or the client call fails.
                listener.Stop();
            }
        }
    }
}
