/*
 * Builds NHibernate session factories for SQL Server or PostgreSQL from a connection string,
 * tracks connection loss and recovery across repeated checks, and runs small server queries. These
 * queries return the database's current date, its time with offset, and a number for a set of
 * tables that changes when they are written. An enum and a dictionary pair entity type codes with
 * table names. Each query helper wraps the given DbScope in a new one and runs its body through
 * RunBody, passing typeof(DbFactory) and, in most cases, a value for the exception case.
 * ConnectionHandle keeps the previous check's error in a static field so that each call can
 * compare against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb {

   public class DbFactory {

      /// <summary>
      /// Every value is explicit, so adding a member does not shift the others. NotSet is 0, the
      /// default for an unset field.
      /// </summary>
      public enum EntityValueType {
         NotSet = 0,
         Sites = 2000,
         ApiAuths = 3000,
         Syncs = 4000,
         Taxes = 5000,
         Periods = 6000,
         PriceLevels = 7000,
         PriceLevel2DisplayGroups = 7500,
         RevCenters = 9000,
         Departments = 10000,
         SecProfiles = 11000,
         ReportSets = 12000,
         Reports = 13000,
         ReportFilters = 14000,
         Discounts = 15000,
         Gratuities = 16000,
         DeleteCodes = 17000,
         ImageLibs = 18000,
         Images = 19000,
         Desks = 20000,
         UserJobs = 21000,
         Users = 22000,
         UserJobs2User = 23000,
         UserHistories = 24000,
         Desks2User = 25000,
         Messages = 26000,
         CashRegisters = 27000,
         AppSetts = 28000,
         Counters = 29000,
         FlexPanels = 30000,
         DevConfs = 31000,
         DevGroups = 32000,
         DevConf2DevGroups = 33000,
         DevProfiles = 33500,
         KTickets = 34000,
         KRItems = 35000,
         ModifTemplates = 36000,
         ModifActions = 37000,
         ModifCategories = 38000,
         ModifItems = 39000,
         ModifItemActs = 40000,
         Groups = 41000,
         Recipes = 42000,
         Articles = 43000,
         Prices = 44000,
         Article2DevGroups = 45000,
         Menus = 46000,
         MenuCategories = 47000,
         MenuItems = 48000,
         MenuCat2Ents = 49000,
         Banknotes = 50000,
         Currencies = 51000,
         Payments = 52000,
         Customers = 53000,
         Companies = 53100,
         Articles2Customer = 53500,
         Addresses = 54000,
         Sessions = 55000,
         Eods = 56000,
         Clockins = 57000,
         Cashups = 58000,
         CashupLogs = 59000,
         CashupPayments = 60000,
         Receipts = 61000,
         RItems = 62000,
         RPayments = 63000,
         SecLogs = 64000,
         StockQty = 65000,
         OrderStates = 66000,
         OutPayments = 70000,
         OutOrders = 71000,
         DisplayGroups = 80000,
         DisplayEnts = 81000,
      };
      /// <summary>
      /// Null means the last check succeeded or that no check has run yet. ConnectionHandle
      /// compares the new result with this value to tell a fresh loss from a continuing one.
      /// </summary>
      private static string lastPingConnectionError = null;

      /// <summary>
      /// Keys come from each entity class's own static EntityType and values from its TableName.
      /// The collection initializer calls Add, so two classes reporting the same EntityType would
      /// make the type's static initialization throw.
      /// </summary>
      public static Dictionary<EntityValueType, string> AllEntityValueTypes = new Dictionary<EntityValueType, string> {
         {StandardDataDb.Entities.Sites.EntityType, StandardDataDb.Entities.Sites.TableName},
         {StandardDataDb.Entities.ApiAuths.EntityType, StandardDataDb.Entities.ApiAuths.TableName},
         {StandardDataDb.Entities.Syncs.EntityType, StandardDataDb.Entities.Syncs.TableName},
         {StandardDataDb.Entities.Taxes.EntityType, StandardDataDb.Entities.Taxes.TableName},
         {StandardDataDb.Entities.Periods.EntityType, StandardDataDb.Entities.Periods.TableName},
         {StandardDataDb.Entities.PriceLevels.EntityType, StandardDataDb.Entities.PriceLevels.TableName},
         {StandardDataDb.Entities.PriceLevel2DisplayGroups.EntityType, StandardDataDb.Entities.PriceLevel2DisplayGroups.TableName},
         {StandardDataDb.Entities.RevCenters.EntityType, StandardDataDb.Entities.RevCenters.TableName},
         {StandardDataDb.Entities.Departments.EntityType, StandardDataDb.Entities.Departments.TableName},
         {StandardDataDb.Entities.SecProfiles.EntityType, StandardDataDb.Entities.SecProfiles.TableName},
         {StandardDataDb.Entities.ReportSets.EntityType, StandardDataDb.Entities.ReportSets.TableName},
         {StandardDataDb.Entities.Reports.EntityType, StandardDataDb.Entities.Reports.TableName},
         {StandardDataDb.Entities.ReportFilters.EntityType, StandardDataDb.Entities.ReportFilters.TableName},
         {StandardDataDb.Entities.Discounts.EntityType, StandardDataDb.Entities.Discounts.TableName},
         {StandardDataDb.Entities.Gratuities.EntityType, StandardDataDb.Entities.Gratuities.TableName},
         {StandardDataDb.Entities.DeleteCodes.EntityType, StandardDataDb.Entities.DeleteCodes.TableName},
         {StandardDataDb.Entities.ImageLibs.EntityType, StandardDataDb.Entities.ImageLibs.TableName},
         {StandardDataDb.Entities.Images.EntityType, StandardDataDb.Entities.Images.TableName},
         {StandardDataDb.Entities.Desks.EntityType, StandardDataDb.Entities.Desks.TableName},
         {StandardDataDb.Entities.UserJobs.EntityType, StandardDataDb.Entities.UserJobs.TableName},
         {StandardDataDb.Entities.Users.EntityType, StandardDataDb.Entities.Users.TableName},
         {StandardDataDb.Entities.UserJobs2User.EntityType, StandardDataDb.Entities.UserJobs2User.TableName},
         {StandardDataDb.Entities.UserHistories.EntityType, StandardDataDb.Entities.UserHistories.TableName},
         {StandardDataDb.Entities.Desks2User.EntityType, StandardDataDb.Entities.Desks2User.TableName},
         {StandardDataDb.Entities.Messages.EntityType, StandardDataDb.Entities.Messages.TableName},
         {StandardDataDb.Entities.CashRegisters.EntityType, StandardDataDb.Entities.CashRegisters.TableName},
         {StandardDataDb.Entities.AppSetts.EntityType, StandardDataDb.Entities.AppSetts.TableName},
         {StandardDataDb.Entities.Counters.EntityType, StandardDataDb.Entities.Counters.TableName},
         {StandardDataDb.Entities.FlexPanels.EntityType, StandardDataDb.Entities.FlexPanels.TableName},
         {StandardDataDb.Entities.DevConfs.EntityType, StandardDataDb.Entities.DevConfs.TableName},
         {StandardDataDb.Entities.DevGroups.EntityType, StandardDataDb.Entities.DevGroups.TableName},
         {StandardDataDb.Entities.DevConf2DevGroups.EntityType, StandardDataDb.Entities.DevConf2DevGroups.TableName},
         {StandardDataDb.Entities.DevProfiles.EntityType, StandardDataDb.Entities.DevProfiles.TableName},
         {StandardDataDb.Entities.KTickets.EntityType, StandardDataDb.Entities.KTickets.TableName},
         {StandardDataDb.Entities.KRItems.EntityType, StandardDataDb.Entities.KRItems.TableName},
         {StandardDataDb.Entities.ModifTemplates.EntityType, StandardDataDb.Entities.ModifTemplates.TableName},
         {StandardDataDb.Entities.ModifActions.EntityType, StandardDataDb.Entities.ModifActions.TableName},
         {StandardDataDb.Entities.ModifCategories.EntityType, StandardDataDb.Entities.ModifCategories.TableName},
         {StandardDataDb.Entities.ModifItems.EntityType, StandardDataDb.Entities.ModifItems.TableName},
         {StandardDataDb.Entities.ModifItemActs.EntityType, StandardDataDb.Entities.ModifItemActs.TableName},
         {StandardDataDb.Entities.Groups.EntityType, StandardDataDb.Entities.Groups.TableName},
         {StandardDataDb.Entities.Recipes.EntityType, StandardDataDb.Entities.Recipes.TableName},
         {StandardDataDb.Entities.Articles.EntityType, StandardDataDb.Entities.Articles.TableName},
         {StandardDataDb.Entities.Prices.EntityType, StandardDataDb.Entities.Prices.TableName},
         {StandardDataDb.Entities.Article2DevGroups.EntityType, StandardDataDb.Entities.Article2DevGroups.TableName},
         {StandardDataDb.Entities.Menus.EntityType, StandardDataDb.Entities.Menus.TableName},
         {StandardDataDb.Entities.MenuCategories.EntityType, StandardDataDb.Entities.MenuCategories.TableName},
         {StandardDataDb.Entities.MenuItems.EntityType, StandardDataDb.Entities.MenuItems.TableName},
         {StandardDataDb.Entities.Banknotes.EntityType, StandardDataDb.Entities.Banknotes.TableName},
         {StandardDataDb.Entities.Currencies.EntityType, StandardDataDb.Entities.Currencies.TableName},
         {StandardDataDb.Entities.Payments.EntityType, StandardDataDb.Entities.Payments.TableName},
         {StandardDataDb.Entities.Companies.EntityType, StandardDataDb.Entities.Companies.TableName},
         {StandardDataDb.Entities.Customers.EntityType, StandardDataDb.Entities.Customers.TableName},
         {StandardDataDb.Entities.Articles2Customer.EntityType, StandardDataDb.Entities.Articles2Customer.TableName},
         {StandardDataDb.Entities.Addresses.EntityType, StandardDataDb.Entities.Addresses.TableName},
         {StandardDataDb.Entities.Sessions.EntityType, StandardDataDb.Entities.Sessions.TableName},
         {StandardDataDb.Entities.Eods.EntityType, StandardDataDb.Entities.Eods.TableName},
         {StandardDataDb.Entities.Clockins.EntityType, StandardDataDb.Entities.Clockins.TableName},
         {StandardDataDb.Entities.Cashups.EntityType, StandardDataDb.Entities.Cashups.TableName},
         {StandardDataDb.Entities.CashupLogs.EntityType, StandardDataDb.Entities.CashupLogs.TableName},
         {StandardDataDb.Entities.CashupPayments.EntityType, StandardDataDb.Entities.CashupPayments.TableName},
         {StandardDataDb.Entities.OrderStates.EntityType, StandardDataDb.Entities.OrderStates.TableName},
         {StandardDataDb.Entities.Receipts.EntityType, StandardDataDb.Entities.Receipts.TableName},
         {StandardDataDb.Entities.RItems.EntityType, StandardDataDb.Entities.RItems.TableName},
         {StandardDataDb.Entities.RPayments.EntityType, StandardDataDb.Entities.RPayments.TableName},
         {StandardDataDb.Entities.SecLogs.EntityType, StandardDataDb.Entities.SecLogs.TableName},
         {StandardDataDb.Entities.StockQty.EntityType, StandardDataDb.Entities.StockQty.TableName},
         {StandardDataDb.Entities.OutPayments.EntityType, StandardDataDb.Entities.OutPayments.TableName},
         {StandardDataDb.Entities.OutOrders.EntityType, StandardDataDb.Entities.OutOrders.TableName},
         {StandardDataDb.Entities.DisplayGroups.EntityType, StandardDataDb.Entities.DisplayGroups.TableName},
         {StandardDataDb.Entities.DisplayEnts.EntityType, StandardDataDb.Entities.DisplayEnts.TableName},
      };

      /// <summary>
      /// Validates the string first and chooses the driver and dialect from it. It registers
      /// CreatedModifiedInterceptor for the factory's sessions, turns off the query cache, and
      /// loads every mapping in the assembly that holds Users. Only HibernateException is caught
      /// and turned into a null result. Other exception types reach the caller, and InitNHFactory
      /// catches those too.
      /// </summary>
      public static ISessionFactory CreateSessionFactory(string connectionString, bool disableCascade = false) {
         try {
            connectionString = SqlHelper.ValidateConnectionString(connectionString);
            var isPostgreSql = SqlHelper.IsPostgreSql(connectionString);
            var cfg = new Configuration();
            cfg.SetInterceptor(new CreatedModifiedInterceptor());
            cfg.DataBaseIntegration(db => {
               db.ConnectionString = connectionString;
               if (isPostgreSql) {
                  db.Driver<NpgsqlDriver>();
                  db.Dialect<PostgreSQL83Dialect>();
               }
               else {
                  db.Driver<MicrosoftDataSqlClientDriver>();
                  db.Dialect<MsSql2012Dialect>();
               }
               // Lets NHibernate send up to 16 inserts or updates in one batch where the driver
               // supports it.
               db.BatchSize = 16;
            });
            cfg.SetProperty("cache.use_query_cache", "false");
            // Maps the literals true/false/yes/no in HQL to 1/0/'Y'/'N' in the generated SQL.
            // PostgreSQL keeps its boolean literals, since its boolean columns take no 1/0.
            if (!isPostgreSql)
               cfg.SetProperty("query.substitutions", "true 1, false 0, yes 'Y', no 'N'");
            cfg.AddAssembly(typeof(Users).Assembly);
            // The mappings hold each server-side named query twice; PostgreSQL runs its own form.
            // BuildMappings binds the named queries, which AddAssembly leaves for later.
            if (isPostgreSql) {
               cfg.BuildMappings();
               // For example, the entry "CurrentDate" is overwritten by "CurrentDate.PostgreSQL",
               // so GetNamedQuery(CurrentDateNameQuery) runs the PostgreSQL text. The dictionary
               // indexer throws if the suffixed entry is missing, and CreateSessionFactory only
               // catches that if it is a HibernateException.
               foreach (var name in new[] { CurrentDateNameQuery, CurrentTimeZoneNameQuery })
                  cfg.NamedSQLQueries[name] = cfg.NamedSQLQueries[name + PostgreSqlQuerySuffix];
            }
            // With cascade "none", saving or deleting a Receipts or KTickets object no longer
            // carries through to its ritems, rpayments or kritems. Those collections then have to
            // be saved on their own. The change touches only this Configuration, so the normal
            // factory keeps its mapped cascades.
            if (disableCascade) {
               var mp = cfg.GetClassMapping(typeof(Receipts));
               mp.GetProperty(nameof(Receipts.ritems)).Cascade = "none";
               mp.GetProperty(nameof(Receipts.rpayments)).Cascade = "none";
               mp = cfg.GetClassMapping(typeof(KTickets));
               mp.GetProperty(nameof(KTickets.kritems)).Cascade = "none";
            }
            // The configuration is not kept. Each call to this method parses the mappings again.
            var result = cfg.BuildSessionFactory();
            return result;
         }
         catch (HibernateException ex) {
            TraceHelper.Ex(ex);
            return null;
         }
      }

      /// <summary>
      /// Each call runs one connection check and raises events only on a change of state. For
      /// example, results null, "err", "err", null raise ConnectionChecked every time, plus
      /// ConnectionLost on the second call, ConnectionStillLost on the third and ConnectionBack on
      /// the fourth. Nothing extra fires while the connection stays good. The new error is stored
      /// before any event fires. If a ConnectionChecked handler throws, the exception is traced,
      /// and that call's Lost or Back event is never raised.
      /// </summary>
      public static void ConnectionHandle() {
         try {
            var oldConnectionError = lastPingConnectionError;
            lastPingConnectionError = DbVars.CurrentCfgCheckConnection();
            DbEvents.OnConnectionChecked(null, null);
            if (lastPingConnectionError != null) {
               if (oldConnectionError == null) { // lost connection
                  TraceHelper.Ex($"*** CONNECTION LOST! ***");
                  DbEvents.OnConnectionLost(null, null);
               }
               else {
                  DbEvents.OnConnectionStillLost(null, null);
               }
            }
            else {
               if (oldConnectionError != null) { // connection restored
                  TraceHelper.Ex($"*** CONNECTION BACK! ***");
                  DbEvents.OnConnectionBack(null, null);
               }
            }
         }
         catch (Exception ex) {
            TraceHelper.Ex(ex);
         }
      }

      /// <summary>
      /// GetNamedQuery looks the query up by this exact name. On PostgreSQL the mapping entry named
      /// this plus PostgreSqlQuerySuffix replaces it.
      /// </summary>
      public const string CurrentDateNameQuery = "CurrentDate";

      /// <summary>
      /// Runs the CurrentDate named query. queryTimeout is in seconds, as NHibernate's SetTimeout
      /// takes it. The value for the exception case is the local machine's DateTime.Now, so after a
      /// failure the result is local time rather than server time.
      /// </summary>
      public static DateTime GetDatabaseCurrentDate(DbScope dbScope, int? queryTimeout = null) {
         dbScope = new DbScope(dbScope);
         var result = dbScope.RunBody(dbs => {
               var nq = dbs.NhSession.GetNamedQuery(CurrentDateNameQuery);
               if (queryTimeout.HasValue)
                  nq.SetTimeout(queryTimeout.Value);
               var result = nq.UniqueResult<DateTime>();
               return result;
            }
            ,
            typeof(DbFactory), exceptionBody: ex => DateTime.Now
         );
         return result;
      }

      /// <summary>
      /// Runs SQL Server's SYSDATETIMEOFFSET() as raw SQL, with no per-provider form.
      /// DateTimeOffset.MinValue is the value passed for the exception case, which no real reading
      /// matches.
      /// </summary>
      public static DateTimeOffset GetDatabaseSysDateTimeOffset(DbScope dbScope) {
         dbScope = new DbScope(dbScope);
         var result = dbScope.RunBody(dbs => {
               var query = dbs.CreateSQLQuery("SELECT SYSDATETIMEOFFSET()");
               var result = query.UniqueResult<DateTimeOffset>();
               return result;
            }
         , typeof(DbFactory), exceptionBody: ex => DateTimeOffset.MinValue);
         return result;
      }

      /// <summary>
      /// Swapped for its PostgreSQL form in CreateSessionFactory in the same way as
      /// CurrentDateNameQuery.
      /// </summary>
      public const string CurrentTimeZoneNameQuery = "CurrentTimeZone";

      /// <summary>
      /// Suffix of the named queries' PostgreSQL forms in the mappings.
      /// </summary>
      public const string PostgreSqlQuerySuffix = ".PostgreSQL";

      /// <summary>
      /// Returns SQL that yields one latest-change time across the named tables. Names failing
      /// IsNotNOE are dropped first. The result is null when no names remain, when DbVars.cfg is
      /// null, or when the database name fails the check.
      /// </summary>
      private static string GetTableVid_SQL(params string[] tableNames) {
         tableNames = tableNames?.Where(t => t.IsNotNOE()).Select(t => t).ToArray();
         if (tableNames.IsNOE() || DbVars.cfg == null || DbVars.cfg.CpSqlDbName.IsNOE())
            return null;
         // Doubles single quotes so the name can sit inside a T-SQL string literal. For example,
         // a'b becomes a''b.
         var dbName = DbVars.cfg.CpSqlDbName.Replace("'", "''");
         // PostgreSQL keeps no update time per table: the latest row change stamp stands for it.
         if (SqlHelper.IsPostgreSql(DbVars.cfg.CpConnectionString))
            return "SELECT MAX(m) FROM (" + string.Join(" UNION ALL ", tableNames.Select(t => "SELECT MAX(modified) AS m FROM " + t)) + ") v";
         var objectIds = tableNames.Select(t => "OBJECT_ID('" + t.Replace("'", "''") + "')");
         // For tables A and B the filter reads OBJECT_ID IN (OBJECT_ID('A'), OBJECT_ID('B')). SQL
         // Server keeps these usage statistics in memory and clears them on restart, so a table
         // not written since then adds nothing and can make the maximum NULL.
         var result = $"SELECT MAX(last_user_update) FROM sys.dm_db_index_usage_stats WHERE database_id=DB_ID('{dbName}') AND OBJECT_ID IN ({string.Join(", ", objectIds)})";
         return result;
      }
      
      /// <summary>
      /// Turns the latest change time into Ticks, so callers compare a single long between calls.
      /// The result is 0 when no SQL could be built or the time is NULL, and -1 is the value passed
      /// for the exception case.
      /// </summary>
      public static long GetTableVid(DbScope dbScope, params string[] tableNames) {
         var sql = GetTableVid_SQL(tableNames);
         if (sql.IsNOE())
            return 0L;

         dbScope = new DbScope(dbScope);
         var result = dbScope.RunBody(dbs => {
               var query = dbs.CreateSQLQuery(sql);
               // Both forms return a single row from MAX. A NULL in that row becomes a null
               // DateTime? and so 0.
               var result = query?.List<DateTime?>()?.FirstOrDefault()?.Ticks ?? 0L;
               return result;
            }
            , typeof(DbFactory), exceptionBody: ex => -1L);
         return result;
      }

      /// <summary>
      /// Same SQL, returned as an NHibernate future, which runs with the session's other pending
      /// futures when a value is first read. It returns null instead of a future when no SQL could
      /// be built, so callers must check. No exception-case value is passed to RunBody here.
      /// </summary>
      public static IFutureValue<DateTime?> GetTableVidFuture(DbScope dbScope, params string[] tableNames) {
         var sql = GetTableVid_SQL(tableNames);
         if (sql.IsNOE())
            return null;

         dbScope = new DbScope(dbScope);
         var result = dbScope.RunBody(dbs => {
               var query = dbs.CreateSQLQuery(sql);
               var result = query.FutureValue<DateTime?>();
               return result;
            }, typeof(DbFactory));
         return result;
      }
   }
}
