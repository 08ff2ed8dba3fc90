/*
 * Stores one payment message exchanged over HTTP as a database row, with its raw payload, HTTP
 * status and URL, and optional links to a receipt and a receipt payment. The static constructor
 * registers the table and type metadata on the generic base entity. Chained setters fill an
 * instance before it is saved, and enum wrapper properties convert the stored integer columns.
 * Static queries find rows by search options, by SnapScan raw id or as unlinked rows on pending
 * receipts. HandleRPayments turns matched rows into receipt payments in one transaction,
 * recalculating each receipt and marking the row Finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using NHibernate.Linq;
using Newtonsoft.Json;
using StandardUtilities;
using StandardPure;
using StandardDataDb.Provider;
using StandardDataDb.Api;

namespace StandardDataDb.Entities;

[System.Runtime.Serialization.KnownType(typeof(HashSet<OutPayments>))]
public class OutPayments : BaseEntity<OutPayments>
{
	#region Properties
	public static string TableName = "outpayments";
	public const string ReceiptIdColName = "receiptid";
	public static string[] VidTableNames = new string[] { TableName };
	public static string ClassName = typeof(OutPayments).Name;
	public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.OutPayments;

	/// <summary>
	/// Copies this type's metadata, plus a prototype instance, into the static fields of
	/// BaseEntity&lt;OutPayments&gt; so that generic base code can reach them. It runs once, before
	/// the first instance is created or any static member is used.
	/// </summary>
	static OutPayments()
	{
		BaseEntity<OutPayments>.Ent = new OutPayments();
		BaseEntity<OutPayments>.TableName = TableName;
		BaseEntity<OutPayments>.VidTableNames = VidTableNames;
		BaseEntity<OutPayments>.ClassName = ClassName;
		BaseEntity<OutPayments>.EntityType = EntityType;
	}

	/// <summary>
	/// Values are stored as plain integers in the type column, so renumbering a member would
	/// misread rows already saved.
	/// </summary>
	public enum OutPaymentType
	{
		Zapper = 11,
		SnapScan = 12,
		Como = 15,
		LoyaltyBox = 16,
		HMS_Micros = 80,
		HMS_Q2B = 81,
		HMS_Hotelier = 82,
		PayFast = 500,
	}
	public enum OutPaymentMsgType
	{
		Response = 0,
		Request = 1
	}
	public enum OutPaymentStatus
	{
		Pending = 0,
		Finished = 255
	}
	/// <summary>
	/// A row built without arguments is a SnapScan Response in Pending status until the caller
	/// overrides it.
	/// </summary>
	public OutPayments()
	{
		msgtypeEnum = OutPaymentMsgType.Response;
		typeEnum = OutPaymentType.SnapScan;
		statusEnum = OutPaymentStatus.Pending;
	}
	public OutPayments(OutPaymentType opType, OutPaymentStatus opStatus) : this()
	{
		typeEnum = opType;
		statusEnum = opStatus;
	}
	// Basic Inserts
	public OutPayments(OutPaymentType opType, OutPaymentStatus opStatus, Receipts receipt, RPayments rpayment, string rawData = null, string rawDataFormat = "JSON", object rawIdObj = null, bool? isExStatusError = null) :
		this(opType, opStatus)
	{
		SetReceipt(receipt, rpayment);
		// A null flag leaves exstatus null; true maps to Error and false to Success.
		if (isExStatusError != null)
			exstatusEnum = isExStatusError.Value ? OutOrders.OutOrderExStatus.Error : OutOrders.OutOrderExStatus.Success;
		SetRawData(rawData, rawDataFormat, rawIdObj);
	}
	#endregion Properties

	#region Virtual db properties/fields
	public virtual int type { get; set; }
	public virtual int status { get; set; }

	/// <summary>
	/// Read together with rawdataformat, which RawDataPretty and DeserializeFromX check against
	/// "JSON", "XML", "GZIP_JSON", "GZIP_XML" and "TEXT".
	/// </summary>
	public virtual string rawdata { get; set; }
	public virtual string rawdataformat { get; set; }

	/// <summary>
	/// SetRawData fills at most one of these three per call, depending on the runtime type of the
	/// id object.
	/// </summary>
	public virtual int? rawid { get; set; }
	public virtual Guid? rawguid { get; set; }
	public virtual string rawidstr { get; set; }

	public virtual int? exstatus { get; set; }
	public virtual DateTime? printed { get; set; }
	public virtual DateTime? rplinked { get; set; }

	/// <summary>
	/// HandleRPayments uses this as the amount of the created receipt payment and skips rows where
	/// it is null.
	/// </summary>
	public virtual decimal? total_brutto { get; set; }
	public virtual decimal? tip_brutto { get; set; }
	
	public virtual int? httpstatus { get; set; }
	public virtual string httpurl { get; set; }
	public virtual string httpmethod { get; set; }

	public virtual int msgtype { get; set; }
	/// <summary>
	/// Filled by SetResponseName or SetRequestName from parameters named as UTC; msgdateLocal gives
	/// the local view.
	/// </summary>
	public virtual DateTime? msgdate { get; set; }
	public virtual string msgname { get; set; }
	public virtual string descr { get; set; }

	public virtual Receipts receipt { get; set; }
	public virtual RPayments rpayment { get; set; }
	#endregion Virtual db properties/fields

	#region Mapped
	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual OutPaymentMsgType msgtypeEnum
	{
		get => (OutPaymentMsgType)msgtype;
		set => msgtype = (int)value;
	}

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual System.Net.HttpStatusCode? httpstatusEnum
	{
		// The cast does not validate the value, so an unlisted code such as 299 still converts,
		// and HttpStatusNameWithCode then shows "299 (299)".
		get => httpstatus == null ? null : (System.Net.HttpStatusCode?)httpstatus.Value;
		set => httpstatus = value == null ? null : (int?)value.Value;
	}

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsResponseMsgType => msgtypeEnum == OutPaymentMsgType.Response;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRequestMsgType => msgtypeEnum == OutPaymentMsgType.Request;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual OutPaymentStatus statusEnum
	{
		get => (OutPaymentStatus)status;
		set => status = (int)value;
	}

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsPendingStatus => statusEnum == OutPaymentStatus.Pending;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsFinishedStatus => statusEnum == OutPaymentStatus.Finished;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual OutPaymentType typeEnum
	{
		get => (OutPaymentType)type;
		set => type = (int)value;
	}

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string MessageTypeDisplay => $"{msgtypeEnum} {msgname}";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual OutOrders.OutOrderExStatus? exstatusEnum
	{
		get => exstatus == null ? null : (OutOrders.OutOrderExStatus?)exstatus.Value;
		set => exstatus = value == null ? null : (int?)value.Value;
	}

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsZapperType => typeEnum == OutPaymentType.Zapper;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsSnapScanType => typeEnum == OutPaymentType.SnapScan;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsComoType => typeEnum == OutPaymentType.Como;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual Guid? ReceiptId => EntityHelper.GetIdNullable(receipt);

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string ReceiptNumber => EntityHelper.IsInit(receipt) ? receipt.Number : null;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string RawIdDisplay => rawid != null ? rawid.ToString() : (rawguid != null ? rawguid.ToString() : rawidstr);

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string RawDataPretty =>
		StrHelper.IsNotNOE(rawdata) && StrHelper.IsNotNOE(rawdataformat) ? 
			(
				IsRawDataFormatJson || IsRawDataFormatGzipJson ? JsonV1Helper.JsonPrettify(rawdata, IsRawDataFormatGzipJson) : (
				IsRawDataFormatGzipXml ? CompressionHelper.TryDecompressStringGZipInBase64(rawdata) : 
				rawdata)
			)
			: rawdata;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRawDataFormatText => rawdataformat == null || rawdataformat == "TEXT";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRawDataFormatJson => rawdataformat == "JSON";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRawDataFormatXml => rawdataformat == "XML";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRawDataFormatGzipJson => rawdataformat == "GZIP_JSON";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool IsRawDataFormatGzipXml => rawdataformat == "GZIP_XML";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual bool HasRPayment => EntityHelper.IsInit(rpayment);
	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string RPaymentPaymentName => rpayment.PaymentName;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual Guid? RPaymentId => EntityHelper.GetIdNullable(rpayment);

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual int? ReceiptClockinEodNr => !EntityHelper.IsInit(receipt) || !EntityHelper.IsInit(receipt.clockin) ? null : (int?)receipt.clockin.EodNr;

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual string HttpStatusNameWithCode => httpstatus == null ? null : $"{httpstatusEnum} ({httpstatus})";

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual DateTime? printedLocal => printed.ToLocalTime();

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual DateTime? rplinkedLocal => rplinked.ToLocalTime();

	[JsonIgnore]
	[System.Text.Json.Serialization.JsonIgnore]
	public virtual DateTime? msgdateLocal => msgdate.ToLocalTime();

	public virtual ApiSnapScan.SnapPayment SnapScan_Deserialize()
	{
		// Returns null for rows of any other type. It also returns null when the payload or format
		// is empty, because DeserializeFromX then yields the default.
		return !IsSnapScanType ? null : DeserializeFromX<ApiSnapScan.SnapPayment>();
	}
	#endregion Mapped

	#region Truncations
	/// <summary>
	/// Only the outgoing value in fields[idx] is shortened; the entity's own property keeps its
	/// full text. For example, a 20-character httpmethod is written with its first 16 characters.
	/// The base call always runs afterwards for every property.
	/// </summary>
	public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
	{
		if (propertyName == nameof(rawidstr))
			fields[idx] = rawidstr == null ? null : rawidstr.Truncate(128);
		else if (propertyName == nameof(rawdataformat))
			fields[idx] = rawdataformat == null ? null : rawdataformat.Truncate(32);
		else if (propertyName == nameof(msgname))
			fields[idx] = msgname == null ? null : msgname.Truncate(128);
		else if (propertyName == nameof(httpurl))
			fields[idx] = httpurl == null ? null : httpurl.Truncate(128);
		else if (propertyName == nameof(httpmethod))
			fields[idx] = httpmethod == null ? null : httpmethod.Truncate(16);
		else if (propertyName == nameof(descr))
			fields[idx] = descr == null ? null : descr.Truncate(128);

		base.TruncateSaveOrUpdate(propertyName, fields, idx);
	}
	#endregion Truncations

	#region Properties
#pragma warning disable IDE1006 // Naming Styles
	/// <summary>
	/// String names for criteria and projections; each constant must stay equal to its mapped
	/// property name.
	/// </summary>
	public class Properties
	{
		public const string id = "id";
		public const string type = "type";
		public const string status = "status";
		public const string rawdata = "rawdata";
		public const string rawdataformat = "rawdataformat";
		public const string rawid = "rawid";
		public const string rawguid = "rawguid";
		public const string rawidstr = "rawidstr";
		public const string exstatus = "exstatus";
		public const string printed = "printed";
		public const string rplinked = "rplinked";
		public const string total_brutto = "total_brutto";
		public const string tip_brutto = "tip_brutto";
		public const string msgtype = "msgtype";
		public const string msgname = "msgname";
		public const string msgdate = "msgdate";
		public const string httpstatus = "httpstatus";
		public const string httpurl = "httpurl";
		public const string httpmethod = "httpmethod";
		public const string descr = "descr";

		public const string receiptid = "receiptid";
		public const string rpaymentid = "rpaymentid";
		public const string receipt = "receipt";
		public const string rpayment = "rpayment";
	}
#pragma warning restore IDE1006 // Naming Styles
	#endregion Properties

	#region Searches
	/// <summary>
	/// Null fields apply no filter. Setting session, clockin or receipt together with isNullReceipt
	/// yields no rows, because those filters go through the receipt alias.
	/// </summary>
	public class SearchOptions : BaseSearchOptions
	{
		public Sessions session;
		public Clockins clockin;
		public Receipts receipt;
		public bool isNullReceipt;
		public Eods fromEod, toEod;
		public DateTime? fromCreated, toCreated;
		public OutPaymentType? outPaymentType;
	}

	/// <summary>
	/// When the requested properties ask for eager loading, the receipt, its clockin, that
	/// clockin's eod and the rpayment are fetched in the same query. The base eager loading runs
	/// either way.
	/// </summary>
	public override bool EagerLoad(IQueryOver<OutPayments, OutPayments> cri, bool isTransformToRoot, params string[] eagerProperties)
	{
		if (eagerProperties.IsEagerProperty())
			cri
				.Fetch(SelectMode.Fetch, e => e.receipt)
				.Fetch(SelectMode.Fetch, e => e.receipt.clockin)
				.Fetch(SelectMode.Fetch, e => e.receipt.clockin.eod)
				.Fetch(SelectMode.Fetch, e => e.rpayment);

		return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
	}
	#endregion Searches

	#region Sets
	/// <summary>
	/// Both links are overwritten, so SetReceipt(r) with one argument also clears any existing
	/// rpayment.
	/// </summary>
	public virtual OutPayments SetReceipt(Receipts r = null, RPayments rp = null)
	{
		this.receipt = r;
		this.rpayment = rp;
		return this;
	}
	/// <summary>
	/// Earlier raw id fields are not cleared. An id of another runtime type is ignored; for
	/// example, a boxed long 5 is neither int nor Guid nor string and sets nothing.
	/// </summary>
	public virtual OutPayments SetRawData(string rawData = null, string rawDataFormat = "JSON", object rawIdObj = null)
	{
		this.rawdata = rawData;
		this.rawdataformat = rawDataFormat;
		if (rawIdObj != null)
		{
			if (rawIdObj is int)
			{
				int _rawid = (int)rawIdObj;
				this.rawid = _rawid;
			}
			else if (rawIdObj is Guid)
			{
				Guid _rawguid = (Guid)rawIdObj;
				this.rawguid = _rawguid;
			}
			else if (rawIdObj is string _rawidstr)
			{
				this.rawidstr = _rawidstr;
			}
		}
		return this;
	}

	/// <summary>
	/// Requires a response whose RequestMessage is set, since the URL and method are read from it.
	/// </summary>
	public virtual OutPayments SetHttp(System.Net.Http.HttpResponseMessage httpResponseMsg)
	{
		int _httpstatus = (int)httpResponseMsg.StatusCode;
		string _httpurl = httpResponseMsg.RequestMessage.RequestUri.ToString();
		string _httpmethod = httpResponseMsg.RequestMessage.Method.ToString();
		return SetHttp(httpStatus: _httpstatus, httpUrl: _httpurl, httpMethod: _httpmethod);
	}

	/// <summary>
	/// All three fields are overwritten, so omitted arguments reset them to null.
	/// </summary>
	public virtual OutPayments SetHttp(int? httpStatus = null, string httpUrl = null, string httpMethod = null)
	{
		this.httpstatus = httpStatus;
		this.httpurl = httpUrl;
		this.httpmethod = httpMethod;
		return this;
	}

	/// <summary>
	/// Sets msgtype together with the name and date so the three stay consistent; a later
	/// SetRequestName call replaces all of them.
	/// </summary>
	public virtual OutPayments SetResponseName(string respName = null, DateTime? respReceivedUTC = null)
	{
		this.msgtypeEnum = OutPaymentMsgType.Response;
		this.msgname = respName;
		this.msgdate = respReceivedUTC;
		return this;
	}

	public virtual OutPayments SetRequestName(string reqName = null, DateTime? reqSentUTC = null)
	{
		this.msgtypeEnum = OutPaymentMsgType.Request;
		this.msgname = reqName;
		this.msgdate = reqSentUTC;
		return this;
	}

	public virtual OutPayments SetDescr(string description = null)
	{
		this.descr = description;
		return this;
	}
	#endregion Sets

	#region Lists
	/// <summary>
	/// Builds a detached subquery that selects matching ids, then loads the full rows with those
	/// ids, eager fetches them and sorts them newest first by idx. With maxResults 50, the 50
	/// highest-idx matches are returned.
	/// </summary>
	public static IList<OutPayments> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null, params string[] eagerProperties)
	{
		dbScope = new DbScope(dbScope);
		return dbScope.RunBody(dbs => {

			// Search criteria
			var detCri = DbScope.DetachedQueryOver<OutPayments>()
				.Select(l => l.id);
			Receipts As_receipt = null;
			// A left join keeps rows without a receipt, which the isNullReceipt filter and
			// unfiltered searches rely on.
			detCri.Left.JoinAlias(l => l.receipt, () => As_receipt);
			if (opt.isNullReceipt)
				detCri.Where(l => l.receipt == null);

			// Specific
			if (opt.fromEod != null || opt.toEod != null)
			{
				Clockins As_clockin = null;
				// These are inner joins, so once an eod bound is given, rows whose receipt has no
				// clockin or eod drop out.
				detCri.JoinAlias(l => As_receipt.clockin, () => As_clockin);
				Eods As_eod = null;
				detCri.JoinAlias(l => As_clockin.eod, () => As_eod);

				if (opt.fromEod != null)
					detCri.Where(l => As_eod.nr >= opt.fromEod.nr);
				if (opt.toEod != null)
					detCri.Where(l => As_eod.nr <= opt.toEod.nr);
			}
			// fromCreated is inclusive and toCreated exclusive, and both are converted to
			// universal time before the comparison.
			if (opt.fromCreated != null)
				detCri.Where(l => l.created >= opt.fromCreated.Value.ToUniversalTime().ValidateSqlMin());
			if (opt.toCreated != null)
				detCri.Where(l => l.created < opt.toCreated.Value.ToUniversalTime().ValidateSqlMax());
			if (opt.session != null)
				detCri.Where(l => As_receipt.session == opt.session);
			if (opt.clockin != null)
				detCri.Where(l => As_receipt.clockin == opt.clockin);
			if (opt.receipt != null)
				detCri.Where(l => As_receipt.id == opt.receipt.id);

			// Take is applied in the subquery ordered by idx descending, so the newest rows are
			// kept.
			if (opt.maxResults != null)
				detCri.OrderBy(l => l.idx).Desc.Take(opt.maxResults.Value);

			// Final query
			var cri = dbs.QueryOver<OutPayments>(timeoutSeconds)
				.WithSubquery.WhereProperty(r => r.id)
				.In(detCri);
			// The outer query sorts again because the IN subquery does not pass its order on to
			// the final result.
			return cri.EagerLoad(eagerProperties)
				.OrderBy(l => l.idx).Desc
				.List();

		});
	}

	/// <summary>
	/// Returns null rather than an empty list when no payments are given. Duplicate ids are
	/// collapsed, so ids 7, 7, 9 query IN (7, 9). Only the integer rawid column is matched, never
	/// rawguid or rawidstr.
	/// </summary>
	public static IList<OutPayments> ListByRawId(DbScope dbScope, List<ApiSnapScan.SnapPayment> ssPayments, params string[] eagerProperties)
	{
		if (!ssPayments.IsNOE())
		{
			dbScope = new DbScope(dbScope);
			return dbScope.RunBody(dbs => {
				// Avoid SQL Injection 
				var rawids = ssPayments.Select(sp => sp.id).GroupBy(id => id).Select(x => x.First()).ToList();
				var cri = dbs.QueryOver<OutPayments>()
					.WhereRestrictionOn(o => o.rawid).IsIn(rawids);

				return cri.EagerLoad(eagerProperties)
					.List();
			});
		}
		return null;
	}

	/// <summary>
	/// The inner join on receipt means only linked rows are returned. Matches are rows with no
	/// rpayment yet, a non-null total and a Pending receipt, optionally narrowed by type and a
	/// receipt list, oldest first.
	/// </summary>
	public static IList<OutPayments> ListNotHandledByReceipt(DbScope dbScope, OutPaymentType? outPaymentType, List<Receipts> receipts = null, params string[] eagerProperties)
	{
		dbScope = new DbScope(dbScope);
		return dbScope.RunBody(dbs => {
			var cri = dbs.QueryOver<OutPayments>();
			Receipts As_receipt = null;
			cri.JoinAlias(o => o.receipt, () => As_receipt);
			if (outPaymentType != null)
				cri.Where(o => o.type == (int)outPaymentType);
			if (receipts.IsNotNOE())
				cri.WhereRestrictionOn(x => x.receipt).IsIn(receipts);
			return cri
				.Where(o => o.receipt != null && o.rpayment == null && o.total_brutto != null
				&& (As_receipt.status == (int)StandardDataDb.Entities.Receipts.ReceiptStatus.Pending || As_receipt.status == (int)StandardDataDb.Entities.Receipts.ReceiptStatus.Pending) // Has not yet been handled by Snapscan service
				)
				.EagerLoad(eagerProperties)
				.OrderBy(o => o.idx).Asc
				.List();
		});
	}

	/// <summary>
	/// Returns null for empty input, and also when the SnapScan payment method is not found.
	/// Otherwise the result holds only the rows linked in this call. For each receipt, only the
	/// first row with that receipt id is considered, and rows already linked or without a total are
	/// skipped. With three receipts, one unmatched and one already linked, one row comes back.
	/// Everything runs in one transaction.
	/// </summary>
	public static IList<OutPayments> HandleRPayments(DbScope dbScope, IList<OutPayments> handleSnapScanOutPayments, IList<Receipts> receipts)
	{
		if (!handleSnapScanOutPayments.IsNOE())
		{
			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction(dbs => {
				List<OutPayments> _outPayments = null;
				var _payment = Payments.GetOrCachedById(dbs, Payments.SnapScanId, new string[] { "*" });
				if (_payment != null)
				{
					_outPayments = new List<OutPayments>();
					foreach (var receipt in receipts)
					{
						var _outPayment = handleSnapScanOutPayments.FirstOrDefault(o => o.ReceiptId == receipt.id);
						if (_outPayment != null && _outPayment.rpayment == null)
						{
							if (_outPayment.total_brutto != null)
							{
								// The SnapScan payment is added to the receipt for the row's
								// total, and the row and its rawid are passed along with it.
								var _rpayment = DbSettle.AddEditPayment_RAW(receipt, FnNumbers.Payment_Add, _payment, null, _outPayment.total_brutto.Value, null, _outPayment, null, _outPayment.rawid);
								_rpayment.Save(dbs);

								receipt.CalculateTotals();
								receipt.Update(dbs);

								_outPayment.rpayment = _rpayment;
								// The link time comes from the scope's CreatedUTC rather than the
								// current clock.
								_outPayment.rplinked = dbs.CreatedUTC;
								_outPayment.statusEnum = OutPayments.OutPaymentStatus.Finished;
								_outPayment.Update(dbs);
								_outPayments.Add(_outPayment);
							}
						}
					}
				}
				return _outPayments;
			});
		}
		return null;
	}
	#endregion Lists

	#region Deserializations
	/// <summary>
	/// JSON formats go to the JSON helper and XML formats to the XML helper, with the gzip flag set
	/// for the GZIP_ variants. TEXT, unknown formats and empty data give default(T), which is null
	/// for reference types.
	/// </summary>
	public virtual T DeserializeFromX<T>()
	{
		if (StrHelper.IsNotNOE(rawdata) && StrHelper.IsNotNOE(rawdataformat))
		{
			if (IsRawDataFormatJson || IsRawDataFormatGzipJson)
				return JsonV1Helper.DeserializeFromJson<T>(rawdata, IsRawDataFormatGzipJson);
			else if (IsRawDataFormatXml || IsRawDataFormatGzipXml)
				return XmlHelper.DeserializeFromXml<T>(rawdata, IsRawDataFormatGzipXml);
		}
		return default;
	}
	#endregion Deserializations

	#region JSON Serialization Conditions
	public virtual bool ShouldSerializereceipt()
	{
		// Json.NET calls ShouldSerialize<property> methods by convention, so receipt is written
		// only when it is initialized.
		return EntityHelper.IsInit(receipt);
	}
	public virtual bool ShouldSerializelastrpayment()
	{
		return EntityHelper.IsInit(rpayment);
	}

	/// <summary>
	/// Clears references that are not initialized before serializing. This changes the entity
	/// itself, so those links are null afterwards in memory as well.
	/// </summary>
	public override void OnSerializing()
	{
		if (!this.ShouldSerializereceipt()) this.receipt = null;
		if (!this.ShouldSerializelastrpayment()) this.rpayment = null;
		base.OnSerializing();
	}
	#endregion JSON Serialization Conditions
}
