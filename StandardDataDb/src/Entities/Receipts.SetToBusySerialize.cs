/*
 * Reads, counts and claims receipts in the database, and decides which of a receipt's references
 * survive serialization. Each query method wraps its work in a new DbScope built from the caller's
 * scope and runs it through RunBody or RunBodyTransaction, tagged with typeof(Receipts). The
 * claiming methods run one UPDATE that flips isbusy from false to true and OUTPUTs the changed
 * ids, then reload those receipts with their items and payments inside the same transaction. The
 * zapper and auto-print paths also create an internal user on first use and a fresh Internal
 * session, and publish that session to DbVars only after the transaction has returned. The
 * ShouldSerialize methods and OnSerializing share one list of references, so the two must change
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using StandardDataDb.Provider;
using StandardPure;
using static StandardPure.LinqHelper;

namespace StandardDataDb.Entities
{
    public partial class Receipts : BaseEntity<Receipts>
    {
        /// <summary>
        /// Lists finished purchase receipts, newest first: r.created is passed with
        /// orderByAscending false. With openEodOnly left true, only receipts that have no cashup
        /// yet are returned.
        /// </summary>
        public static IList<Receipts> ListForOds(DbScope dbScope, IsolationLevel? isolationLevel = null, bool openEodOnly = true, List<Guid> orderStateIds = null, params string[] eagerProperties)
        {
            return ListByTypeAndStatus(dbScope, isolationLevel, new List<ReceiptType> { ReceiptType.Purchase }, new List<ReceiptStatus> { ReceiptStatus.Finished }, orderStateIds, openEodOnly, r => r.created, false, eagerProperties);
        }

        /// <summary>
        /// Builds a single QueryOver and adds each filter only when its argument calls for it. A
        /// null or empty filter list adds no restriction at all rather than matching nothing, so
        /// calling with every default returns all receipts without a cashup, in no set order.
        /// </summary>
        public static IList<Receipts> ListByTypeAndStatus(DbScope dbScope, IsolationLevel? isolationLevel = null, List<ReceiptType> receiptTypes = null, List<ReceiptStatus> receiptStatuses = null, List<Guid> orderStateIds = null, bool openEodOnly = true, Expression<Func<Receipts, object>> orderByExpression = null, bool orderByAscending = true, params string[] eagerProperties)
        {
            return new DbScope(dbScope).RunBodyTransaction(dbs =>
            {
                // QueryOver's Where and restriction calls change this builder in place, so the
                // discarded return values below still add their filters to futureEagerLoad.
                var futureEagerLoad = dbs.QueryOver<Receipts>();

                // Enum values are cast to int because the type and status columns are compared as
                // integers, as everywhere else in this file.
                if (LinqHelper.IsNotNOE(receiptTypes))
                    futureEagerLoad.WhereRestrictionOn(r => r.type).IsIn(receiptTypes.Select(rt => (int)rt).ToList());

                if (LinqHelper.IsNotNOE(receiptStatuses))
                    futureEagerLoad.WhereRestrictionOn(r => r.status).IsIn(receiptStatuses.Select(rs => (int)rs).ToList());

                if (LinqHelper.IsNotNOE(orderStateIds))
                    futureEagerLoad.WhereRestrictionOn(r => r.orderstate.id).IsIn(orderStateIds);

                // A null cashup marks a receipt that has not yet been included in a cash-up.
                if (openEodOnly)
                    futureEagerLoad.Where(r => r.cashup == null);

                // Without an order expression the database chooses the row order.
                if (orderByExpression != null)
                {
                    if (orderByAscending)
                        futureEagerLoad.OrderBy(orderByExpression).Asc();
                    else
                        futureEagerLoad.OrderBy(orderByExpression).Desc();
                }

                // The eager-load properties are applied just before List, and the result is copied
                // into a List so callers get a concrete list.
                return (
                        EntityHelper.EagerLoad(futureEagerLoad, eagerProperties).List()
                    ).ToList();

            }, typeof(Receipts), isolationLevel: isolationLevel);
        }

        /// <summary>
        /// Counts pending receipts, either all of them or only those tied to one user. If the query
        /// throws, exceptionBody makes the method return -1 instead of a count, so callers must
        /// treat a negative result as a failure.
        /// </summary>
        public static int GetPendingCount(DbScope dbScope, Users user = null)
        {
            return new DbScope(dbScope).RunBody(dbs =>
            {
                var q = dbs.QueryOver<Receipts>();

                if (user == null)
                {
                    q.Where(r => r.status == (int) ReceiptStatus.Pending);
                }
                else
                {
                    // The aliases let the Where below compare the user of each joined session; the
                    // inner join on session is the default JoinAlias type.
                    Sessions As_session        = null; q.JoinAlias(r => r.session,     () => As_session    );
                    Sessions As_lastsession    = null; q.JoinAlias(r => r.lastsession, () => As_lastsession, JoinType.LeftOuterJoin);

                    // Pending receipts count for a user when they are busy and either the current
                    // or the last session belongs to that user, or when they are not busy and the
                    // current session belongs to that user. The session join is an inner join, so
                    // receipts with no session are left out of the count; the last session join is
                    // a left join, so receipts with no last session are still counted.
                    q.Where(r => r.status == (int) ReceiptStatus.Pending && r.isbusy && (As_session.user == user || As_lastsession.user == user) ||
                                 r.status == (int) ReceiptStatus.Pending && r.isbusy == false && As_session.user == user                       );
                }

                // RowCount runs the query as a COUNT and returns it as an int.
                return q.RowCount();

            }, typeof(Receipts), exceptionBody: ex => -1);
        }

        /// <summary>
        /// True when at least one pending receipt is attached to the given desk; RowCountWhere is
        /// inherited from BaseEntity.
        /// </summary>
        public static bool IsPendingByDesk(DbScope dbScope, Desks desk)
        {
            return RowCountWhere(dbScope, r => r.status == (int) ReceiptStatus.Pending && r.desk == desk) > 0;
        }

        /// <summary>
        /// Claims receipts for a new session and returns them. A receipt already marked busy is not
        /// matched by the UPDATE, so the returned list holds only receipts that this call moved
        /// from not busy to busy. It returns null when nothing was claimed or the transaction
        /// failed. busyReceipt is filled only when nothing was claimed and returnFirstBusyReceipt
        /// is set.
        /// </summary>
        public static List<Receipts> SetToBusyAndReturnThem(DbScope dbScope, Guid? receiptIdOnly, Desks deskOnly, ReceiptStatus? receiptStatus, Sessions newSession, bool returnFirstBusyReceipt, out Receipts busyReceipt)
        {
            Receipts busyReceiptLocal = null;

            // On the right of SET, sessionid still holds its old value, so lastsessionid receives
            // the previous session even when sessionid is replaced in the same statement. The :wid
            // placeholder binds a receipt id, a desk id, or nothing. For example, with no receipt
            // id, a desk D and status Pending, the WHERE ends in "AND status = :wstatus AND deskid
            // = :wid", with :wid bound to D's id. With neither a receipt id nor a desk, no id
            // filter is added, so matching receipts on every desk are claimed.
            var updateSql = "UPDATE " + TableName + 
                " SET isbusy = :isb"                + 
                ", lastopen = :utc" +
                (newSession          == null ? null : ", sessionid = :sid") +
                ", lastsessionid = sessionid"       +
                ", modified = :utc"                 +
                " OUTPUT INSERTED.id"               +
                " WHERE isbusy = :wisbusy" +
                " AND (orginid is null or orginstatus != :wnotorgtatus)" +
                (receiptStatus == null ? null : " AND status = :wstatus") +
                (receiptIdOnly == null
                    ? deskOnly == null
                        ? null
                        : " AND deskid = :wid"
                    : " AND id = :wid");

            var receiptIds = new DbScope(dbScope).RunBodyTransaction(dbs =>
            {
                List<Receipts> updatedReceiptsLocal = null;

                var updateSqlQueryLocal = dbs.CreateSQLQuery(updateSql);

                // Each conditional SetParameter below mirrors a conditional SQL fragment above, so
                // a placeholder added or removed in one place must be added or removed in the
                // other.
                updateSqlQueryLocal
                    .SetParameter("isb", true)
                    .SetParameter("utc", dbs.CreatedUTC)
                    .SetParameter("wisbusy", false)
                    .SetParameter("wnotorgtatus", (int) ReceiptStatus.Pending);

                if (newSession != null)
                    updateSqlQueryLocal
                        .SetParameter("sid", newSession.id);

                if (receiptStatus != null)
                    updateSqlQueryLocal
                        .SetParameter("wstatus", (int)receiptStatus);

                // Same precedence as the SQL: a receipt id wins over a desk, and :wid is left
                // unbound only when the SQL has no :wid.
                if (receiptIdOnly == null)
                {
                    if (deskOnly != null)
                    {
                        updateSqlQueryLocal
                            .SetParameter("wid", deskOnly.id);
                    }
                }
                else
                {
                    updateSqlQueryLocal
                        .SetParameter("wid", receiptIdOnly);
                }

                // List reads the rows produced by OUTPUT INSERTED.id, one Guid for each receipt
                // this UPDATE changed.
                var updatedReceiptIds = updateSqlQueryLocal.List<Guid>();

                if (LinqHelper.IsNotNOE(updatedReceiptIds))
                {
                    // Reloads the claimed receipts through FutureReceiptsRitemsRPayments_RAW so
                    // they come back with related data, in the same transaction as the claim.
                    updatedReceiptsLocal = FutureReceiptsRitemsRPayments_RAW(dbs.QueryOver<Receipts>().WhereRestrictionOn(r => r.id).IsIn(updatedReceiptIds.ToList()), "*").ToList();
                }
                else if (returnFirstBusyReceipt)
                {
                    // Looks for a receipt that explains why nothing was claimed. That is a receipt
                    // already busy, or one whose origin is still pending and whose origin type is
                    // not POS, within the requested receipt id or desk.
                    var q = dbs.QueryOver<Receipts>().Where(r => r.isbusy || r.orginstatus == (int) ReceiptStatus.Pending && r.orgintype != (int) ReceiptOrginType.POS);
                    if (receiptIdOnly == null)
                        q.Where(r => r.desk == deskOnly);
                    else
                        q.Where(r => r.id == receiptIdOnly.Value);

                    // Take(1) limits the lookup to a single row, so SingleOrDefault yields that
                    // receipt or null.
                    busyReceiptLocal = EntityHelper.EagerLoad(q, "@").Take(1).SingleOrDefault();
                }

                return updatedReceiptsLocal;
            }, typeof(Receipts), exceptionBody: ex => null);

            // The out parameter is copied from a local because C# lambdas cannot assign an out
            // parameter directly.
            busyReceipt = busyReceiptLocal;
            return receiptIds;
        }

        /// <summary>
        /// Claims one pending, not-busy receipt for the Zapper user and returns it, reloaded and
        /// attached to a new Internal session. It returns null when DbVars.cfg is null, when the
        /// receipt is already busy, not pending or missing, or when the reload finds nothing.
        /// </summary>
        public static Receipts SetToBusyForZapperAndReturnIt(DbScope dbScope, Guid receiptId)
        {
            if (DbVars.cfg == null)
                return null;

            Sessions zapperSessionLoc = null;

            var receipt = new DbScope(dbScope).RunBodyTransaction(dbs =>
            {
                Receipts updatedReceiptLocal = null;

                // lastsessionid takes the old sessionid here. Later in the transaction the
                // receipt's session is replaced by the new zapper session, so lastsession keeps
                // the previous owner.
                var updateSql = "UPDATE r SET r.isbusy = :risb, r.modified = :utc, r.lastsessionid = r.sessionid" +
                                " OUTPUT INSERTED.id" +
                                " FROM " + TableName + " AS r" +
                                " WHERE r.isbusy = :wrisb AND r.status = :wrs AND r.id = :rid";

                // The WHERE matches at most one id, so FirstOrDefault returns that id, or
                // Guid.Empty when the UPDATE changed no row.
                var updatedReceiptId = dbs.CreateSQLQuery(updateSql)
                                              .SetParameter("risb", true)
                                              .SetParameter("utc", dbs.CreatedUTC)
                                              .SetParameter("wrisb", false)
                                              .SetParameter("wrs", (int)ReceiptStatus.Pending)
                                              .SetParameter("rid", receiptId)
                                              .List<Guid>()
                                              .FirstOrDefault();

                if (updatedReceiptId != Guid.Empty)
                {
                    updatedReceiptLocal = FutureReceiptsRitemsRPayments_RAW(dbs.QueryOver<Receipts>()
                                                                               .Where(r => r.id == updatedReceiptId), "*")
                                              .FirstOrDefault();

                    if (updatedReceiptLocal != null)
                    {
                        // create zapper session and associate with receipt
                        var zapperUserId = Users.ZapperUserId;
                        // The zapper user has a fixed id: the first call creates and saves it, and
                        // later calls find the existing row and reuse it.
                        var zapperUser = Users.GetIncDeleted(dbs, zapperUserId);
                        if (zapperUser == null)
                            (zapperUser = new Users
                            {
                                id = zapperUserId,
                                name = "Zapper",
                                descr = "internal system Zapper user",
                                ispass = false,
                                isdeleted = true,
                            }).Save(dbs, false, zapperUserId);


                        // Every claim creates its own session on DbVars.cashregister, stamped with
                        // the transaction's CreatedUTC.
                        zapperSessionLoc = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, zapperUser, Sessions.SessionStatus.Active, dbs.CreatedUTC);
                        zapperSessionLoc.Save(dbs);

                        updatedReceiptLocal.session = zapperSessionLoc;
                        updatedReceiptLocal.Update(dbs);
                    }
                }

                return updatedReceiptLocal;

            }, typeof(Receipts));

            // The shared DbVars.session_zapper is replaced only after the transaction body has run
            // and only when a session was actually created.
            if (zapperSessionLoc != null)
                DbVars.session_zapper = zapperSessionLoc;

            return receipt;
        }

        /// <summary>
        /// Claims pending, not-busy receipts for auto-printing, gives them all one new AUTO-PRINT
        /// session, and passes them to OutPayments.HandleRPayments. The inner join on Sessions
        /// means a receipt with no sessionid is never claimed. With the defaults, only receipts
        /// with neither printed nor kitchenprinted set are claimed. It returns null when DbVars.cfg
        /// is null, nothing matched, or the transaction failed.
        /// </summary>
        public static IList<Receipts> SetToBusyReturnThem_ForAutoPrint_HandleOutPayments(DbScope dbScope, out IList<OutPayments> updatedOutPayments, 
            ReceiptOrginType? whereOrginType = null, 
            IEnumerable<Guid> whereIds = null, 
            bool whereOrginIdNotNull = false,
            bool whereOrginGuidNotNull = false, 
            bool wherePrintedAndKpPrintedAreNull = true, 
            IList<OutPayments> handleSnapScanOutPayments = null)
        {
            // The out parameter must be assigned before the early return below.
            updatedOutPayments = null;

            if (DbVars.cfg == null)
                return null;

            IList<OutPayments> updatedOutPaymentsLocal = null;
            Sessions autoPrintSessionLoc = null;

            // Passing an origin type adds two conditions: orgintype must equal it, and orginstatus
            // must equal Finished, as bound below. Each optional fragment has a matching parameter
            // binding in the transaction.
            var updateSql = "UPDATE r SET r.isbusy = :risb, r.modified = :utc, r.lastsessionid = r.sessionid" +
                            " OUTPUT INSERTED.id" +
                            " FROM " + TableName + " AS r" + 
                            " INNER JOIN " + Sessions.TableName + " AS s" +
                            " ON s.id = r.sessionid" +
                            " WHERE r.isbusy = :wrisb AND r.status = :wrs" +
                            (!LinqHelper.IsNotNOE(whereIds) ? null : " AND r.id in (:rids)") +
                            (whereOrginType == null ? null : " AND r.orgintype = :wotype") +
                            (whereOrginType == null ? null : " AND r.orginstatus = :wros") +
                            (!whereOrginIdNotNull ? null : " AND r.orginid is not null") +
                            (!whereOrginGuidNotNull ? null : " AND r.orginguid is not null") + 
                            (!wherePrintedAndKpPrintedAreNull ? null : " AND r.kitchenprinted is null AND r.printed is null");

            var receipts = new DbScope(dbScope).RunBodyTransaction(dbs =>
            {
                IList<Receipts> updatedReceiptsLocal = null;

                var updateSqlQueryLocal = dbs.CreateSQLQuery(updateSql);

                updateSqlQueryLocal
                    .SetParameter("risb", true)
                    .SetParameter("utc", dbs.CreatedUTC)
                    .SetParameter("wrisb", false)
                    .SetParameter("wrs", (int)ReceiptStatus.Pending);

                // Distinct keeps repeated ids out of the IN list, so {A, A, B} binds two values.
                if (LinqHelper.IsNotNOE(whereIds))
                    updateSqlQueryLocal
                        .SetParameterList("rids", whereIds.Distinct().ToList());

                if (whereOrginType != null) 
                    updateSqlQueryLocal
                        .SetParameter("wotype", (int)whereOrginType.Value)
                        .SetParameter("wros", (int)ReceiptStatus.Finished);

                var updatedReceiptIds = updateSqlQueryLocal.List<Guid>();

                if (LinqHelper.IsNotNOE(updatedReceiptIds))
                {
                    // The reloaded receipts are put in creation order, oldest first, so they are
                    // handled in the order they were made.
                    updatedReceiptsLocal = FutureReceiptsRitemsRPayments_RAW(dbs.QueryOver<Receipts>()
                                                                                .WhereRestrictionOn(r => r.id).IsIn(updatedReceiptIds.ToList()), "*")
                                               .OrderBy(r => r.created)
                                               .ToList();

                    if (LinqHelper.IsNotNOE(updatedReceiptsLocal))
                    {
                        // create auto-print session and associate with all updated receipts
                        var autoPrintUserId = Users.AutoPrintUserId;
                        var autoPrintUser = Users.GetIncDeleted(dbs, autoPrintUserId);
                        if (autoPrintUser == null)
                            (autoPrintUser = new Users 
                            { 
                                id = autoPrintUserId, 
                                name = "AUTO-PRINT", 
                                descr= "internal system auto-print user", 
                                ispass = false, 
                                isdeleted = true, 
                            }).Save(dbs, false, autoPrintUserId);


                        autoPrintSessionLoc = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, autoPrintUser, Sessions.SessionStatus.Active, dbs.CreatedUTC);
                        autoPrintSessionLoc.Save(dbs);

                        // All claimed receipts share the single session created above, and each
                        // one is saved through Update in this transaction.
                        foreach (var r in updatedReceiptsLocal)
                        {
                            r.session = autoPrintSessionLoc;
                            r.Update(dbs);
                        }

                        // Runs in the same transaction, so a failure here rolls back the claim as
                        // well; its result is handed out through updatedOutPayments.
                        updatedOutPaymentsLocal = OutPayments.HandleRPayments(dbs, handleSnapScanOutPayments, updatedReceiptsLocal);
                    }
                }

                return updatedReceiptsLocal;

            }, typeof(Receipts), exceptionBody: ex => null);

            // This is still null when nothing was claimed or the transaction failed.
            updatedOutPayments = updatedOutPaymentsLocal;

            // DbVars.session_autoprint is replaced only when receipts came back and a session was
            // created.
            if (receipts != null && autoPrintSessionLoc != null)
                DbVars.session_autoprint = autoPrintSessionLoc;

            return receipts;
        }

        /// <summary>
        /// Moves finished, not-busy purchase receipts from the Preparing order state to
        /// bumpedOrderStateId, but only those with no kitchen ticket in any status other than
        /// Bumped, and returns the moved ids. Tickets [Bumped, Bumped] give a count of 0, so the
        /// receipt moves; one ticket in any other status gives 1, so it stays. A receipt with no
        /// tickets also counts 0 and moves. It returns null when DbVars.cfg is null.
        /// </summary>
        public static IList<Guid> SetFinishedNotBusyToBumped_WhenAllKTicketsAreBumped(DbScope dbScope, Guid bumpedOrderStateId, IEnumerable<Guid> whereIds = null)
        {
            if (DbVars.cfg == null)
                return null;

            var updateSql = "UPDATE r SET r.orderstateid = :ostobumpid, r.modified = :utc" +
                            " OUTPUT INSERTED.id" +
                            " FROM " + TableName + " AS r" +
                            " WHERE r.isbusy = :wrisb" +
                            " AND r.type = :wrt" +
                            " AND r.status = :wrs" +
                            " AND r.orderstateid = :osfromprepid" +
                            " AND (SELECT COUNT(kt.id) FROM " + KTickets.TableName + " kt WHERE kt.receiptid=r.id AND kt.status != :ktstbumped) = 0" +
                            (!LinqHelper.IsNotNOE(whereIds) ? null : " AND r.id in (:rids)");

            var orderBumpedReceiptIds = new DbScope(dbScope).RunBodyTransaction(dbs =>
            {
                IList<Guid> orderBumpedReceiptIdsLocal;

                var updateSqlQueryLocal = dbs.CreateSQLQuery(updateSql);

                updateSqlQueryLocal
                    .SetParameter("osfromprepid", OrderStates.PreparingId)
                    .SetParameter("ostobumpid", bumpedOrderStateId)
                    .SetParameter("wrisb", false)
                    .SetParameter("utc", dbs.CreatedUTC)
                    .SetParameter("wrt", (int)ReceiptType.Purchase)
                    .SetParameter("wrs", (int)ReceiptStatus.Finished)
                    .SetParameter("ktstbumped", (int)KTickets.KTicketStatus.Bumped);

                // Without ids the UPDATE considers every matching receipt; with ids, duplicates
                // are removed before binding.
                if (LinqHelper.IsNotNOE(whereIds))
                    updateSqlQueryLocal
                        .SetParameterList("rids", whereIds.Distinct().ToList());

                // The result holds one id per row changed, taken from OUTPUT INSERTED.id.
                orderBumpedReceiptIdsLocal = updateSqlQueryLocal.List<Guid>();

                return orderBumpedReceiptIdsLocal;

            }, typeof(Receipts));

            return orderBumpedReceiptIds;
        }

        /// <summary>
        /// Returns the id of the most recently created finished purchase receipt that has no
        /// cashup, optionally limited to one price level or customer, or Guid.Empty when none
        /// exists.
        /// </summary>
        public static Guid GetLastFinishedPurchaseReceiptId(DbScope dbScope, PriceLevels receiptPriceLevel = null, Customers receiptCustomer = null)
        {
            var receiptId = new DbScope(dbScope).RunBody(dbs =>
            {
                var q = dbs.QueryOver<Receipts>();
                // l and q are the same builder, because QueryOver's Where returns the instance it
                // was called on. Filters added through l therefore also apply to the query run
                // through q below.
                var l = q.Where   (r => r.type == (int)ReceiptType.Purchase && r.status == (int)ReceiptStatus.Finished && r.cashup == null);

                if (receiptPriceLevel != null)
                    l.Where(r => r.pricelvl == receiptPriceLevel);

                if (receiptCustomer != null)
                    l.Where(r => r.customer == receiptCustomer);

                // Asking for Guid? makes SingleOrDefault return null when no row exists, which is
                // then turned into Guid.Empty.
                return q.OrderBy(r => r.created).Desc().Select(r => r.id).Take(1).SingleOrDefault<Guid?>() ?? Guid.Empty;

            }, typeof(Receipts));

            return receiptId;
        }

        /// <summary>
        /// Sets the customer and the delivery name, address, instructions, mobile and address id
        /// from the given customer and address. When addressInit is null, the three address-derived
        /// fields become null. If oldReceiptReorder passes EntityHelper.IsInit, all six values are
        /// copied from it instead, so the customer and address arguments have no lasting effect.
        /// Returns this so calls can be chained.
        /// </summary>
        public virtual Receipts SetCustomerAndAddress(Customers customer, Addresses address, Receipts oldReceiptReorder = null)
        {
            this.customer                   = customer;
            deliverycustomername            = EntityHelper.GetNameInit(customer);
            var addressInit                 = EntityHelper.GetEntityInit(address);
            deliveryaddress                 = addressInit?.DeliveryAddressReceiptFormat;
            deliveryinstr                   = addressInit?.extrainfo;
            deliverymobile                  = addressInit?.TelWithAreaCode;
            addressid                       = EntityHelper.GetIdNullable(address);

            if (EntityHelper.IsInit(oldReceiptReorder))
            {
                this.customer               = oldReceiptReorder.customer;
                deliverycustomername        = oldReceiptReorder.deliverycustomername;
                deliverymobile              = oldReceiptReorder.deliverymobile;
                deliveryaddress             = oldReceiptReorder.deliveryaddress;
                deliveryinstr               = oldReceiptReorder.deliveryinstr;
                addressid                   = oldReceiptReorder.addressid;
            }

            return this;
        }


        /// <summary>
        /// Each ShouldSerialize method reports EntityHelper.IsInit for one reference or collection;
        /// OnSerializing uses them to decide what to clear.
        /// </summary>
        public virtual bool ShouldSerializesession() { return EntityHelper.IsInit(session); }
        public virtual bool ShouldSerializelastsession() { return EntityHelper.IsInit(lastsession); }
        public virtual bool ShouldSerializecreatesession() { return EntityHelper.IsInit(createsession); }
        public virtual bool ShouldSerializeclockin() { return EntityHelper.IsInit(clockin); }
        public virtual bool ShouldSerializecashup() { return EntityHelper.IsInit(cashup); }
        public virtual bool ShouldSerializepricelvl() { return EntityHelper.IsInit(pricelvl); }
        public virtual bool ShouldSerializedesk() { return EntityHelper.IsInit(desk); }
        public virtual bool ShouldSerializecustomer() { return EntityHelper.IsInit(customer); }
        public virtual bool ShouldSerializeorderstate() { return EntityHelper.IsInit(orderstate); }
        public virtual bool ShouldSerializetip() { return EntityHelper.IsInit(tip); }
        public virtual bool ShouldSerializediscount() { return EntityHelper.IsInit(discount); }
        public virtual bool ShouldSerializediscountuser() { return EntityHelper.IsInit(discountuser); }
        public virtual bool ShouldSerializediscountexeuser() { return EntityHelper.IsInit(discountexeuser); }
        public virtual bool ShouldSerializevoideduser() { return EntityHelper.IsInit(voideduser); }
        public virtual bool ShouldSerializevoidedexeuser() { return EntityHelper.IsInit(voidedexeuser); }
        public virtual bool ShouldSerializecommuser() { return EntityHelper.IsInit(commuser); }
        public virtual bool ShouldSerializeoutorder() { return EntityHelper.IsInit(outorder); }
        public virtual bool ShouldSerializeritems() { return EntityHelper.IsInit(ritems); }
        public virtual bool ShouldSerializerpayments() { return EntityHelper.IsInit(rpayments); }
        public virtual bool ShouldSerializeseclogs() { return EntityHelper.IsInit(seclogs); }
        public virtual bool ShouldSerializeoutorders() { return EntityHelper.IsInit(outorders); }
        public virtual bool ShouldSerializeloop_create_outorder() { return EntityHelper.IsInit(loop_create_outorder); }
        public virtual bool ShouldSerializeloop_cancel_outorder() { return EntityHelper.IsInit(loop_cancel_outorder); }
        public virtual bool ShouldSerializeloop_delivery_outorder() { return EntityHelper.IsInit(loop_delivery_outorder); }
        public virtual bool ShouldSerializely_submit_outorder() { return EntityHelper.IsInit(ly_submit_outorder); }
        public virtual bool ShouldSerializely_cancel_outorder() { return EntityHelper.IsInit(ly_cancel_outorder); }
        public virtual bool ShouldSerializely_member_outorder() { return EntityHelper.IsInit(ly_member_outorder); }
        public virtual bool ShouldSerializely_redeem_outorder() { return EntityHelper.IsInit(ly_redeem_outorder); }
        public virtual bool ShouldSerializely_balance_outorder() { return EntityHelper.IsInit(ly_balance_outorder); }

        /// <summary>
        /// Clears every listed reference or collection that fails EntityHelper.IsInit before
        /// serialization. This changes the entity itself, so those members stay null after it is
        /// serialized. A new member needs both a ShouldSerialize method and a line here.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializesession()) session = null;
            if (!ShouldSerializelastsession()) lastsession = null;
            if (!ShouldSerializecreatesession()) createsession = null;
            if (!ShouldSerializeclockin()) clockin = null;
            if (!ShouldSerializecashup()) cashup = null;
            if (!ShouldSerializepricelvl()) pricelvl = null;
            if (!ShouldSerializedesk()) desk = null;
            if (!ShouldSerializecustomer()) customer = null;
            if (!ShouldSerializeorderstate()) orderstate = null;
            if (!ShouldSerializetip()) tip = null;
            if (!ShouldSerializediscount()) discount = null;
            if (!ShouldSerializediscountuser()) discountuser = null;
            if (!ShouldSerializediscountexeuser()) discountexeuser = null;
            if (!ShouldSerializevoideduser()) voideduser = null;
            if (!ShouldSerializevoidedexeuser()) voidedexeuser = null;
            if (!ShouldSerializecommuser()) commuser = null;
            if (!ShouldSerializeoutorder()) outorder = null;
            if (!ShouldSerializeritems()) ritems = null;
            if (!ShouldSerializerpayments()) rpayments = null;
            if (!ShouldSerializeseclogs()) seclogs = null;
            if (!ShouldSerializeoutorders()) outorders = null;
            if (!ShouldSerializeloop_create_outorder()) loop_create_outorder = null;
            if (!ShouldSerializeloop_cancel_outorder()) loop_cancel_outorder = null;
            if (!ShouldSerializeloop_delivery_outorder()) loop_delivery_outorder = null;
            if (!ShouldSerializely_submit_outorder()) ly_submit_outorder = null;
            if (!ShouldSerializely_cancel_outorder()) ly_cancel_outorder = null;
            if (!ShouldSerializely_member_outorder()) ly_member_outorder = null;
            if (!ShouldSerializely_redeem_outorder()) ly_redeem_outorder = null;
            if (!ShouldSerializely_balance_outorder()) ly_balance_outorder = null;

            // The base hook runs last, so it sees the members already cleared.
            base.OnSerializing();
        }
    }
}
