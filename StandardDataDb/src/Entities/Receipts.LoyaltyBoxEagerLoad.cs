/*
 * Reads LoyaltyBox responses stored on a receipt's linked outorder records and gives access to
 * them, both per stage and as the most recent stage reached. It also filters the receipt's active
 * items and payments, and holds print state that is kept in memory only. It clips string columns
 * before saving and adds eager fetches to NHibernate QueryOver criteria. ListIsInSplit and
 * FutureReceiptsRitemsRPayments_RAW load receipts by id as batched future queries. In those
 * queries the item and payment collections are fetched apart from the main receipt query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using StandardUtilities;
using NHibernate;
using Newtonsoft.Json;
using NHibernate.Criterion;
using StandardPure;
using StandardDataDb.LoyaltyBoxService;

namespace StandardDataDb.Entities
{
    public partial class Receipts : BaseEntity<Receipts>
    {
        /// <summary>
        /// Returns null at each missing step: the receipt is not a LoyaltyBox receipt,
        /// ly_member_outorder gives no response, or the response has no customerInfo. Otherwise
        /// LoyaltyBoxHelper.GetFullName builds the name.
        /// </summary>
        public virtual string LbMemberName()
        {
            var saleResponse = LoyaltyBox_BalanceEnq_Deserialize();
            if (saleResponse == null)
                return null;
            var customerInfo = saleResponse.customerInfo;
            if (customerInfo == null)
                return null;
            return LoyaltyBoxHelper.GetFullName(customerInfo);
        }

        /// <summary>
        /// Deserializes ly_member_outorder as a SaleResponse. It returns null for a receipt that is
        /// not LoyaltyBox, and also when GetEntityInit yields null, because the ?. operator then
        /// skips deserializing.
        /// </summary>
        public virtual SaleResponse LoyaltyBox_BalanceEnq_Deserialize()
        {
            if (ly_typeEnum != ReceiptOrginType.LoyaltyBox)
                return null;
            var outOrder = ly_member_outorder;
            return EntityHelper.GetEntityInit(outOrder)?.DeserializeFromX<SaleResponse>();
        }

        /// <summary>
        /// Same pattern as the balance enquiry, but it reads ly_balance_outorder and produces a
        /// LineItemRedemptionResponse.
        /// </summary>
        public virtual LineItemRedemptionResponse LoyaltyBox_PreDiscount_Deserialize()
        {
            if (ly_typeEnum != ReceiptOrginType.LoyaltyBox)
                return null;
            var outOrder = ly_balance_outorder;
            return EntityHelper.GetEntityInit(outOrder)?.DeserializeFromX<LineItemRedemptionResponse>();
        }

        /// <summary>
        /// Reads ly_redeem_outorder as a LineItemRedemptionResponse, with the same LoyaltyBox type
        /// gate.
        /// </summary>
        public virtual LineItemRedemptionResponse LoyaltyBox_Discount_Deserialize()
        {
            if (ly_typeEnum != ReceiptOrginType.LoyaltyBox)
                return null;
            var outOrder = ly_redeem_outorder;
            return EntityHelper.GetEntityInit(outOrder)?.DeserializeFromX<LineItemRedemptionResponse>();
        }

        /// <summary>
        /// Reads ly_submit_outorder as a SaleResponse, with the same LoyaltyBox type gate.
        /// </summary>
        public virtual SaleResponse LoyaltyBox_Submit_Deserialize()
        {
            if (ly_typeEnum != ReceiptOrginType.LoyaltyBox)
                return null;
            var outOrder = ly_submit_outorder;
            return EntityHelper.GetEntityInit(outOrder)?.DeserializeFromX<SaleResponse>();
        }

        /// <summary>
        /// Checks the stages from latest to earliest: submit, redeem, balance, member. The first
        /// outorder reference that is not null decides the result, which is returned as object and
        /// also through the out parameter of the matching type; the other out parameter stays null.
        /// Example: with redeem and member both set, it returns the redeem response in lbDiscResp
        /// and leaves lbSaleResp null. Because the check is on the reference only, a null
        /// deserialize result is returned as it is and earlier stages are not tried.
        /// </summary>
        public virtual object GetLatestLbResponse(out SaleResponse lbSaleResp, out LineItemRedemptionResponse lbDiscResp)
        {
            lbSaleResp = null;
            lbDiscResp = null;
            try
            {
                // The submit stage is checked first so that a finished sale wins over every
                // earlier enquiry or discount stage.
                if (ly_submit_outorder != null)
                {
                    lbSaleResp = LoyaltyBox_Submit_Deserialize();
                    return lbSaleResp;
                }
                if (ly_redeem_outorder != null)
                {
                    lbDiscResp = LoyaltyBox_Discount_Deserialize();
                    return lbDiscResp;
                }
                if (ly_balance_outorder != null)
                {
                    lbDiscResp = LoyaltyBox_PreDiscount_Deserialize();
                    return lbDiscResp;
                }
                if (ly_member_outorder != null)
                {
                    lbSaleResp = LoyaltyBox_BalanceEnq_Deserialize();
                    return lbSaleResp;
                }
                return null;
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(Receipts));
                return null;
            }
        }

        /// <summary>
        /// Return all RItems for which is_Label is true, is_Active and also ArticleGroup where is_LabelReport=isLabelReport (if not null)
        /// Include child items, the array is ordered by its display weight.
        /// </summary>
        public virtual IEnumerable<RItems> GetActiveLabelsRItems(bool? isLabelReport = null)
        {
            // Returns null, not an empty sequence, when EntityHelper.IsInit rejects the
            // collection, so callers must test for null.
            if (!EntityHelper.IsInit(ritems))
                return null;
            // The query is deferred: filters and ordering run only when the result is enumerated,
            // against the collection as it is at that time.
            var items = ritems.Where(i => EntityHelper.IsInit(i) && i.IsActiveStatus && i.IsLabelType && i.HasArticle);
            // A null isLabelReport means no ArticleGroup filter. True or false keeps only the
            // items whose group flag matches exactly.
            if (isLabelReport != null)
                items = items.Where(i => i.ArticleGroupIsLabelReport == isLabelReport.Value);
            // OrderBy is a stable sort, so items with equal displayweight keep their order from
            // the collection.
            return items.OrderBy(i => i.displayweight);
        }

        /// <summary>
        /// Return all RPayments for which is_active is true
        /// The array is ordered by its display weight.
        /// </summary>
        public virtual IEnumerable<RPayments> GetActiveRPayments(Payments.IntegrationType? integrationType = null)
        {
            // Returns null when the payments collection is not initialized, in the same way as the
            // label items method.
            if (!EntityHelper.IsInit(rpayments))
                return null;
            var payments = rpayments.Where(rp => EntityHelper.IsInit(rp) && rp.IsActiveStatus);
            // A null integrationType keeps every active payment. Otherwise only payments whose
            // integrationtypeEnum equals the given value remain.
            if (integrationType != null)
                payments = payments.Where(rp => rp.integrationtypeEnum == integrationType.Value);
            // The stable OrderBy keeps collection order for payments with the same displayweight.
            return payments.OrderBy(rp => rp.displayweight);
        }

        /// <summary>
        /// Set when this receipt is a copy and used as part of another
        /// transaction.
        /// Not stored in db, but serialized in transfer-interfaces
        /// Default false
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual bool Ex_IsCopy { get; set; }

        /// <summary>
        /// Worker properties used by the UI
        /// Print/Reprint modes
        /// NB! Different instances of receipt row entity objects may have different values
        /// Not stored in db, but serialized in transfer-interfaces
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string Ex_ModesStr { get; set; }
        /// <summary>
        /// Matches a substring without regard to case, not a whole token. Example: with Ex_ModesStr
        /// "Reprint,Kitchen", the mode "print" returns true because it is found inside "Reprint". A
        /// null or empty Ex_ModesStr always returns false.
        /// </summary>
        public virtual bool IsEx_ModeStr(string mode) => StrHelper.IsNotNOE(Ex_ModesStr) && Ex_ModesStr.IndexOf(mode, StringComparison.InvariantCultureIgnoreCase) >= 0;
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual DateTime? Ex_PrintedUTC { get; set; }
        /// <summary>
        /// Worked out on every read from Ex_PrintedUTC, so it always follows the UTC value and has
        /// no storage of its own.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual DateTime? Ex_PrintedLocal => DateHelper.ToLocalTime(Ex_PrintedUTC);
        /// <summary>
        /// The print type is stored as an int. Ex_ReceiptPrintTypeEnum is a cast view over this int
        /// in both directions.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual int Ex_ReceiptPrintType { get; set; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptPrintType Ex_ReceiptPrintTypeEnum
        {
            // A plain cast, so an int with no named ReceiptPrintType member passes through
            // unchanged and is not rejected.
            get => (ReceiptPrintType)Ex_ReceiptPrintType;
            set => Ex_ReceiptPrintType = (int)value;
        }

        /// <summary>
        /// Set and project Printing data not stored in db, but serialized in transfer-interfaces
        /// Call with null value to clear.
        /// </summary>
        public virtual void SetExPrint(
            ReceiptPrintType printType = ReceiptPrintType.SalesReceipt,
            DateTime? printedUTC = null,
            bool isCopy = false,
            string modesStr = null)
        {
            // Calling with no arguments resets the print state to SalesReceipt, no print time, not
            // a copy, and no modes.
            Ex_ReceiptPrintTypeEnum = printType;
            Ex_PrintedUTC = printedUTC;
            Ex_IsCopy = isCopy;
            Ex_ModesStr = modesStr;
        }


        /// <summary>
        /// Clip text if descr is to long, just for safty, may have been altered locally
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // For each listed property, the current property value, not the incoming array entry,
            // is clipped and written into fields[idx]. A null value stays null through ?. and
            // unlisted properties are left untouched. Example: a descr of 300 characters is cut to
            // the 256 limit.
            if (propertyName == nameof(descr))
                fields[idx] = descr?.Truncate(256);
            else if (propertyName == nameof(deliveryaddress))
                fields[idx] = deliveryaddress?.Truncate(1024);
            else if (propertyName == nameof(deliveryinstr))
                fields[idx] = deliveryinstr?.Truncate(1024);
            else if (propertyName == nameof(deliverymobile))
                fields[idx] = deliverymobile?.Truncate(64);
            else if (propertyName == nameof(deliverycustomername))
                fields[idx] = deliverycustomername?.Truncate(128);
            else if (propertyName == nameof(preordermsg))
                fields[idx] = preordermsg?.Truncate(128);
            else if (propertyName == nameof(discountcomment))
                fields[idx] = discountcomment?.Truncate(128);
            else if (propertyName == nameof(voidedcomment))
                fields[idx] = voidedcomment?.Truncate(128);
            else if (propertyName == nameof(externalreference))
                fields[idx] = externalreference?.Truncate(32);
            else if (propertyName == nameof(lb_foundbyvalue))
                fields[idx] = lb_foundbyvalue?.Truncate(128);
            else if (propertyName == nameof(loop_orderid))
                fields[idx] = loop_orderid?.Truncate(32);
            else if (propertyName == nameof(loop_status))
                fields[idx] = loop_status?.Truncate(32);
            else if (propertyName == nameof(gf_payment))
                fields[idx] = gf_payment?.Truncate(32);
            // The base clip runs for every property, after any receipt-specific value has been
            // placed in the array.
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Each fetch group is added only when IsEagerProperty accepts the property for its token
        /// ("@" for single references, "*" for collections, "?S" for the rest). Nested paths such
        /// as session.user are joined in the same query.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Receipts, Receipts> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (eagerProperties.IsEagerProperty("@", nameof(session)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.session)
                     .Fetch(SelectMode.Fetch, r => r.session.user)
                     .Fetch(SelectMode.Fetch, r => r.session.cashregister);
            if (eagerProperties.IsEagerProperty("@", nameof(createsession)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.createsession)
                     .Fetch(SelectMode.Fetch, r => r.createsession.user);
            if (eagerProperties.IsEagerProperty("@", nameof(clockin)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.clockin)
                    .Fetch(SelectMode.Fetch, r => r.clockin.eod)
                    .Fetch(SelectMode.Fetch, r => r.clockin.user)
                    .Fetch(SelectMode.Fetch, r => r.clockin.userjob);
            if (eagerProperties.IsEagerProperty("@", nameof(customer)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.customer);
            if (eagerProperties.IsEagerProperty("@", nameof(desk)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.desk);
            if (eagerProperties.IsEagerProperty("@", nameof(discount)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.discount);
            if (eagerProperties.IsEagerProperty("@", nameof(orderstate)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.orderstate);
            if (eagerProperties.IsEagerProperty("@", nameof(commuser)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.commuser);
            if (eagerProperties.IsEagerProperty("@", nameof(cashup)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.cashup)
                    .Fetch(SelectMode.Fetch, r => r.cashup.drawercr);
            if (eagerProperties.IsEagerProperty("@", nameof(ly_member_outorder)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.ly_member_outorder);
            if (eagerProperties.IsEagerProperty("@", nameof(ly_submit_outorder)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.ly_submit_outorder);
            if (eagerProperties.IsEagerProperty("@", nameof(ly_redeem_outorder)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.ly_redeem_outorder);
            if (eagerProperties.IsEagerProperty("@", nameof(ly_balance_outorder)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.ly_balance_outorder);
            if (eagerProperties.IsEagerProperty("*", nameof(ritems)))
            {
                // Joining a one-to-many collection returns one row per child, which repeats the
                // receipt. The flag is set before it is passed to base.EagerLoad so the results
                // can be collapsed back to root receipts.
                isTransformToRoot = true;
                // r.ritems.First() only names the element path inside the QueryOver expression; it
                // is turned into a join and never runs against the collection.
                cri
                     .Fetch(SelectMode.Fetch, r => r.ritems)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().pricelvl)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().article)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().article.article2devgroups)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().parentritem)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().childritems)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().discount)
                     .Fetch(SelectMode.Fetch, r => r.ritems.First().deletecode);
            }
            if (eagerProperties.IsEagerProperty("*", nameof(rpayments)))
            {
                // Payments need the same root transform as items, because their join repeats the
                // receipt row too.
                isTransformToRoot = true;
                cri
                    .Fetch(SelectMode.Fetch, r => r.rpayments)
                    .Fetch(SelectMode.Fetch, r => r.rpayments.First().customer)
                    .Fetch(SelectMode.Fetch, r => r.rpayments.First().company)
                    .Fetch(SelectMode.Fetch, r => r.rpayments.First().outpayment);
            }
            // The single name voideduser loads both the voided user and voidedexeuser, and the
            // name discountuser works the same way.
            if (eagerProperties.IsEagerProperty("?S", nameof(voideduser)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.voideduser)
                    .Fetch(SelectMode.Fetch, r => r.voidedexeuser);
            if (eagerProperties.IsEagerProperty("?S", nameof(discountuser)))
                cri
                    .Fetch(SelectMode.Fetch, r => r.discountuser)
                    .Fetch(SelectMode.Fetch, r => r.discountexeuser);
            if (eagerProperties.IsEagerProperty("?S", nameof(outorder)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.outorder);
            if (eagerProperties.IsEagerProperty("?S", nameof(loop_create_outorder)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.loop_create_outorder);
            if (eagerProperties.IsEagerProperty("?S", nameof(loop_cancel_outorder)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.loop_cancel_outorder);
            if (eagerProperties.IsEagerProperty("?S", nameof(loop_delivery_outorder)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.loop_delivery_outorder);
            if (eagerProperties.IsEagerProperty("?S", nameof(ly_cancel_outorder)))
                cri
                     .Fetch(SelectMode.Fetch, r => r.ly_cancel_outorder);
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }



        /// <summary>
        /// Fetches each collection in its own cloned query, which avoids a cross join. Example: 5
        /// items and 3 payments joined together would give 15 rows per receipt, but separate
        /// queries give 5 and 3. All the queries are registered as futures, so they run in one
        /// batch once the returned enumerable is enumerated. Only the main query's results are
        /// returned; the clones serve to fill the collections.
        /// </summary>
        public static IFutureEnumerable<Receipts> FutureReceiptsRitemsRPayments_RAW(IQueryOver<Receipts, Receipts> cri, params string[] eagerProperties)
        {
            if (eagerProperties.IsEagerProperty("*", nameof(ritems)))
                EntityHelper.EagerLoad(cri.Clone(), nameof(ritems)).Future();
            if (eagerProperties.IsEagerProperty("*", nameof(rpayments)))
                EntityHelper.EagerLoad(cri.Clone(), nameof(rpayments)).Future();
            // The main query fetches the "@" single references and orders the receipts by guestnr.
            return EntityHelper.EagerLoad(cri, "@")
                            .OrderBy(r => r.guestnr).Asc
                            .Future();
        }

        public static IList<Receipts> ListIsInSplit(DbScope dbScope, IEnumerable<Guid> ids, bool includeDeleted = false, params string[] eagerProperties)
        {
            // The caller's scope is wrapped before the id check, so even an empty call creates the
            // wrapper.
            dbScope = new DbScope(dbScope, false);
            // Null or empty ids return null, not an empty list.
            if (ids.IsNOE())
                return null;
            // making distinct ids)
            var idsUq = ids.GroupBy(id => id).Select(x => x.First()).ToList();
            // Builds an IN restriction on id, passing includeDeleted on to QueryOver. ToList
            // enumerates the main future, which runs the batched item and payment queries with it.
            return dbScope.RunBody(dbs => FutureReceiptsRitemsRPayments_RAW(dbs.QueryOver<Receipts>(null, includeDeleted).WhereRestrictionOn(r => r.id).IsIn(idsUq), eagerProperties).ToList(), typeof(Receipts));
        }
    }
}
