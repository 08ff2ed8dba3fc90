/*
 * Finalizes a guest split or an item transfer inside one database transaction. It removes dropped
 * receipts and items, numbers and saves every receipt in allReceipts, and can write an audit trail
 * comparing each item's previous receipt with its new one. For transfers it deactivates receipts
 * that DbVars.allreceipts does not already hold. Only after a successful transaction are
 * DbVars.allreceipts and DbVars.receipt replaced. Entries are removed from the caller's
 * prevRitemsMap as items are matched.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using JalsaLix.ApiContracts;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

#endregion

namespace StandardDataDb.Provider
{
    public static class DbSplit
    {
        public static RR FinalizeSplitAndTransfer(
            DbScope dbScope,
            Receipts currReceipt,
            IList<Receipts> allReceipts,
            IList<Receipts> receiptsToRemove,
            IList<RItems> ritemsToRemove,
            Users transferUser,
            FnNumbers fnnr,
            Boolean handleAuditTrail,
            Users exeUser,
            Dictionary<RItems, Receipts> prevRitemsMap)
        {
            // The body below runs against this new scope built from the caller's, not against the
            // caller's scope itself.
            dbScope = new DbScope(dbScope);
            // An empty receipt list ends the call before any transaction starts and returns an
            // error RR.
            if (allReceipts.IsNOE()) { return new RR("Orders are not set!", true); }

            // An exception in the body is turned into RR(ex), and DbVars.TryReloadAfterCrash is
            // passed as the recovery callback.
            var rr = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Only receipts with a non-empty id are marked Deleted. Unsaved receipts have
                // nothing stored to delete, so they are skipped.
                if (receiptsToRemove.IsNotNOE()) { foreach (var r in receiptsToRemove.Where(r => r.id != Guid.Empty)) { r.SetFinalized(dbs, Receipts.ReceiptStatus.Deleted, dbs.CreatedUTC); r.voideduser = DbVars.user; r.isbusy = false; r.SaveOrUpdate(dbs); } }
                if (ritemsToRemove.IsNotNOE()) { foreach (var i in ritemsToRemove.Where(i => i.id != Guid.Empty)) { i.SetVoidedStatus(RItems.RItemStatus.Deleted, null, null, dbs.CreatedUTC, DbVars.user); i.SaveOrUpdate(dbs); } }
                foreach (var r in allReceipts)
                {
                    if (fnnr == FnNumbers.Item_Transfer) // 559:FinalizeSplit
                    {
                        // A new transfer receipt gets a closed internal session for transferUser,
                        // used as both its session and lastsession. The session is saved before
                        // the receipt.
                        if (r.id == Guid.Empty && transferUser != null) { var ses1 = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, transferUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC); r.session = ses1; r.lastsession = ses1; ses1.Save(dbs); }
                    }
                    else
                    {
                        // In a split, every receipt is stamped with the transaction's creation
                        // time.
                        r.splitted = dbs.CreatedUTC;
                    }
                    // Only receipts without a number get the next one, taken from their clockin's
                    // eod.
                    if (r.nr == null) { r.SetNextNumber(dbs, r.clockin.eod, DbVars.CRNR); }
                    r.SaveOrUpdate(dbs);
                }
                if (handleAuditTrail)
                {
                    // This parent log entry is passed as the parent of every per-item entry below.
                    var secLogsSplit = SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, currReceipt, null, null, null, null, null, null, null, null, null, null, null, null, null, null, currReceipt.ri_total_qty, currReceipt.total_brutto, "C", null, exeUser);
                    //RItems RITEM VERSION + AUDIT TRAIL BEGIN
                    if (prevRitemsMap != null)
                    {
                        // Only active parent items are checked. Building the dictionary throws if
                        // one item sits in two receipts, and that exception becomes the error RR.
                        foreach (var currRitem in allReceipts.SelectMany(r => r.ritems).Where(i => i.IsActiveStatus && i.IsParent).ToDictionary(i => i, i => i.receipt).Keys)
                        {
                            var prevReceipt = prevRitemsMap.TryGetValueOrDefault(currRitem, null);
                            var newReceipt = currRitem.receipt;
                            if (prevReceipt != null)
                            {
                                // A MOVED entry is written only when the item's receipt changed.
                                // An unchanged item just leaves the map.
                                if (prevReceipt != newReceipt) { SecLogs.WriteLog(dbs, fnnr, secLogsSplit, DbVars.session, DbVars.CurrentClockin, prevReceipt, currRitem, null, null, null, null, currRitem.total_measure, "0.###", null, null, null, currRitem.total_brutto, "C", null, null, prevReceipt.ri_total_qty, prevReceipt.total_brutto, "C", null, exeUser, currRitem.TypeDisplay + " MOVED from " + prevReceipt.Number + " (" + prevReceipt.TabTagTableNrInfo + ") to " + newReceipt.Number + " (" + newReceipt.TabTagTableNrInfo + ")"); }
                                // Each matched item is removed, so only items that are no longer
                                // active parents stay in the map for the UNSPLIT pass.
                                prevRitemsMap.Remove(currRitem);
                            }
                            else
                            {
                                // An item missing from the map did not exist before the split, so
                                // it is logged as created.
                                SecLogs.WriteLog(dbs, fnnr, secLogsSplit, DbVars.session, DbVars.CurrentClockin, newReceipt, currRitem, null, null, null, null, currRitem.total_measure, "0.###", null, null, null, currRitem.total_brutto, "C", null, null, newReceipt.ri_total_qty, newReceipt.total_brutto, "C", null, exeUser, currRitem.TypeDisplay + " created by SPLIT");
                            }
                        }
                        // These leftover items are logged against their previous receipt, since
                        // they have no new one.
                        if (!prevRitemsMap.IsEmpty()) { foreach (var currRitem in prevRitemsMap.Keys) { var prevReceipt = prevRitemsMap.TryGetValueOrDefault(currRitem, null); var newReceipt = prevReceipt; SecLogs.WriteLog(dbs, fnnr, secLogsSplit, DbVars.session, DbVars.CurrentClockin, newReceipt, currRitem, null, null, null, null, currRitem.total_measure, "0.###", null, null, null, currRitem.total_brutto, "C", null, null, newReceipt.ri_total_qty, newReceipt.total_brutto, "C", null, exeUser, currRitem.TypeDisplay + " removed by UNSPLIT"); } }
                    }
                    //RItem VERSION + AUDIT TRAIL END
                }
                if (fnnr == FnNumbers.Item_Transfer) // 559:FinalizeSplit //--Cancel all other Receipts so that only the TransferReceipt is printed
                {
                    var receiptsToDeactivate = new List<Receipts>();
                    var receiptsToKeep = new List<Receipts>();
                    foreach (var newReceipt in allReceipts)
                    {
                        // Example: the global list holds A and B, and allReceipts holds A, B and
                        // C. Then C is deactivated and allReceipts becomes A and B.
                        if (DbVars.allreceipts.Any(r => r.id == newReceipt.id)) { receiptsToKeep.Add(newReceipt); } else { receiptsToDeactivate.Add(newReceipt); }
                    };
                    //-- deactivate new Receipts
                    DbRestaurant.DeactivateReceipts(dbs, receiptsToDeactivate);
                    allReceipts = receiptsToKeep;
                }
                return null;
            }, typeof(DbSplit), false, null, ex => new RR(ex), () => DbVars.TryReloadAfterCrash());
            // Global state changes only on success. On failure the shared lists stay as they were.
            if (rr.IsOk())
            {
                // Sorting by guestnr makes the lowest guest number the current receipt.
                DbVars.allreceipts = allReceipts.OrderBy(r => r.guestnr).ToList();
                DbVars.receipt = DbVars.allreceipts.FirstOrDefault();
            }
            return rr;
        }
    }
}
