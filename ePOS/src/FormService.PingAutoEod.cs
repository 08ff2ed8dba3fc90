/*
 * Runs the form's recurring background work from timer ticks. This covers keeping the database
 * connection checked, the shared clock and cached tables current, reporting to the Directory web
 * service and pulling licences and settings from it, pinging the relay endpoint, closing the
 * business day automatically, and polling Gloria Food orders. Every tick handler stops its own
 * timer first and restarts it in a finally block, so a slow tick never overlaps itself and an
 * early return or exception still schedules the next tick. The database ping, auto end-of-day and
 * Gloria Food polling each take their own static lock. Exceptions are caught and logged through
 * Ex, often also through AddToLogs, and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using NHibernate;
using ePOS;
using DataDb.Api;
using StandardPure;
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using GUIs.Manager;
using Entities = StandardDataDb.Entities;

namespace ePOS
{
    public partial class FormService : MainForm
    {
        /// <summary>
        /// Static, so one lock is shared by every FormService instance; the ping tick holds it
        /// across the connection check and the whole clock and cache refresh.
        /// </summary>
        private static readonly object lockerPing = new object();
        /// <summary>
        /// Held for the whole check-and-close sequence, so a second run in this process waits and
        /// then sees the day already ended instead of settling and closing it again.
        /// </summary>
        private static readonly object lockerAutoEod = new object();
        private static readonly object lockerGloriaFood = new object();

        /// <summary>
        /// Only writes a log line; the catch keeps a logging failure from escaping into whatever
        /// raised the reconnection event.
        /// </summary>
        private void DbEvents_ConnectionBack(object sender, EventArgs e)
        {
            try
            {
                AddToLogs("Connection to the database is back");
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
        }

        #region Ping_and_ClockAndPreCache
        /// <summary>
        /// ConnectionHandle runs on every tick to recheck the connection. When it is still down,
        /// the return inside the lock still passes through finally, so the timer restarts and the
        /// next tick retries.
        /// </summary>
        private void timerPing_Tick(object sender, EventArgs e)
        {
            try
            {
                timerPing.Stop();
                lock (lockerPing)
                {
                    DbFactory.ConnectionHandle();
                    if (!DbVars.CurrentCfgIsConnected)
                        return;
                    PingAndClockAndPreCache();
                }
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
            finally
            {
                timerPing.Start();
            }
        }

        private void timerPingWebV2_Tick(object sender, EventArgs e)
        {
            try
            {
                timerPingWebV2.Stop();
                // Reset to 300000 ms (five minutes) on every tick, so any earlier interval only
                // governs the first tick.
                timerPingWebV2.Interval = 300000;

                #region Directory POS v2 - heartbeat + licences + settings

                // Both guards return before any request is made; the finally block still restarts
                // the timer, so changing these settings takes effect on a later tick.
                if (!AppSetts.DirectoryHeartbeatEnabled) return;
                string baseUrl = AppSetts.DirectoryBaseUrl;
                if (baseUrl.IsNOE()) return;

                // not enrolled yet: enroll once using the enrolment key and the relay namespace
                if (!AppSetts.DirectoryHeartbeatConfigured)
                {
                    // Enrolment stores a site id and key on success, and the flag is read again
                    // after the call. When enrolment changes it, the heartbeat goes out in this
                    // same tick rather than five minutes later.
                    DirectoryEnroll(baseUrl);

                    // still not enrolled: send an unenrolled beacon instead
                    if (!AppSetts.DirectoryHeartbeatConfigured)
                    {
                        // Returning here means no heartbeat, licence or settings request is made
                        // without enrolment credentials.
                        DirectorySync.SendUnenrolledBeacon(baseUrl, AppHelper.CurrentConfigProfile_CRNR);
                        return;
                    }
                }

                // Serialized by property name, so renaming a member changes the JSON field the
                // server receives. dbIntegrityOk is the negation of the broken-DBCC test against
                // the configured maximum level and state, and sentAt is taken in UTC.
                var body = new
                {
                    siteId = AppSetts.DirectorySiteId,
                    appVersion = VersionHelper.AppVersionStringV,
                    company = Env.E.CompanyName,
                    host = IpHelper.GetHostName(),
                    ip = IpHelper.GetLocalIPsAsString(),
                    dbName = DbVars.CurrentCfgDbName,
                    sqlInstance = DbVars.CurrentCfgSqlInstanceName,
                    isConnected = DbVars.CurrentCfgIsConnected,
                    connError = DbVars.CurrentCfgLastConnectionError,
                    dbIntegrityOk = !DbSupport.IsDbccCheckdbBroken(
                        AppSetts.DbccCheckdb_MaxLevel,
                        AppSetts.DbccCheckdb_MaxState),
                    dbccMessage = AppSetts.DbccCheckdb_LastMessageText,
                    dbccLastChecked = AppSetts.DbccCheckdb_LastPerformedUTC,
                    sentAt = DateTimeOffset.UtcNow
                };

                // TrimEnd('/') makes a configured base URL ending in a slash still yield exactly
                // one slash before "api".
                string url = baseUrl.TrimEnd('/') + "/api/heartbeat";
                string json = JsonV2Helper.SerializeToJsonNone(body);
                // The response is not read. If this call throws, control jumps to the catch below
                // and the licence and settings sync are skipped until the next tick.
                ApiHelper.CreateAndSendAndReadHttpWebRequest(
                    url, json, "POST", "application/json",
                    new KeyValuePair<string, string>(
                        "X-Pos-Key", AppSetts.DirectoryPosKey));

                // after the heartbeat refresh, pull the licences and (if opted in) the settings

                DirectoryLicenseSync(baseUrl);
                // The licence sync above and this call each catch their own exceptions, so a
                // failure in one does not stop the other.
                DirectorySettingsSync(baseUrl);

                #endregion
            }
            catch (Exception ex)
            {
                // Logged twice: once to the error log with the full exception and once to the
                // on-screen log with just the message.
                ex.Ex(GetType());
                AddToLogs("Directory heartbeat failed: " + ex.Message);
            }
            finally
            {
                timerPingWebV2.Start();
            }
        }

        /// <summary>
        /// Needs a relay namespace; without one it returns before any request is sent. The reply is
        /// parsed as a flat string dictionary, and credentials are saved only when both siteId and
        /// posKey are present and non-empty. In every other case nothing is stored, and the next
        /// heartbeat tick tries enrolment again. Failures go only to the Ex log, not to AddToLogs.
        /// </summary>
        private void DirectoryEnroll(string baseUrl)
        {
            try
            {
                string relay = AppSetts.AzureRelayNamespace;
                if (relay.IsNOE()) return;

                var body = new
                {
                    relayNamespace = relay,
                    host = IpHelper.GetHostName(),
                    ip = IpHelper.GetLocalIPsAsString()
                };
                string url = baseUrl.TrimEnd('/') + "/api/pos/enroll";
                string json = JsonV2Helper.SerializeToJsonNone(body);
                string response = ApiHelper.CreateAndSendAndReadHttpWebRequest(
                    url, json, "POST", "application/json",
                    new KeyValuePair<string, string>(
                        "X-Enroll-Key", "YOUR_DIRECTORY_ENROLL_KEY"));
                var w = JsonV2Helper.DeserializeFromJson<
                    System.Collections.Generic.Dictionary<string, string>>(response);
                // Both values must pass together; a reply carrying a siteId but an empty posKey
                // stores neither.
                if (w != null
                    && w.TryGetValue("siteId", out string siteId) && siteId.IsNotNOE()
                    && w.TryGetValue("posKey", out string posKey) && posKey.IsNotNOE())
                {
                    AppSetts.DirectorySiteId = siteId;
                    AppSetts.DirectoryPosKey = posKey;
                    AddToLogs("Enrolled with Directory (site " + siteId + ").");
                }
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
        }

        /// <summary>
        /// Gated by its own enable flag and by enrolment. The site id is appended to the query
        /// string without escaping.
        /// </summary>
        private void DirectoryLicenseSync(string baseUrl)
        {
            try
            {
                if (!AppSetts.DirectoryLicenseSyncEnabled) return;
                if (!AppSetts.DirectoryHeartbeatConfigured) return;

                string url = baseUrl.TrimEnd('/') + "/api/pos/licenses?siteId="
                    + AppSetts.DirectorySiteId;
                string response = ApiHelper.CreateAndSendAndReadHttpWebRequest(
                    url, null, "GET", "application/json",
                    new KeyValuePair<string, string>(
                        "X-Pos-Key", AppSetts.DirectoryPosKey));

                // A null payload passes a null item list on to ApplyLicenses through the
                // null-conditional.
                var payload = JsonV2Helper.DeserializeFromJson<DirectoryLicensesResponse>(response);
                DirectorySync.ApplyLicenses(payload?.items, AddToLogs);
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
                AddToLogs("Directory licence sync failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Each bucket is applied locally first and only then acknowledged with a POST to its
        /// "applied" endpoint. The acknowledgement carries the site id and the escaped host name.
        /// Buckets with a null or empty id are skipped and never acknowledged.
        /// </summary>
        private void DirectorySettingsSync(string baseUrl)
        {
            try
            {
                if (!AppSetts.DirectorySettingsSyncEnabled) return;
                if (!AppSetts.DirectoryHeartbeatConfigured) return;

                string siteId = AppSetts.DirectorySiteId;

                string url = baseUrl.TrimEnd('/') + "/api/pos/settings?siteId=" + siteId;
                string response = ApiHelper.CreateAndSendAndReadHttpWebRequest(
                    url, null, "GET", "application/json",
                    new KeyValuePair<string, string>(
                        "X-Pos-Key", AppSetts.DirectoryPosKey));

                var payload = JsonV2Helper.DeserializeFromJson<DirectorySettingsResponse>(response);
                var buckets = payload?.buckets;
                // With no buckets there is nothing to apply or acknowledge, so no POST is sent.
                if (buckets == null || buckets.Count == 0) return;

                string host = IpHelper.GetHostName();
                foreach (var bucket in buckets)
                {
                    if (bucket == null || bucket.bucketId.IsNOE()) continue;

                    // If applying or acknowledging throws, the catch ends the loop. For example,
                    // with three buckets and a failing second acknowledgement, the first is
                    // applied and acknowledged, the second is applied but unacknowledged, and the
                    // third waits for a later tick.
                    DirectorySync.ApplySettings(bucket.items, AddToLogs);

                    string ackUrl = baseUrl.TrimEnd('/') + "/api/pos/settings/"
                        + bucket.bucketId + "/applied?siteId=" + siteId
                        + "&host=" + System.Uri.EscapeDataString(host ?? "");
                    ApiHelper.CreateAndSendAndReadHttpWebRequest(
                        ackUrl, null, "POST", "application/json",
                        new KeyValuePair<string, string>(
                            "X-Pos-Key", AppSetts.DirectoryPosKey));
                    AddToLogs("Applied Directory settings bucket " + bucket.bucketId + ".");
                }
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
                AddToLogs("Directory settings sync failed: " + ex.Message);
            }
        }

        /// <summary>
        /// The connection check comes before the interval change, so while the database is down the
        /// previous interval stays in force. Once connected, the interval becomes 30000 ms (30
        /// seconds).
        /// </summary>
        private void timerPingWebV1_Tick(object sender, EventArgs e)
        {
            try
            {
                timerPingWebV1.Stop();
                if (!DbVars.CurrentCfgIsConnected)
                    return;
                timerPingWebV1.Interval = 30000;

                #region Ping Azure API

                // When any condition fails, no request is made and WCF_Ping_LastResult keeps its
                // previous value.
                if (AppSetts.OnlineReportsPingV1
                    && RelayNamespaceDefault.IsNotNOE()
                    && AppSetts.AzureRelayEnabledAndConfigured)
                {
                    // A new WebClient is created and disposed on each tick.
                    using (WebClient client = new WebClient())
                    {
                        client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                        string wcfPingUrl = ApiPosHelper.GetWcfPingUrl(RelayNamespaceDefault, VersionHelper.AppVersionStringV);
                        // Stores the raw reply text; on failure the catch below stores the
                        // exception text in the same field instead.
                        ApiHelper.WCF_Ping_LastResult = client.DownloadString(wcfPingUrl);
                    }
                }

                #endregion Ping Azure API
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
                ApiHelper.WCF_Ping_LastResult = ex.ToString();
            }
            finally
            {
                timerPingWebV1.Start();
            }
        }

        /// <summary>
        /// Runs the whole body in one DbScope through RunBody. It returns true when the body
        /// finishes and false when an exception reaches exceptionBody; the ping tick does not use
        /// the result.
        /// </summary>
        private bool PingAndClockAndPreCache()
        {
            var scope = new DbScope();
            Func<DbScope, bool> fn = dbScope =>
            {
                #region ClockTime

                // Set before ParkTerminated, which is handed ClockHelper.ClockSqlUTC.
                ClockHelper.Clock = DbFactory.GetDatabaseCurrentDate(dbScope, 15);
                
                #endregion ClockTime

                #region ParkTerminated

                Entities.Sessions.ParkTerminated(dbScope, clockUTC: ClockHelper.ClockSqlUTC);
                
                #endregion ParkTerminated

                #region Get Vids in future

                // The current configuration id is passed with every version update below.
                var securedVid = DbVars.CurrentCfgId;

                // NHibernate future values defer their queries. All seven table-version reads are
                // batched and sent together when the first .Value is read below.
                IFutureValue<DateTime?> appSettsVid = DbFactory.GetTableVidFuture(dbScope, AppSetts.VidTableNames);
                IFutureValue<DateTime?> PriceLevelsVid = DbFactory.GetTableVidFuture(dbScope, PriceLevels.VidTableNames);
                IFutureValue<DateTime?> ApiAuthsVid = DbFactory.GetTableVidFuture(dbScope, ApiAuths.VidTableNames);
                IFutureValue<DateTime?> CurrenciesVid = DbFactory.GetTableVidFuture(dbScope, Currencies.VidTableNames);
                IFutureValue<DateTime?> MenusVid = DbFactory.GetTableVidFuture(dbScope, Menus.VidTableNames);
                IFutureValue<DateTime?> ModifTemplatesVid = DbFactory.GetTableVidFuture(dbScope, ModifTemplates.VidTableNames);
                IFutureValue<DateTime?> StockQtyVid = DbFactory.GetTableVidFuture(dbScope, StockQty.VidTableNames);
                
                #endregion Get Vids in future

                #region Update Vids and Cache if necessary

                // A table with no recorded version (null) is passed as 0 ticks.
                AppSetts.LastRemoteVid.Update(appSettsVid.Value?.Ticks ?? 0L, securedVid);
                PriceLevels.LastRemoteVid.Update(PriceLevelsVid.Value?.Ticks ?? 0L, securedVid);
                ApiAuths.LastRemoteVid.Update(ApiAuthsVid.Value?.Ticks ?? 0L, securedVid);
                Currencies.LastRemoteVid.Update(CurrenciesVid.Value?.Ticks ?? 0L, securedVid);
                Menus.LastRemoteVid.Update(MenusVid.Value?.Ticks ?? 0L, securedVid);
                ModifTemplates.LastRemoteVid.Update(ModifTemplatesVid.Value?.Ticks ?? 0L, securedVid);
                StockQty.LastRemoteVid.Update(StockQtyVid.Value?.Ticks ?? 0L, securedVid);

                // Only these three caches are reloaded here, each given its just-updated remote
                // version. The other four versions are only recorded.
                AppSetts.ReloadCache(dbScope, AppSetts.LastRemoteVid);
                PriceLevels.ReloadCache(dbScope, PriceLevels.LastRemoteVid);
                Currencies.ReloadCache(dbScope, Currencies.LastRemoteVid);
                
                #endregion Update Vids and Cache if necessary

                #region UberEats

                // The stock-quantity cache gets a quick reload only when Uber Eats is enabled and
                // configured.
                if (ApiUberEats.IsEnabledAndConfigured)
                    StockQty.ReloadCacheQuick(null, StockQty.LastRemoteVid);

                #endregion UberEats
                
                return true;
            };
            // Any exception in the body is handled by RunBody, and exceptionBody maps it to false.
            return scope.RunBody(fn, GetType(),
                exceptionBody: ex => false);
        }
        #endregion Ping_and_ClockAndPreCache

        /// <summary>
        /// Compares only major and minor, so the patch level never triggers an upgrade. Equal
        /// versions return true. A newer database logs that the app must be updated and returns
        /// false. An older database is backed up, upgraded, reconnected and reindexed, returning
        /// true on success. For example, DB 5.3 with app 5.4 upgrades, while DB 6.0 with app 5.9
        /// asks for an app update.
        /// </summary>
        private bool CheckAndWarnDatabase(CfgFactory cfg, SqlConnectionStringBuilder dbServerBuilder)
        {
            try
            {
                Version vDb = cfg.DbVersion;
                Version vApp = VersionHelper.AppVersion;
                if (vDb.Major == vApp.Major
                    && vDb.Minor == vApp.Minor)
                {
                    return true;
                }
                // A newer major wins regardless of minor; within the same major, a higher database
                // minor means the app is behind.
                if (vDb.Major > vApp.Major
                    || (vDb.Major == vApp.Major && vDb.Minor > vApp.Minor))
                {
                    string msg = $"You have to update {AppHelper.APPNAME} to the latest version ({vDb})!";
                    msg.Ex(GetType());
                    AddToLogs(msg);
                }
                else
                {
                    string s1 = $"Database '{dbServerBuilder.InitialCatalog}'" +
                                $" on '{dbServerBuilder.DataSource}'" +
                                $" will be updated from {vDb.Major}.{vDb.Minor}.x" +
                                $" to {vApp.Major}.{vApp.Minor}.x";
                    s1.Ex(GetType());
                    AddToLogs(s1);

                    string s2 = $"Trying to backup database '{dbServerBuilder.InitialCatalog}' before the upgrade";
                    AddToLogs(s2);

                    // The backup runs before UpgradeDatabase and is named from the database name,
                    // the old version and a "before_upgrade" label.
                    DbSupport.BackupDatabase(cfg.CpConnectionString,
                        DbSupport.PrepareBackupFilename(SqlHelper.GetDatabaseName(cfg.CpConnectionString), vDb, "before_upgrade"), 900);

                    bool updateDone = DbSupport.UpgradeDatabase(vDb, vApp, cfg.CpConnectionString);
                    if (updateDone)
                    {
                        string s3 = $"Success, database '{dbServerBuilder.InitialCatalog}'" +
                                    $" on '{dbServerBuilder.DataSource}'" +
                                    $" has been updated to v{vApp.Major}.{vApp.Minor}.x!";
                        s3.Info(GetType());
                        AddToLogs(s3);

                        // Rechecks the connection so the configuration reflects the upgraded
                        // database before indexes are rebuilt.
                        cfg.CheckConnection();

                        AddToLogs("Rebuild Database Indexes after upgrade - in progress...");
                        TimeSpan? ts = DbSupport.RebuildAllIndexes_Smart30Frag(cfg.CpConnectionString, false, 900);
                        // The cast truncates to whole seconds; a null duration prints as empty.
                        AddToLogs(string.Format("Rebuild Database Indexes after upgrade - done... [{0} seconds]", (int?)ts?.TotalSeconds));
                        return true;
                    }

                    string s4 = $"Database '{dbServerBuilder.InitialCatalog}'" +
                                $" on '{dbServerBuilder.DataSource}'" +
                                $" update from {vDb.Major}.{vDb.Minor}.x" +
                                $" to {vApp.Major}.{vApp.Minor}.x" +
                                $" has failed! Turn off all POS terminals and try again...";
                    s4.Ex(GetType());
                    AddToLogs(s4);
                }
                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
                return false;
            }
        }

        /// <summary>
        /// Runs the Kitchen Display bump check before the end-of-day check on every tick, without
        /// any connection test of its own.
        /// </summary>
        private void timerAutoEod_Tick(object sender, EventArgs e)
        {
            try
            {
                timerAutoEod.Stop();

                #region Auto set STATE to Bumped

                if (AppSetts.OrderStates_Enabled)
                {
                    OrderStates stateBumped = AppSetts.OrderState_for_Bumped;
                    if (stateBumped != null)
                    {
                        // Marks finished receipts whose kitchen tickets are all bumped with the
                        // configured Bumped state. The count is logged only when some ids come
                        // back.
                        IList<Guid> ids = Receipts.SetFinishedNotBusyToBumped_WhenAllKTicketsAreBumped(null, stateBumped.id);
                        if (ids.IsNotNOE())
                            AddToLogs($"KDS: {ids.Count} orders updated to Bumped state");
                    }
                }
                #endregion Auto set STATE to Bumped

                runTimerAutoEod();
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
            finally
            {
                timerAutoEod.Start();
            }
        }

        /// <summary>
        /// Either of two settings can trigger closing the open day: hours elapsed since opening, or
        /// a daily cut-off time. The settings are read outside the lock, but the open day is
        /// reloaded inside it, so a day closed by another run is seen and skipped. Settling open
        /// receipts happens before the close.
        /// </summary>
        private void runTimerAutoEod()
        {
            Receipts receipt = null;
            try
            {
                int? autoEodRunInHours = AppSetts.EodAutoNotRunInHours;
                DateTime? autoEodRunAfterTime = AppSetts.EodAutoNotRunAfterTime;
                // Both triggers are off when the hour count is missing or not positive and no
                // cut-off time is set, so nothing runs and the lock is not taken.
                if ((autoEodRunInHours == null || autoEodRunInHours <= 0) && autoEodRunAfterTime == null)
                    return;
                lock (lockerAutoEod)
                {
                    Eods eod = DbVars.ReloadOpenEod();
                    if (eod == null || eod.ended != null)
                        return;
                    DateTime now = ClockHelper.Clock;
                    DateTime started = eod.startedLocal;
                    bool flagDoEod = false;

                    #region Auto EOD due to autoEodRunInHours

                    if (autoEodRunInHours != null && autoEodRunInHours > 0)
                    {
                        // The cast truncates, so 23 h 59 min counts as 23. With a 24-hour setting
                        // and a day opened at 08:00, the close fires at 08:00 the next day, not at
                        // 07:59.
                        int diffHoursTillNow = (int)now.Subtract(started).TotalHours;
                        if (diffHoursTillNow >= autoEodRunInHours)
                        {
                            flagDoEod = true;
                        }
                    }

                    #endregion Auto EOD due to autoEodRunInHours

                    #region Auto EOD due to autoEodRunAfterTime

                    if (autoEodRunAfterTime != null)
                    {
                        // Only the hour and minute of the setting are used; its date part is
                        // ignored.
                        TimeSpan eodAutoTime = new TimeSpan(autoEodRunAfterTime.Value.Hour, autoEodRunAfterTime.Value.Minute, 0);
                        // If the day opened at or after the cut-off time of day, the cut-off falls
                        // on the following date; otherwise it falls on the opening date. With a
                        // 04:00 cut-off, a day opened at 10:30 closes from 04:00 the next day, and
                        // one opened at 02:15 closes from 04:00 that same day.
                        DateTime dateTimeOpeningEod = new TimeSpan(started.Hour, started.Minute, 0) >= eodAutoTime
                                ? started.Date.Add(eodAutoTime).AddDays(1)
                                : started.Date.Add(eodAutoTime);
                        if (now >= dateTimeOpeningEod)
                        {
                            flagDoEod = true;
                        }
                    }
                    #endregion Auto EOD due to autoEodRunAfterTime

                    if (flagDoEod)
                    {
                        // Open receipts are settled to the configured target before the close. The
                        // settle result is logged only when it carries text, while the close
                        // result is always logged.
                        var rr = DbLogin.EodSettlePendingTo(null, settlePendingTo: AppSetts.EodAutoSettleOpenTo,
                            userSession: DbVars.session, userClockin: DbVars.CurrentClockin,
                            returnFirstBusyReceipt: false, busyReceipt: out receipt);
                        if (rr.GetText().IsNotNOE())
                            AddToLogs($"Auto EOD: {rr.GetText()}");
                        var rrEod = DbLogin.EodClose(null, userSession: DbVars.session,
                            userClockin: DbVars.CurrentClockin, autoUserClockOut: AppSetts.EodAutoEmplClockOut,
                            autoCashupCheckout: AppSetts.EodAutoCashupCheckout, autoCashupCount: AppSetts.EodAutoCashupCount);
                        AddToLogs($"Auto EOD: {rrEod.GetText()}");
                        if (rrEod.IsOk())
                        {
                            // Printing and backup happen only when the close succeeded and
                            // returned the closed day as its tag.
                            if (rrEod.GetTag() is Eods eodReport)
                            {
                                // Started on the thread pool and not awaited, so terminal printing
                                // overlaps the backup and the lock can be released while printing
                                // continues.
                                var taskPrintAll = Task.Run(() =>
                                {
                                    return ApiPosClient.PrintReportOnTerminals(eodReport);
                                });

                                #region Backup

                                if (AppSetts.Backup_EOD_Enabled)
                                {
                                    AddToLogs("Auto EOD: database backup in progress...");
                                    var stopWatch = Stopwatch.StartNew();
                                    DbSupport.PerformDefaultBackup(true,
                                        AppSetts.Backup_TruncateLog,
                                        AppSetts.Backup_DbccCheckdb_Enabled,
                                        AppSetts.DbccCheckdb_NotificationEmails,
                                        AppSetts.Backup_RebuildIndexes_Enabled);
                                    stopWatch.Stop();
                                    // Integer division reports whole seconds, rounded down.
                                    AddToLogs($"Auto EOD: database backup done ({stopWatch.ElapsedMilliseconds / 1000} sec)");
                                }

                                #endregion Backup
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
        }

        private void timerGloriaFood_Tick(object sender, EventArgs e)
        {
            try
            {
                timerGloriaFood.Stop();
                
                // A missing connection, the feature switched off, or an empty restaurant key skips
                // both pre-order creation and order polling.
                if (!DbVars.CurrentCfgIsConnected
                    || !AppSetts.GloriaFood_Enabled
                    || AppSetts.GloriaFood_RestaurantKey.IsNOE())
                    return;

                lock (lockerGloriaFood)
                {
                    #region Pre Orders

                    DateTime now = ClockHelper.Clock;
                    var rrPreOrders = DbApi.BringPreOrderReceipts(null,
                        now, AppSetts.GloriaFood_Orders_PreOrderCreateMinutes,
                        AppSetts.GloriaFood_Orders_User,
                        AppSetts.GloriaFood_Orders_UserJob,
                        Receipts.ReceiptOrginType.GloriaFood);
                    // Logged when the result is not OK, and also when an OK result carries a
                    // message.
                    if (rrPreOrders.IsNotOk() || rrPreOrders.GetText().IsNotNOE())
                    {
                        AddToLogs("Gloria Food database Pre-Orders " + rrPreOrders.GetResultName() + ": " + rrPreOrders.GetText());
                    }

                    #endregion Pre Orders

                    #region GetOrders

                    var rr = ApiGloriaFood.GetOrders(AppSetts.GloriaFood_RestaurantKey);
                    // A failed fetch is not logged here; polling simply tries again on the next
                    // tick.
                    if (rr.IsOk())
                    {
                        if (rr.GetTag() is ApiGloriaFood.GfOrdersPack gfOrdersPack)
                        {
                            if (gfOrdersPack.orders.IsNotNOE())
                            {
                                // Summarises each order as "status type #id", joined with commas
                                // and skipping empty parts.
                                string ss = StrHelper.JoinNotNOE(", ", gfOrdersPack.orders.Select(o => $"{o.status} {o.type} #{o.id}"));
                                AddToLogs($"Gloria Food: {gfOrdersPack.count} orders received ({ss})");
                                // The whole received pack is passed on, and only a non-OK outcome
                                // is logged.
                                var rrNotAck = DbGloriaFood.HandleNotAcknowledgedGfOrders(null, gfOrdersPack);
                                if (rrNotAck.IsNotOk())
                                {
                                    AddToLogs("Gloria Food database Handle NotAck " + rrNotAck.GetResultName() + ": " + rrNotAck.GetText());
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                ex.Ex(GetType());
            }
            finally
            {
                timerGloriaFood.Start();
            }
        }
    }
}
