/*
 * Runs the restaurant operations of a POS on top of an NHibernate-style session. The operations
 * cover waiter table areas, merging tables, moving orders between users, tables and tabs, opening
 * and releasing receipts, kitchen and receipt print stamps, cash drawer assignment, re-ordering,
 * and stock and out-of-stock flags. Every method replaces the passed scope with a new DbScope
 * built from it and returns early on failed preconditions. It then does its reads and writes
 * inside RunBodyTransaction, whose exceptionBody turns an exception into the return value. Shared
 * state is read from DbVars (logged-in user, session, clock-in, CRNR, startup values), and most
 * writes can add a SecLogs audit row in the same transaction.
 */
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion.Lambda;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.ExceptionServices;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System.Net.Http;
using StandardPure;
using System.Text.Json;


namespace StandardDataDb.Provider
{
    /// <summary>
    /// Has no fields, so every operation works only from its parameters, the DbVars statics and the
    /// database.
    /// </summary>
    public static class DbRestaurant
    {
        /// <summary>
        /// Changes which tables a user serves. With deskToAddRemove set, that one table is toggled
        /// in user.desks and modeString is ignored. Otherwise modeString switches the user between
        /// all areas and none. If both are null, the body writes nothing and returns null. Example:
        /// a user with tables {5, 7} and deskToAddRemove 7 ends with {5} and isalldesks false.
        /// </summary>
        public static RR SetWaiterArea(DbScope dbScope, Users user, string modeString, Desks deskToAddRemove, FnNumbers fnNr, bool handleAuditTrail = true, Users exeUser = null)
        {
            // The parameter is replaced with a new DbScope built from the caller's scope, and all
            // later work in the method goes through that new instance.
            dbScope = new DbScope(dbScope);

            if (!DbVars.IsLoggedIn)
            {
                return new RR("You must be logged in!", true);
            }

            // A null user, or one with the logged-in id, is swapped for the DbVars.user instance,
            // so the changes below are made on that object.
            if (user == null || user.id == DbVars.user.id)
            {
                user = DbVars.user; //should be the same anyway
            }

            // The toggle below reads and edits user.desks in memory, so an uninitialised
            // collection stops the call with an RR before any transaction starts.
            if (!EntityHelper.IsInit(user.desks))
            {
                return new RR("Internal error: user table collection is not initialized!", true);
            }

            RR retObj = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR retObj1 = null;

                // Editing another user is refused while that user has an active POS session
                // (Sessions.GetActiveCR). Editing oneself skips this check.
                if (user.id != DbVars.user.id)
                {
                    Sessions activeCRSession = Sessions.GetActiveCR(dbs, user);
                    if (activeCRSession != null)
                    {
                        retObj1 = new RR($"Cannot change active user. {user.name} is logged in on POS {activeCRSession.CRNR}", true);
                    }
                }

                // retObj1 stays null unless the session check blocked the change, so a successful
                // call returns null rather than a message.
                if (retObj1 == null)
                {
                    if (deskToAddRemove != null)
                    {
                        // Matches by id, not by reference, because the passed desk may be a
                        // different instance. Removing uses the collection's own instance found
                        // here.
                        Desks current = user.desks.FirstOrDefault(d => d.id == deskToAddRemove.id);

                        if (current != null)
                        {
                            user.desks.Remove(current);
                        }
                        else
                        {
                            user.desks.Add(deskToAddRemove);
                        }

                        // Any single-table change turns off the all-desks flag, including when a
                        // table was removed.
                        user.isalldesks = false;

                        user.Update(dbs);

                        if (handleAuditTrail)
                        {
                            // The audit text says Remove or Add according to whether the table was
                            // in the list before the toggle.
                            string fieldContains = $"{(current != null ? "Remove" : "Add")} table {deskToAddRemove.nr} to {user.name} area";

                            SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, deskToAddRemove.nr, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                        }
                    }
                    else if (modeString != null)
                    {
                        // Only the exact string "ALL" enables all areas, and any other non-null
                        // value disables them. The list is cleared either way, so the user ends
                        // with the all-desks flag set or with no tables at all.
                        user.isalldesks = (modeString == "ALL");
                        user.desks.Clear();

                        user.Update(dbs);

                        if (handleAuditTrail)
                        {
                            string fieldContains = $"{(user.isalldesks ? "Enable" : "Disable")} ALL areas for {user.name}";

                            SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, null, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                        }
                    }
                }

                return retObj1;
            },
            exceptionBody: (ex) => new RR(ex)
            );

            return retObj;
        }

        /// <summary>
        /// Attaches clickedDesk to masterDesk as a merged child table, or detaches it when
        /// masterDesk is null. Merging runs three checks in order, and each later check runs only
        /// while retObj1 is still null. The table must have no pending order, must not already be a
        /// child, and must have no children of its own. Unmerging has no checks and just clears the
        /// parent.
        /// </summary>
        public static RR MergeUnmergeTable(DbScope dbScope, Desks masterDesk, Desks clickedDesk, FnNumbers fnNr, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (!DbVars.IsLoggedIn)
            {
                return new RR("You must be logged in!", true);
            }

            // Only clickedDesk is required. masterDesk being null is what selects the unmerge path
            // below.
            if (clickedDesk == null)
            {
                return new RR("Internal error: table is not set!", true);
            }

            RR retObj = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR retObj1 = null;

                if (masterDesk != null)
                {
                    // A table with a pending receipt cannot be merged, since its order would end
                    // up under another table's master.
                    if (Receipts.IsPendingByDesk(dbs, clickedDesk))
                    {
                        retObj1 = new RR($"Table {clickedDesk.nr} has an active order!", true);
                    }

                    if (retObj1 == null)
                    {
                        // Reloads the desk so the parent test uses the stored row rather than the
                        // possibly stale clickedDesk. The fresh copy is then evicted from the
                        // session before clickedDesk is updated under the same id.
                        Desks freshDesk = clickedDesk.ReGet(dbs, "*");
                        if (freshDesk.parentdesk != null)
                        {
                            retObj1 = new RR($"Table {clickedDesk.nr} is already merged with other master table {freshDesk.parentdesk.nr}!", true);
                        }
                        dbs.Evict(freshDesk);
                    }

                    if (retObj1 == null)
                    {
                        // A table that is already a master of other tables cannot become a child,
                        // which keeps merges one level deep.
                        int childs = Desks.GetChildsCount(dbs, clickedDesk);
                        if (childs > 0)
                        {
                            retObj1 = new RR($"Table {clickedDesk.nr} has already {childs} merged tables!", true);
                        }
                    }

                    if (retObj1 == null)
                    {
                        // The audit row is written before the parent is set. Both are in one
                        // transaction, so a failure drops both.
                        if (handleAuditTrail)
                        {
                            string fieldContains = $"Merge table {clickedDesk.nr} with master table {masterDesk.nr}";

                            SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, clickedDesk.nr, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                        }

                        // Setting parentdesk to the master and updating is the whole merge. No
                        // field on masterDesk itself changes.
                        clickedDesk.parentdesk = masterDesk;
                        clickedDesk.Update(dbs);
                    }
                }
                else
                {
                    if (handleAuditTrail)
                    {
                        // The master's number is printed only when the parent reference is
                        // initialised, otherwise the text ends with an empty number.
                        string fieldContains = $"Unmerge table {clickedDesk.nr} from master table {(EntityHelper.IsInit(clickedDesk.parentdesk) ? clickedDesk.parentdesk.nr.ToString() : "")}";

                        SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, clickedDesk.nr, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                    }

                    // Unmerge clears the parent without looking at pending orders or at whether a
                    // parent was set at all.
                    clickedDesk.parentdesk = null;
                    clickedDesk.Update(dbs);
                }

                return retObj1;
            },
            exceptionBody: (ex) => new RR(ex)
            );

            return retObj;
        }

        /// <summary>
        /// Hands pending, not-busy receipts whose session belongs to fromUser over to toUser.
        /// transferTablesOnly picks the kind: true means only receipts at a desk, false means only
        /// tabs with no desk, null means both. transferTables and transferTabs narrow the set
        /// further as traced below. toUser must be clocked in, because each moved receipt gets
        /// toUser's active clock-in.
        /// </summary>
        public static RR TransferBetweenUsers(DbScope dbScope, Users fromUser, Users toUser, List<Receipts> transferTabs, List<Desks> transferTables, bool? transferTablesOnly, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            // This method checks DbVars.session directly instead of DbVars.IsLoggedIn.
            if (DbVars.session == null)
            {
                return new RR("You must be logged in!", true);
            }

            if (fromUser == null || toUser == null)
            {
                return new RR("Source or Destination User is not set!", true);
            }

            RR retObj = dbScope.RunBodyTransaction(dbs =>
            {
                RR retObj1;

                // Clock-ins are reloaded in this transaction so ActiveClockInOut reflects the
                // database, not a cached state.
                toUser.ReloadActiveClockins(dbs);
                if (toUser.ActiveClockInOut != null)
                {
                    // Busy receipts, which are open on some terminal, are never selected, so they
                    // stay with fromUser.
                    var qo = dbs.QueryOver<Receipts>().Where(r => r.status == (int)Receipts.ReceiptStatus.Pending && !r.isbusy);
                                            
                    Sessions As_session = null;
                    // The session alias lets the final query filter on the session's user, which
                    // is how receipts of fromUser are found.
                    qo.JoinAlias(r => r.session, () => As_session);

                    if (transferTablesOnly.HasValue)
                    {
                        if (transferTablesOnly.Value)
                        {
                            qo.Where(r => r.desk != null);
                        }
                        else
                        {
                            qo.Where(r => r.desk == null);
                        }
                    }

                    // Example: mode null, tables {T1}, tabs {R9} gives desk in {T1} OR id in {R9},
                    // and the tab block below is skipped because the table list is not empty. With
                    // mode true, only desk in tables applies. With mode false, the table list is
                    // ignored.
                    if (transferTables != null && transferTables.Count > 0)
                    {
                        if (!transferTablesOnly.HasValue || transferTablesOnly.Value)
                        {
                            if (!transferTablesOnly.HasValue && transferTabs != null && transferTabs.Count > 0)
                            {
                                var tabIds = transferTabs.Select(r => r.id).ToList();
                                qo.Where(NHibernate.Criterion.Restrictions.Or(NHibernate.Criterion.Restrictions.On<Receipts>(r => r.desk).IsIn(transferTables), NHibernate.Criterion.Restrictions.On<Receipts>(r => r.id).IsIn(tabIds)));
                            }
                            else
                            {
                                qo.WhereRestrictionOn(r => r.desk).IsIn(transferTables);
                            }
                        }
                    }

                    // The tab list applies on its own only when the mode is null with no tables,
                    // or when the mode is false. With mode true the tab list is ignored. If both
                    // lists are empty, every matching pending receipt of fromUser is moved.
                    if (transferTabs != null && transferTabs.Count > 0)
                    {
                        if ((!transferTablesOnly.HasValue && (transferTables == null || transferTables.Count == 0)) || transferTablesOnly == false)
                        {
                            var receiptIds = transferTabs.Select(r => r.id).ToList();
                            qo.WhereRestrictionOn(r => r.id).IsIn(receiptIds);
                        }
                    }

                    // Session and its cash register are fetched with the receipts because the loop
                    // reads rec.session.cashregister for each one.
                    IList<Receipts> recs = qo.Where(r => As_session.user == fromUser).Fetch(SelectMode.Fetch, r => r.session).Fetch(SelectMode.Fetch, r => r.session.cashregister).List<Receipts>();

                    if (recs != null && recs.Count > 0)
                    {
                        foreach (Receipts rec in recs)
                        {
                            // Each receipt gets its own new Internal session for toUser on the
                            // receipt's register, created Closed and stamped with the scope's
                            // CreatedUTC. Sessions are not shared between receipts.
                            Sessions transferedSession = new Sessions(Sessions.SessionType.Internal, rec.session.cashregister, toUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC);
                            transferedSession.Save(dbs);

                            rec.session = transferedSession; //useless, but Set it

                            rec.lastsession = transferedSession; //use lastsessions instead of comments - do not use changed/printed at all

                            // The active clock-in of toUser, loaded at the start of the body, is
                            // what ties the order to the new user's shift.
                            rec.clockin = toUser.ActiveClockInOut;

                            rec.Update(dbs);

                            if (handleAuditTrail)
                            {
                                string fieldContains = $"From '{fromUser.name}' -> To '{toUser.name}'";

                                // Tab_Transfer_Empl is logged only when transferTablesOnly is
                                // explicitly false. A null or true mode logs Table_Transfer_Empl
                                // even for tabs. The receipt's quantity and gross total are passed
                                // with the entry.
                                SecLogs.WriteLog(dbs, (transferTablesOnly.HasValue && transferTablesOnly.Value == false) ? FnNumbers.Tab_Transfer_Empl : FnNumbers.Table_Transfer_Empl, null, DbVars.session, DbVars.CurrentClockin, rec, null, null, null, fieldContains, null, null, null, null, null, null, null, null, null, null, rec.ri_total_qty, rec.total_brutto, "C", null, exeUser);
                            }
                        }

                        // The count in the message is the number of receipts updated. An empty
                        // result returns an RR with the flag true and writes nothing.
                        retObj1 = new RR($"{recs.Count} orders have been transferred", false);
                    }
                    else
                    {
                        retObj1 = new RR("No orders to transfer!", true);
                    }
                }
                else
                {
                    retObj1 = new RR($"{toUser.name} is not clocked in!", true);
                }

                return retObj1;
            },
            exceptionBody: ex => new RR(ex)
            );

            return retObj;
        }

        /// <summary>
        /// Moves pending purchase or refund receipts to another place. The source is a table,
        /// optionally limited to the receipts in deskReceiptsFrom, or a single tab given as
        /// receiptFrom. With deskTo set, the receipts move to that table. With deskTo null, table
        /// receipts become a tab described by receiptDescrTo. Busy receipts at either end stop the
        /// whole move before anything is written.
        /// </summary>
        public static RR MoveTableOrTab(DbScope dbScope, Desks deskFrom, List<Receipts> deskReceiptsFrom, Receipts receiptFrom, Desks deskTo, string receiptDescrTo, FnNumbers fnnr, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (DbVars.session == null)
            {
                return new RR("You must be logged in!", true);
            }

            // At least one source is needed. When both are given, the desk wins in the query
            // below.
            if (deskFrom == null && receiptFrom == null)
            {
                return new RR("Internal function error: no source table or tab!", true);
            }

            // A tab can only move to a table. A tab-to-tab move is refused here.
            if (receiptFrom != null && deskTo == null)
            {
                return new RR("Internal function error: no destination table for tab move!", true);
            }

            // Tables are compared by id, so two instances of the same table are also refused.
            if (deskFrom != null && deskTo != null && deskFrom.id == deskTo.id)
            {
                return new RR("Source and destination tables must be different!", true);
            }

            RR retObj = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR retObj1 = null;

                var qo = dbs.QueryOver<Receipts>().Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund) && r.status == (int)Receipts.ReceiptStatus.Pending);
                
                if (deskFrom != null)
                {
                    qo.Where(r => r.desk == deskFrom);

                    // A null or empty receipt list means every pending receipt at the source table
                    // is moved.
                    if (deskReceiptsFrom != null && deskReceiptsFrom.Count > 0)
                    {
                        var receiptIds = deskReceiptsFrom.Select(r => r.id).ToList();
                        qo.WhereRestrictionOn(r => r.id).IsIn(receiptIds);
                    }
                }
                else
                {
                    qo.Where(r => r.id == receiptFrom.id);
                }

                IList<Receipts> recs = qo.Fetch(SelectMode.Fetch, r => r.session).Fetch(SelectMode.Fetch, r => r.session.user).Fetch(SelectMode.Fetch, r => r.desk).List<Receipts>();

                // One busy source receipt aborts the move. The message names the user and POS of
                // the first receipt in the list. Returning here happens before any write.
                if (recs.IsNotNOE())
                {
                    if (recs.Any(r => r.isbusy))
                    {
                        retObj1 = new RR($"Source {(deskFrom != null ? "Table " + deskFrom.name : "Tab")} is used by {recs.First().UserName} (POS {recs.First().crnr})", true);
                        return retObj1;
                    }
                }

                if (recs.IsNotNOE())
                {
                    if (deskTo != null)
                    {
                        // Destination receipts are loaded with the same type and status filter,
                        // and a busy one aborts the move before any write.
                        IList<Receipts> recs_2 = dbs.QueryOver<Receipts>().Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund) && r.status == (int)Receipts.ReceiptStatus.Pending && r.desk == deskTo).Fetch(SelectMode.Fetch, r => r.session).Fetch(SelectMode.Fetch, r => r.session.user).List<Receipts>();

                        if (recs_2.IsNotNOE())
                        {
                            if (recs_2.Any(r => r.isbusy))
                            {
                                retObj1 = new RR($"Destination Table {deskTo.name} is used by {recs_2.First().UserName} (POS {recs_2.First().crnr})", true);
                                return retObj1;
                            }
                        }

                        // Audit rows are written before the changes, so they record the source
                        // desk and seat names as they were.
                        if (handleAuditTrail)
                        {
                            foreach (Receipts rec in recs)
                            {
                                string fieldContains = $"From {(deskFrom != null ? "TABLE" : "TAB")} '{(deskFrom != null ? rec.DeskAndSeatName : rec.descr)}' -> To TABLE '{deskTo.name}'";

                                SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, rec, null, null, null, fieldContains, null, null, null, null, null, null, null, null, null, null, rec.ri_total_qty, rec.total_brutto, "C", null, exeUser);
                            }
                        }

                        // Joining an occupied table merges the moved receipts into the destination
                        // group. Example: the destination has two receipts, the first with
                        // guestsqty 2 and max guestnr 2, and three receipts move in. guestsqty
                        // becomes 5 on all five receipts, and the moved ones get guestnr 3, 4 and
                        // 5.
                        if (recs_2.IsNotNOE())
                        {
                            Receipts firstAtDesk = recs_2.First();

                            int guestsqty = firstAtDesk.guestsqty + recs.Count; //sum with new count

                            // Guest numbers continue after the highest at the destination. When
                            // that group is part of a split, the highest number across the whole
                            // split is used instead, so new numbers do not collide with receipts
                            // of the split elsewhere.
                            int maxGuestNr = recs_2.Max(r => r.guestnr);

                            if (firstAtDesk.splitnr != null)
                            {
                                int maxGuestNrInSplit = Receipts.GetMaxGuestNr(dbs, firstAtDesk.splitnr.Value);
                                if (maxGuestNrInSplit > maxGuestNr)
                                {
                                    maxGuestNr = maxGuestNrInSplit;
                                }
                            }

                            foreach (Receipts db2rec in recs_2)
                            {
                                db2rec.guestsqty = guestsqty;
                                db2rec.Update(dbs);
                            }

                            // Moved receipts adopt the split number, session, lastsession and
                            // clock-in of the destination's first receipt, so they belong to
                            // whoever serves that table. splitted is set to the scope time. These
                            // changes are saved by the Update in the next loop.
                            foreach (Receipts dbrec in recs)
                            {
                                dbrec.guestnr = ++maxGuestNr;
                                dbrec.guestsqty = guestsqty;

                                dbrec.splitnr = firstAtDesk.splitnr; //keep the same
                                dbrec.splitted = dbs.CreatedUTC;
                                dbrec.session = firstAtDesk.session;
                                dbrec.lastsession = firstAtDesk.lastsession;
                                dbrec.clockin = firstAtDesk.clockin;
                            }
                        }

                        // Each moved receipt is updated once here, after all field changes above.
                        foreach (Receipts rec in recs)
                        {
                            rec.desk = deskTo;
                            rec.Update(dbs);
                        }

                        retObj1 = new RR($"Success: {recs.Count} orders have been moved", false);
                    }
                    else //Tab
                    {
                        // This branch runs only with a source table, because a tab source without
                        // deskTo was rejected earlier. Every moved receipt gets the same
                        // description and loses its desk.
                        foreach (var rec in recs)
                        {
                            if (handleAuditTrail)
                            {
                                string fieldContains = $"From TABLE '{rec.DeskAndSeatName}' -> To TAB '{receiptDescrTo}'";

                                SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, rec, null, null, null, fieldContains, null, null, null, null, null, null, null, null, null, null, rec.ri_total_qty, rec.total_brutto, "C", null, exeUser);
                            }

                            rec.descr = receiptDescrTo; //whatever is written on Tab
                            rec.desk = null;
                            rec.Update(dbs);
                        }

                        retObj1 = new RR($"Success: {recs.Count} orders have been moved", false);
                    }
                }
                else
                {
                    // No pending receipt matched the source, and nothing is written.
                    retObj1 = new RR("No orders to move!", true);
                }

                return retObj1;
            },
            exceptionBody: ex => new RR(ex)
            );

            return retObj;
        }


        /// <summary>
        /// Opens orders for work on this terminal. Receipts for one id or one desk are marked busy
        /// for userSession through Receipts.SetToBusyAndReturnThem, and pending ones get their
        /// totals recalculated. If nothing was found and creation is allowed, a new receipt is made
        /// instead. Found or created receipts leave the transaction through the captured variable
        /// receipts. The body itself returns only an error RR or null.
        /// </summary>
        public static RR_Entity<List<Receipts>> ActivateReceipts(DbScope dbScope, Clockins userClockin, Sessions userSession, Sessions startupReceiptLastSession, Guid? receiptIdOnly, Desks deskOnly, bool getFinalizedTotalForDeskOnly, bool createNewReceiptWhenNothingFound, Receipts.ReceiptType newReceiptType, PriceLevels newReceiptPriveLevel)
        {
            dbScope = new DbScope(dbScope);

            if (userSession == null)
            {
                return new RR_Entity<List<Receipts>>(null, "You must be logged in!", true);
            }
            // Both session and clock-in are required before any database work.
            if (userClockin == null)
            {
                return new RR_Entity<List<Receipts>>(null, "You must be clocked in!", true);
            }

            List<Receipts> receipts = null;
           
            RR errorRR = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The newest EOD record of type EOD must exist, and the clock-in must carry its
                // id. A clock-in from an earlier EOD is rejected. When both checks fail, both
                // messages are joined with a newline.
                Eods activeEOD = Eods.GetLast(dbs, Eods.EodType.EOD, true);

                bool noProperOpenEod = userClockin != null && userClockin.EodId != EntityHelper.GetId(activeEOD);

                if (activeEOD == null || noProperOpenEod)
                {
                    return new RR(StrHelper.JoinNotNOE("\n", new[] { activeEOD == null ? "No open EOD!" : null, noProperOpenEod ? $"User {userClockin.UserName} not clocked in!" : null }), true);
                }

                string errToThrow = null;

                Receipts.ReceiptStatus? excludedStatus1 = null;
                // Set when a receipt id or desk is given. Only then are existing receipts looked
                // up. With neither, receipts stays null and the new-receipt branch can run.
                bool receiptOpenError = receiptIdOnly != null || deskOnly != null;
                // For a desk-only lookup Pending is passed as excludedStatus1. With a receipt id,
                // no status is passed.
                if (receiptIdOnly == null && deskOnly != null)
                {
                    excludedStatus1 = Receipts.ReceiptStatus.Pending;
                }

                // Read from cached settings with a default of false. When true, pending receipts
                // that are opened are handed to the opening session and clock-in.
                bool ifReadyUseActiveUser = AppSetts.GetCachedBool("transfer_order_touserwhoopens", false);


                Receipts errReceipt = null;

                // errReceipt is filled by the call and is consulted only when no receipts came
                // back.
                receipts = receiptOpenError ? Receipts.SetToBusyAndReturnThem(dbs, receiptIdOnly, deskOnly, excludedStatus1, userSession, true, out errReceipt) : null;

                if (receipts.IsNotNOE())
                {
                    foreach (Receipts receipt in receipts.Where(r => r.IsPendingStatus))
                    {
                        //StartUp - for now, it is only in Tables progress control - control is removed on transfer
                        if (ifReadyUseActiveUser)
                        {
                            receipt.lastsession = userSession;
                            receipt.clockin = userClockin;
                        }

                        // Totals are recalculated and saved for each pending receipt, so the
                        // opened order carries current sums.
                        receipt.CalculateTotalsForRitemsReceiptAndUpdate(dbs);
                    }

                    // The finalized total for the desk's split goes into DbVars.allFinalizedTotal,
                    // based on the first receipt's splitnr. Nothing is set when that receipt has
                    // no split.
                    if (deskOnly != null && getFinalizedTotalForDeskOnly)
                    {
                        if (receipts[0].splitnr != null)
                        {
                            DbVars.allFinalizedTotal = Receipts.GetFinalizedTotal(dbs, receipts[0].splitnr.Value);
                        }
                    }
                }
                else if (errReceipt != null)
                {
                    // Online orders not yet acknowledged get a message about their origin status.
                    // Any other blocking receipt is reported as in use by its user and POS.
                    if (errReceipt.IsAnyOnlineOrginTypeNotAck)
                    {
                        errToThrow = $"{errReceipt.orgintypeEnum} order #{errReceipt.orginid} is {errReceipt.OrginStatusDisplay}...";
                    }
                    else
                    {
                        errToThrow = $"{errReceipt.TabTagTableNrInfo} is used by {errReceipt.UserName} (POS #{errReceipt.crnr})";
                    }
                }
                else if (createNewReceiptWhenNothingFound)
                {
                    // The new receipt takes its guest count and tag from DbVars startup values,
                    // plus the terminal number and the scope's creation time. Totals are
                    // calculated before the first save.
                    Receipts newReceipt = new Receipts(dbs
                                                        , newReceiptType
                                                        , newReceiptPriveLevel
                                                        , userSession
                                                        , userClockin
                                                        , deskOnly
                                                        , true
                                                        , DbVars.CRNR
                                                        , dbs.CreatedUTC
                                                        , startupReceiptLastSession
                                                        , false
                    ) { guestsqty = DbVars.StartupGuestsQty, descr = DbVars.StartupTag };

                    newReceipt.CalculateTotals();

                    newReceipt.Save(dbs);

                    // The startup customer and address are set only after the receipt has been
                    // saved in this transaction.
                    if (DbVars.StartupCustomer != null) //insert default customer and delivery address from PhoneOrdering
                    {
                        DbOrder.SetCustomer(dbs, newReceipt, DbVars.StartupCustomer, DbVars.StartupAddress, false);
                    }

                    receipts = new List<Receipts> { newReceipt };
                }
                // errToThrow is set only in the errReceipt branch, where receipts is empty, so an
                // error never comes back together with a list.
                if (errToThrow != null)
                {
                    return new RR(errToThrow, true);
                }
                return null;
            },
            exceptionBody: (ex) => new RR(ex)
            );

            List<Receipts> finalReceipts = null;

            // After the transaction, finished receipts get rp_changed set to the scope time and
            // rp_changed_qty raised by one. Only the in-memory objects change, because no save
            // call follows in this method.
            if (RRHelper.IsOk(errorRR))
            {
                if (receipts.IsNotNOE())
                {
                    foreach (Receipts receipt in receipts.Where(r => r.IsFinishedStatus))
                    {
                        receipt.rp_changed = dbScope.CreatedUTC; //to detect on PhoneOrdering
                        receipt.rp_changed_qty += 1;
                    }

                    finalReceipts = receipts;
                }
            }
            
            // The list is returned only when the body returned an OK result. Message and flag come
            // from errorRR through RRHelper.
            return new RR_Entity<List<Receipts>>(finalReceipts, RRHelper.GetText(errorRR), RRHelper.IsNotOk(errorRR));
        }

        /// <summary>
        /// Releases receipts taken by ActivateReceipts. Only busy receipts are touched: isbusy is
        /// cleared, lastopen can be stamped, and session and lastsession are swapped. Receipts also
        /// listed in emptyReceiptsToDelete and still pending are finalized, and all touched
        /// receipts are recalculated and saved. Returns true for empty input or success, and false
        /// when the body throws.
        /// </summary>
        public static bool DeactivateReceipts(DbScope dbScope, IList<Receipts> allreceipts, bool setLastOpen = false, List<Receipts> emptyReceiptsToDelete = null, Users voidedUser = null, bool clearSalesVars = false)
        {
            dbScope = new DbScope(dbScope);

            if (allreceipts.IsNOE())
            {
                return true;
            }

            // With clearSalesVars false, DbVars.TryReloadAfterCrash is passed as a rollback
            // action. With true, no rollback actions are passed.
            Action[] exceptionSpecificActions = clearSalesVars ? null : new Action[]
            {
                delegate
                {
                    DbVars.TryReloadAfterCrash(); //necesssary closing receipts in local stock
                }
            };

            bool retObj = dbScope.RunBodyTransaction(
                dbs =>
                {
                    // Clearing isbusy first means a second call with the same objects skips them,
                    // so the session swap is not reversed again.
                    foreach (Receipts receipt in allreceipts.Where(r => r.isbusy))
                    {
                        receipt.isbusy = false;

                        if (setLastOpen)
                        {
                            // lastopen is stamped only the first time, so an existing value is
                            // kept.
                            if (receipt.lastopen == null) //when it is not deleted
                            {
                                receipt.lastopen = dbs.CreatedUTC;
                            }
                        }

                        //keep both 'session' and 'lastsession': move 'lastsession' to 'session' field, and move 'session' to 'lastsession' - useless, but make sense
                        Sessions temp = receipt.session;
                        // Example: session A (the opening session) and lastsession B become
                        // session B and lastsession A.
                        receipt.session = receipt.lastsession;
                        receipt.lastsession = temp;


                        // Membership is tested by id. A listed receipt that is no longer pending
                        // is released but not finalized.
                        if (emptyReceiptsToDelete.IsNotNOE() && emptyReceiptsToDelete.Any(dr => dr.id == receipt.id) && receipt.IsPendingStatus)
                        {
                            // The status comes from GetVoidedOrDeletedStatus and the finalize time
                            // is the scope's CreatedUTC. Only voideduser is set afterwards.
                            Receipts.ReceiptStatus finalizeStatus = receipt.GetVoidedOrDeletedStatus();
                            receipt.SetFinalized(dbs, finalizeStatus, dbs.CreatedUTC);

                            receipt.voideduser = voidedUser; //only this, DO NOT SetDelete(voidedUser) or SetVoided(voidedUser);
                        }

                        // Totals are recalculated after any finalization so the saved row matches
                        // its final status.
                        receipt.CalculateTotals();

                        receipt.SaveOrUpdate(dbs);
                    }
                    return true;

                },
                exceptionBody: ex =>
                {
                    return false;
                },
                rollbackActions: exceptionSpecificActions
            );

            // ClearAll runs after the transaction whatever its outcome, with both flags false.
            if (clearSalesVars)
            {
                DbVars.ClearAll(false, false); //clear Language, Printer names, etc.
            }

            return retObj;
        }

        /// <summary>
        /// Records that items were printed by stamping printedUTC on them, on the matching receipt
        /// fields and, for some lists, on child items. There are five lists: kitchen void, kitchen
        /// change, kitchen new, receipt-printer void and receipt-printer change. Kitchen tickets
        /// and their items are saved afterwards. Returns true at once when every list is empty, and
        /// false when the body throws, with TryReloadAfterCrash as the rollback action.
        /// </summary>
        public static bool SetKitchenPrintedAndCreateKitchenTickets(DbScope dbScope, DateTime printedUTC, IList<KTickets> kitchenTicketsToSave, IList<RItems> kprintedRItems, IList<RItems> kprintedVoidRItems, IList<RItems> kprintedChangeRItems, IList<RItems> rprintedVoidRItems, IList<RItems> rprintedChangeRItems, bool reSendKitchen = false)
        {
            dbScope = new DbScope(dbScope);

            if (kitchenTicketsToSave.IsNOE() && kprintedRItems.IsNOE() && kprintedVoidRItems.IsNOE() && kprintedChangeRItems.IsNOE() && rprintedVoidRItems.IsNOE() && rprintedChangeRItems.IsNOE())
            {
                return true;
            }

            return dbScope.RunBodyTransaction(
                dbs =>
                {
                    // Receipts are collected here and updated once at the end, even when items
                    // from several lists touch the same receipt.
                    HashSet<Receipts> receiptsToUpdate = new HashSet<Receipts>();

                    if (kprintedVoidRItems.IsNotNOE())
                    {
                        // Kitchen lists are grouped by receipt id, and the receipt object is taken
                        // from the first item of each group.
                        foreach (var gr in kprintedVoidRItems.GroupBy(i => i.ReceiptId))
                        {
                            Receipts rec = gr.First().receipt;
                            rec.voidkitchenprinted = printedUTC;
                            receiptsToUpdate.Add(rec);

                            foreach (RItems item in gr)
                            {
                                item.voidkitchenprinted = printedUTC;
                                item.Update(dbs);

                                if (EntityHelper.IsInit(item.childritems))
                                {
                                    // A void print reaches child items marked for kitchen print
                                    // that are voided and were already sent to the kitchen.
                                    // Children never sent there are not stamped.
                                    foreach (RItems child in item.childritems.Where(c => c.iskitchenprint && c.IsVoidedStatus && c.kitchenprinted != null))
                                    {
                                        child.voidkitchenprinted = printedUTC;
                                        child.Update(dbs);
                                    }
                                }
                            }
                        }
                    }

                    if (kprintedChangeRItems.IsNotNOE())
                    {
                        foreach (var gr in kprintedChangeRItems.GroupBy(i => i.ReceiptId))
                        {
                            Receipts rec = gr.First().receipt;
                            rec.changekitchenprinted = printedUTC;
                            receiptsToUpdate.Add(rec);

                            foreach (var item in gr)
                            {
                                item.changekitchenprinted = printedUTC;
                                item.Update(dbs);

                                if (EntityHelper.IsInit(item.childritems))
                                {
                                    // A changed parent picks up two kinds of kitchen children.
                                    // Voided ones already sent but not yet void-printed get the
                                    // void and change-void stamps. Active ones never sent get the
                                    // kitchen and change-add stamps. The receipt gets the matching
                                    // change-add or change-void stamp.
                                    foreach (RItems child in item.childritems.Where(c => c.iskitchenprint && ((c.IsVoidedStatus && c.kitchenprinted != null && c.voidkitchenprinted == null) || (c.IsActiveStatus && c.kitchenprinted == null))))
                                    {
                                        child.changekitchenprinted = printedUTC;

                                        if (child.IsActiveStatus)
                                        {
                                            child.kitchenprinted = printedUTC;

                                            child.changeaddkitchenprinted = printedUTC;
                                            rec.changeaddkitchenprinted = printedUTC;
                                        }
                                        else if (child.IsVoidedStatus)
                                        {
                                            child.voidkitchenprinted = printedUTC;

                                            child.changevoidkitchenprinted = printedUTC;
                                            rec.changevoidkitchenprinted = printedUTC;
                                        }

                                        child.Update(dbs);
                                    }
                                }
                            }
                        }
                    }

                    if (kprintedRItems.IsNotNOE())
                    {
                        foreach (var gr in kprintedRItems.GroupBy(i => i.ReceiptId))
                        {
                            Receipts rec = gr.First().receipt;
                            rec.kitchenprinted = printedUTC;
                            receiptsToUpdate.Add(rec);

                            foreach (var item in gr)
                            {
                                item.kitchenprinted = printedUTC;
                                item.Update(dbs);

                                if (EntityHelper.IsInit(item.childritems))
                                {
                                    // With reSendKitchen, active kitchen children that were
                                    // already printed are stamped again. Otherwise only children
                                    // never sent get the stamp.
                                    foreach (RItems child in item.childritems.Where(c => c.iskitchenprint && (c.IsActiveStatus && (reSendKitchen || c.kitchenprinted == null))))
                                    {
                                        child.kitchenprinted = printedUTC;
                                        child.Update(dbs);
                                    }
                                }
                            }
                        }
                    }

                    // Receipt-printer lists are not grouped. The receipt is added for every item,
                    // and the set keeps repeat adds of the same object once.
                    if (rprintedVoidRItems.IsNotNOE())
                    {
                        foreach (RItems rprintedVoidRItem in rprintedVoidRItems)
                        {
                            Receipts rec = rprintedVoidRItem.receipt;
                            rprintedVoidRItem.voidprinted = printedUTC;
                            rprintedVoidRItem.Update(dbs);

                            rec.voidprinted = printedUTC;
                            receiptsToUpdate.Add(rec);
                        }
                    }

                    if (rprintedChangeRItems.IsNotNOE())
                    {
                        foreach (RItems rprintedChangeRItem in rprintedChangeRItems)
                        {
                            Receipts rec = rprintedChangeRItem.receipt;
                            rprintedChangeRItem.changeprinted = printedUTC;
                            // changeprintedvid copies changedvid, recording which change value the
                            // printed slip reflected.
                            rprintedChangeRItem.changeprintedvid = rprintedChangeRItem.changedvid;
                            rprintedChangeRItem.Update(dbs);

                            rec.changeprinted = printedUTC;
                            receiptsToUpdate.Add(rec);
                        }
                    }

                    // Receipts are updated after all item loops, so each receipt's stamps from
                    // every list are written in one update.
                    if (receiptsToUpdate.IsNotNOE())
                    {
                        foreach (Receipts rec in receiptsToUpdate)
                        {
                            rec.Update(dbs);
                        }
                    }

                    if (kitchenTicketsToSave.IsNotNOE())
                    {
                        foreach (KTickets ticket in kitchenTicketsToSave)
                        {
                            // Each ticket is saved before its kitchen items.
                            ticket.Save(dbs);

                            foreach (KRItems kritem in ticket.kritems)
                            {
                                kritem.Save(dbs);
                            }
                        }
                    }

                    return true;
                },
                exceptionBody: (ex) =>
                {
                    return false;
                },
                rollbackActions: new Action[]
                {
                    delegate
                    {
                        DbVars.TryReloadAfterCrash(); //necesssary because receipt is still pending and items are not set to kitchen printed
                    }
                }
            );
        }

        /// <summary>
        /// Assigns a cash drawer to a user's active clock-in for FnNumbers.CashDrawer_Assign, or
        /// clears it for CashDrawer_Unassign. Any other fnNr leaves retObj1 null and changes
        /// nothing. Assigning needs a chosen option, no drawer already on this clock-in, and no
        /// other open clock-in holding the same option on the same register. A null user means the
        /// logged-in user.
        /// </summary>
        public static RR AssignUnassignCashDrawer(DbScope dbScope, FnNumbers fnNr, Users user, Clockins.DrawerOption? drawerOption, CashRegisters drawerCR, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (!DbVars.IsLoggedIn)
            {
                return new RR("You must be logged in!", true);
            }

            if (user == null)
            {
                user = DbVars.user;
            }

            // A public drawer is never tied to a register. Because drawerCR becomes null, the
            // clash query below is skipped for it.
            if (drawerOption == Clockins.DrawerOption.PublicCashDrawer)
            {
                drawerCR = null;
            }

            RR retObj = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR retObj1 = null;

                // Changing another user's drawer is refused while that user has an active POS
                // session.
                if (user.id != DbVars.user.id)
                {
                    Sessions activeCRSession = Sessions.GetActiveCR(dbs, user);
                    if (activeCRSession != null)
                    {
                        retObj1 = new RR($"Cannot change active user. {user.name} is logged in on POS {activeCRSession.CRNR}", true);
                    }
                }

                if (retObj1 == null)
                {
                    // Clock-ins are reloaded in the transaction before IsClockedIn and
                    // ActiveClockInOut are read.
                    user.ReloadActiveClockins(dbs);

                    if (user.IsClockedIn)
                    {
                        Clockins clk = user.ActiveClockInOut;

                        if (fnNr == FnNumbers.CashDrawer_Assign)
                        {
                            if (drawerOption == null)
                            {
                                retObj1 = new RR($"New cash drawer has not been selected!", true);
                            }
                            else if (clk.draweroption != null)
                            {
                                retObj1 = new RR($"Unassign current cash drawer first!", true);
                            }
                            else
                            {
                                Clockins clkOfSelectedDrawer = null;
                                if (drawerCR != null)
                                {
                                    // Looks for one open ClockInOut clock-in holding the same
                                    // option on the same register. The user's own clock-in cannot
                                    // match, since its option was checked to be null above.
                                    clkOfSelectedDrawer = dbs.QueryOver<Clockins>().Where(c => c.type == (int)Clockins.ClockinType.ClockInOut && c.ended == null && c.draweroption == (int)drawerOption.Value && c.drawercr == drawerCR).Fetch(SelectMode.Fetch, c => c.user).Take(1).SingleOrDefault();
                                }

                                // The display text is made from the enum name through SpaceULcase
                                // and is used in both the log and the message.
                                string drawerOptionDescrAfter = drawerOption.ToString().SpaceULcase();

                                if (clkOfSelectedDrawer == null)
                                {
                                    clk.draweroptionEnum = drawerOption;
                                    clk.drawercr = drawerCR;

                                    clk.Update(dbs);

                                    if (handleAuditTrail)
                                    {
                                        string fieldContains = drawerOptionDescrAfter;

                                        // The option's integer value is logged next to its text.
                                        SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, (int)drawerOption.Value, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                                    }

                                    retObj1 = new RR($"{user.name} has been assigned to {drawerOptionDescrAfter} (POS: {(drawerCR != null ? drawerCR.name : "ALL")})");
                                }
                                else
                                {
                                    retObj1 = new RR($"{drawerOptionDescrAfter} is assigned to {clkOfSelectedDrawer.UserName}!", true);
                                }
                            }
                        }
                        else if (fnNr == FnNumbers.CashDrawer_Unassign)
                        {
                            if (clk.draweroptionEnum == null)
                            {
                                retObj1 = new RR($"{user.name} has no cash drawer assigned!", true);
                            }
                            else
                            {
                                // The old description is captured before the fields are cleared,
                                // because the log and the message both need it.
                                string drawerOptionDescrBefore = clk.draweroptionEnum.Value.ToString().SpaceULcase();

                                if (handleAuditTrail)
                                {
                                    string fieldContains = drawerOptionDescrBefore;

                                    SecLogs.WriteLog(dbs, fnNr, null, DbVars.session, DbVars.CurrentClockin, null, null, null, null, fieldContains, clk.draweroption, null, null, null, null, null, null, null, null, null, null, null, null, null, exeUser);
                                }

                                // The message is built before drawercr is cleared, so it still
                                // shows the old register name, or ALL when there was none.
                                retObj1 = new RR($"{user.name} has been unassigned from {drawerOptionDescrBefore} (POS: {(clk.drawercr != null ? clk.drawercr.name : "ALL")})");

                                clk.draweroptionEnum = null;
                                clk.drawercr = null;

                                clk.Update(dbs);
                            }
                        }
                    }
                    else
                    {
                        retObj1 = new RR($"{user.name} is not clocked in!", true);
                    }
                }

                return retObj1;
            },
            exceptionBody: (ex) => new RR(ex.ToString(), true)
            );

            // DbEvents.OnUserAssignCashDrawer is raised only after an OK result and only when user
            // is DbVars.user (compared with ==), which includes the null-user case because user
            // was replaced earlier.
            if (RRHelper.IsOk(retObj))
            {
                if (user == DbVars.user) //only for active user
                {
                    DbEvents.OnUserAssignCashDrawer(null, null); //it should rasie OnCalcTotals which reload info under table buttons
                }
            }

            return retObj;
        }

        /// <summary>
        /// Creates a new pending, not-busy receipt on the current session, clock-in and terminal.
        /// It copies the old receipt's type, price level, desk, tag, guest count, guest number,
        /// customer and address. DbOrder.ReOrderItems then copies the old items, optionally
        /// refreshing prices. The returned RR carries the new receipt. Voided or deleted receipts
        /// cannot be re-ordered.
        /// </summary>
        public static RR ReOrderReceipt(DbScope dbScope, Receipts oldReceipt, bool refreshPrices, bool handleAuditTrail = true, StandardDataDb.Entities.Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (!DbVars.IsLoggedIn)
            {
                return new RR("You must be logged in!", true);
            }

            if (!DbVars.user.IsClockedIn)
            {
                return new RR("You must be clocked in!", true);
            }

            if (oldReceipt == null)
            {
                return new RR("Order is not set!", true);
            }

            if (oldReceipt.IsVoidedOrDeletedStatus)
            {
                return new RR("Cannot re-order Voided or Deleted order!", true);
            }

            return dbScope.RunBodyTransaction<RR>(dbs =>
                {
                    //it doesn't mather if receipt is from any session
                    Receipts newReceipt = new Receipts(dbs, oldReceipt.typeEnum, oldReceipt.pricelvl, DbVars.session, DbVars.user.ActiveClockInOut, oldReceipt.desk, true, DbVars.CRNR)
                    {
                        statusEnum = Receipts.ReceiptStatus.Pending,
                        isbusy = false,

                        descr = oldReceipt.descr, //tag
                        guestsqty = oldReceipt.guestsqty,
                        guestnr = oldReceipt.guestnr
                        //... do not copy 'functionupdated' and 'lastfunction'

                    }.SetCustomerAndAddress(null, null, oldReceipt);

                    // The new receipt is saved before its items are copied onto it.
                    newReceipt.Save(dbs);

                    // The old receipt's items are passed as a list, so ritems must be loadable in
                    // this transaction.
                    DbOrder.ReOrderItems(dbs, newReceipt, oldReceipt, oldReceipt.ritems.ToList(), refreshPrices, FnNumbers.Receipt_ReOrder, handleAuditTrail, exeUser);

                    return new RR(null, false, newReceipt);
                },
                exceptionBody: ex => new RR(ex)
            );
        }

        #region StockQty
        /// <summary>
        /// Sets an article's stock quantity, where a null quantity means the article is not
        /// stock-tracked. Nothing is written when the tracking flag already matches the quantity's
        /// nullness and the quantity is unchanged. Example: isstock true with 5 set to 5 does
        /// nothing. Set to 8 it takes the first branch. Set to null it takes the second branch,
        /// with isstock false.
        /// </summary>
        public static RR SetArticleStockQty(DbScope dbScope, Articles article, decimal? articleQtySum, bool handleAuditTrail = true, StandardDataDb.Entities.Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (article == null)
            {
                return new RR("Item is not set", true);
            }

            return dbScope.RunBodyTransaction<RR>(dbs =>
            {
                article = article.ReGet(dbs, "@"); //make sure (safety check) to ReGet it here, instead of Evicting from DbScope Session, which is a shared session

                // If the reload finds no article, nothing is written and null is returned.
                if (article != null)
                {
                    if (((article.isstock == true) != (articleQtySum != null)) || (article.QtySum != articleQtySum))
                    {
                        // Old and new quantities are logged with the format string "0.###".
                        if (handleAuditTrail)
                        {
                            new SecLogs(FnNumbers.Item_Qty_Edit, DbVars.session, DbVars.CurrentClockin, null, exeUser)
                            {
                                article = article,

                                avaluestr = "(current qty)",
                                avaluedec = article.QtySum,
                                avaluedecformat = "0.###",

                                bvaluestr = "(new qty)",
                                bvaluedec = articleQtySum,
                                bvaluedecformat = "0.###"
                            }.Save(dbs);
                        }

                        // When tracking stays the same, only the quantity changes, and it is
                        // stored through StockQty.SetGlobalQty using QtyInStock.
                        if (((article.isstock == true) == (articleQtySum != null)))
                        {
                            article.QtySum = articleQtySum;
                            StockQty.SetGlobalQty(dbs, article, article.QtyInStock);
                        }
                        else
                        {
                            article.isstock = articleQtySum != null; //if() needed for Eager-Preload

                            article.QtySum = articleQtySum;
                            article.Update(dbs); //because we can get new value from article.QtyInStock immediately after
                        }
                    }
                }

                // Returns null both when the value changed and when nothing needed to change.
                return null;

            },
            exceptionBody: ex => new RR(ex),
            rollbackActions: new Action[]
            {
                delegate
                {
                    DbVars.TryReloadAfterCrash(); //necesssary closing receipts in local stock
                }
            }
            );
        }

        /// <summary>
        /// Turns off stock tracking for all articles at once. One SQL UPDATE sets isstock false on
        /// every non-deleted stock article, returning the changed names through OUTPUT
        /// INSERTED.name. A DELETE then removes every row of the StockQty table. The audit row
        /// lists the sorted names joined with "; " and stores their count.
        /// </summary>
        public static RR ClearAllArticleStockQty(DbScope dbScope, bool handleAuditTrail = true, StandardDataDb.Entities.Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Parameters are bound by name. The utc value is the scope's creation time, and in
                // the shown SQL text only the fragment from SQL_ForVidAdd1ModifiedUTC can refer to
                // it.
                IList<string> itemNames = dbs.CreateSQLQuery($"UPDATE {Articles.TableName} SET isstock = :anewstock, {RawBaseEntity.SQL_ForVidAdd1ModifiedUTC()} OUTPUT INSERTED.name WHERE isstock = :aoldstock AND isdeleted = :del").SetParameter<bool>("anewstock", false).SetParameter<bool>("aoldstock", true).SetParameter<bool>("del", false).SetParameter<DateTime>("utc", dbs.CreatedUTC).List<string>();

                // The delete has no WHERE clause, so quantity rows go for every article, deleted
                // ones included.
                dbs.CreateSQLQuery($"DELETE FROM {StockQty.TableName}").ExecuteUpdate();

                if (handleAuditTrail)
                {
                    new SecLogs(FnNumbers.Item_Qty_ClearAll, DbVars.session, DbVars.CurrentClockin, null, exeUser, StrHelper.JoinNotNOE("; ", itemNames?.OrderBy(s => s))) { tvalueint = itemNames.Count, tvaluestr = "Items Count" }.Save(dbs);
                }

                return null;

            },
            exceptionBody: ex => new RR(ex),
            rollbackActions: new Action[]
            {
                delegate
                {
                    DbVars.TryReloadAfterCrash(); //necesssary closing receipts in local stock
                }
            }
            );
        }
        #endregion

        #region OutOfStockProperty
        /// <summary>
        /// Sets a menu item's out-of-stock flag, which may be null, and can log the old and new
        /// values as yes/no text. The update runs even when the value is unchanged.
        /// </summary>
        public static RR SetMenuItemOutOfStock(DbScope dbScope, MenuItems menuItem, bool? isOutOfStock, bool handleAuditTrail = true, StandardDataDb.Entities.Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (menuItem == null)
            {
                return new RR("Menu Item is not set", true);
            }

            return dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                {
                    new SecLogs(FnNumbers.MenuItem_OutOfStock_Edit, DbVars.session, DbVars.CurrentClockin, null, exeUser)
                    {
                        // The audit row is tied to the menu item's article, not to the menu item
                        // itself.
                        article = menuItem.article,

                        avaluestr = "(current Out Of Stock = " + MathHelper.ToYesNoString(menuItem.isoutofstock) + ")",

                        bvaluestr = "(new Out Of Stock = " + MathHelper.ToYesNoString(isOutOfStock) + ")"

                    }.Save(dbs);
                }

                menuItem.isoutofstock = isOutOfStock;
                menuItem.Update(dbs);

                return null;
            },
            exceptionBody: ex => new RR(ex),
            rollbackActions: new Action[]
            {
                delegate
                {
                    DbVars.TryReloadAfterCrash(); //necesssary closing receipts in local stock
                }
            }
            );
        }

        /// <summary>
        /// Clears the out-of-stock flag on every menu item where it is true, setting it to NULL
        /// rather than false. Names come back through OUTPUT INSERTED.name, and the audit row
        /// stores the sorted names and their count.
        /// </summary>
        public static RR ClearAllMenuItemOutOfStock(DbScope dbScope, bool handleAuditTrail = true, StandardDataDb.Entities.Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Rows whose flag is false or already null are not matched, so their modified data
                // stays unchanged.
                IList<string> itemNames = dbs.CreateSQLQuery($"UPDATE {MenuItems.TableName} SET isoutofstock = NULL, {RawBaseEntity.SQL_ForVidAdd1ModifiedUTC()} OUTPUT INSERTED.name WHERE isoutofstock = :aoldstock").SetParameter<bool>("aoldstock", true).SetParameter<DateTime>("utc", dbs.CreatedUTC).List<string>();

                if (handleAuditTrail)
                {
                    new SecLogs(FnNumbers.MenuItem_OutOfStock_ClearAll, DbVars.session, DbVars.CurrentClockin, null, exeUser, StrHelper.JoinNotNOE("; ", itemNames?.OrderBy(s => s))) { tvalueint = itemNames.Count, tvaluestr = "Menu Items Count" }.Save(dbs);
                }

                return null;

            },
            exceptionBody: ex => new RR(ex),
            rollbackActions: new Action[]
            {
                delegate
                {
                    DbVars.TryReloadAfterCrash(); //necesssary closing receipts in local stock
                }
            }
            );
        }
        #endregion
    }
}
