/*
 * Handles staff sign-in and sign-out on a point-of-sale terminal, elevated "executive"
 * authentication, time-clock records (clock in, clock out, breaks, time edits) and closing an
 * end-of-day period with optional automatic settlement of pending orders. Database writes run
 * inside DbScope.RunBodyTransaction, and each is given a handler that turns an exception into a
 * failed result. Process-wide state lives in DbVars. Login fills the cash register, session, user
 * and user history after LoginPosUser succeeds, and Logout persists and then clears them. The
 * clock-in, clock-out and break methods read DbVars.user and DbVars.session, so they refuse to run
 * until someone is logged in. In-memory clockins updates and DbEvents notifications follow only a
 * successful transaction, and the EOD methods fall back to an internal auto-EOD user when no
 * session or clock-in is passed.
 */
using StandardDataDb.Entities;
using StandardUtilities;
using RR_TextError = StandardUtilities.RR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static StandardDataDb.Entities.SecLogs;
using StandardPure;
using Microsoft.Data.SqlClient;
using System.Net.Http;
using System.Collections;

namespace StandardDataDb.Provider
{
    /// <summary>
    /// Holds no fields of its own; every method either reads or writes the shared DbVars state or
    /// works only on its arguments and the database.
    /// </summary>
    public static class DbLogin
    {
        #region Login (general)
        /// <summary>
        /// Wraps LoginPosUser. It clears any previous user, parks terminated sessions, and only on
        /// an ok result publishes the four entities into DbVars and raises OnUserLogin. A failed
        /// result is returned unchanged and leaves DbVars cleared. Any exception is traced and
        /// returned as an error result, so callers only need to inspect IsOk.
        /// </summary>
        public static LoginPosResult Login(string password, Guid? forceUserid, CashRegisters currentCR, Sessions currentSession)
        {
            try
            {
                DbVars.ClearAll(true, true); //forcible user logout (potential memory leak fix)
                // Runs on every login attempt, including ones that later fail, using the current
                // SQL clock time.
                Sessions.ParkTerminated(null, ClockHelper.ClockSqlUTC);

                LoginPosResult logres = LoginPosUser(password, forceUserid, currentCR, currentSession); //DBLOGIN ACTUAL  
                // DbVars is written only here, so a wrong password, a disabled register or a busy
                // user leaves the terminal with no logged-in user.
                if (logres != null && logres.IsOk())
                {
                    DbVars.cashregister = logres.CashRegister;
                    DbVars.session = logres.Session;
                    DbVars.user = logres.User;
                    DbVars.userhistory = logres.UserHistory;

                    // Raised after DbVars is filled, so handlers already see the new user, session
                    // and cash register.
                    DbEvents.OnUserLogin(null, null);
                }

                return logres;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbLogin));

                // ex.ToString() includes the stack trace, so Text carries the full exception dump.
                return new LoginPosResult { Text = ex.ToString(), IsError = true };
            }
        }
        #endregion

        #region Login POS (like Login but logout required)
        /// <summary>
        /// Outcome of a POS login: Text and IsError come from the base type, and the entity
        /// properties are filled only when a session was created and committed.
        /// </summary>
        public class LoginPosResult : RR_TextError
        {
            /// <summary>
            /// Holds the session that GetActiveCR found for the user during a register login, so a
            /// caller can see what blocked the login.
            /// </summary>
            public Sessions BusySession { get; set; }
            public CashRegisters CashRegister { get; set; }
            public Sessions Session { get; set; }
            public Users User { get; set; }
            public UserHistories UserHistory { get; set; }
        }

        /// <summary>
        /// Performs the database side of a POS login without touching DbVars. In one transaction it
        /// validates the cash register (if one is given) and finds the user by forced id or by
        /// password. It then rejects a user who already has an active register session, creates an
        /// Active Normal session and stamps the register's last login. When a step fails, Text and
        /// IsError explain why and the entity properties stay null.
        /// </summary>
        public static LoginPosResult LoginPosUser(string password, Guid? forceUserid, CashRegisters currentCR, Sessions currentSession)
        {
            // A forced user id skips the password check entirely. Otherwise whitespace-only input
            // counts as empty, and the trimmed value is what GetByPassword receives.
            if (!forceUserid.HasValue)
                if (string.IsNullOrEmpty(password) || (password = password.Trim()).Length == 0)
                    return new LoginPosResult() { Text = "Password cannot be empty!", IsError = true };

            // Only the id and number are taken from the caller's register; the register is
            // reloaded inside the transaction, and crNr is used only in messages.
            Guid? crId = currentCR?.id;
            int? crNr = currentCR?.nr;

            //ACTIONS
            LoginPosResult result = new LoginPosResult();
            // These locals are captured by the transaction lambda and copied into the result only
            // after it commits.
            CashRegisters crLoc = null;

            Sessions sessionLoc = null;
            Users userLoc = null;
            UserHistories userHistoryLoc = null;

            //TRANSACTION
            bool hasSucceeded = new DbScope().RunBodyTransaction((dbScope) =>
            {
                //CHECK CR != null
                if (crId.HasValue)
                {
                    crLoc = CashRegisters.Get(dbScope, crId.Value);
                    // A missing or inactive register sets the error, and the IsOk check below
                    // skips the user lookup. The body still returns true, so this failure travels
                    // in result, not in hasSucceeded.
                    if (crLoc == null)
                    {
                        result.Text = string.Format("POS number {0} does not exists!", crNr);
                        result.IsError = true;
                    }
                    else if (!crLoc.isactive)
                    {
                        result.Text = string.Format("POS number {0} is disabled!", crNr);
                        result.IsError = true;
                    }

                }

                //(others) GET USER
                if (result.IsOk())
                {
                    // With forceUserid the user is loaded by id and no password is compared.
                    userLoc = forceUserid.HasValue
                        ? Users.Get(dbScope, forceUserid.Value, "*")
                        : Users.GetByPassword(dbScope, password, "*");

                    if (userLoc == null)
                    {
                        result.Text = "Sorry, wrong password...";
                        result.IsError = true;
                    }
                    else if (!userLoc.isactive)
                    {
                        result.Text = "User is disabled!";
                        result.IsError = true;
                    }
                    else
                    {
                        //CHECK BUSY
                        if (crLoc != null)
                        {
                            // The busy check applies only to register logins; any session
                            // GetActiveCR returns for this user blocks the login.
                            Sessions busySession = Sessions.GetActiveCR(dbScope, userLoc);
                            if (busySession != null)
                            {
                                // The second paragraph appears only when the busy session may be
                                // terminated. Seconds are truncated by the int cast, so 125.7 s
                                // shows "Inactive for 125 seconds". JoinNotNOE drops the null
                                // part, so no empty paragraph is added.
                                result.Text = StrHelper.JoinNotNOE("\n\n",
                                    string.Format("{0} is already logged in on POS #{1}", busySession.UserName, busySession.CRNR),
                                    busySession.IsInactiveAndCanBeTerminated(crNr, currentSession) ? string.Format("Inactive for {0} seconds", (int)busySession.InactiveDurationHmmss.TotalSeconds) : null);
                                result.IsError = true;
                            }
                            // Assigned even when null, so the result always reflects the outcome
                            // of the busy check.
                            result.BusySession = busySession;
                        }
                        //LOGIN
                        if (result.IsOk())
                        {
                            // The session time is the scope's CreatedUTC, the same instant later
                            // written to the register's lastlogin. crLoc is null here for a login
                            // without a register.
                            sessionLoc = new Sessions(Sessions.SessionType.Normal, crLoc, userLoc, Sessions.SessionStatus.Active, dbScope.CreatedUTC);

                            //CR LAST LOGIN
                            if (crLoc != null)
                            {
                                crLoc.lastlogin = dbScope.CreatedUTC;
                                crLoc.Update(dbScope);

                                //USER HISTORY
                                userHistoryLoc = StandardDataDb.Entities.UserHistories.GetByUser(dbScope, userLoc);
                                if (userHistoryLoc == null)
                                {
                                    userHistoryLoc = new UserHistories(userLoc);
                                    userHistoryLoc.Save(dbScope);
                                }
                            }

                            // The session is saved last, after the register update and history
                            // creation, inside the same transaction.
                            sessionLoc.Save(dbScope);
                        }
                    }
                }

                // Returning true commits even when result holds a validation error; nothing was
                // written in that case because every write sits behind an IsOk check.
                return true;
            }, typeof(DbLogin), true, null, (ex) =>
            {
                // The exception text replaces any earlier message. The false return makes
                // hasSucceeded false, which keeps the entities off the result.
                result.Text = ex.ToString();
                result.IsError = true;

                return false;
            }); //WARNING: There may be cases with CommandTimeouts that take longer than designer transaction timeouts
                //And that while the client already got a certain time-out answer the transaction got saved later
                //which then leaves an un-used Session... (we used to leave it)
                //The new approach considers that the client failed the service and does no log-in on default (false) scenario.

            if (hasSucceeded && sessionLoc != null && userLoc != null)
            {
                // Published only after a commit that created a session; crLoc and userHistoryLoc
                // are still null for a login without a register.
                result.CashRegister = crLoc;
                result.Session = sessionLoc;
                result.User = userLoc;
                result.UserHistory = userHistoryLoc;
            }

            return result;
        }
        #endregion

        #region Login Executive
        /// <summary>
        /// Authenticates a user for elevated actions without creating a session. It returns null on
        /// success and an error text otherwise. On success it sets DbVars.ExeUser and
        /// DbVars.ExeLevel; on failure both are left as they were. useCache picks the cached
        /// lookups instead of database queries with a null scope.
        /// </summary>
        public static string LoginExecutive(string password, Guid? userid, bool useCache)
        {
            //CHECK EMPTY
            if (!userid.HasValue)
            {
                if (string.IsNullOrEmpty(password) || (password = password.Trim()).Length == 0)
                {
                    return "Password cannot be empty!";
                }
            }

            //ACTIONS
            string actionText = null;

            try
            {
                Users user = userid.HasValue
                    ? (useCache ? Users.GetCached(userid.Value) : Users.Get(null, userid.Value, "*"))
                    : (useCache ? Users.GetCachedByPassword(password) : Users.GetByPassword(null, password, "*"));
                if (user == null)
                {
                    actionText = "Sorry, wrong password...";
                }
                else if (!user.isactive)
                {
                    actionText = "User is disabled!";
                }
                else
                {
                    // The level is the larger displayweight of the user's two security profiles:
                    // weights 3 and 5 give 5. If either profile is missing, the level is null.
                    DbVars.ExeLevel = user.secprofile_in != null && user.secprofile_out != null
                        ? (int?)Math.Max(user.secprofile_in.displayweight, user.secprofile_out.displayweight)
                        : null;
                    DbVars.ExeUser = user;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbLogin));

                // Any exception is traced, and its full text is returned as the error string.
                actionText = ex.ToString();
            }

            //RESULT
            return actionText;
        }
        #endregion

        #region Logout
        /// <summary>
        /// Ends the current POS login. In one transaction it deactivates all receipts held in
        /// DbVars (with the given empty ones), closes the session and saves the user history, then
        /// clears DbVars. It returns the transaction outcome, but DbVars is cleared in every case,
        /// so a failed logout still leaves no local login.
        /// </summary>
        public static bool Logout(DbScope dbScope, List<Receipts> emptyReceiptsToDelete = null)
        {
            // Each write method builds a new DbScope over the incoming one in this way, and its
            // transaction runs on that new scope.
            dbScope = new DbScope(dbScope, false);

            //EMPTY
            if (DbVars.allreceipts.IsNOE()
                && emptyReceiptsToDelete.IsNOE()
                && DbVars.session == null
                && DbVars.userhistory == null)
            {
                // With nothing to persist, state is cleared and true is returned without a
                // transaction and without raising OnUserLogout.
                DbVars.ClearAll(true, true);
                return true;
            }

            //ACTIONS
            bool hasSucceeded = dbScope.RunBodyTransaction((dbs) =>
            {
                // Receipts are deactivated first, with the logged-in user passed along, before the
                // session is closed.
                DbRestaurant.DeactivateReceipts(dbs, DbVars.allreceipts, true, emptyReceiptsToDelete, DbVars.user, false);

                if (DbVars.session != null)
                {
                    // finished and ping both get the transaction's creation time, so the closed
                    // session shows no idle gap after its last ping.
                    DbVars.session.statusEnum = Sessions.SessionStatus.Closed;
                    DbVars.session.finished = dbs.CreatedUTC;
                    DbVars.session.ping = dbs.CreatedUTC;
                    DbVars.session.Update(dbs);
                }

                if (DbVars.userhistory != null)
                {
                    // SaveOrUpdate writes whatever state the history gathered since login.
                    DbVars.userhistory.SaveOrUpdate(dbs);
                }

                return true;
            }, typeof(DbLogin), true, null, (ex) => false);

            // Cleared regardless of hasSucceeded.
            DbVars.ClearAll(true, true);

            //EVENT
            if (hasSucceeded)
            {
                // Raised only when the transaction committed, unlike the clearing above.
                DbEvents.OnUserLogout(null, null);
            }

            //RESULT
            return hasSucceeded;
        }
        #endregion

        #region Auto-print logout
        /// <summary>
        /// Follows the Logout pattern for the auto-print session slot. It deactivates the given
        /// receipts and closes DbVars.session_autoprint, then nulls that slot even if the
        /// transaction failed. No event is raised, and the main login state in DbVars is untouched.
        /// </summary>
        public static bool LogoutAutoPrint(DbScope dbScope, IList<Receipts> allReceipts)
        {
            dbScope = new DbScope(dbScope, false);

            //ACTIONS
            bool hasSucceeded = dbScope.RunBodyTransaction((dbs) =>
            {
                // Unlike Logout, no empty-receipt list and no user are passed.
                DbRestaurant.DeactivateReceipts(dbs, allReceipts, false, null, null, false);

                if (DbVars.session_autoprint != null)
                {
                    DbVars.session_autoprint.statusEnum = Sessions.SessionStatus.Closed;
                    DbVars.session_autoprint.finished = dbs.CreatedUTC;
                    DbVars.session_autoprint.ping = dbs.CreatedUTC;
                    DbVars.session_autoprint.Update(dbs);
                }

                return true;
            }, typeof(DbLogin), true, null, (ex) => false);

            DbVars.session_autoprint = null;

            //RESULT
            return hasSucceeded;
        }

        /// <summary>
        /// Same as LogoutAutoPrint, but it closes and clears DbVars.session_zapper instead.
        /// </summary>
        public static bool LogoutZapper(DbScope dbScope, IList<Receipts> allReceipts)
        {
            dbScope = new DbScope(dbScope, false);

            //ACTIONS
            bool hasSucceeded = dbScope.RunBodyTransaction((dbs) =>
            {
                DbRestaurant.DeactivateReceipts(dbs, allReceipts, false, null, null, false);

                if (DbVars.session_zapper != null)
                {
                    DbVars.session_zapper.statusEnum = Sessions.SessionStatus.Closed;
                    DbVars.session_zapper.finished = dbs.CreatedUTC;
                    DbVars.session_zapper.ping = dbs.CreatedUTC;
                    DbVars.session_zapper.Update(dbs);
                }

                return true;
            }, typeof(DbLogin), true, null, (ex) => false);

            // The slot is emptied even when hasSucceeded is false.
            DbVars.session_zapper = null;

            //RESULT
            return hasSucceeded;
        }
        #endregion

        #region Clock In/Out - Clock In
        /// <summary>
        /// Opens a ClockInOut record for a user. Serializable isolation keeps the clocked-out check
        /// and the insert consistent against concurrent transactions. On success it returns an ok
        /// RR carrying the new Clockins, and it updates the user's in-memory clockins. The change
        /// event fires only for the logged-in user.
        /// </summary>
        public static RR ClockIn(DbScope dbScope, Users clockInUser, UserJobs clockInUserJob, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope, false);

            //CHECK POINTS

            if (!DbVars.IsLoggedIn) return new RR("You must be logged in!", true);

            Sessions clockInSession = null;
            // The comparison is by id, so another instance of the logged-in user is swapped for
            // DbVars.user. clockInSession stays null for anyone else, and that null triggers the
            // busy check below.
            if (clockInUser == null || clockInUser.id == DbVars.user.id)
            {
                clockInUser = DbVars.user;
                clockInSession = DbVars.session;
            }

            Clockins clockInOut = null;

            //ACTIONS
            var rrPre = dbScope.RunBodyTransaction((dbs) =>
            {
                RR rr = null;

                //CHECK BUSY
                if (clockInSession == null)
                {
                    // Another user who has an active register session is refused; only the
                    // logged-in user skips this check.
                    Sessions busySession = Sessions.GetActiveCR(dbs, clockInUser);
                    if (busySession != null)
                    {
                        rr = new RR(string.Format("Cannot change active user. {0} is logged in on POS {1}", clockInUser.name, busySession.CRNR), true);
                    }
                }

                if (rr == null)
                {
                    //ACTIVE
                    clockInUser.ReloadActiveClockins(dbs);

                    // The reload comes first so IsClockedOut reflects the database inside this
                    // transaction. CreateUserClockin_RAW is told not to touch clockins, because
                    // that set is replaced below only after commit.
                    if (clockInUser.IsClockedOut)
                    {
                        //CLOCK IN USER
                        clockInOut = CreateUserClockin_RAW(dbs, null, Eods.EodType.EOD, Clockins.ClockinType.ClockInOut, DbVars.session, clockInUser, clockInUserJob, false);

                        //AUDIT TRAIL
                        if (DbVars.user.id != clockInUser.id & handleAuditTrail)
                        {
                            // An audit entry is written only when acting on someone other than the
                            // logged-in user and handleAuditTrail is set; exeUser is recorded with
                            // it.
                            SecLogs.WriteLog(dbs, FnNumbers.Clock_In, null, DbVars.session, DbVars.CurrentClockin, null,
                                avaluestr: clockInUser.name, exeUser: exeUser);
                        }

                        // The new record travels in the RR so callers can use it.
                        rr = new RR(clockInUser.name + " has been clocked in", false, clockInOut);
                    }
                    else
                    {
                        rr = new RR(clockInUser.name + " is already clocked in!", true);
                    }
                }

                return rr;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex.ToString(), true));

            // After commit the in-memory set is replaced by the single new record, matching a
            // freshly clocked-in user who has no breaks yet.
            if (rrPre.IsOk())
            {
                //PERM USER STATE
                clockInUser.clockins = new HashSet<Clockins>
                {
                    clockInOut
                };
                // A reference comparison is enough here, because the same-user case was swapped
                // for the DbVars.user instance above.
                if (clockInUser == DbVars.user)
                {
                    DbEvents.OnUserClockInOut(null, null);
                }
            }

            return rrPre;
        }

        /// <summary>
        /// Builds and saves a Clockins row inside a transaction the caller already runs; it opens
        /// none itself. It resolves the EOD period and numbers the record, can close the record at
        /// once, applies cash drawer auto-assignment, and can mirror the record into the user's
        /// in-memory clockins.
        /// </summary>
        public static Clockins CreateUserClockin_RAW(DbScope dbScope, Eods openEod, Eods.EodType eodType, Clockins.ClockinType clockinType,
            Sessions userSession, Users clockInUser, UserJobs clockInUserJob, bool updateUserActiveClockins = true, bool createClosedClockin = false)
        {
            //EOD
            if (openEod == null) openEod = Eods.GetLast(dbScope, eodType, true);

            // A freshly created EOD starts numbering at 1. For an existing EOD, GetNextNr supplies
            // the number for this type, period and user.
            int nr = 1;
            if (openEod == null)
            {
                // No open EOD of this type exists, so one is opened at the scope time and
                // attributed to userSession.
                openEod = new Eods(dbScope, eodType, userSession, dbScope.CreatedUTC);
                openEod.Save(dbScope);
            }
            else
            {
                nr = Clockins.GetNextNr(dbScope, clockinType, openEod, clockInUser, null);
            }

            //USER START CLOCK
            Clockins userClockin = new Clockins(clockinType, clockInUser, clockInUserJob, nr, null, openEod, userSession, dbScope.CreatedUTC);

            // createClosedClockin sets the clock-out fields at the same instant, giving a
            // zero-length record; the EOD methods use this for the auto-EOD user.
            if (createClosedClockin) userClockin.SetClockOutFields(userSession, dbScope.CreatedUTC);

            //DRAWER ALLOCATION - eoduser/clockintype/drawer_autoassign
            if (eodType == Eods.EodType.EOD && userClockin.IsClockInOutType)
            {
                // Drawer auto-assignment applies only to ClockInOut records in an EOD-type period.
                // The setting is read from the cache and scoped by the user job.
                string SKEY_AUTO = "cashdrawer_autoassign";
                int? drawerAutoAssign = AppSetts.GetCachedIntNullable(SKEY_AUTO, null, null, (UserJobs)clockInUserJob);
                if (drawerAutoAssign.HasValue)
                {
                    // -1 copies the drawer option and register from the user's previous
                    // ClockInOut; if none exists, both become null.
                    if (drawerAutoAssign == -1)
                    {
                        Clockins prevClockInOut = Clockins.GetLast(dbScope, StandardDataDb.Entities.Clockins.ClockinType.ClockInOut, null, clockInUser, null, "@");
                        userClockin.draweroption = prevClockInOut?.draweroption;
                        userClockin.drawercr = prevClockInOut?.drawercr;
                    }
                    else if (drawerAutoAssign == 0)
                    {
                        // 0 assigns the public cash drawer without setting a register.
                        userClockin.draweroptionEnum = Clockins.DrawerOption.PublicCashDrawer;
                    }
                    else if (userSession.cashregister != null)
                    {
                        // Values 1 to 4 are stored as-is together with the session's register. Any
                        // other value, or a session without a register, leaves the drawer fields
                        // unset. For example, setting 2 stores draweroption 2 and the session's
                        // register as drawercr.
                        if (drawerAutoAssign == 1 || drawerAutoAssign == 2
                            || drawerAutoAssign == 3 || drawerAutoAssign == 4)
                        {
                            userClockin.draweroption = drawerAutoAssign; //sending drawerAutoAssign id - DB scripted as it comes from the JOB app
                            userClockin.drawercr = userSession.cashregister;
                        }
                    }
                }
            }

            // Saved after all fields are set, so a single save holds the drawer assignment.
            userClockin.Save(dbScope);

            //PERM USER STATE - IN-APP update
            if (userClockin.IsClockInOutType && updateUserActiveClockins)
            {
                // The set is replaced, not added to, so it holds only this record afterwards.
                clockInUser.clockins = new HashSet<Clockins>
                {
                    userClockin
                };
            }

            return userClockin;
        }
        #endregion

        #region Clock In/Out - Clock Out
        /// <summary>
        /// Closes a user's active ClockInOut, with the same same-user and busy-session rules as
        /// ClockIn. It is refused when the user is on break, is not clocked in, or has pending
        /// receipts, unless ignoreUserPendingOrders is set. On success the user's in-memory
        /// clockins becomes empty.
        /// </summary>
        public static RR ClockOut(DbScope dbScope, Users clockOutUser, bool ignoreUserPendingOrders = false, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope, false);

            //CHECK POINTS
            if (!DbVars.IsLoggedIn) return new RR("You must be logged in!", true);

            Sessions clockOutSession = null;
            if (clockOutUser == null || clockOutUser.id == DbVars.user.id)
            {
                clockOutUser = DbVars.user;
                clockOutSession = DbVars.session;
            }

            //ACTIONS
            var rrPre = dbScope.RunBodyTransaction((dbs) =>
            {
                RR rr = null;

                //CHECK BUSY
                if (clockOutSession == null)
                {
                    var busySession = Sessions.GetActiveCR(dbs, clockOutUser);
                    if (busySession != null)
                    {
                        rr = new RR(string.Format("Cannot change active user. {0} is logged in on POS {1}", clockOutUser.name, busySession.CRNR), true);
                    }
                }

                if (rr == null)
                {
                    //ACTIVE
                    clockOutUser.ReloadActiveClockins(dbs);

                    //CLOCK OUT USER
                    var userClockInOut = clockOutUser.ActiveClockInOut;
                    if (clockOutUser.IsClockedIn && !clockOutUser.IsOnBreak && userClockInOut != null)
                    {
                        // With three pending receipts the message ends "The user has 3 open
                        // orders" and nothing is written.
                        int openPending = ignoreUserPendingOrders ? 0 : Receipts.GetPendingCount(dbs, clockOutUser);
                        if (openPending > 0)
                        {
                            rr = new RR(string.Format("Cannot clock out {0}. The user has {1} open orders", clockOutUser.name, openPending), true);
                        }
                        else
                        {
                            // The clock-out time comes from the scope, and the session is the
                            // logged-in one, even when clocking out another user.
                            userClockInOut.SetClockOutFields(DbVars.session, dbs.CreatedUTC);
                            userClockInOut.SaveOrUpdate(dbs);

                            //AUDIT TRAIL
                            if (DbVars.user.id != clockOutUser.id & handleAuditTrail)
                            {
                                SecLogs.WriteLog(dbs, FnNumbers.Clock_Out, null, DbVars.session, DbVars.CurrentClockin, null,
                                    avaluestr: clockOutUser.name, exeUser: exeUser);
                            }

                            rr = new RR(clockOutUser.name + " has been clocked out", false, userClockInOut);
                        }
                    }
                    else if (clockOutUser.IsOnBreak)
                    {
                        // Being on break is reported on its own; the break has to end before a
                        // clock-out can succeed.
                        rr = new RR(clockOutUser.name + " is on break!", true);
                    }
                    else
                    {
                        rr = new RR(clockOutUser.name + " is not clocked in!", true);
                    }
                }

                return rr;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex.ToString(), true));

            if (rrPre.IsOk())
            {
                //PERM USER STATE
                clockOutUser.clockins = new HashSet<Clockins>();
                if (clockOutUser == DbVars.user)
                {
                    DbEvents.OnUserClockInOut(null, null);
                }
            }

            return rrPre;
        }
        #endregion

        #region Clock In/Out - Break Start
        /// <summary>
        /// Opens a Break record under the user's active ClockInOut, sharing its EOD and job. It is
        /// refused when the user is not clocked in or is already on break. On success the break is
        /// added to the user's in-memory clockins, next to the ClockInOut.
        /// </summary>
        public static RR ClockBreakStart(DbScope dbScope, Users breakStartUser, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope, false);

            //CHECK POINTS
            if (!DbVars.IsLoggedIn) return new RR("You must be logged in!", true);

            Sessions breakStartSession = null;
            if (breakStartUser == null || breakStartUser.id == DbVars.user.id)
            {
                breakStartUser = DbVars.user;
                breakStartSession = DbVars.session;
            }

            Clockins breakStartEnd = null;

            //ACTIONS
            var rrPre = dbScope.RunBodyTransaction((dbs) =>
            {
                RR rr = null;

                //CHECK BUSY
                if (breakStartSession == null)
                {
                    var busySession = Sessions.GetActiveCR(dbs, breakStartUser);
                    if (busySession != null)
                    {
                        rr = new RR(string.Format("Cannot change active user. {0} is logged in on POS {1}", breakStartUser.name, busySession.CRNR), true);
                    }
                }

                if (rr == null)
                {
                    //ACTIVE
                    breakStartUser.ReloadActiveClockins(dbs);

                    var userClockInOut = breakStartUser.ActiveClockInOut;
                    if (breakStartUser.IsClockedIn && !breakStartUser.IsOnBreak && userClockInOut != null)
                    {
                        // GetNextNr also receives the parent clock-in here, unlike the ClockInOut
                        // numbering, which passes null.
                        int nr = Clockins.GetNextNr(dbs, Clockins.ClockinType.Break, userClockInOut.eod, breakStartUser, userClockInOut);
                        // The parent userClockInOut goes into the constructor, tying the break to
                        // that shift. The break is opened in the logged-in session.
                        breakStartEnd = new Clockins(Clockins.ClockinType.Break, breakStartUser, userClockInOut.userjob, nr,
                            userClockInOut, userClockInOut.eod, DbVars.session, dbs.CreatedUTC);
                        breakStartEnd.Save(dbs);

                        //AUDIT TRAIL
                        if (DbVars.user.id != breakStartUser.id & handleAuditTrail)
                        {
                            SecLogs.WriteLog(dbs, FnNumbers.Clock_Break_Start, null, DbVars.session, DbVars.CurrentClockin, null,
                                avaluestr: breakStartUser.name, exeUser: exeUser);
                        }

                        // No record is attached to this RR, unlike ClockIn and ClockOut.
                        rr = new RR(breakStartUser.name + " has started break");
                    }
                    else if (breakStartUser.IsOnBreak)
                    {
                        rr = new RR(breakStartUser.name + " is already on break!", true);
                    }
                    else
                    {
                        rr = new RR(breakStartUser.name + " is not clocked in!", true);
                    }
                }

                return rr;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex.ToString(), true));

            // The break is added beside the existing records instead of replacing the set, so the
            // ClockInOut stays in it.
            if (rrPre.IsOk())
            {
                //PERM USER STATE
                breakStartUser.clockins.Add(breakStartEnd);
                if (breakStartUser == DbVars.user)
                {
                    DbEvents.OnUserClockInOut(null, null);
                }
            }

            return rrPre;
        }
        #endregion

        #region Clock In/Out - Break End

        /// <summary>
        /// Closes the user's active break by setting its clock-out fields; it is refused when no
        /// active break exists. On success that break is removed from the in-memory clockins, and
        /// the ClockInOut stays.
        /// </summary>
        public static RR ClockBreakEnd(DbScope dbScope, Users breakEndUser, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope, false);

            //CHECK POINTS
            if (!DbVars.IsLoggedIn) return new RR("You must be logged in!", true);

            Sessions breakEndSession = null;
            if (breakEndUser == null || breakEndUser.id == DbVars.user.id)
            {
                breakEndUser = DbVars.user;
                breakEndSession = DbVars.session;
            }

            Clockins breakStartEnd = null;

            //ACTIONS
            var rrPre = dbScope.RunBodyTransaction((dbs) =>
            {
                RR rr = null;

                //CHECK BUSY
                if (breakEndSession == null)
                {
                    var busySession = Sessions.GetActiveCR(dbs, breakEndUser);
                    if (busySession != null)
                    {
                        rr = new RR(string.Format("Cannot change active user. {0} is logged in on POS {1}", breakEndUser.name, busySession.CRNR), true);
                    }
                }

                if (rr == null)
                {
                    //ACTIVE
                    breakEndUser.ReloadActiveClockins(dbs);

                    // CLOCK IN USER BREAK
                    breakStartEnd = breakEndUser.ActiveBreakStartEnd;
                    // IsOnBreak and ActiveBreakStartEnd both come from the clockins reloaded just
                    // above.
                    if (breakEndUser.IsOnBreak && breakStartEnd != null)
                    {
                        breakStartEnd.SetClockOutFields(DbVars.session, dbs.CreatedUTC);
                        breakStartEnd.SaveOrUpdate(dbs);

                        //AUDIT TRAIL
                        if (DbVars.user.id != breakEndUser.id & handleAuditTrail)
                        {
                            SecLogs.WriteLog(dbs, FnNumbers.Clock_Break_End, null, DbVars.session, DbVars.CurrentClockin, null,
                                avaluestr: breakEndUser.name, exeUser: exeUser);
                        }

                        rr = new RR(breakEndUser.name + " has ended break");
                    }
                    else
                    {
                        rr = new RR(breakEndUser.name + " is not on break!", true);
                    }
                }

                return rr;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex.ToString(), true));

            // The instance removed is the one closed inside the transaction.
            if (rrPre.IsOk())
            {
                //PERM USER STATE
                breakEndUser.clockins.Remove(breakStartEnd);
                if (breakEndUser == DbVars.user)
                {
                    DbEvents.OnUserClockInOut(null, null);
                }
            }

            return rrPre;
        }
        #endregion

        #region Clock In/Out - Clock In/Out / Break Edit
        /// <summary>
        /// Edits the start and/or end of an existing Clockins record. It returns null when neither
        /// time is given, an error RR when the resulting span would be negative, and otherwise an
        /// RR carrying the updated record. The first original value of each time is kept in
        /// started_first or ended_first, and each change can be audit-logged.
        /// </summary>
        public static RR ClockChangeTimes(DbScope dbScope, Clockins log, DateTime? startedUTC, DateTime? endedUTC, bool handleAuditTrail = true, Users exeUser = null)
        {
            // Callers must handle a null result for this no-op case.
            if (!startedUTC.HasValue && !endedUTC.HasValue) return null;

            dbScope = new DbScope(dbScope, false);

            //GATHER VARS

            DateTime startTs = startedUTC ?? log.started;
            // Missing values fall back to the record's own times, and an open record is checked
            // against the current SQL clock. Changing only the start to 14:00 on a record still
            // open at 13:00 gives start > end, so the edit is rejected.
            DateTime endTs = endedUTC ?? log.ended ?? ClockHelper.ClockSqlUTC;

            // This check uses the log object passed in, before the re-read below; both times are
            // shown in local time.
            if (startTs > endTs) return new RR(string.Format("Negative Duration! Start ({0:G}) > End ({1:G})", startTs.ToLocalTime(), endTs.ToLocalTime()), true);

            //LOCALS
            var actionResult = dbScope.RunBodyTransaction((dbs) =>
            {
                RR result = null;

                // Re-reads the row inside the transaction; a null result yields the "No Clock
                // In/Out session!" error.
                log = log.ReGet(dbs, "@");

                if (log != null)
                {
                    if (startedUTC.HasValue)
                    {
                        //AUDIT TRAIL
                        if (handleAuditTrail)
                        {
                            // The audit entry stores the old start in avaluedate and the new one
                            // in bvaluedate, plus a before/after text. It is saved before the
                            // record changes, so its display strings still show the old times.
                            new SecLogs(FnNumbers.Clock_ChangeTime_Start, DbVars.session, DbVars.CurrentClockin, null, exeUser)
                            {
                                avaluestr = log.TypeNumberUserDisplay + " (" + log.StartedToEndedDisplay + ")",
                                avaluedate = log.started,
                                avalueid = log.id,
                                avalueidtypeEnum = log.EntEntityType,
                                bvaluedate = startedUTC,
                                tvaluestr = string.Format("Change Start: {0:G} -> {1:G}", log.startedLocal, startedUTC.ToLocalTime()),
                            }.Save(dbs);
                        }

                        //set
                        if (log.started_first == null)
                        {
                            // Only the first edit saves the original start; later edits keep that
                            // first value.
                            log.started_first = log.started;
                        }
                        log.started = startedUTC.Value;
                    }
                    if (endedUTC.HasValue)
                    {
                        //AUDIT TRAIL
                        if (handleAuditTrail)
                        {
                            new SecLogs(FnNumbers.Clock_ChangeTime_End, DbVars.session, DbVars.CurrentClockin, null, exeUser)
                            {
                                avaluestr = log.TypeNumberUserDisplay + " (" + log.StartedToEndedDisplay + ")",
                                avaluedate = log.ended,
                                avalueid = log.id,
                                avalueidtypeEnum = log.EntEntityType,
                                bvaluedate = endedUTC,
                                tvaluestr = string.Format("Change End: {0:G} -> {1:G}", log.endedLocal, endedUTC.ToLocalTime()),
                            }.Save(dbs);
                        }

                        //set
                        if (log.ended_first == null)
                        {
                            // For a record that was still open, ended is null, so ended_first
                            // stays null and a later end edit stores null again.
                            log.ended_first = log.ended;
                        }
                        log.ended = endedUTC.Value;
                    }

                    // One update writes both changes.
                    log.Update(dbs);

                    result = new RR("Clock In/Out times have been changed", false, log);
                }
                else
                {
                    result = new RR("No Clock In/Out session!", true);
                }

                return result;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex.ToString(), true));

            //RESULT
            return actionResult;
        }
        #endregion

        #region CLOCK IN USER HELPERS

        /// <summary>
        /// Returns the fixed internal user that the EOD methods act as when no session or clock-in
        /// is given. It is created with isdeleted set, so the lookup must include deleted users to
        /// find it again.
        /// </summary>
        private static Users GetOrCreateAutoEodUser(DbScope dbScope)
        {
            Guid userId = Users.AutoEodUserId;
            Users eodUser = Users.GetIncDeleted(dbScope, userId);
            if (eodUser == null)
            {
                eodUser = new Users
                {
                    id = userId,
                    name = "AUTO-EOD",
                    descr = "internal system auto-EOD user",
                    ispass = false,
                    isdeleted = true
                };

                // Saved under the fixed id, so every later call finds the same row.
                eodUser.Save(dbScope, false, userId);
            }
            return eodUser;
        }

        #endregion

        #region EpoClose
        /// <summary>
        /// Closes the open EOD period. It can first settle pending receipts in a separate
        /// transaction. Then, in one Serializable transaction, it requires no pending receipts, no
        /// active clock-ins and no uncounted cashups, with a flag to skip or automate each check.
        /// If all pass, it closes the remaining clock-ins and stamps the EOD as ended. It returns
        /// an ok RR carrying the EOD, or an error naming the first blocking count.
        /// </summary>
        public static RR EodClose(DbScope dbScope,
            Sessions userSession, Clockins userClockin,
            bool ignoreOpenReceipts = false, Payments settlePendingTo = null,
            bool autoUserClockOut = false, bool ignoreNonCountedCashups = false, bool autoCashupCheckout = false, bool autoCashupCount = false)
        {
            // Settlement runs in its own transaction before the close starts, and its result is
            // discarded. Settled receipts therefore stay settled even if the close is then
            // refused.
            if (settlePendingTo != null) EodSettlePendingTo(dbScope, settlePendingTo, userSession, userClockin, false, out _);

            dbScope = new DbScope(dbScope, false);

            //ACTIONS
            var rrLocal = dbScope.RunBodyTransaction((dbs) =>
            {
                RR rr = null;

                //GET ACTIVE EOD
                Eods activeEod = Eods.GetLast(dbs, Eods.EodType.EOD, true);
                if (activeEod != null)
                {
                    //CHECK RECEIPTS COUNT
                    int countReceipts = ignoreOpenReceipts ? 0 : Receipts.GetPendingCount(dbs);
                    // Any pending receipt blocks closing unless ignoreOpenReceipts is set; two
                    // pending receipts give "There is 2 active orders!".
                    if (countReceipts == 0)
                    {
                        //CHECK CLOCK INS
                        IList<Clockins> allClockins = Clockins.ListActive(dbs, activeEod);
                        int countClockins = allClockins.Count;
                        // autoUserClockOut lets the close proceed with active clock-ins; they are
                        // closed further down only if the cashup check passes.
                        if (autoUserClockOut || countClockins == 0)
                        {
                            //GET USER/SESSION
                            Users eodUser = GetOrCreateAutoEodUser(dbs);

                            // Without a caller session, the auto-EOD user's closed internal
                            // session is reused, or a new closed Internal session is created.
                            if (userSession == null)
                            {
                                userSession = Sessions.GetClosedInternal(dbs, eodUser);
                                if (userSession == null)
                                {
                                    userSession = new Sessions(Sessions.SessionType.Internal, null, eodUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC);
                                    userSession.Save(dbs);
                                }
                            }

                            // Without a caller clock-in, the auto user's last ClockInOut in this
                            // EOD is reused. Otherwise one is created already closed, so it never
                            // counts as an active clock-in.
                            if (userClockin == null)
                            {
                                userClockin = Clockins.GetLast(dbs, StandardDataDb.Entities.Clockins.ClockinType.ClockInOut, activeEod, eodUser);

                                if (userClockin == null)
                                {
                                    userClockin = CreateUserClockin_RAW(dbs, activeEod, Eods.EodType.EOD, Clockins.ClockinType.ClockInOut, userSession, eodUser, null, false, true);
                                }
                            }

                            // Loaded once. The checkout and count loops below change these same
                            // objects, so the later uncounted check sees their new statuses.
                            IList<Cashups> allCashups = Cashups.ListNonCounted(dbs, activeEod, "*");

                            //AUTO CHECKOUT CASHUPS
                            if (autoCashupCheckout)
                            {
                                // Checkout runs before counting, so cashups checked out here are
                                // also counted in the same call when autoCashupCount is set.
                                foreach (Cashups ca in allCashups.Where(c => c.IsActiveStatus))
                                {
                                    ca.SetCheckedOutStatus(userSession, userClockin, dbs.CreatedUTC);
                                    ca.Update(dbs);
                                }
                            }

                            //AUTO COUNT CASHUPS
                            if (autoCashupCount)
                            {
                                foreach (Cashups cashup in allCashups.Where(c => c.IsCheckedOutStatus))
                                {
                                    //floatcashuplog
                                    decimal? floatCashupLog = null;
                                    // The float is looked up from the previous declared cash of
                                    // the same drawer option and register only when the cashup has
                                    // no float log; otherwise null is passed.
                                    if (cashup.floatcashuplog == null)
                                    {
                                        floatCashupLog = Cashups.GetPreviousOfTheSameTypeDeclaredCash(dbs, cashup.nr,
                                            cashup.draweroptionEnum, cashup.drawercr);
                                    }

                                    //paymentsExpAmount
                                    List<CashupPayments> paymentsCashups = Cashups.GetExpectedPaymentAmounts(dbs, cashup, floatCashupLog, out _, out _)
                                        .Select(x => new CashupPayments(cashup, x.Key, x.Value)).ToList();

                                    // set & count
                                    cashup.SetCountedStatus(dbs, userSession, userClockin, dbs.CreatedUTC,
                                        paymentsCashups, floatCashupLog, "[auto counting]");
                                    // Each expected payment amount from GetExpectedPaymentAmounts
                                    // becomes a CashupPayments entry for the counted status,
                                    // tagged "[auto counting]".
                                    cashup.Update(dbs);
                                }
                            }

                            //GET NON-COUNTED CASHUPS
                            int countCashups = ignoreNonCountedCashups ? 0 : allCashups.Count(c => !c.IsCountedStatus);
                            // Turning on autoCashupCheckout without autoCashupCount leaves
                            // checked-out cashups uncounted, so the close fails with "There is N
                            // uncounted drawer cashups!".
                            if (countCashups == 0)
                            {
                                //CLOSE CLOCK INS
                                foreach (Clockins dr in allClockins)
                                {
                                    // Every clock-in listed at the start is closed with the EOD
                                    // session and time, including other users' clock-ins when
                                    // autoUserClockOut was set.
                                    dr.SetClockOutFields(userSession, dbs.CreatedUTC);
                                    dr.Update(dbs);
                                }

                                //CLOSE EOD
                                activeEod.ended = dbs.CreatedUTC;
                                // closesession records which session closed the period, alongside
                                // the ended time.
                                activeEod.closesession = userSession;
                                activeEod.SaveOrUpdate(dbs);

                                rr = new RR(string.Format("End Of Day #{0} has been closed", activeEod.nr), false, activeEod);
                            }
                            else
                            {
                                rr = new RR(string.Format("There is {0} uncounted drawer cashups!", countCashups), true);
                            }
                        }
                        else
                        {
                            rr = new RR(string.Format("There is {0} clocked in employees!", countClockins), true);
                        }
                    }
                    else
                    {
                        rr = new RR(string.Format("There is {0} active orders!", countReceipts), true);
                    }
                }
                else
                {
                    rr = new RR("There is no active EOD to close!", true);
                }

                return rr;
            }, typeof(DbLogin), false, IsolationLevel.Serializable, (ex) => new RR(ex)); //WARNING: There may be cases with CommandTimeouts that take longer than designer transaction timeouts

            return rrLocal;
        }
        /// <summary>
        /// Sets all pending receipts busy and settles them. Empty receipts are voided or deleted;
        /// the others get a payment of their remaining gross in settlePendingTo and are finalized.
        /// It returns null when settlePendingTo is null or no receipts were found, and otherwise a
        /// summary RR. busyReceipt passes out the receipt that SetToBusyAndReturnThem returns
        /// through its own out parameter.
        /// </summary>
        public static RR EodSettlePendingTo(DbScope dbScope, Payments settlePendingTo, Sessions userSession, Clockins userClockin, bool returnFirstBusyReceipt,
            out Receipts busyReceipt)
        {
            // Set before the null check, so the out parameter is assigned on every path.
            busyReceipt = null;
            dbScope = new DbScope(dbScope, false);
            if (settlePendingTo == null) return null;

            // Out parameters cannot be used inside a lambda, so the transaction writes into this
            // local, which is copied out afterwards.
            Receipts busyReceipt_ = null;
            RR rr = dbScope.RunBodyTransaction((dbs) =>
            {
                RR result = null;
                // Receipts are selected by Pending status and set busy for userSession inside this
                // transaction.
                var allReceipts = Receipts.SetToBusyAndReturnThem(dbs,
                    null, null, Receipts.ReceiptStatus.Pending, userSession, returnFirstBusyReceipt, out busyReceipt_);

                if (allReceipts.IsNotNOE())
                {
                    // The EOD and the auto user are resolved only when there is something to
                    // settle.
                    Eods activeEod = Eods.GetLast(dbs, Eods.EodType.EOD, true);
                    Users eodUser = GetOrCreateAutoEodUser(dbs);

                    if (userSession == null)
                    {
                        userSession = Sessions.GetClosedInternal(dbs, eodUser);
                        if (userSession == null)
                        {
                            userSession = new Sessions(Sessions.SessionType.Internal, null, eodUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC);
                            userSession.Save(dbs);
                        }
                    }

                    if (userClockin == null)
                    {
                        userClockin = Clockins.GetLast(dbs, StandardDataDb.Entities.Clockins.ClockinType.ClockInOut, activeEod, eodUser);

                        if (userClockin == null)
                        {
                            userClockin = CreateUserClockin_RAW(dbs, activeEod, Eods.EodType.EOD, Clockins.ClockinType.ClockInOut, userSession, eodUser, null, false, true);
                        }
                    }

                    int cntFin = 0, cntErr = 0, cntVod = 0;
                    string errText = null;
                    foreach (Receipts r in allReceipts)
                    {
                        // Every receipt is moved to the settling session before it is finalized.
                        r.session = userSession;
                        if (r.IsEmptyForVoidOrDelete())
                        {
                            // Empty receipts are finalized with the void-or-delete status
                            // GetVoidedOrDeletedStatus picks, credited to the auto-EOD user, and
                            // released from busy.
                            var status = r.GetVoidedOrDeletedStatus();
                            r.SetFinalized(dbs, status, dbs.CreatedUTC);
                            r.voideduser = eodUser;
                            r.isbusy = false;
                            r.Update(dbs);
                            cntVod++;
                        }
                        else
                        {
                            // Only a nonzero remaining gross gets a payment, so a fully paid
                            // receipt is finalized as it is. A remaining 12.50 adds a 12.50
                            // payment, then totals are recalculated before finalizing.
                            if (r.total_rest_brutto != 0)
                            {
                                var pay = DbSettle.AddEditPayment_RAW(r, FnNumbers.Payment_Add, settlePendingTo, null, r.total_rest_brutto);
                                pay.Save(dbs);
                                r.CalculateTotals(null);
                            }

                            // The register comes from DbVars rather than from the session.
                            RR rrFin = DbSettle.FinalizeReceipt(dbs, false, r, DbVars.cashregister, userClockin, userSession, dbs.CreatedUTC, false, null, null);
                            if (rrFin.IsOk()) cntFin++;
                            else
                            {
                                cntErr++;
                                // errText starts null, and concatenating onto null yields the
                                // string, so the first failure needs no special case.
                                errText += $"Order #{r.Number}: {rrFin.GetText()}\n";
                            }
                        }
                    }

                    // Zero counts are dropped from the summary: 5 finalized, 1 error and 0 voided
                    // give "Auto Settle: finalized 5, errors 1", followed by the error lines.
                    result = new RR($"Auto Settle: {StrHelper.JoinNotNOE(", ", (cntFin != 0 ? $"finalized {cntFin}" : null), (cntErr != 0 ? $"errors {cntErr}" : null), (cntVod != 0 ? $"empty voided {cntVod}" : null) )}"
                         + (StrHelper.IsNotNOE(errText) ? "\n\nErrors:\n" + errText : null));
                }

                return result;
            }, typeof(DbLogin), true, null, (ex) => new RR(ex));

            // Copied out after the transaction finishes, whether or not it succeeded.
            busyReceipt = busyReceipt_;
            return rr;
        }
        #endregion
    }
}
