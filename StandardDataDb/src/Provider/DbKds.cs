/*
 * Moves kitchen tickets and their items through bump, recall and per-item status changes in the
 * database. Every method wraps the caller's scope in a new DbScope and runs its body through
 * RunBodyTransaction, where an exception becomes an RR built from it. A change that goes through
 * returns an RR with a null message, false and the ticket, while rejected input returns an RR with
 * a message and true. Each change is stamped with the transaction's CreatedUTC and records the
 * acting register, user and exe user in the fields for that step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using StandardDataDb.Entities;

using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Provider
{
    public static class DbKds
    {
        public static RR BumpTicket(DbScope dbScope, KTickets kt, CashRegisters bumpCR, Users bumpUser, Users bumpExeUser)
        {
            dbScope = new DbScope(dbScope);
            // A null ticket is rejected before any transaction is opened.
            if (kt == null)
                return new RR("Ticket is not set", true);

            return dbScope.RunBodyTransaction<RR>(
                dbs =>
                {
                    RR rr = null;

                    // With a non-empty id, the ticket is reloaded so that the bumped check sees
                    // stored state and not the caller's copy. A ticket whose id is Guid.Empty
                    // skips the reload and is bumped as passed.
                    if (kt.id != Guid.Empty)
                    {
                        kt = KTickets.Get(dbs, kt.id, new[] { "@" });
                        if (kt == null)
                            rr = new RR("Ticket does not exist!", true);
                        else if (kt.IsBumpedStatus)
                            rr = new RR($"Ticket was already bumped on KDS #{kt.BumpedCrNr} ({kt.bumpedLocal:G})", true, kt);
                    }

                    // rr is still null only when no check failed, and kt is non-null on that path
                    // because a failed reload sets rr.
                    if (rr == null && kt != null)
                    {
                        kt.statusEnum = KTickets.KTicketStatus.Bumped;
                        kt.bumped = dbs.CreatedUTC;
                        kt.bumpedcr = bumpCR;
                        kt.bumpeduser = bumpUser;
                        kt.bumpedexeuser = bumpExeUser;

                        // SaveOrUpdate covers the Guid.Empty path, where the ticket was not loaded
                        // from the database.
                        kt.SaveOrUpdate(dbs);

                        rr = new RR(null, false, kt);
                    }

                    return rr;
                },
                typeof(DbKds), true, null, ex => new RR(ex));
        }

        public static RR RecallLastTicket(DbScope dbScope, CashRegisters bumpedTicketCR, CashRegisters recallCR, Users recallUser, Users recallExeUser)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction<RR>(
                dbs =>
                {
                    // Picks the most recently bumped ticket. Only Bumped status counts, the search
                    // is narrowed to one register when bumpedTicketCR is given, and rows are
                    // ordered by bumped descending with one taken. For example, tickets bumped at
                    // 10:01 and 10:05 on the same register yield the 10:05 one.
                    var q = dbs.QueryOver<KTickets>()
                        .Where(t => t.status == (int)KTickets.KTicketStatus.Bumped);
                        
                    if (bumpedTicketCR != null)
                        q.Where(t => t.bumpedcr == bumpedTicketCR);

                    KTickets kt = q
                        .OrderBy(t => t.bumped).Desc
                        .Take(1)
                        .SingleOrDefault();

                    // When no bumped ticket matches, nothing changes and the result still reports
                    // success with a null ticket.
                    if (kt != null)
                    {
                        kt.statusEnum = KTickets.KTicketStatus.Recalled;
                        kt.recalled = dbs.CreatedUTC;
                        kt.recalledcr = recallCR;
                        kt.recalleduser = recallUser;
                        kt.recalledexeuser = recallExeUser;

                        // Update is used because the ticket came from the query.
                        kt.Update(dbs);
                    }

                    return new RR(null, false, kt);
                },
                typeof(DbKds), true, null, ex => new RR(ex));
        }

        public static RR RecallTicket(DbScope dbScope, KTickets kt, CashRegisters recallCR, Users recallUser, Users recallExeUser)
        {
            dbScope = new DbScope(dbScope);
            // As in BumpTicket, a null ticket is rejected up front, and a non-empty id triggers a
            // reload.
            if (kt == null)
                return new RR("Ticket is not set", true);

            return dbScope.RunBodyTransaction<RR>(
                dbs =>
                {
                    RR rr = null;

                    if (kt.id != Guid.Empty)
                    {
                        kt = KTickets.Get(dbs, kt.id, new[] { "@" });
                        if (kt == null)
                            rr = new RR("Ticket does not exist!", true);
                        else if (!kt.IsBumpedStatus)
                            rr = new RR($"Ticket was already bumped on KDS #{kt.BumpedCrNr} ({kt.bumpedLocal:G})", true, kt);
                    }

                    // A ticket with an empty id is recalled as passed, with no status check.
                    if (rr == null && kt != null)
                    {
                        kt.statusEnum = KTickets.KTicketStatus.Recalled;
                        kt.recalled = dbs.CreatedUTC;
                        kt.recalledcr = recallCR;
                        kt.recalleduser = recallUser;
                        kt.recalledexeuser = recallExeUser;

                        kt.Update(dbs);

                        rr = new RR(null, false, kt);
                    }

                    return rr;
                },
                typeof(DbKds), true, null, ex => new RR(ex));
        }


        public static RR SetItems(DbScope dbScope, KTickets kt, IList<KRItems> kritemsToSet, KRItems.KRItemStatus setStatus,
            bool isRecall, CashRegisters setCR, Users setUser, Users setExeUser)
        {
            dbScope = new DbScope(dbScope);
            // Both guards run before the transaction: a null ticket, or an item list for which
            // IsNOE holds, returns an error at once.
            if (kt == null)
                return new RR("Ticket is not set", true);

            if (kritemsToSet.IsNOE())
                return new RR("No items", true);

            return dbScope.RunBodyTransaction<RR>(
                dbs =>
                {
                    RR rr = null;

                    // Unlike the other methods, this one always reloads the ticket by id through
                    // GetSplit, with no Guid.Empty shortcut.
                    kt = KTickets.GetSplit(dbs, kt.id, new[] { "*" });
                    // The checks run in order: missing ticket, items failing IsInit, then an
                    // already bumped ticket. The first failure becomes the result.
                    if (kt == null)
                        rr = new RR("Ticket does not exist!", true);
                    else if (!kt.kritems.IsInit())
                        rr = new RR("Ticket items are not set!", true);
                    else if (kt.IsBumpedStatus)
                        rr = new RR($"Ticket was already bumped on KDS #{kt.BumpedCrNr} ({kt.bumpedLocal:G})", true, kt);
                    else
                    {
                        // Requested items are matched to the reloaded ticket's items by id, so the
                        // stored entities are changed and not the caller's copies.
                        IList<KRItems> ktItemsToSet = kt.kritems.Where(i => kritemsToSet.Any(iToSet => iToSet.id == i.id)).ToList();
                        // Any requested id that is not on the ticket shrinks the match and fails
                        // this check. For example, 3 requested ids with 2 found gives 2 != 3. A
                        // request that repeats one id twice matches a single item, 1 != 2, and is
                        // rejected too.
                        if (ktItemsToSet.Count != kritemsToSet.Count)
                            rr = new RR("Ticket items are incorrect!", true);
                        else
                        {
                            // A setStatus other than Sent, Cooking or Prepared matches no branch,
                            // so the items are left untouched and the result still reports
                            // success.
                            foreach (KRItems i in ktItemsToSet)
                            {
                                // Sent always writes the recalledsent fields, whatever isRecall
                                // is.
                                if (setStatus == KRItems.KRItemStatus.Sent)
                                {
                                    i.statusEnum = setStatus;
                                    i.recalledsent = dbs.CreatedUTC;
                                    i.recalledsentcr = setCR;
                                    i.recalledsentuser = setUser;
                                    i.recalledsentexeuser = setExeUser;

                                    i.Update(dbs);
                                }
                                else if (setStatus == KRItems.KRItemStatus.Cooking)
                                {
                                    i.statusEnum = setStatus;
                                    // Only Cooking uses isRecall, to choose between the
                                    // recalledcooking and cooking fields.
                                    if (isRecall)
                                    {
                                        i.recalledcooking = dbs.CreatedUTC;
                                        i.recalledcookingcr = setCR;
                                        i.recalledcookinguser = setUser;
                                        i.recalledcookingexeuser = setExeUser;
                                    }
                                    else
                                    {
                                        i.cooking = dbs.CreatedUTC;
                                        i.cookingcr = setCR;
                                        i.cookinguser = setUser;
                                        i.cookingexeuser = setExeUser;
                                    }

                                    i.Update(dbs);
                                }
                                else if (setStatus == KRItems.KRItemStatus.Prepared)
                                {
                                    // Prepared writes the prepared fields regardless of isRecall.
                                    i.statusEnum = setStatus;
                                    i.prepared = dbs.CreatedUTC;
                                    i.preparedcr = setCR;
                                    i.prepareduser = setUser;
                                    i.preparedexeuser = setExeUser;

                                    i.Update(dbs);
                                }
                            }

                            // The reloaded ticket is returned, and its items list holds the same
                            // updated instances.
                            rr = new RR(null, false, kt);
                        }
                    }

                    return rr;
                },
                typeof(DbKds), true, null, ex => new RR(ex));
        }
    }
}
