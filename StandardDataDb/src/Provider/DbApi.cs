/*
 * Moves receipts that come from an external origin through their lifecycle in the database.
 * BringPreOrderReceipts turns due pre-orders into pending receipts and attaches them to a session,
 * a clock-in and a number sequence. GetNotAcknowledgedReceipts lists receipts that still await
 * acknowledgement, and the two Acknowledge methods mark them acknowledged by origin id or origin
 * guid. Each method wraps the incoming DbScope in a new DbScope and runs its work through RunBody
 * or RunBodyTransaction, turning exceptions into an RR built from the exception, or into null for
 * the query.
 */
using JalsaLix.ApiContracts;
using NHibernate;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.Receipts;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace StandardDataDb.Provider
{
  public static class DbApi
  {
    /// <summary>
    /// Activates the pre-orders of one origin type that fall due within bringMinutes of currClock.
    /// It returns an RR with the count activated, an RR with a message when apiUser fails IsInit,
    /// or null when no receipt was due.
    /// </summary>
    public static RR BringPreOrderReceipts(DbScope dbScope, DateTime currClock, int bringMinutes, Users apiUser, UserJobs apiUserJob, ReceiptOrginType receiptOrginType)
    {
      dbScope = new DbScope(dbScope);

      if (!apiUser.IsInit())
      {
        return new RR(string.Format("{0} user not set", receiptOrginType.ToString().SpaceULcase()), true);
      }

      // Pre-order times are compared against this UTC value. For example, currClock 10:00 at UTC+2
      // with bringMinutes 30 gives 08:30 UTC, so every pre-order due at or before 08:30 UTC is
      // picked up.
      var bringTimeUTC = currClock.ToUniversalTime().AddMinutes(bringMinutes);

      return dbScope.RunBodyTransaction(dbs =>
      {
        RR ret = null;

        // OUTPUT INSERTED.id makes the status flip and the id collection one statement, so exactly
        // the rows moved from PreOrder to Pending come back. Busy rows and rows with a null
        // preordered are left alone.
        var sql = "UPDATE " + Receipts.TableName + " SET status = :rnewstat, modified = :utc OUTPUT INSERTED.id WHERE status = :roldstat AND isbusy = :busy AND preordered is not null AND preordered <= :predate AND orgintype = :orgtype";
        var ipids = dbs.CreateSQLQuery(sql).SetParameter("rnewstat", (int)ReceiptStatus.Pending)
                                          .SetParameter("utc", dbs.CreatedUTC)
                                          .SetParameter("roldstat", (int)ReceiptStatus.PreOrder)
                                          .SetParameter("busy", false)
                                          .SetParameter("predate", bringTimeUTC)
                                          .SetParameter("orgtype", (int)receiptOrginType)
                                          .List<Guid>();

        if (ipids.IsNotNOE())
        {
          // One closed internal session on the current cash register is saved and shared by every
          // receipt activated in this batch.
          var ses = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, apiUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC);
          ses.Save(dbs);

          Clockins iu_clkinout = null;
          // When ReloadActiveClockins returns false, a fresh clock-in is created for apiUser and
          // apiUserJob; otherwise the user's ActiveClockInOut is reused.
          if (!apiUser.ReloadActiveClockins(dbs))
          {
            iu_clkinout = DbLogin.CreateUserClockin_RAW(dbs, null, Eods.EodType.EOD, Clockins.ClockinType.ClockInOut, ses, apiUser, apiUserJob);
          }
          else
          {
            iu_clkinout = apiUser.ActiveClockInOut;
          }

          IList<Receipts> recs = dbs.QueryOver<Receipts>().WhereRestrictionOn(r => r.id).IsIn(ipids.ToList()).List();

          foreach (var rec in recs)
          {
            rec.clockin = iu_clkinout;
            rec.session = ses;
            // Numbering uses the eod of the chosen clock-in, so iu_clkinout must be non-null here.
            rec.SetNextNumber(dbs, iu_clkinout.eod, DbVars.CRNR, true);
          }
          ret = new RR($"{recs.Count} pre-orders have been activated", false);
        }
        return ret;
      }, typeof(DbApi), true, null, ex => new RR(ex));
    }

    /// <summary>
    /// This read runs without a transaction, and on error it returns null rather than an empty
    /// list.
    /// </summary>
    public static IList<Receipts> GetNotAcknowledgedReceipts(DbScope dbScope, ReceiptOrginType receiptOrginType)
    {
      dbScope = new DbScope(dbScope);

      var ret = dbScope.RunBody(dbs =>
      {
        // Pre-orders are excluded by the status filter until BringPreOrderReceipts moves them to
        // Pending.
        var recs = dbs.QueryOver<Receipts>()
                      .Where(r => r.type == (int)ReceiptType.Purchase && (r.status == (int)ReceiptStatus.Pending || r.status == (int)ReceiptStatus.Finished) && r.isbusy == false && r.orgintype == (int)receiptOrginType && r.orginid != null && r.orginstatus == (int)ReceiptOrginStatus.NotAcknowledged)
                      .List();

        return recs;
      }, typeof(DbApi), false, false, null, ex => null);

      return ret;
    }

    /// <summary>
    /// Returns null both on success and when the array IsNOE, in which case no transaction is
    /// opened. It returns an RR built from the exception on failure.
    /// </summary>
    public static RR AcknowledgeReceiptsByOrginId(DbScope dbScope, params int[] orginIdsToPut)
    {
      dbScope = new DbScope(dbScope);

      if (orginIdsToPut.IsNOE()) return null;

      return dbScope.RunBodyTransaction(dbs =>
      {
        // This is an HQL bulk update against the entity name rather than the SQL table name.
        // NHibernate bulk updates bypass the session's loaded entities, so Receipts already loaded
        // in this session keep their old orginstatus.
        var sql = "UPDATE " + Receipts.ClassName + " a SET a.orginstatus = :rstat, a.modified = :utc WHERE a.orginid in (:roids)";
        dbs.CreateQuery(sql).SetParameter("rstat", (int)ReceiptOrginStatus.Acknowledged)
                            .SetParameter("utc", dbs.CreatedUTC)
                            .SetParameterList("roids", orginIdsToPut)
                            .ExecuteUpdate();
        return null;
      }, typeof(DbApi), true, null, ex => new RR(ex));
    }

    /// <summary>
    /// Works like AcknowledgeReceiptsByOrginId but matches on orginguid.
    /// </summary>
    public static RR AcknowledgeReceiptsByOrginGuid(DbScope dbScope, params Guid[] orginGuidsToPut)
    {
      dbScope = new DbScope(dbScope);

      if (orginGuidsToPut.IsNOE()) return null;

      return dbScope.RunBodyTransaction(dbs =>
      {
        var sql = "UPDATE " + Receipts.ClassName + " a SET a.orginstatus = :rstat, a.modified = :utc WHERE a.orginguid in (:roids)";
        dbs.CreateQuery(sql).SetParameter("rstat", (int)ReceiptOrginStatus.Acknowledged)
                            .SetParameter("utc", dbs.CreatedUTC)
                            .SetParameterList("roids", orginGuidsToPut)
                            .ExecuteUpdate();
        return null;
      }, typeof(DbApi), true, null, ex => new RR(ex));
    }
  }
}
