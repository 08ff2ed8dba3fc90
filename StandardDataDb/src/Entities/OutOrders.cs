/*
 * Records one message exchanged about an order, either a request or a response, optionally tied to
 * a receipt, with its raw payload, a format tag, HTTP details and processing status. The
 * constructors set defaults and then call the fluent setters, which each return the same instance
 * so calls can be chained. The static constructor copies this type's table and class metadata into
 * the generic BaseEntity statics. List filters order ids in a subquery and loads the matching rows
 * in an outer query. RawDataPretty and DeserializeFromX choose how to read the payload from the
 * rawdataformat string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using System.Data.Common;
using System.Data;
using System.Net;

using StandardUtilities;
using System.Dynamic;
using StandardPure;

namespace StandardDataDb.Entities {
    public class OutOrders : BaseEntity<OutOrders> {
        /// <summary>
        /// These constants spell the mapped property names; TruncateSaveOrUpdate and EagerLoad
        /// compare incoming property names against them, so a renamed property needs its constant
        /// changed too.
        /// </summary>
        public class Properties {
            public const string id = "id";
            public const string type = "type";
            public const string status = "status";
            public const string receiptid = "receiptid";
            public const string rawdata = "rawdata";
            public const string rawdataformat = "rawdataformat";
            public const string rawid = "rawid";
            public const string rawguid = "rawguid";
            public const string rawidstr = "rawidstr";
            public const string exstatus = "exstatus";
            public const string printed = "printed";
            public const string rlinked = "rlinked";
            public const string total_brutto = "total_brutto";
            public const string tip_brutto = "tip_brutto";
            public const string msgtype = "msgtype";
            public const string msgname = "msgname";
            public const string msgdate = "msgdate";
            public const string httpstatus = "httpstatus";
            public const string httpurl = "httpurl";
            public const string httpmethod = "httpmethod";
            public const string orginapiauthid = "orginapiauthid";
            public const string descr = "descr";
            public const string receipt = "receipt";
        }

        /// <summary>
        /// A null or false option adds no filter, and every set option narrows the result further
        /// (AND). maxResults comes from the base options and is applied in List.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public Sessions session = null;
            public Clockins clockin = null;
            public Receipts receipt = null;
            public Boolean isNullReceipt = false;
            public Eods fromEod = null;
            public Eods toEod = null;
            public DateTime? fromCreated = null;
            public DateTime? toCreated = null;
            public Receipts.ReceiptOrginType? outOrderType = null;
        }

        /// <summary>
        /// These hide the base statics of the same names; the static constructor copies them into
        /// BaseEntity&lt;OutOrders&gt; so that generic base code sees this table.
        /// </summary>
        public static new string TableName = "outorders";
        public const string ReceiptIdColName = "receiptid";
        public static new string[] VidTableNames = new string[] { TableName };
        public static new string ClassName = "OutOrders";
        public static new DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.OutOrders;
        /// <summary>
        /// Every other constructor chains here, so a new order starts as a POS Response in Pending
        /// status unless told otherwise.
        /// </summary>
        public OutOrders() { msgtypeEnum = OutOrderMsgType.Response; typeEnum = Receipts.ReceiptOrginType.POS; statusEnum = OutOrderStatus.Pending; }
        public OutOrders(Receipts.ReceiptOrginType opType, OutOrderStatus opStatus) : this()
        {
            typeEnum = opType; statusEnum = opStatus;
        }
        /// <summary>
        /// isExStatusError null leaves exstatus null; true stores Error (255) and false stores
        /// Success (0). rawDataFormat defaults to "JSON" even when rawData is null.
        /// </summary>
        public OutOrders(Receipts.ReceiptOrginType opType, OutOrderStatus opStatus, Receipts receipt, string rawData = null, string rawDataFormat = "JSON", Object rawIdObj = null, bool? isExStatusError = null, Guid? orginApiAuthId = null) : this(opType, opStatus)
        {
            SetReceipt(receipt);
            SetRawData(rawData, rawDataFormat, rawIdObj);
            if (isExStatusError != null) exstatusEnum = isExStatusError.Value ? OutOrderExStatus.Error : OutOrderExStatus.Success;
            orginapiauthid = orginApiAuthId;
        }
        /// <summary>
        /// Static field initializers run before this body, so TableName, VidTableNames, ClassName
        /// and EntityType already hold their values when copied. Creating Ent runs the instance
        /// constructor and its defaults.
        /// </summary>
        static OutOrders()
        {
            BaseEntity<OutOrders>.Ent = new OutOrders();
            BaseEntity<OutOrders>.TableName = TableName;
            BaseEntity<OutOrders>.VidTableNames = VidTableNames;
            BaseEntity<OutOrders>.ClassName = ClassName;
            BaseEntity<OutOrders>.EntityType = EntityType;
        }

        /// <summary>
        /// These enums are stored as plain ints in msgtype, status and exstatus; the *Enum
        /// properties below cast in both directions.
        /// </summary>
        public enum OutOrderMsgType {
            Response = 0, //Sent from POS (response)
            Request = 1 //Sent from API (request)
        }
        public enum OutOrderStatus {
            Pending = 0,
            Finished = 255
        }
        public enum OutOrderExStatus {
            Success = 0,
            Error = 255
        }

        /// <summary>
        /// The int and nullable columns are what gets mapped and serialized; the enum and display
        /// wrappers below carry JsonIgnore for both serializers.
        /// </summary>
        public virtual int type { get; set; }
        public virtual int status { get; set; } //0. Pending, 255. Finished
        public virtual string rawdata { get; set; }
        public virtual string rawdataformat { get; set; }
        public virtual int? rawid { get; set; }
        public virtual Guid? rawguid { get; set; }
        public virtual string rawidstr { get; set; }
        public virtual int? exstatus { get; set; } //0. Succ, 255. Error
        public virtual DateTime? printed { get; set; }
        public virtual DateTime? rlinked { get; set; }
        public virtual decimal? total_brutto { get; set; }
        public virtual decimal? tip_brutto { get; set; }
        public virtual int? httpstatus { get; set; }
        public virtual string httpurl { get; set; }
        public virtual string httpmethod { get; set; }
        public virtual int msgtype { get; set; } //0. Response, 1. Request
        public virtual DateTime? msgdate { get; set; } //date of request/response
        public virtual string msgname { get; set; }
        public virtual Guid? orginapiauthid { get; set; }
        public virtual string descr { get; set; }
        public virtual Receipts receipt { get; set; }
        /// <summary>
        /// Casting an int to an enum does no range check, so an unexpected stored number reads back
        /// as an undefined enum value, not as an error.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual OutOrderMsgType msgtypeEnum { get { return (OutOrderMsgType)msgtype; } set { msgtype = (int)value; } }
        /// <summary>
        /// Setting null clears httpstatus; otherwise the HttpStatusCode number is stored, for
        /// example NotFound stores 404.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual HttpStatusCode? httpstatusEnum { get { return (HttpStatusCode?)httpstatus; } set { httpstatus = (int?)value; } } //enum conversion
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsResponseMsgType { get { return msgtypeEnum == OutOrderMsgType.Response; } } //Special methods don't serialize
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRequestMsgType { get { return msgtypeEnum == OutOrderMsgType.Request; } } //Special methods don't serialize
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual OutOrderStatus statusEnum
        {
            get { return (OutOrderStatus)status; }
            set { status = (int)value; }
        }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPendingStatus { get { return statusEnum == OutOrderStatus.Pending; } } //Special methods don't serialize
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFinishedStatus { get { return statusEnum == OutOrderStatus.Finished; } } //Special methods don't serialize
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual Receipts.ReceiptOrginType typeEnum { get { return (Receipts.ReceiptOrginType)type; } set { type = (int)value; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual string TypeDisplay { get { return typeEnum.ToString().SpaceULcase(); } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual OutOrderExStatus? exstatusEnum { get { return (OutOrderExStatus?)exstatus; } set { exstatus = (int?)value; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? ReceiptId { get { return EntityHelper.GetIdNullable(receipt); } }
        /// <summary>
        /// Yields null rather than reading Number when EntityHelper.IsInit reports the receipt as
        /// not initialized.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptNumber { get { return EntityHelper.IsInit(receipt) ? receipt.Number : (String)null; } }
        /// <summary>
        /// Prefers rawid, then rawguid, then rawidstr. SetRawData fills only one of them per call
        /// but never clears the others, so after two calls with an int and a Guid the int is shown.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual string RawIdDisplay
        {
            get
            {
                return rawid != null ? rawid.ToString() : (rawguid != null ? rawguid.ToString() : rawidstr);
            }
        }
        /// <summary>
        /// JSON and GZIP_JSON go through JsonPrettify with the gzip flag, and GZIP_XML goes through
        /// the base64 gzip decompression helper. Plain XML, TEXT, unknown formats and an empty
        /// payload or format return rawdata unchanged.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual string RawDataPretty
        {
            get {
                if (rawdata.IsNotNOE() && rawdataformat.IsNotNOE())
                {
                    if (IsRawDataFormatJson || IsRawDataFormatGzipJson)
                        return JsonV1Helper.JsonPrettify(rawdata, IsRawDataFormatGzipJson);
                    if (IsRawDataFormatGzipXml) return CompressionHelper.TryDecompressStringGZipInBase64(rawdata);
                }
                return rawdata;
            }
        }
        /// <summary>
        /// A null format counts as text. All format checks are exact, case-sensitive comparisons,
        /// so "json" matches none of them.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRawDataFormatText { get { return rawdataformat == null || rawdataformat == "TEXT"; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRawDataFormatJson { get { return rawdataformat == "JSON"; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRawDataFormatXml { get { return rawdataformat == "XML"; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRawDataFormatGzipJson { get { return rawdataformat == "GZIP_JSON"; } }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRawDataFormatGzipXml { get { return rawdataformat == "GZIP_XML"; } }
        /// <summary>
        /// Null unless both the receipt and its clockin are initialized; EagerLoad on receipt
        /// fetches both along with the eod.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual int? ReceiptClockinEodNr { get { return EntityHelper.IsInit(receipt) && EntityHelper.IsInit(receipt.clockin) ? receipt.clockin.EodNr : (Int32?)null; } }
        /// <summary>
        /// For example, 404 gives "NotFound (404)". A code that has no HttpStatusCode name shows
        /// the number twice, such as "599 (599)".
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual string HttpStatusNameWithCode { get { return httpstatus == null ? null : string.Format("{0} ({1})", httpstatusEnum, httpstatus); } }
        /// <summary>
        /// The setters take message times as UTC values; these local-time views are computed on
        /// each read and are not serialized.
        /// </summary>
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? printedLocal
        {
            get { return printed.ToLocalTime(); }
        }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? msgdateLocal
        {
            get { return msgdate.ToLocalTime(); }            
        }
        [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? rlinkedLocal
        {
            get { return rlinked.ToLocalTime(); }
        }


        /// <summary>
        /// Runs for each property being saved and overwrites fields[idx] with a shortened copy of
        /// the entity's own value, to these lengths: rawidstr, msgname, httpurl and descr 128,
        /// rawdataformat 32, httpmethod 16. Null stays null, rawdata is not shortened, and the base
        /// is always called afterwards.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.rawidstr) fields[idx] = rawidstr?.Truncate(128);
            else if (propertyName == Properties.rawdataformat) fields[idx] = rawdataformat?.Truncate(32);
            else if (propertyName == Properties.msgname) fields[idx] = msgname?.Truncate(128);
            else if (propertyName == Properties.httpurl) fields[idx] = httpurl?.Truncate(128);
            else if (propertyName == Properties.httpmethod) fields[idx] = httpmethod?.Truncate(16);
            else if (propertyName == Properties.descr) fields[idx] = descr?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// When receipt is requested, the receipt, its clockin and that clockin's eod are fetched
        /// in the same query as the orders.
        /// </summary>
        public override Boolean EagerLoad(IQueryOver<OutOrders, OutOrders> cri, Boolean isTransformToRoot, params String[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "@", Properties.receipt))
            {
                cri
                    .Fetch(SelectMode.Fetch, e => e.receipt)
                    .Fetch(SelectMode.Fetch, e => e.receipt.clockin)
                    .Fetch(SelectMode.Fetch, e => e.receipt.clockin.eod)
                    ;
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Passing null detaches the order from any receipt.
        /// </summary>
        public virtual OutOrders SetReceipt(Receipts r = null)
        {
            receipt = r;
            return this;
        }
        /// <summary>
        /// The id is matched by its runtime type: an int fills rawid, a Guid fills rawguid and a
        /// string fills rawidstr. Any other type, such as a long, is silently ignored.
        /// </summary>
        public virtual OutOrders SetRawData(string rawData = null, string rawDataFormat = "JSON", Object rawIdObj = null)
        {
            rawdata = rawData;
            rawdataformat = rawDataFormat;
            if (rawIdObj != null)
            {
                if (rawIdObj is Int32) rawid = (Int32)rawIdObj;
                else if (rawIdObj is Guid) rawguid = (Guid)rawIdObj;
                else if (rawIdObj is String) rawidstr = (String)rawIdObj;
            }
            return this;
        }
        /// <summary>
        /// Converts the enum to its numeric code and uses the Int32 overload.
        /// </summary>
        public virtual OutOrders SetHttp(HttpStatusCode httpStatusCode, string httpUrl = null, string httpMethod = null)
        {
            return SetHttp((Int32)httpStatusCode, httpUrl, httpMethod);
        }
        public virtual OutOrders SetHttp(Int32? httpStatus = null, string httpUrl = null, string httpMethod = null)
        {
            httpstatus = httpStatus;
            httpurl = httpUrl; httpmethod = httpMethod;
            return this;
        }
        /// <summary>
        /// Also switches msgtype to Response; a later SetRequestName call switches it back, and the
        /// last call wins.
        /// </summary>
        public virtual OutOrders SetResponseName(string respName = null, DateTime? respReceivedUTC = null)
        {
            msgtypeEnum = OutOrderMsgType.Response;
            msgname = respName;
            msgdate = respReceivedUTC;
            return this;
        }
        public virtual OutOrders SetRequestName(string reqName = null, DateTime? reqSentUTC = null)
        {
            msgtypeEnum = OutOrderMsgType.Request;
            msgname = reqName;
            msgdate = reqSentUTC;
            return this;
        }
        public virtual OutOrders SetDescr(string description = null)
        {
            descr = description;
            return this;
        }

        /// <summary>
        /// Filters and the row limit go into a subquery that selects only ids. The outer query then
        /// loads orders whose id is in that set, so its eager fetch joins play no part in which
        /// rows qualify.
        /// </summary>
        public static IList<OutOrders> List(DbScope dbScope, SearchOptions opt, Int32? timeoutSeconds = null, params String[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody(dbs => {

                QueryOver<OutOrders, OutOrders> detachedCriteria = DbScope.DetachedQueryOver<OutOrders>(false)
                    .Select(l => l.id)
                    ;

                Receipts As_receipt = null;
                // A left join keeps orders that have no receipt, which the isNullReceipt filter
                // depends on.
                detachedCriteria.Left.JoinAlias(l => l.receipt, () => As_receipt);

                if (opt.isNullReceipt)
                    detachedCriteria.Where(l => l.receipt == null);

                // These joins are inner, so an eod bound also drops orders that lack a receipt,
                // clockin or eod. Both bounds are inclusive: fromEod.nr 5 and toEod.nr 7 keep eods
                // 5, 6 and 7.
                if (opt.fromEod != null || opt.toEod != null)
                {
                    Clockins As_clockin = null;
                    detachedCriteria.JoinAlias(l => As_receipt.clockin, () => As_clockin);

                    Eods As_eod = null;
                    detachedCriteria.JoinAlias(l => As_clockin.eod, () => As_eod);

                    if (opt.fromEod != null)
                        detachedCriteria.Where(l => As_eod.nr >= opt.fromEod.nr);
                    if (opt.toEod != null)
                        detachedCriteria.Where(l => As_eod.nr <= opt.toEod.nr);
                }

                // The created range is half-open: from is inclusive and to is exclusive. Midnight
                // of one day to midnight of the next covers exactly that day. Both bounds are
                // converted to UTC and passed through the SQL min/max helpers before being
                // compared.
                if (opt.fromCreated != null)
                    detachedCriteria.Where(l => l.created >= opt.fromCreated.Value.ToUniversalTime().ValidateSqlMin());
                if (opt.toCreated != null)
                    detachedCriteria.Where(l => l.created < opt.toCreated.Value.ToUniversalTime().ValidateSqlMax());

                // Session and clockin are compared as entity references, while the receipt is
                // compared by id.
                if (opt.session != null)
                    detachedCriteria.Where(l => As_receipt.session == opt.session);
                if (opt.clockin != null)
                    detachedCriteria.Where(l => As_receipt.clockin == opt.clockin);
                if (opt.receipt != null)
                    detachedCriteria.Where(l => As_receipt.id == opt.receipt.id);
                
                // The limit applies inside the subquery ordered by idx descending, so the newest
                // rows are kept; the outer query sorts them again.
                if (opt.maxResults != null)
                    detachedCriteria.OrderBy(l => l.idx).Desc.Take(opt.maxResults.Value);

                // The outer query sets no limit of its own; the subquery already restricted which
                // ids can appear.
                var res = dbs.QueryOver<OutOrders>(timeoutSeconds, false)
                    .WithSubquery.WhereProperty(r => r.id).In(detachedCriteria)
                    .EagerLoad<OutOrders>(eagerProperties)
                    .OrderBy(l => l.idx).Desc
                    .List()
                    ;                                
                return res;

            }, typeof(OutOrders));
        }

        /// <summary>
        /// JSON and GZIP_JSON use the JSON helper, while XML and GZIP_XML use the XML helper, each
        /// with its gzip flag. TEXT, unknown formats, or an empty payload or format return
        /// default(T), which is null for reference types.
        /// </summary>
        public virtual T DeserializeFromX<T>()
        {
            if (rawdata.IsNotNOE() && rawdataformat.IsNotNOE())
            {
                if (IsRawDataFormatJson || IsRawDataFormatGzipJson)
                    return JsonV1Helper.DeserializeFromJson<T>(rawdata, IsRawDataFormatGzipJson);
                if (IsRawDataFormatXml || IsRawDataFormatGzipXml)
                    return XmlHelper.DeserializeFromXml<T>(rawdata, IsRawDataFormatGzipXml);
            }
            return default(T);
        }

        #region serialization
        /// <summary>
        /// Newtonsoft calls a ShouldSerialize method named after a property to decide whether to
        /// write it, so an uninitialized receipt is left out of the JSON.
        /// </summary>
        public virtual Boolean ShouldSerializereceipt() { return EntityHelper.IsInit(receipt); } 
        /// <summary>
        /// Clears the receipt field on the entity itself, not just in the output, so after
        /// serializing, an uninitialized receipt reference is gone from this instance.
        /// </summary>
        public override void OnSerializing() {
            if (!ShouldSerializereceipt()) 
                receipt = null;

            base.OnSerializing();
        }
        #endregion
    }
}
