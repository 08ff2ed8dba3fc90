/*
 * Defines an NHibernate-mapped audit log entry that forms a parent/child tree and carries three
 * value slots (a, b and t). Each slot holds a string, integer, decimal with format, date and typed
 * id, and is turned into display text by the FunctionInfo properties. WriteLog is the usual entry
 * point: it skips calls without a session or with fnNr 0, opens a transaction, checks the
 * per-function audit setting, builds the entry and saves it, and Save checks that setting a second
 * time. List filters log ids in a detached subquery and then loads the matching rows eagerly,
 * newest idx first. PreSaveActions appends hold markers to the text slots just before each save.
 */
using System;
using NHibernate.Criterion;
using IsolationLevel = System.Data.IsolationLevel;
using NHibernate.Criterion.Lambda;
using NHibernate;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using ASC = NHibernate.Transform.AliasToBeanConstructorResultTransformer;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using StandardUtilities;
using StandardPure;

namespace StandardDataDb.Entities
{
  /// <summary>
  /// Registers HashSet&lt;SecLogs&gt; for DataContract serialization, because childseclogs is
  /// declared as ISet and its runtime type is the HashSet made by the default constructor.
  /// </summary>
  [KnownType(typeof(HashSet<SecLogs>))]
  public class SecLogs : BaseEntity<SecLogs>
  {
    /// <summary>
    /// These statics hide those of BaseEntity&lt;SecLogs&gt;. The static constructor writes both
    /// copies, so code that reads either one sees the same table, class and entity type.
    /// </summary>
    public new static string TableName; 
    public new static string[] VidTableNames; 
    public const string ReceiptIdColName = "receiptid";
    public new static string ClassName;
    public new static DbFactory.EntityValueType EntityType;

    /// <summary>
    /// Stored as an int in type; Parent is 0, so a row whose type was never set reads back as
    /// Parent.
    /// </summary>
    public enum SecLogType { Parent = 0, Child }

    /// <summary>
    /// Fills this class's statics first, because the four lines that follow copy them into the base
    /// class statics.
    /// </summary>
    static SecLogs()
    {
      TableName = "seclogs";
      VidTableNames = new[] { TableName };
      ClassName = "SecLogs";
      EntityType = DbFactory.EntityValueType.SecLogs;

      Ent = new SecLogs();
      BaseEntity<SecLogs>.TableName = SecLogs.TableName;
      BaseEntity<SecLogs>.VidTableNames = SecLogs.VidTableNames;
      BaseEntity<SecLogs>.ClassName = SecLogs.ClassName;
      BaseEntity<SecLogs>.EntityType = SecLogs.EntityType;
    }

    /// <summary>
    /// Every new entry starts as Parent with an empty child set; only SetParent with a non-null
    /// parent turns it into a Child.
    /// </summary>
    public SecLogs() : base()
    {
      this.typeEnum = SecLogType.Parent;
      childseclogs = new HashSet<SecLogs>();
    }

    /// <summary>
    /// SetReceipt runs before SetParent, so the receipt totals are already set when the entry joins
    /// its parent. Pass addToChildSecLogs false to link only child to parent and leave the parent's
    /// set untouched.
    /// </summary>
    public SecLogs(FnNumbers fnNr, Sessions session, Clockins clockin = null, Receipts receipt = null, Users exeUser = null, string comment = null, SecLogs parentLog = null, bool addToChildSecLogs = true) : this()
    {
      this.fnnrEnum = fnNr;
      this.session = session;
      this.clockin = clockin;
      SetReceipt(receipt);
      this.exeuser = exeUser;
      this.comment = comment;
      SetParent(parentLog, addToChildSecLogs);
    }

    /// <summary>
    /// The display weight is read from the parent before this entry is added to its set, so each
    /// new child sorts after its earlier siblings. Example: siblings with weights 0 and 3 give this
    /// entry 4. A null parent changes nothing, leaving the type as Parent.
    /// </summary>
    private void SetParent(SecLogs parentLog, bool addToChildSecLogs = true)
    {
      this.parentseclog = parentLog;
      if (parentLog != null)
      {
        this.typeEnum = SecLogType.Child;
        this.displayweight = parentLog.NextChildDisplayWeight;
        if (addToChildSecLogs)
          parentLog.childseclogs.Add(this);
      }
    }

    /// <summary>
    /// Fills the t slot with the receipt's total quantity and gross total and sets the currency
    /// format "C". A null receipt clears only the reference and leaves the t slot as it was.
    /// </summary>
    private void SetReceipt(Receipts receipt)
    {
      this.receipt = receipt;
      if (receipt != null)
      {
        tvalueint = receipt.ri_total_qty;
        tvaluedec = receipt.total_brutto;
        tvaluedecformat = "C";
      }
    }

    // Table Properties

    public override string name => FunctionName;

    /// <summary>
    /// Raw ints as stored; typeEnum and fnnrEnum cast them to and from the enums without checking
    /// that the value is defined.
    /// </summary>
    public virtual int type { get; set; }
    public virtual int fnnr { get; set; }

    /// <summary>
    /// a slot. The integer, decimal and string are shown by FunctionInfoA, and the date takes part
    /// in abtCreatedLocal.
    /// </summary>
    public virtual string avaluestr { get; set; }
    public virtual int? avalueint { get; set; }
    public virtual decimal? avaluedec { get; set; }
    public virtual string avaluedecformat { get; set; }
    public virtual DateTime? avaluedate { get; set; }
    public virtual Guid? avalueid { get; set; }
    public virtual int? avalueidtype { get; set; }

    /// <summary>
    /// b slot, with the same layout and rules as the a slot; it is shown by FunctionInfoB.
    /// </summary>
    public virtual string bvaluestr { get; set; }
    public virtual int? bvalueint { get; set; }
    public virtual decimal? bvaluedec { get; set; }
    public virtual string bvaluedecformat { get; set; }
    public virtual DateTime? bvaluedate { get; set; }
    public virtual Guid? bvalueid { get; set; }
    public virtual int? bvalueidtype { get; set; }

    /// <summary>
    /// t slot, with the same layout. It is filled from a receipt by SetReceipt or WriteLog and
    /// shown by FunctionInfoT.
    /// </summary>
    public virtual string tvaluestr { get; set; }
    public virtual int? tvalueint { get; set; }
    public virtual decimal? tvaluedec { get; set; }
    public virtual string tvaluedecformat { get; set; }
    public virtual DateTime? tvaluedate { get; set; }
    public virtual Guid? tvalueid { get; set; }
    public virtual int? tvalueidtype { get; set; }

    public virtual string comment { get; set; }

    public virtual Sessions session { get; set; }
    public virtual Clockins clockin { get; set; }
    public virtual Receipts receipt { get; set; }
    public virtual RItems ritem { get; set; }
    public virtual RPayments rpayment { get; set; }
    public virtual Articles article { get; set; }
    public virtual Users exeuser { get; set; }
    public virtual SecLogs parentseclog { get; set; }
    /// <summary>
    /// The in-memory side of the tree is kept by SetParent. NextChildDisplayWeight and ChildsQty
    /// read this set.
    /// </summary>
    public virtual ISet<SecLogs> childseclogs { get; set; }
    

    // Helper properties [Transient]

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual SecLogType typeEnum
    {
      // An undefined int still casts to a SecLogType value; IsParentType and IsChildType are both
      // false for it.
      get { return (SecLogType)type; }
      set { type = (int)value; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsParentType
    {
      get { return typeEnum == SecLogType.Parent; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsChildType
    {
      get { return typeEnum == SecLogType.Child; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string TypeDisplay
    {
      get { return StrHelper.SpaceULcase(typeEnum.ToString()); }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual FnNumbers fnnrEnum
    {
      get { return (FnNumbers)fnnr; }
      set { fnnr = (int)value; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DbFactory.EntityValueType? avalueidtypeEnum
    {
      get { return (DbFactory.EntityValueType?)avalueidtype; }
      set { avalueidtype = (int?)value; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DbFactory.EntityValueType? bvalueidtypeEnum
    {
      get { return (DbFactory.EntityValueType?)bvalueidtype; }
      set { bvalueidtype = (int?)value; }
    }

    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DbFactory.EntityValueType? tvalueidtypeEnum
    {
      get { return (DbFactory.EntityValueType?)tvalueidtype; }
      set { tvalueidtype = (int?)value; }
    }

    /// <summary>
    /// The read-through properties below return null, or Guid.Empty for UserId, whenever
    /// EntityHelper reports that the referenced entity is not initialized.
    /// </summary>
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual Guid? ParentId { get { return EntityHelper.GetIdNullable(parentseclog); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual int? ParentIdx { get { return !EntityHelper.IsInit(parentseclog) ? null : (int?)parentseclog.idx; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ArticleName { get { return EntityHelper.GetNameInit(article); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string RItemArticleName { get { return !EntityHelper.IsInit(ritem) ? null : ritem.articlename; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string RPaymentPaymentName { get { return !EntityHelper.IsInit(rpayment) ? null : rpayment.PaymentName; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual Guid UserId { get { return !EntityHelper.IsInit(session) ? Guid.Empty : session.UserId; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string UserName { get { return !EntityHelper.IsInit(session) ? null : session.UserName; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string UserReportName { get { return !EntityHelper.IsInit(session) ? null : session.UserReportName; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual Guid? ExeUserId { get { return EntityHelper.GetIdNullable(exeuser); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ExeUserName { get { return EntityHelper.GetNameInit(exeuser); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ExeUserReportName { get { return !EntityHelper.IsInit(exeuser) ? null : exeuser.ReportName; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual int? CRNR { get { return !EntityHelper.IsInit(session) ? null : (int?)session.CRNR; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual Guid? ReceiptId { get { return EntityHelper.GetIdNullable(receipt); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ReceiptNumber { get { return !EntityHelper.IsInit(receipt) ? null : receipt.Number; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ReceiptTabTagTableNrInfo { get { return !EntityHelper.IsInit(receipt) ? null : receipt.TabTagTableNrInfo; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ReceiptUrlEntityId { get { return !EntityHelper.IsInit(receipt) ? null : receipt.urlEntityId; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual string ReceiptDeskAndSeatName { get { return !EntityHelper.IsInit(receipt) ? null : receipt.DeskAndSeatName; } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore] public virtual int? EodNr { get { return !EntityHelper.IsInit(clockin) ? null : (int?)clockin.EodNr; } }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string FunctionName
    {
      get
      {
        // Returns null for fnnr values that are not defined in FnNumbers, such as numbers given to
        // NewFnNrAsId. If formatting throws, the exception is passed to Ex and "?" is returned.
        try { return !Enum.IsDefined(typeof(FnNumbers), fnnr) ? null : StrHelper.SpaceULcase(fnnrEnum.ToString()); }
        catch (Exception ex) { ex.Ex(typeof(SecLogs)); return "?"; }
      }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string FunctionInfoA
    {
      get
      {
        // Joins "x" plus the integer, the decimal formatted with avaluedecformat (or "N2" when
        // that is null or empty) and the string, skipping empty parts. Example: 3, 12.5, no format
        // and "Cola" give "x3 12.50 Cola" in an English culture.
        try { return StrHelper.JoinNotNOE(" ", avalueint != null ? string.Format("x{0}", avalueint) : null, avaluedec?.ToString(StrHelper.IsNOE(avaluedecformat) ? "N2" : avaluedecformat), avaluestr); }
        catch (Exception ex) { ex.Ex(typeof(SecLogs)); return null; }
      }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string FunctionInfoB
    {
      get
      {
        try { return StrHelper.JoinNotNOE(" ", bvalueint != null ? string.Format("x{0}", bvalueint) : null, bvaluedec?.ToString(StrHelper.IsNOE(bvaluedecformat) ? "N2" : bvaluedecformat), bvaluestr); }
        catch (Exception ex) { ex.Ex(typeof(SecLogs)); return null; }
      }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string FunctionInfoAB
    {
      // Separates the two parts with " ; "; when one side is empty, only the other side appears,
      // with no separator.
      get { return StrHelper.JoinNotNOE(" ; ", FunctionInfoA, FunctionInfoB); }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual string FunctionInfoT
    {
      get
      {
        // Same rules as FunctionInfoA. A t slot filled from a receipt formats its decimal with "C"
        // (currency).
        try { return StrHelper.JoinNotNOE(" ", tvalueint != null ? string.Format("x{0}", tvalueint) : null, tvaluedec?.ToString(StrHelper.IsNOE(tvaluedecformat) ? "N2" : tvaluedecformat), tvaluestr); }
        catch (Exception ex) { ex.Ex(typeof(SecLogs)); return null; }
      }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual int NextChildDisplayWeight
    {
      // Returns 0 when the set is missing or empty, otherwise the highest child weight plus 1.
      // Example: weights 0, 1 and 5 give 6.
      get { return !EntityHelper.IsInitNotEmpty(childseclogs) ? 0 : childseclogs.Max(c => c.displayweight) + 1; }
    }


    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual int ChildsQty
    {
      // Returns 0 when the set is not initialized, otherwise the set's count.
      get { return !EntityHelper.IsInit(childseclogs) ? 0 : childseclogs.Count; }
    }


    /// <summary>
    /// Local-time views of the slot dates, which are stored as they were set.
    /// </summary>
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime? avaluedateLocal { get { return avaluedate.ToLocalTime(); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime? bvaluedateLocal { get { return bvaluedate.ToLocalTime(); } }
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime? tvaluedateLocal { get { return tvaluedate.ToLocalTime(); } }
    /// <summary>
    /// Picks the first date that is present, in the order a, b, t, and falls back to the entry's
    /// creation time. Example: with no a date and a b date set, the b date is returned.
    /// </summary>
    [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime abtCreatedLocal { get { return avaluedateLocal ?? bvaluedateLocal ?? tvaluedateLocal ?? createdLocal; } }


    // Overrides

    public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
    {
      // Col width = 256, 512:
      if (propertyName == nameof(SecLogs.avaluestr)) fields[idx] = avaluestr?.Truncate(256);
      // Format strings are cut to 16 characters. Only the value in the fields array being written
      // is cut; the entity property keeps its full text.
      if (propertyName == nameof(SecLogs.avaluedecformat)) fields[idx] = avaluedecformat?.Truncate(16);
      if (propertyName == nameof(SecLogs.bvaluestr)) fields[idx] = bvaluestr?.Truncate(256);
      if (propertyName == nameof(SecLogs.bvaluedecformat)) fields[idx] = bvaluedecformat?.Truncate(16);
      if (propertyName == nameof(SecLogs.tvaluestr)) fields[idx] = tvaluestr?.Truncate(256);
      if (propertyName == nameof(SecLogs.tvaluedecformat)) fields[idx] = tvaluedecformat?.Truncate(16);
      if (propertyName == nameof(SecLogs.comment)) fields[idx] = comment?.Truncate(512);

      // Runs for every property, including the ones cut above.
      base.TruncateSaveOrUpdate(propertyName, fields, idx);
    }


    /// <summary>
    /// "@" fetches all single-valued references, plus some of their own references, in the same
    /// query. "*" or "childseclogs" also fetches the child collection and forces isTransformToRoot,
    /// because a joined collection returns one row per child, and those rows must collapse back to
    /// distinct root entries.
    /// </summary>
    public override bool EagerLoad(IQueryOver<SecLogs, SecLogs> cri, bool isTransformToRoot, params string[] eagerProperties)
    {
      if (eagerProperties.IsEagerProperty("@"))
        _ = cri.Fetch(s => s.parentseclog).Eager.
            Fetch(s => s.session).Eager.Fetch(s => s.session.user).Eager.Fetch(s => s.session.cashregister).Eager
            .Fetch(s => s.clockin).Eager.Fetch(s => s.clockin.eod).Eager
              .Fetch(s => s.receipt).Eager.Fetch(s => s.receipt.desk).Eager
              .Fetch(s => s.ritem).Eager.Fetch(s => s.article).Eager
              .Fetch(s => s.rpayment).Eager
              .Fetch(s => s.exeuser).Eager;

      if (eagerProperties.IsEagerProperty("*", "childseclogs"))
      {
        isTransformToRoot = true;
        _ = cri.Fetch(s => s.childseclogs).Eager;
      }

      return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
    }

    // SearchOptions + List

    public class Properties
    {
      public const string id = "id";
      public const string type = "type";
      public const string fnnr = "fnnr";
      public const string parentid = "parentid";
      public const string receiptid = "receiptid";
      public const string ritemid = "ritemid";
      public const string rpaymentid = "rpaymentid";
      public const string avaluestr = "avaluestr";
      public const string avalueint = "avalueint";
      public const string avaluedec = "avaluedec";
      public const string avaluedecformat = "avaluedecformat";
      public const string avaluedate = "avaluedate";
      public const string avalueid = "avalueid";
      public const string avalueidtype = "avalueidtype";
      public const string bvaluestr = "bvaluestr";
      public const string bvalueint = "bvalueint";
      public const string bvaluedec = "bvaluedec";
      public const string bvaluedecformat = "bvaluedecformat";
      public const string bvaluedate = "bvaluedate";
      public const string bvalueid = "bvalueid";
      public const string bvalueidtype = "bvalueidtype";
      public const string tvaluestr = "tvaluestr";
      public const string tvalueint = "tvalueint";
      public const string tvaluedec = "tvaluedec";
      public const string tvaluedecformat = "tvaluedecformat";
      public const string tvaluedate = "tvaluedate";
      public const string tvalueid = "tvalueid";
      public const string tvalueidtype = "tvalueidtype";
      public const string displayweight = "displayweight";
      public const string comment = "comment";
      public const string created = "created";
      public const string session = "session";
      public const string clockin = "clockin";
      public const string receipt = "receipt";
      public const string ritem = "ritem";
      public const string rpayment = "rpayment";
      public const string article = "article";
      public const string exeuser = "exeuser";
      public const string parentseclog = "parentseclog";
      public const string childseclogs = "childseclogs";
    }

    /// <summary>
    /// Each non-null field adds a condition, and all conditions must hold together; a null or empty
    /// fns list means every function number. The maxResults value used by List comes from the base
    /// options.
    /// </summary>
    public class SearchOptions : BaseSearchOptions
    {
      public Sessions session;
      public Clockins clockin;
      public Cashups cashup;
      public Receipts receipt;
      public SecLogs parentSecLog;
      public Eods fromEod;
      public Eods toEod;
      public DateTime? fromCreated;
      public DateTime? toCreated;
      public CashRegisters cr;
      public Desks desk;
      public Users user;
      public Users exeuser;
      public List<FnNumbers> fns;
    }


    /// <summary>
    /// Builds only an id subquery, so joins and the maxResults limit count log rows. The outer
    /// query then loads those ids with eager fetching, including child collections, without its
    /// extra rows affecting the limit.
    /// </summary>
    public static IList<SecLogs> List(DbScope dbScope, SecLogs.SearchOptions opt, int? timeoutSeconds = null)
    {
      dbScope = new DbScope(dbScope);
      return dbScope.RunBody(dbs =>
      {
        var idsQoCri = DbScope.DetachedQueryOver<SecLogs>().Select(l => l.id);
        idsQoCri.Where(l => l.fnnr < 1000000000); // Exclude virtual fnnr, direct mapping to FnNumbers

        // The clockin and eod joins are added only for eod bounds. They are inner joins, so
        // entries without a clockin drop out when eod bounds are used.
        if (opt.fromEod != null || opt.toEod != null)
        {
          Clockins As_clockin = null; idsQoCri.JoinAlias(l => l.clockin, () => As_clockin);
          Eods As_eod = null; idsQoCri.JoinAlias(l => As_clockin.eod, () => As_eod);

          // Both eod bounds are inclusive on eod.nr.
          if (opt.fromEod != null) idsQoCri.Where(l => As_eod.nr >= opt.fromEod.nr);
          if (opt.toEod != null) idsQoCri.Where(l => As_eod.nr <= opt.toEod.nr);
        }
        // Bounds are converted to UTC and clamped by ValidateSqlMin/Max. The start is inclusive
        // and the end exclusive, so adjacent ranges never share an entry.
        if (opt.fromCreated != null) idsQoCri.Where(l => l.created >= opt.fromCreated.Value.ToUniversalTime().ValidateSqlMin());
        if (opt.toCreated != null) idsQoCri.Where(l => l.created < opt.toCreated.Value.ToUniversalTime().ValidateSqlMax());
        if (opt.parentSecLog != null) idsQoCri.Where(l => l.parentseclog == opt.parentSecLog);
        if (opt.session != null) idsQoCri.Where(l => l.session == opt.session);
        if (opt.clockin != null) idsQoCri.Where(l => l.clockin == opt.clockin);

        // An inner join on receipt, so any of these three filters excludes entries without a
        // receipt.
        if (opt.cashup != null || opt.receipt != null || opt.desk != null)
        {
          Receipts As_receipt = null; idsQoCri.JoinAlias(l => l.receipt, () => As_receipt);
          if (opt.cashup != null) idsQoCri.Where(l => As_receipt.cashup == opt.cashup);
          // The left join on ritem keeps rows that have no item. An entry matches when its own
          // receipt is the requested one or when its item belongs to that receipt.
          if (opt.receipt != null)
          {
            RItems As_ritem = null;
            idsQoCri.Left.JoinQueryOver(l => l.ritem, () => As_ritem, i => i.receipt == opt.receipt);
            idsQoCri.Where(l => As_receipt.id == opt.receipt.id || As_ritem.receipt == opt.receipt);
          }
          if (opt.desk != null) idsQoCri.Where(l => As_receipt.desk == opt.desk);
        }
        // An inner session join, added only for the cash register or user filters.
        if (opt.cr != null || opt.user != null)
        {
          Sessions As_session = null; idsQoCri.JoinAlias(l => l.session, () => As_session);
          if (opt.cr != null) idsQoCri.Where(l => As_session.cashregister == opt.cr);
          if (opt.user != null) idsQoCri.Where(l => As_session.user == opt.user);
        }
        if (opt.exeuser != null) idsQoCri.Where(l => l.exeuser == opt.exeuser);

        // Compares the stored int codes with the enum values cast to int.
        if (opt.fns.IsNotNOE()) idsQoCri.WhereRestrictionOn(l => l.fnnr).IsIn(opt.fns.Cast<int>().ToArray());
        // Takes the newest N ids by idx inside the subquery, before the outer query's joins can
        // multiply rows.
        if (opt.maxResults != null) idsQoCri.OrderBy(l => l.idx).Desc.Take(opt.maxResults.Value);

        // The subquery's order does not carry over to the outer query, so idx descending is
        // applied again here.
        var ret = dbs.QueryOver<SecLogs>(timeoutSeconds).WithSubquery.WhereProperty(r => r.id).In(idsQoCri).EagerLoad("*").OrderBy(l => l.idx).Desc.List();

        return ret;
      }, typeof(SecLogs));
    }


    // Save

    public override DbRR Save(DbScope dbScope, bool ignoreValidation = false, Guid? entId = null)
    {
      // Returns null without writing when the audit setting for this function number is off, so
      // callers must allow a null result.
      if (!IsAuditTrailFnEnabled(dbScope, fnnrEnum))
        return null;

      return base.Save(dbScope, ignoreValidation, entId);
    }


    /// <summary>
    /// Overwrites the receipt, item, payment and both strings, so null arguments clear earlier
    /// values. Unlike the constructor, it leaves the t slot unchanged.
    /// </summary>
    public virtual DbRR WriteReceiptLog(DbScope dbScope, Receipts receipt, RItems ritem = null, RPayments rpayment = null, string avaluestr = null, string bvaluestr = null)
    {
      this.receipt = receipt;
      this.ritem = ritem;
      this.rpayment = rpayment;
      this.avaluestr = avaluestr;
      this.bvaluestr = bvaluestr;
      return this.Save(dbScope);
    }


    /// <summary>
    /// Returns null when there is no session, when fnNr is 0, or when the function is disabled.
    /// Otherwise it returns the entry after saving it inside its own transaction.
    /// </summary>
    public static SecLogs WriteLog(DbScope dbScope, FnNumbers fnNr, SecLogs parentLog = null, Sessions session = null, Clockins clockin = null, Receipts receipt = null, RItems ritem = null, RPayments rpayment = null, Articles article = null, string avaluestr = null, int? avalueint = null, decimal? avaluedec = null, string avaluedecformat = null, DateTime? avaluedate = null, string bvaluestr = null, int? bvalueint = null, decimal? bvaluedec = null, string bvaluedecformat = null, DateTime? bvaluedate = null, string tvaluestr = null, int? tvalueint = null, decimal? tvaluedec = null, string tvaluedecformat = null, DateTime? tvaluedate = null, Users exeUser = null, string comment = null)
    {
      if (session == null || fnNr == 0)
        return null;

      dbScope = new DbScope(dbScope);
      return dbScope.RunBodyTransaction(dbs =>
      {
        if (!IsAuditTrailFnEnabled(dbs, fnNr))
          return null;

        // The initializer runs after the constructor's SetReceipt, so explicit t values win.
        // Otherwise the receipt's quantity and total fill the slot, and "C" is used only when no
        // decimal was passed. Example: a receipt with tvaluedec 5 stores 5 with no format, which
        // FunctionInfoT shows as N2.
        var seclog = new SecLogs(fnNr, session, clockin, receipt, exeUser, comment, parentLog)
        {
          ritem = ritem,
          rpayment = rpayment,
          article = article,
          avaluestr = avaluestr,
          avalueint = avalueint,
          avaluedec = avaluedec,
          avaluedecformat = avaluedecformat,
          avaluedate = avaluedate,
          bvaluestr = bvaluestr,
          bvalueint = bvalueint,
          bvaluedec = bvaluedec,
          bvaluedecformat = bvaluedecformat,
          bvaluedate = bvaluedate,
          tvaluestr = tvaluestr,
          tvalueint = tvalueint ?? receipt?.ri_total_qty,
          tvaluedec = tvaluedec ?? receipt?.total_brutto,
          tvaluedecformat = tvaluedecformat ?? (tvaluedec == null && receipt != null ? "C" : null),
          tvaluedate = tvaluedate
        };
        // Save checks the audit setting again. Its DbRR result is not used; the entity is
        // returned.
        seclog.Save(dbs);
        return seclog;
      }, typeof(SecLogs));
    }

    /// <summary>
    /// Markers are added after any existing text with ", ", or stand alone when the text is empty.
    /// This runs before the base pre-save step.
    /// </summary>
    public override void PreSaveActions(DbScope dbScope)
    {
      if (ritem?.IsKitchenHold == true)
        avaluestr = StrHelper.JoinNotNOE(", ", avaluestr, "ITEM HOLD!");

      if (receipt?.iskitchenhold == true)
        tvaluestr = StrHelper.JoinNotNOE(", ", tvaluestr, "ORDER HOLD!");

      base.PreSaveActions(dbScope);
    }


    // Others

    public static bool HasSecLogs(DbScope dbScope, Sessions session)
    {
      // Reads at most one id. When there is no row, SingleOrDefault yields Guid.Empty, which gives
      // false.
      dbScope = new DbScope(dbScope);
      return dbScope.RunBody(dbs =>
      {
        return dbs.QueryOver<SecLogs>().Where(r => r.session == session).Select(r => r.id).Take(1).SingleOrDefault<Guid>() != Guid.Empty;
      }, typeof(SecLogs));
    }

    /// <summary>
    /// Only builds an unsaved entry in memory. The default constructor makes it a Parent with an
    /// empty child set.
    /// </summary>
    public static SecLogs NewFnNrAsId(int fnNr)
    {
      // Virtual fnNr enum is put to id because of usual QueryOver mapping on id for look up, etc.
      return new SecLogs { fnnr = fnNr, id = GuidHelper.IntToGuid(fnNr) };
    }

    /// <summary>
    /// Function numbers not listed here default to enabled; NotSet defaults to disabled.
    /// </summary>
    private static Dictionary<FnNumbers, bool> FnAppSettsDefaults =
    new Dictionary<FnNumbers, bool>
    {
      { FnNumbers.NotSet, false },
    };

    /// <summary>
    /// The key is "atset_" plus the numeric function value, for example "atset_42" for a value of
    /// 42. With valueToSave the setting is written and SetBool's result is returned; otherwise the
    /// cached value is read, using the default above.
    /// </summary>
    public static bool IsAuditTrailFnEnabled(DbScope dbScope, FnNumbers fnNr, bool? valueToSave = null)
    {
      string key = string.Format("{0}{1}", "atset_", (int)fnNr);
      return valueToSave != null ? AppSetts.SetBool(dbScope, key, valueToSave) :
        AppSetts.GetCachedBool(key, FnAppSettsDefaults.TryGetValueOrDefault(fnNr, true));
    }
  }
}
