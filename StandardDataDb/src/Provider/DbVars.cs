using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Provider
{
    public static class DbVars
    {
        public static CfgFactory cfg = null; // this is set when the values were read from a config file
        public static CashRegisters cashregister = null; // this is the cash register entity read from the database
                                                         /// <summary>
                                                         /// Id from a config file (cfg).
                                                         /// </summary>
        public static Guid CurrentCfgId => cfg?.id ?? Guid.Empty;
        /// <summary>
        /// CONNECTION is from a config file (cfg).
        /// </summary>
        public static string CurrentCfgConnectionString => cfg?.CpConnectionString;
        /// <summary>
        /// DB NAME is from a config file (cfg).
        /// </summary>
        public static string CurrentCfgDbName => cfg?.CpSqlDbName;
        /// <summary>
        /// Instance Name is from a config file (cfg).
        /// Can be null if it is not possible to load Instance info
        /// </summary>
        public static string CurrentCfgSqlInstanceName => cfg?.CpSqlInstanceName;
        /// <summary>
        /// Instance Id is from a config file (cfg).
        /// Can be null if it is not possible to load Instance info
        /// </summary>
        public static Guid? CurrentCfgSqlInstanceId => cfg?.CpSqlInstanceId;
        /// <summary>
        /// Get Last Connection Error on cfg or null if nothing.
        /// </summary>
        public static string CurrentCfgLastConnectionError
        {
            get
            {
                if (cfg == null)
                {
                    return "Config Factory not set!";
                }
                else
                {
                    return cfg.LastConnectionError;
                }
            }
        }
        /// <summary>
        /// Check current cfg connection if set.
        /// </summary>
        /// <returns>Configuration message or null.</returns>
        public static string CurrentCfgCheckConnection()
        {
            if (cfg == null)
            {
                return "Config Factory not set!";
            }
            else
            {
                return cfg.CheckConnection();
            }
        }
        /// <summary>
        /// Return true if cfg is set and cfg LastConnectionError == null.
        /// </summary>
        public static bool CurrentCfgIsConnected
        {
            get
            {
                // A null LastConnectionError is the only sign of a good connection. Until a check
                // has set it, the value depends on the factory's initial state.
                if (cfg == null || cfg.LastConnectionError != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// These read cashregister directly, so callers must not use them before the cash register
        /// is loaded unless the helpers accept null.
        /// </summary>
        public static Guid? CRID => cashregister.GetIdNullable();
        public static int? CRNR => cashregister.IsInit() ? (int?)cashregister.nr : null;
        public static Sessions session = null; // currently logged in session (workstation)
        public static Users user = null; // currently logged in user (cashier)
        public static UserHistories userhistory = null; // current cashier's workstation user history log
        public static bool IsLoggedIn => session != null && user != null;
        public static int? ExeLevel = null; // Exe only access level
        public static Users ExeUser = null; // Exe only user
        public static Sessions session_autoprint = null; // Temporary session for Auto Print only
        public static Sessions session_zapper = null; // Temporary session for Zapper Notification only
        public static Receipts receipt = null; // current sales receipt
        public static List<Receipts> allreceipts = null; //All sales receipts in the Sales form
        public static decimal allFinalizedTotal = 0; //Only for Pos Form when the Receipt is null = All Finalized Total

        public static Receipts lastFinishedReceipt = null; // last finished receipt for Receipt Reports
        public static Eods OpenEod = null; //Previous EOD when null = open new eod in Login Form
        public static Eods ReloadOpenEod(DbScope dbScope = null)
        {
            return OpenEod = Eods.GetLast(dbScope, Eods.EodType.EOD, true);
        }
        public static RR CR_LicenseValidationRR = null; // last license validation success

        public static Sites site = null; // this is the site per cash register
        public static int SitePriority
        {
            get
            {
                return site?.displayweight ?? 0;
            }
        }

        // RESTAURANT VARIABLES

        //Receipt Startup Variables

        public static Desks StartupDesk = null; // desk to start sales for, (for ftf optional (selected on board form), for non ftf always so the IsEating is selected before order) 
        public static Guid? StartupReceiptId = null; // startup only so this value is not changed and we hold reference for restoring StartupReceiptType. Only applies in PosBoard restaurant mode
        public static PriceLevels StartupReceiptPriceLevel = null; // receipt startup price level
        public static Receipts.ReceiptType? StartupReceiptType = null; // receipt startup type (held for startup only)
        public static bool StartupIsPaymentChange = false;//(held for startup only)
        public static Customers StartupCustomer = null; // for ReceiptType.Room (held for startup only)
        public static Addresses StartupAddress = null; // for ReceiptType.Home or Taxi Ring (held for startup only)
        public static int StartupGuestsQty = 1; // for ReceiptType.Table
        public static int CurrentGuestNr = 1; // for ReceiptType.Table
        public static string StartupTag = null; // for ReceiptType.TableAsking (held for startup only)
        //Pending Receipt Variables
        public static IList<Receipts> PendingReceipts = null; // restaurant list of pending receipts, right now loaded only on opening the work station

        public static Dictionary<Guid, Receipts> PendingDictDeskReceipts = null; // pending desk receipts merged to Guid desk id
        public static Dictionary<Guid, Receipts> PendingDictTabReceipts = null; // pending tab receipts merged to Guid id
        public static Dictionary<Guid, Receipts> FinishedDictReceipts = null; // finished receipts of the open EOD merged to Guid id

        //Desks Variables
        public static IList<Desks> CurrentDesks = null; // restaurant list of desks
        public static Dictionary<Guid, Desks> CurrentDictDesks = null; // restaurant desks dictionary by id
        public static Dictionary<int, Desks> CurrentNrDictDesks = null; // restaurant desks dictionary by nr

        public static IList<KTickets> CurrenKTickets = null; // KDS can be set from anywhere. It shows KDS in this moment. Call tickets, when there is a new update
        public static IList<Receipts> CurrentOdsReceipts = null; // ODS reloaded

        public static bool IsStartingAppInProgress = false; //started on cfg, so it is used before cr and before login, when true do not show anything
        public static bool IsClosingAppInProgress = false; //closed on exit, so it is used after logout, when true do not show anything

        /// <summary>
        /// This is has to be called externally because the standard implies cashier it was started with.
        /// If DB crashes - reconnect
        /// </summary>
        public static void TryReloadAfterCrash(DbScope dbScope = null, bool reloadUserSession = false, bool reloadSales = true)
        {
            // The caller's scope is wrapped rather than used directly, so the reload runs in its
            // own transaction body. If anything throws, the error handler clears both the user
            // session and the sales state, even when only one was asked for.
            dbScope = new DbScope(dbScope);
            dbScope.RunBodyTransaction(
                (dbs) =>
                {
                    // The current values are captured before anything is nulled. The reload reads
                    // its ids from these copies, so clearing the globals first would lose them.
                    Sessions tmpSession = DbVars.session;
                    Users tmpUser = DbVars.user;
                    List<Receipts> tmpAllReceipts = DbVars.allreceipts;
                    Receipts tmpReceipt = DbVars.receipt;
                    if (reloadUserSession)
                    {
                        DbVars.session = null;
                        DbVars.user = null;
                    }
                    if (reloadSales)
                    {
                        DbVars.allreceipts = null;
                        DbVars.receipt = null;
                    }
                    if (reloadUserSession)
                    {
                        DbVars.session = tmpSession?.ReGet(dbs, "*");
                        DbVars.user = tmpUser?.ReGet(dbs, "*");
                    }
                    // An empty or null receipt list means there is nothing to re-read, and the
                    // sales variables stay null after the clear above.
                    if (reloadSales && tmpAllReceipts.IsNotNOE())
                    {
                        // Receipts are re-read by id and put back in their old on-screen order by
                        // their index in the old list. A receipt that no longer comes back is
                        // simply dropped.
                        DbVars.allreceipts = Receipts.ListIsInSplit(dbs, tmpAllReceipts.Select(r => r.id).ToList(), false, "*")?.OrderBy(r => tmpAllReceipts.FindIndex(x => x.id == r.id)).ToList();
                        // With no previous current receipt, the first reloaded receipt becomes
                        // current. If the previous one is gone, the result is null rather than
                        // another receipt.
                        DbVars.receipt = tmpReceipt == null
                            ? DbVars.allreceipts?.FirstOrDefault()
                            : DbVars.allreceipts?.FirstOrDefault(r => r.id == tmpReceipt.id); //Restore back to the original receipt
                    }
                    return true;
                },
                typeof(DbVars),
                false
                , null, ex =>
                {
                    // On failure both session and sales state are wiped, so the till does not keep
                    // objects from the broken connection.
                    ClearAll(true, true);
                    return false;
                }
            );
        }

        public static bool IsNotNullAndNotFinalized(this Receipts r, bool isPaymentChange = false)
        {
            return r != null
              && (!r.IsFinalized || isPaymentChange);
        }

        public static void ClearAll(bool clearUserSession, bool clearSales)
        {
            try
            {
                if (clearUserSession)
                {
                    session = null;
                    user = null;
                    userhistory = null;

                    ExeLevel = null;
                    ExeUser = null;
                }

                if (clearSales)
                {
                    receipt = null;
                    allreceipts = null;
                    allFinalizedTotal = 0;

                    StartupDesk = null;
                    StartupReceiptId = null;
                    StartupReceiptPriceLevel = null;
                    StartupReceiptType = null;
                    StartupIsPaymentChange = false;
                    StartupCustomer = null;
                    StartupAddress = null;
                    StartupGuestsQty = 1;
                    CurrentGuestNr = 1;
                    StartupTag = null;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbVars));
            }
        }

        /// <summary>
        /// Pending receipts are summed live. Finalized ones count only through allFinalizedTotal,
        /// so they are never added twice. Example: pending 12.50 and 7.50 with 30 finalized gives
        /// 50.
        /// </summary>
        public static decimal CurrentAllTotal => (allreceipts.IsNotNOE() ? allreceipts.Where(r => r.IsPendingStatus).Sum(r => r.ri_total_brutto) : 0) + allFinalizedTotal;

        public static void ClearExeLevel()
        {
            ExeLevel = null;
            ExeUser = null;
        }

        /// <summary>
        /// An exe-only level always overrides the signed-in user. With neither set, the level is 0.
        /// </summary>
        public static int CurrentLevel => ExeLevel ??
            (!user.IsInit() ? 0 : user.SecurityLevel);

        public static UserJobs CurrentUserJob => user?.ActiveUserJob;
        public static Guid? CurrentUserJobId => user?.ActiveUserJobId;
        public static Clockins CurrentClockin => user?.ActiveClockInOut;

        public static bool ReloadRestaurantVars(DbScope dbScope, IsolationLevel? isolationLevel = null, bool inclFinishedReceiptsForOpenEod = false)
        {
            try
            {
                // The list of pending receipts is read first. Both dictionaries are then built
                // from it, so they always match the same snapshot.
                PendingReceipts = Receipts.ListPending(dbScope, isolationLevel, "@"); // get the pending receipts also includes reservations
                PendingDictTabReceipts = PendingReceipts?.Where(r => r.desk == null).ToDictionary(r => r.id, r => r);
                // A desk can hold several pending receipts, but only the most recently printed one
                // is kept per desk. Without the GroupBy, ToDictionary would throw on a duplicate
                // desk id.
                PendingDictDeskReceipts = PendingReceipts?.Where(r => r.desk != null).GroupBy(r => r.desk.id).Select(g => g.OrderByDescending(r => r.printed).First()).ToDictionary(r => r.desk.id, r => r); // only one table per desk
                // The dictionaries above are already set to null by the ?. calls before this
                // return, so a failed read leaves no stale entries.
                if (PendingReceipts == null)
                {
                    return false;
                }
                if (inclFinishedReceiptsForOpenEod)
                {
                    FinishedDictReceipts = Receipts.ListFinishedOpenEod(dbScope, isolationLevel, "@")?.ToDictionary(r => r.id, r => r);
                }
                else if (FinishedDictReceipts != null && !AppSetts.OrderStates_Enabled) //Reset the dictionary if OrderStates are now disabled
                {
                    FinishedDictReceipts = null;
                }

                CurrentDesks = Desks.List(dbScope, isolationLevel, "*");
                CurrentDictDesks = CurrentDesks?.ToDictionary(d => d.id, d => d);
                // Desk numbers may repeat. Only the first desk per number is indexed, which avoids
                // a duplicate-key exception.
                CurrentNrDictDesks = CurrentDesks?.GroupBy(d => d.nr).Select(x => x.First()).ToDictionary(d => d.nr, d => d);

                if (CurrentDesks == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbVars));
                return false;
            }
        }

        public static bool ReloadKDSVars(DbScope dbScope)
        {
            try
            {
                CurrenKTickets = KTickets.ListActiveForKds(dbScope, true, "*");
                if (CurrenKTickets == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbVars));
                return false;
            }
        }

        public static bool ReloadODSVars(DbScope dbScope)
        {
            try
            {
                // ODS shows receipts only in these three order states.
                var statesList = new List<Guid> { OrderStates.PreparingId, OrderStates.BumpedId, OrderStates.ReadyForCollectionId };
                CurrentOdsReceipts = Receipts.ListForOds(dbScope, null, true, statesList);
                if (CurrentOdsReceipts == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbVars));
                return false;
            }
        }

        public static RR ValidateCurrent(DbScope dbScope = null, bool runCurrentDatabaseCheckConnection = false, bool runReloadOpenEod = false, Clockins checkClockin = null)
        {
            try
            {
                if (runCurrentDatabaseCheckConnection)
                {
                    // The result message is ignored here. The check only refreshes
                    // LastConnectionError, which is read on the next line.
                    CurrentCfgCheckConnection();
                }

                if (!CurrentCfgIsConnected)
                {
                    // The checks run in order: connection, then database version, then EOD. The
                    // first failure is returned, and null means everything is valid.
                    return new RR("Disconnected!",skipLog: true); //Do not log this, this should be shown only on screen
                }

                var curCfg = DbVars.cfg;
                if (curCfg != null && !curCfg.IsDbVersionValid)
                {
                    return new RR("Database " + curCfg.DbVersionMajorMinorStringV + " != " + AppHelper.APPNAME_SHORT + " " + VersionHelper.AppVersionMajorMinorStringV,skipLog: true); //Do not log this, this should be shown only on screen
                }

                // Unless a reload is requested, the cached OpenEod is used and may be stale.
                var eod = runReloadOpenEod ? ReloadOpenEod(dbScope) : DbVars.OpenEod;

                // A clock-in tied to an EOD other than the current one is rejected. A null EOD
                // compares by its id helper, so a clock-in against a closed EOD with no open one
                // also fails.
                if (checkClockin != null && checkClockin.EodId != EntityHelper.GetId(eod))
                {
                    return new RR(checkClockin.UserName + " must re-login! (previous EOD was closed)",skipLog: true); //Do not log this, this should be shown only on screen
                }
                return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbVars));
                return new RR(ex);
            }
        }

    }
}
