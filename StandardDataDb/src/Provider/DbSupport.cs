using JalsaLix.ApiContracts;
using Microsoft.Data.SqlClient;
using NHibernate;
using Npgsql;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace StandardDataDb.Provider
{
    public static class DbSupport
    {
        static bool _isDatabaseInUseInProgress;

        public static event EventHandler<bool> DatabaseInUseInProgressChanged;

        public static bool IsDatabaseInUseInProgress
        {
            get { return _isDatabaseInUseInProgress; }
            set
            {
                if (_isDatabaseInUseInProgress != value)
                {
                    _isDatabaseInUseInProgress = value;
                    DatabaseInUseInProgressChanged?.Invoke(null, value);
                }
            }
        }

        #region Menu Clear

        public static bool ClearAllSettings(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                AppSetts.AzureRelayEnabled = false;
                AppSetts.AzureRelayNamespace = null;
                AppSetts.AzureRelaySharedAccessKey = null;

                AppSetts.MultisiteEnabled = false;
                AppSetts.MultisiteNamespace = null;
                AppSetts.MultisiteSharedAccessKey = null;
                AppSetts.MultisiteSubscriptionName = null;
                AppSetts.MultisitePassword = null;

                AppSetts.UberEats_Enabled = false;
                AppSetts.UberEats_ClientId = null;
                AppSetts.UberEats_ClientSecret = null;
                AppSetts.UberEats_StoreId = null;

                AppSetts.GloriaFood_Enabled = false;
                AppSetts.GloriaFood_RestaurantKey = null;

                AppSetts.LoyaltyBox_Enabled = false;
                AppSetts.LoyaltyBox_ClientId = null;
                AppSetts.LoyaltyBox_LocationId = null;
                AppSetts.LoyaltyBox_Username = null;
                AppSetts.LoyaltyBox_Password = null;

                AppSetts.ZapperEnabled = false;
                AppSetts.ZapperMerchantId = null;
                AppSetts.ZapperMainSiteId = null;

                AppSetts.SnapScanEnabled = false;
                AppSetts.SnapScanApiKey = null;
                AppSetts.SnapScanMerchantId = null;

                AppSetts.Q2bEnabled = false;
                AppSetts.Q2bApiUsername = null;
                AppSetts.Q2bApiPassword = null;
                AppSetts.Q2bApiVenueId = null;

                AppSetts.MicrosEnabled = false;

                AppSetts.HotelierEnabled = false;
                AppSetts.HotelierSiteId = null;

                AppSetts.SmsFactoryEnabled = false;
                AppSetts.SmsFactoryApiKey = null;
                AppSetts.SmsFactoryClientId = null;

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllDevices(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateSQLQuery($"delete from {DevConf2DevGroups.TableName}").ExecuteUpdate();
                dbs.CreateSQLQuery($"delete from {DevConfs.TableName}").ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllLicenses(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateSQLQuery($"delete from {AppSetts.TableName} where name='license'").ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllTransactions(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateQuery($"delete from {OutOrders.ClassName}", timeoutSeconds: 300).ExecuteUpdate();
                dbs.CreateQuery($"delete from {OutPayments.ClassName}", timeoutSeconds: 300).ExecuteUpdate();
                dbs.CreateQuery($"delete from {SecLogs.ClassName}", timeoutSeconds: 300).ExecuteUpdate();
                dbs.CreateQuery($"delete from {Sessions.ClassName} s where s.id != :p1", timeoutSeconds: 300)
                    .SetParameter("p1", DbVars.session.GetId()).ExecuteUpdate();
                dbs.CreateSQLQuery($"UPDATE {Counters.TableName} SET {Counters.ValueIntField}=0 WHERE {Counters.IdField}='{Counters.EodNumberId}'")
                    .ExecuteUpdate();
                dbs.CreateSQLQuery($"UPDATE {Counters.TableName} SET {Counters.ValueIntField}=0 WHERE {Counters.IdField}='{Counters.CashupNumberId}'")
                    .ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllArticles(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateQuery($"delete from {Customers.ClassName} c").ExecuteUpdate();

                dbs.CreateSQLQuery($"DELETE c FROM {MenuCategories.TableName} c INNER JOIN {Menus.TableName} m ON c.{MenuCategories.MenuIdField}=m.{Menus.IdField} WHERE m.{Menus.CtrlModeField}={(int)FlexPanels.CtrlModes.Order} AND m.{Menus.TypeField}={(int)Menus.MenuType.ItemsMiddle}")
                    .ExecuteUpdate();

                dbs.CreateQuery($"delete from {Articles.ClassName} g where g.id != :p1 and g.id != :p2")
                    .SetParameter("p1", Articles.SurchargeId).SetParameter("p2", Articles.DeliveryFeeId).ExecuteUpdate();
                dbs.CreateQuery($"delete from {Groups.ClassName} g where g.id != :p1 and g.id != :p2 and g.id != :p3")
                    .SetParameter("p1", Groups.KitchenNoteId).SetParameter("p2", Groups.SurchargeId).SetParameter("p3", Groups.DeliveryFeeId).ExecuteUpdate();
                dbs.CreateQuery($"delete from {Departments.ClassName} g where g.id != :p1 and g.id != :p2 and g.id != :p3 and g.id != :p4")
                    .SetParameter("p1", Departments.KitchenNoteId)
                    .SetParameter("p2", Departments.LabelId)
                    .SetParameter("p3", Departments.SurchargeId)
                    .SetParameter("p4", Departments.DeliveryFeeId).ExecuteUpdate();
                dbs.CreateQuery($"delete from {ModifTemplates.ClassName} t").ExecuteUpdate();
                dbs.CreateQuery($"delete from {DevGroups.ClassName} g").ExecuteUpdate();

                dbs.CreateSQLQuery("DELETE " + Desks.TableName + " WHERE isdeleted = :p1")
                    .SetParameter("p1", true).ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllUsers(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateQuery($"delete from {Messages.ClassName} m").ExecuteUpdate();
                dbs.CreateQuery($"delete from {Users.ClassName} s where s.id != :p1 and s.id != :p2 and s.id != :p3 and s.id != :p4 " +
                    "and s.id != :p5 and s.id != :p6").SetParameter("p1", Users.SuperUserId)
                    .SetParameter("p2", Users.AutoPrintUserId).SetParameter("p3", Users.AutoEodUserId)
                    .SetParameter("p4", Users.ZapperUserId).SetParameter("p5", Users.UberEatsUserId)
                    .SetParameter("p6", DbVars.user.GetId()).ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllCashRegisters(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateQuery($"delete from {CashRegisters.ClassName} s where s.id != :p1")
                    .SetParameter("p1", DbVars.cashregister.GetId()).ExecuteUpdate();

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        public static bool ClearAllMultisite(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                dbs.CreateQuery($"delete from {Syncs.ClassName}").ExecuteUpdate();
                dbs.CreateQuery($"delete from {Sites.ClassName}").ExecuteUpdate();

                AppSetts.MultisiteEnabled = false;
                AppSetts.MultisiteNamespace = null;
                AppSetts.MultisiteSharedAccessKey = null;
                AppSetts.MultisiteSubscriptionName = null;
                AppSetts.MultisitePassword = null;

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return false;
            });
        }

        #endregion

        #region Eod

        public static bool WipeoutOldReceipts(DbScope dbScope, StandardDataDb.Entities.Eods eod, Func<bool> isStopPressed,
            bool isGenSqlOnly = false, Action<string> logAction = null, int timeoutSeconds = 900)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                Stopwatch stopwatchEod = Stopwatch.StartNew();

                // list clockins and receipts
                Clockins As_clockin = null;
                RPayments As_rpayment = null;
                IList<Guid> ecRlist = dbs.QueryOver<Receipts>(timeoutSeconds: timeoutSeconds)
                    .Where(r => (r.status == (int)Receipts.ReceiptStatus.Deleted || r.status == (int)Receipts.ReceiptStatus.Voided)
                            && (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund))
                    .Inner.JoinAlias(r => r.clockin, () => As_clockin, c => c.eod == eod)
                    .Left.JoinQueryOver(r => r.rpayments, () => As_rpayment, rp => rp.payment != dbs.Load<Payments>(Payments.OnAccountId)
                            && rp.status == (int)RPayments.RPaymentStatus.Active)
                    .Select(r => r.id).List<Guid>();

                if (!isGenSqlOnly)
                {
                    logAction?.Invoke($"EOD #{eod.nr}: receipts {ecRlist.Count}");
                }

                // if no receipts, return
                if (LinqHelper.IsNOE(ecRlist))
                {
                    return true;
                }

                for (int i = 0; i < ecRlist.Count; i++)
                {
                    var receiptId = ecRlist[i];
                    if (isStopPressed?.Invoke() == true)
                    {
                        return false;
                    }

                    Stopwatch stopwatchEcR = Stopwatch.StartNew();

                    // get ids for ritems and rpayments
                    IList<Guid> eiRlist = dbs.QueryOver<RItems>(timeoutSeconds: timeoutSeconds)
                        .Where(i => i.receipt.id == receiptId).Select(i => i.id).List<Guid>();
                    IList<Guid> epRlist = dbs.QueryOver<RPayments>(timeoutSeconds: timeoutSeconds)
                        .Where(i => i.receipt.id == receiptId).Select(i => i.id).List<Guid>();

                    if (!isGenSqlOnly)
                    {
                        logAction?.Invoke($"EOD #{eod.nr}: Receipt [{i + 1} / {ecRlist.Count}]: ritems {eiRlist.Count}, rpayments {epRlist.Count}...");
                    }

                    string eiRjoin = LinqHelper.IsNotNOE(eiRlist) ? string.Join(",", eiRlist.Select(i => $"'{i}'")) : null;
                    string epRjoin = LinqHelper.IsNotNOE(epRlist) ? string.Join(",", epRlist.Select(i => $"'{i}'")) : null;

                    StringBuilder sb = new StringBuilder();
                    sb.Append("DELETE FROM " + SecLogs.TableName + " WHERE " +
                        StrHelper.JoinNotNOE(" OR ", $"{SecLogs.ReceiptIdColName} = '{receiptId}'", eiRjoin != null ? "ritemid IN(" + eiRjoin + ")" : null,
                        epRjoin != null ? "rpaymentid IN(" + epRjoin + ")" : null));
                    sb.Append("; ");
                    if (eiRjoin != null)
                    {
                        sb.Append("UPDATE " + RItems.TableName + " SET reorderritemid=NULL WHERE reorderritemid IS NOT NULL " +
                            $"AND reorderritemid IN(" + eiRjoin + ")");
                        sb.Append("; ");
                        sb.Append("UPDATE " + RItems.TableName + " SET surcharge_rpaymentid=NULL WHERE surcharge_rpaymentid IS NOT NULL " +
                            $"AND id IN(" + eiRjoin + ")");
                        sb.Append("; ");
                        sb.Append("UPDATE " + RItems.TableName + " SET parentid=NULL WHERE parentid IS NOT NULL " +
                            $"AND id IN(" + eiRjoin + ")");
                        sb.Append("; ");
                    }
                    sb.Append($"DELETE FROM {KTickets.TableName} WHERE receiptid = '{receiptId}'");
                    sb.Append("; ");
                    if (eiRjoin != null)
                    {
                        sb.Append("DELETE FROM " + KRItems.TableName + " WHERE ritemid IN(" + eiRjoin + ")");
                        sb.Append("; ");
                    }
                    sb.Append("UPDATE " + Receipts.TableName + " SET " + StrHelper.JoinNotNOE(", ",
                        $"{Receipts.OutOrderIdColName}=NULL",
                        $"{Receipts.LoopCreateOutOrderIdColName}=NULL",
                        $"{Receipts.LoopCancelOutOrderIdColName}=NULL",
                        $"{Receipts.LoopDeliveryOutOrderIdColName}=NULL",
                        $"{Receipts.LyMemberOutOrderIdColName}=NULL",
                        $"{Receipts.LySubmitOutOrderIdColName}=NULL",
                        $"{Receipts.LyCancelOutOrderIdColName}=NULL",
                        $"{Receipts.LyRedeemOutOrderIdColName}=NULL",
                        $"{Receipts.LyBalanceOutOrderIdColName}=NULL")
                        + $" WHERE {Receipts.IdColName} = '{receiptId}'");
                    sb.Append("; ");
                    sb.Append($"DELETE FROM {OutOrders.TableName} WHERE {OutOrders.ReceiptIdColName} = '{receiptId}'");
                    sb.Append("; ");
                    sb.Append("DELETE FROM " + OutPayments.TableName + " WHERE " + StrHelper.JoinNotNOE(" OR ",
                        $"{OutPayments.ReceiptIdColName} = '{receiptId}'", epRjoin != null ? "rpaymentid IN(" + epRjoin + ")" : null));
                    sb.Append("; ");
                    sb.Append($"DELETE FROM {Receipts.TableName} WHERE {Receipts.IdColName} = '{receiptId}'");
                    sb.Append("; ");
                    string sql = sb.ToString();

                    if (isGenSqlOnly)
                    {
                        logAction?.Invoke(sql);
                    }
                    else
                    {
                        dbs.CreateSQLQuery(sql, timeoutSeconds).ExecuteUpdate();
                    }

                    stopwatchEcR.Stop();

                    if (!isGenSqlOnly)
                    {
                        decimal ecRtotalTime = (decimal)stopwatchEcR.ElapsedMilliseconds / 1000;
                        logAction?.Invoke($"   {ecRtotalTime:0.###} seconds: {sql.Truncate(90, trimEnd: true, forceEnd: "...")}");
                    }
                }

                stopwatchEod.Stop();

                if (!isGenSqlOnly)
                {
                    decimal ecRtotalTimeOverall = (decimal)stopwatchEod.ElapsedMilliseconds / 1000;

                    logAction?.Invoke($"EOD #{eod.nr}: done [{ecRtotalTimeOverall:0.###} seconds]");
                }

                return true;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                if (!isGenSqlOnly)
                {
                    logAction?.Invoke($"EOD #{eod.nr}: ERROR: {ex}");
                }
                return false;
            });
        }

        #endregion

        #region Database maintenance and backup

        public static bool IsDbccCheckdbBroken(int? msgLevel, int? msgState)
        {
            return ((msgLevel > DbccCheckdb_Notification_Level) || (msgState > DbccCheckdb_Notification_State)
                || (msgLevel == -1) || (msgState == -1));
        }

        public const int DbccCheckdb_Notification_Level = 11;
        public const int DbccCheckdb_Notification_State = 1;

        public static bool PerformDefaultBackup(bool runDbBackup = true, bool truncateLog = false,
            bool runDbccCheckdb = true, string emailsDbccCheckdb = null, bool runRebuildAllIndexes = false)
        {
            if (IsDatabaseInUseInProgress)
            {
                return false;
            }

            try
            {
                IsDatabaseInUseInProgress = true;

                if (DbVars.cfg == null)
                {
                    return false;
                }

                string connectionString = DbVars.cfg.CpConnectionString;

                if (truncateLog)
                {
                    DbccShrinkfileLog(connectionString);
                }

                if (runRebuildAllIndexes)
                {
                    IsDatabaseInUseInProgress = false;
                    RebuildAllIndexes_Smart30Frag(connectionString);
                    IsDatabaseInUseInProgress = true;
                }

                if (runDbBackup)
                {
                    string thisDbName = SqlHelper.GetDatabaseName(connectionString);
                    var thisVer = DbVars.cfg.DbVersion;

                    string backupFileName = PrepareBackupFilename(thisDbName, thisVer);
                    if (!BackupDatabase(connectionString, backupFileName))
                    {
                        return false;
                    }

                    AppSetts.Backup_LastPerformedUTC = ClockHelper.ClockSqlUTC;
                    AppSetts.Backup_LastFileName = backupFileName;
                }

                if (runDbccCheckdb)
                {
                    DbccCheckdb(connectionString, out string allMessageText, out string lastMessageText, out int? msgMaxLevel, out int? msgMaxState, out var sqlRunList);
                    var utcNow = ClockHelper.ClockSqlUTC;

                    AppSetts.DbccCheckdb_LastPerformedUTC = utcNow;
                    AppSetts.DbccCheckdb_LastMessageText = lastMessageText;
                    AppSetts.DbccCheckdb_MaxLevel = msgMaxLevel;
                    AppSetts.DbccCheckdb_MaxState = msgMaxState;

                    if (IsDbccCheckdbBroken(msgMaxLevel, msgMaxState))
                    {
                        // get details / and send supporttrace email

                        string eExtraMsg = StrHelper.JoinNotNOE("\n",
                            Env.E.CompanyName + ":",
                            " ",
                            StrHelper.JoinNotNOE("\n", sqlRunList),
                            " ",
                            $"Max Level: {msgMaxLevel}",
                            $"Max State: {msgMaxState}",
                            $"{utcNow.ToLocalTime():G}: {lastMessageText}",
                            "\n",
                            allMessageText
                            );

                        SupportHelper.SendSupportTrace("dbcccheckdb", eExtraMsg);

                        // send email

                        if (StrHelper.IsNotNOE(emailsDbccCheckdb))
                        {
                            Task.Run(() => DbUtils.SendEmailAsync(emailsDbccCheckdb, Env.E.CompanyName + ": " + lastMessageText,
                                StrHelper.ReplaceNewLine(eExtraMsg, "<br/>")));
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                IsDatabaseInUseInProgress = false;
            }
        }

        public static string PrepareBackupFilename(string dbName, Version thisVer = null, string suffixFilename = null)
        {
            return StrHelper.JoinNotNOE("_",
                StrHelper.IsNotNOE(dbName) ? dbName : AppHelper.APPNAME,
                thisVer != null ? $"{thisVer.Major}.{thisVer.Minor}" : null,
                StrHelper.IsNotNOE(suffixFilename) ? suffixFilename : null) + ".bak";
        }

        public static bool BackupDatabase(string connectionString, string fileName, int timeoutSec = 900)
        {
            try
            {
                string sqlCommand = "BACKUP DATABASE [" + SqlHelper.GetDatabaseName(connectionString)?.Replace("]", "]]") + "] " +
                    "TO DISK=@fileName WITH COPY_ONLY, INIT, FORMAT";

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand(sqlCommand, conn))
                    {
                        cmd.Parameters.AddWithValue("@fileName", (object)fileName ?? DBNull.Value);
                        cmd.CommandTimeout = timeoutSec;
                        cmd.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }

        public static bool DbccCheckdb(string connectionString, out string allMessageText, out string lastMessageText,
            out int? msgMaxLevel, out int? msgMaxState, out List<string> sqlRunList, int repairMode = 0, int timeoutSec = 900)
        {
            allMessageText = null; lastMessageText = null; msgMaxLevel = null; msgMaxState = null; sqlRunList = new List<string>();

            try
            {
                if (StrHelper.IsNOE(connectionString))
                {
                    return false;
                }

                string databaseName = SqlHelper.GetDatabaseName(connectionString);

                string repairModeText = repairMode == 1 ? "REPAIR_REBUILD" : (repairMode == 2 ? "REPAIR_ALLOW_DATA_LOSS" : null);

                string obj = StrHelper.JoinNotNOE(", ", $"'{databaseName}'",
                    repairModeText);
                string sqlCommand = $"DBCC CHECKDB ({obj}) WITH TABLERESULTS";

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    if (repairMode > 0)
                    {
                        string sqlCommand1 = $"ALTER DATABASE \"{databaseName}\" SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
                        using (SqlCommand cmd = new SqlCommand(sqlCommand1, conn) { CommandTimeout = timeoutSec })
                        {
                            sqlRunList.Add(sqlCommand1);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    try
                    {
                        using (SqlCommand cmd = new SqlCommand(sqlCommand, conn) { CommandTimeout = timeoutSec })
                        {
                            sqlRunList.Add(sqlCommand);

                            using SqlDataReader rdr = cmd.ExecuteReader();

                            while (rdr.Read())
                            {
                                int level = (int)rdr["Level"];
                                int state = (int)rdr["State"];
                                string messageText = rdr["MessageText"].ToString();

                                allMessageText += messageText + "\n";
                                lastMessageText = messageText;

                                if (level > msgMaxLevel.GetValueOrDefault())
                                {
                                    msgMaxLevel = level;
                                }

                                if (state > msgMaxState.GetValueOrDefault())
                                {
                                    msgMaxState = state;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (repairMode > 0)
                        {
                            string sqlCommand2 = $"ALTER DATABASE \"{databaseName}\" SET MULTI_USER";
                            using (SqlCommand cmd = new SqlCommand(sqlCommand2, conn) { CommandTimeout = timeoutSec })
                            {
                                sqlRunList.Add(sqlCommand2);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);

                allMessageText = ex.ToString();
                lastMessageText = ex.Message;
                msgMaxLevel = -1;
                msgMaxState = -1;

                return false;
            }
        }

        public static bool DbccShrinkfileLog(string connectionString, bool changeRecoveryModelToSimple = true, int timeoutSec = 900)
        {
            try
            {
                if (StrHelper.IsNOE(connectionString))
                {
                    return false;
                }

                string databaseName = SqlHelper.GetDatabaseName(connectionString);

                if (changeRecoveryModelToSimple)
                {
                    string sqlCommandSimple = $"ALTER DATABASE [{databaseName}] SET RECOVERY SIMPLE";

                    using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                    {
                        conn.Open();

                        using SqlCommand cmd = new SqlCommand(sqlCommandSimple, conn) { CommandTimeout = timeoutSec };
                        cmd.ExecuteNonQuery();
                    }
                }

                string sqlCommand = StrHelper.JoinNotNOE("; ",
                    $"USE [{databaseName}]",
                    "DECLARE @logname nvarchar(128)",
                    "SELECT @logname = name FROM sys.master_files WHERE database_id = db_id() AND type = 1",
                    $"DBCC SHRINKFILE (@logname, 0, TRUNCATEONLY)"
                     );

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    using SqlCommand cmd = new SqlCommand(sqlCommand, conn) { CommandTimeout = timeoutSec };
                    cmd.ExecuteNonQuery();
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }

        public static bool DisableAutoClose(string connectionString)
        {
            try
            {
                if (StrHelper.IsNOE(connectionString))
                {
                    return false;
                }

                string databaseName = SqlHelper.GetDatabaseName(connectionString);

                string sqlCommand = StrHelper.JoinNotNOE("; ",
                    $"IF (SELECT DATABASEPROPERTY('{databaseName}','IsAutoClose')) = '1' BEGIN",
                    $"ALTER DATABASE [{databaseName}] SET AUTO_CLOSE OFF WITH NO_WAIT",
                    "END");

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    using SqlCommand cmd = new SqlCommand(sqlCommand, conn);
                    cmd.ExecuteNonQuery();
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }

        public static bool RebuildAllIndexes(string connectionString, bool isUpdateLastPerformed = true, int timeoutSec = 900)
        {
            if (StrHelper.IsNOE(connectionString))
            {
                return false;
            }

            if (IsDatabaseInUseInProgress)
            {
                return false;
            }

            try
            {
                IsDatabaseInUseInProgress = true;

                // https://docs.microsoft.com/en-us/previous-versions/sql/sql-server-2005/ms188388(v=sql.90)

                var watch = Stopwatch.StartNew();

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    using SqlCommand cmd = new SqlCommand("EXEC sp_MSforeachtable 'SET QUOTED_IDENTIFIER ON; ALTER INDEX ALL ON ? REBUILD;'", conn);
                    cmd.CommandTimeout = timeoutSec;
                    cmd.ExecuteNonQuery();
                }

                watch.Stop();

                if (isUpdateLastPerformed)
                {
                    AppSetts.IndexRebuild_LastPerformedUTC = ClockHelper.ClockSqlUTC;
                    AppSetts.SetInt(null, "indexrebuild_lastperformed_sec", (int)watch.Elapsed.TotalSeconds);
                }


                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                IsDatabaseInUseInProgress = false;
            }
        }

        public static TimeSpan? RebuildAllIndexes_Smart30Frag(string connectionString, bool isUpdateLastPerformed = true, int timeoutSec = 900)
        {
            if (StrHelper.IsNOE(connectionString))
            {
                return null;
            }

            if (IsDatabaseInUseInProgress)
            {
                return null;
            }

            try
            {
                IsDatabaseInUseInProgress = true;

                // https://docs.microsoft.com/en-us/sql/relational-databases/indexes/reorganize-and-rebuild-indexes

                string sqlCommand = @"
SET QUOTED_IDENTIFIER ON
SET ARITHABORT ON
SET NUMERIC_ROUNDABORT OFF
SET CONCAT_NULL_YIELDS_NULL ON
SET ANSI_NULLS ON
SET ANSI_PADDING ON
SET ANSI_WARNINGS ON

DECLARE @TableName varchar(255);
DECLARE @IndexName varchar(255);
DECLARE @Fragmentation FLOAT;
DECLARE @IndexScript varchar(255);

SELECT 
    dbtables.[name], 
    dbindexes.[name],
    indexstats.avg_fragmentation_in_percent,
    indexstats.page_count [pages]
FROM 
    sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL, NULL, NULL) AS indexstats
    INNER JOIN sys.tables dbtables 
        on dbtables.[object_id] = indexstats.[object_id]
    INNER JOIN sys.schemas dbschemas 
        on dbtables.[schema_id] = dbschemas.[schema_id]
    INNER JOIN sys.indexes AS dbindexes 
        ON dbindexes.[object_id] = indexstats.[object_id]
        AND indexstats.index_id = dbindexes.index_id
WHERE 
    indexstats.database_id = DB_ID()
    AND indexstats.avg_fragmentation_in_percent >= 5.0
    AND indexstats.page_count > 10
ORDER BY 
    indexstats.page_count ASC,
    indexstats.avg_fragmentation_in_percent ASC

DECLARE TableCursor CURSOR FOR  
    SELECT 
        dbtables.[name], 
        dbindexes.[name],
        indexstats.avg_fragmentation_in_percent 
    FROM 
        sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL, NULL, NULL) AS indexstats
        INNER JOIN sys.tables dbtables 
            on dbtables.[object_id] = indexstats.[object_id]
        INNER JOIN sys.schemas dbschemas 
            on dbtables.[schema_id] = dbschemas.[schema_id]
        INNER JOIN sys.indexes AS dbindexes 
            ON dbindexes.[object_id] = indexstats.[object_id]
            AND indexstats.index_id = dbindexes.index_id
    WHERE 
        indexstats.database_id = DB_ID()
        AND indexstats.avg_fragmentation_in_percent >= 5.0
        AND indexstats.page_count > 10
    ORDER BY 
        indexstats.page_count ASC,
        indexstats.avg_fragmentation_in_percent ASC;

OPEN TableCursor

FETCH NEXT FROM TableCursor INTO
    @TableName,
    @IndexName,
    @Fragmentation
 
WHILE @@FETCH_STATUS = 0 
 
BEGIN 
    IF (@Fragmentation >= 30.0)
        SET @IndexScript = 'ALTER INDEX ' + @IndexName + ' ON ' + @TableName + ' REBUILD';
    ELSE IF (@Fragmentation >= 5.0)
        SET @IndexScript = 'ALTER INDEX ' + @IndexName + ' ON ' + @TableName + ' REORGANIZE';
    ELSE
        SET @IndexScript = NULL;

    IF (@IndexScript IS NOT NULL)
    BEGIN
        EXEC(@IndexScript); 
    END

    FETCH NEXT FROM TableCursor INTO
        @TableName,
        @IndexName,
        @Fragmentation;
 
END 
 
CLOSE TableCursor;
 
DEALLOCATE TableCursor;
";

                var watch = Stopwatch.StartNew();

                using (SqlConnection conn = SqlHelper.CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();

                    using SqlCommand cmd = new SqlCommand(sqlCommand, conn);
                    cmd.CommandTimeout = timeoutSec;
                    cmd.ExecuteNonQuery();
                }

                watch.Stop();

                if (isUpdateLastPerformed)
                {
                    AppSetts.IndexRebuild_LastPerformedUTC = ClockHelper.ClockSqlUTC;
                    AppSetts.SetInt(null, "indexrebuild_lastperformed_sec", (int)watch.Elapsed.TotalSeconds);
                }

                return watch.Elapsed;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
            finally
            {
                IsDatabaseInUseInProgress = false;
            }
        }

        public static string GetSqlServerBackupDirPath(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                return (dbs.CreateSQLQuery("EXEC master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'BackupDirectory'")
                    .List<object>().FirstOrDefault() as IList<object>)?.ElementAtOrDefault(1) as string;
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return null;
            });
        }

        public static IList<string> ListSqlServerWindowsUsers(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                return dbs.CreateSQLQuery("select service_account from sys.dm_server_services").List<string>();
            }, typeof(DbSupport), exceptionBody: ex =>
            {
                return null;
            });
        }

        #endregion

        #region Database version upgrade

        public static bool UpgradeDatabase(Version verFrom, Version verTo, string connectionString)
        {
            try
            {
                if (verFrom.Major == verTo.Major) // default minor +1
                {
                    for (int i1 = verFrom.Minor; i1 < verTo.Minor; i1++)
                    {
                        Version vFrom = new Version(verFrom.Major, i1);
                        Version vTo = new Version(verFrom.Major, i1 + 1);

                        if (GetAlterResStream(vFrom, vTo) == null)
                        {
                            return false;
                        }
                    }

                    for (int i1 = verFrom.Minor; i1 < verTo.Minor; i1++)
                    {
                        Version vFrom = new Version(verFrom.Major, i1);
                        Version vTo = new Version(verFrom.Major, i1 + 1);

                        if (!FireAlterResStream(GetAlterResStream(vFrom, vTo), connectionString))
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, always: true);
                return false;
            }
        }

        static Stream GetAlterResStream(Version verFrom, Version verTo)
        {
            try
            {
                string resName = string.Format("StandardDataDb.AlterDB.db_{0}.{1}-{2}.{3}.sql",
                    verFrom.Major, verFrom.Minor, verTo.Major, verTo.Minor);

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                return assembly.GetManifestResourceStream(resName);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        static bool FireAlterResStream(Stream alterStream, string connectionString)
        {
            try
            {
                using (var sr = new StreamReader(alterStream))
                {
                    string sqlScript = sr.ReadToEnd();

                    return SqlHelper.SqlTransaction_BulkScript(connectionString, sqlScript) == null;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, always: true);
                return false;
            }
        }

        #endregion

        #region Database creation

        public static string CreateDatabase(string connectionString, string installSql)
        {
            if (SqlHelper.IsPostgreSql(connectionString))
            {
                return CreatePostgreSqlDatabase(connectionString, installSql);
            }

            try
            {
                var csb = SqlHelper.CreateValidatedConnectionStringBuilder(connectionString);
                string createDb = csb.InitialCatalog;

                csb.InitialCatalog = "";
                using (var conn = SqlHelper.CreateValidatedSqlConnection(csb.ConnectionString))
                {
                    conn.Open();

                    if (!SqlHelper.SqlConnDatabaseExists(createDb, conn))
                    {
                        SqlHelper.SqlConnCreateDatabase(createDb, conn);
                    }
                }

                csb.InitialCatalog = createDb;
                return SqlHelper.SqlTransaction_BulkScript(csb.ConnectionString, installSql);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return ex.ToString();
            }
        }
        
        /// <summary>
        /// The PostgreSQL form of CreateDatabase: the database is made from the server's own
        /// database (postgres) when it is missing, then the install script runs in it.
        /// </summary>
        static string CreatePostgreSqlDatabase(string connectionString, string installSql)
        {
            try
            {
                var csb = new NpgsqlConnectionStringBuilder(connectionString);
                string createDb = csb.Database;

                csb.Database = "postgres";
                using (var conn = new NpgsqlConnection(csb.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", conn))
                    {
                        cmd.Parameters.AddWithValue("name", createDb);
                        if (cmd.ExecuteScalar() == null)
                        {
                            using (var create = new NpgsqlCommand("CREATE DATABASE \"" + createDb.Replace("\"", "\"\"") + "\"", conn))
                            {
                                create.ExecuteNonQuery();
                            }
                        }
                    }
                }

                return SqlHelper.SqlTransaction_BulkScript(connectionString, installSql);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return ex.ToString();
            }
        }

        #endregion
    }
}
