/*
 * Represents one row of the "eods" table: a numbered period with a type, a start time, an optional
 * end time, and the sessions that opened and closed it. The static constructor copies table and
 * class metadata into the generic base, so the shared list and lookup helpers work on this type.
 * New non-pre-order instances can take their number from a shared counter. Queries filter on the
 * stored integer type and order by that number. Two raw SQL updates each raise a per-period
 * counter in one statement and return the new values.
 */
namespace StandardDataDb.Entities
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using NHibernate;
  using NHibernate.Criterion;
  using NHibernate.Linq;
  using NHibernate.Transform;
  using Newtonsoft.Json;
  using StandardUtilities;

  public class Eods : BaseEntity<Eods>
  {
    #region Entity
    public static string TableName = "eods";
    public static string[] VidTableNames = new string[] { TableName };
    public static string ClassName = "Eods";
    public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Eods;
    /// <summary>
    /// Runs once, before Eods is first used. It fills the BaseEntity&lt;Eods&gt; statics, which the
    /// inherited ListWhere and GetOneWhereX calls below rely on for the table name.
    /// </summary>
    static Eods()
    {
      Ent = new Eods();
      BaseEntity<Eods>.TableName = TableName;
      BaseEntity<Eods>.VidTableNames = VidTableNames;
      BaseEntity<Eods>.ClassName = ClassName;
      BaseEntity<Eods>.EntityType = EntityType;
    }

    public Eods()
    {
      // Sets type to 0 explicitly, which is already the int default and the value of EOD.
      this.typeEnum = Eods.EodType.EOD;
    }

    public Eods(DbScope dbScope, Eods.EodType eodType, Sessions createSession, DateTime startedUTC, bool initNr = true) 
      : this()
    {
      this.typeEnum = eodType;
      this.createsession = createSession;
      this.started = startedUTC;

      // Pre-orders always get nr 0, whatever initNr says. An EOD created with initNr false also
      // keeps 0, and only EOD with initNr true asks Counters for the next number.
      if (eodType == Eods.EodType.PreOrder)
      {
        this.nr = 0;
      }
      else if (initNr)
      {
        this.nr = Counters.IncreaseValueIntByOne(dbScope, Counters.EodNumberId);
      }
    }

    public virtual DateTime started { get; set; }
    public virtual DateTime? ended { get; set; }
    public virtual int nr { get; set; }
    public virtual int type { get; set; }
    public virtual int receiptnr { get; set; }
    public virtual int finalizednr { get; set; }
    public virtual Sessions createsession { get; set; }
    public virtual Sessions closesession { get; set; }
    #endregion

    public override string name
    {
      get
      {
        // Shows the number as text, so nr 42 becomes "42".
        return "" + nr;
      }
    }

    #region Logic
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Eods.EodType typeEnum
    {
      // The enum is persisted through the int column: EOD is stored as 0 and PreOrder as 100. An
      // int outside those values still casts, to an unnamed enum value.
      get { return (Eods.EodType)this.type; }
      set { this.type = (int)value; }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsEodType
    {
      get
      {
        return (this.typeEnum == Eods.EodType.EOD);
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsPreOrderType
    {
      get
      {
        return (this.typeEnum == Eods.EodType.PreOrder);
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual TimeSpan DurationHmm
    {
      get
      {
        // An open period is measured up to the current SQL clock. Both ends are cut to whole
        // minutes, so a start of 10:05:50 and an end of 11:07:10 give 11:07 - 10:05 = 1h 02m.
        var z = this.ended ?? ClockHelper.ClockSqlUTC;
        return DateHelper.TruncateToMinutes(z) - DateHelper.TruncateToMinutes(this.started);
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual string DurationHmmDisplay
    {
      get
      {
        var ts = this.DurationHmm;
        // TotalHours is truncated to an int, so lengths past a day stay in hours, for example 26h
        // 03m, not days.
        return string.Format("{0}h {1:00}m", (int)ts.TotalHours, ts.Minutes);
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime startedLocal
    {
      // DateTime.ToLocalTime treats an Unspecified kind as UTC, which matches the UTC value passed
      // in as started.
      get { return this.started.ToLocalTime(); }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual DateTime? endedLocal
    {
      get
      {
        return this.ended.HasValue ? this.ended.Value.ToLocalTime() : (DateTime?)null;
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual string CreatedUserName
    {
      get
      {
        // Returns null instead of reading a session that EntityHelper.IsInit rejects.
        if (!EntityHelper.IsInit(createsession))
          return null;

        return createsession.UserName;
      }
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual string ClosedUserName
    {
      get
      {
        if (!EntityHelper.IsInit(closesession))
          return null;

        return closesession.UserName;
      }
    }

    public override bool EagerLoad(IQueryOver<Eods, Eods> cri
      , bool isTransformToRoot, params string[] eagerProperties)
    {
      // The "@" marker fetches both sessions and their users in the same query. The base method
      // then handles any other eager properties.
      if (Egr.IsEagerProperty(eagerProperties, "@"))
      {
        cri.Fetch(SelectMode.Fetch, e => e.createsession)
          .Fetch(SelectMode.Fetch, e => e.createsession.user)
          .Fetch(SelectMode.Fetch, e => e.closesession)
          .Fetch(SelectMode.Fetch, e => e.closesession.user)
          ;
      }

      return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
    }
    #endregion

    #region List
    public static IList<Eods> List(DbScope dbScope, Eods.EodType? eodType = Eods.EodType.EOD
      , bool orderByAscending = false, params string[] eagerProperties)
    {
      // A null eodType passes no filter, so every type is listed. The default lists only EOD rows.
      return BaseEntity<Eods>.ListWhere(dbScope
        , (eodType.HasValue) ? (e => e.type == (int)eodType.Value) : (Expression<Func<Eods, bool>>)null
        , e => e.nr, null, orderByAscending, null, null
        , false, eagerProperties);
    }

    public static IList<Eods> ListRange(DbScope dbScope, Eods fromEod, Eods toEod, bool orderByAscending = false, params string[] eagerProperties)
    {
      // The same id at both ends returns fromEod without a query.
      if (EntityHelper.GetId(fromEod) == EntityHelper.GetId(toEod))
        return new List<Eods> { fromEod };

      // Only EOD rows, with both ends included: numbers 5 to 8 return 5, 6, 7 and 8. If fromEod.nr
      // is above toEod.nr, nothing matches.
      return BaseEntity<Eods>.ListWhere(dbScope
        , e => (e.type == (int)Eods.EodType.EOD && e.nr >= fromEod.nr && e.nr <= toEod.nr)
        , e => e.nr, null, orderByAscending, null, null
        , false, eagerProperties);
    }
    #endregion

    #region GetLast
    public static Eods GetLast(DbScope dbScope, EodType eodType, bool? takeOpen = null
      , params string[] eagerProperties)
    {
      Expression<Func<Eods, bool>> expOpen = null;
      // true keeps only rows with no end time, false keeps only ended rows, and null adds a null
      // entry instead of a condition.
      if (takeOpen.HasValue)
      {
        expOpen = takeOpen.Value
          ? (Expression<Func<Eods, bool>>)(e => e.ended == null)
          : (Expression<Func<Eods, bool>>)(e => e.ended != null);
      }

      return BaseEntity<Eods>.GetOneWhereX(dbScope
        , new List<Expression<Func<Eods, bool>>> 
          {
            e => e.type == (int)eodType,
            expOpen,
          }
        , e => e.nr
        , true, false, eagerProperties);
    }
    #endregion

    #region IncreaseReceiptNrByOne
    public static Eods IncreaseReceiptNrByOne(DbScope dbScope, Guid eodId)
    {
      var dbScp = new DbScope(dbScope, false);
      return dbScp.RunBodyTransaction(dbs =>
      {
        // The increment happens inside the database, and OUTPUT returns the row's id, nr and new
        // counters from that same statement, so no separate read follows the write.
        var hql = "UPDATE" +
                    " " + TableName + " SET" +
                    " receiptnr = (1 + receiptnr)" +
                    ", " + SQL_ForVidAdd1ModifiedUTC(null) +
                    " OUTPUT INSERTED.id, INSERTED.nr" +
                    ", INSERTED.receiptnr, INSERTED.finalizednr " +
                  "WHERE" +
                    " id = :eid";
        // The utc value is bound for the modified-time fragment. AliasToBean builds a new Eods
        // with only the four output columns set. FirstOrDefault yields null when no row has that
        // id.
        return dbs.CreateSQLQuery(hql)
          .SetParameter("eid", eodId)
          .SetParameter("utc", dbs.CreatedUTC)
          .SetResultTransformer(Transformers.AliasToBean<Eods>())
          .List<Eods>()
          .FirstOrDefault();
      });
    }
    #endregion

    #region IncreaseFinalizedNrByOne
    public static Eods IncreaseFinalizedNrByOne(DbScope dbScope, Guid eodId)
    {
      var dbScp = new DbScope(dbScope, false);
      return dbScp.RunBodyTransaction(dbs =>
      {
        // Same pattern as the receipt counter, but it raises finalizednr.
        var hql = "UPDATE" +
                    " " + TableName + " SET" +
                    " finalizednr = (1 + finalizednr)" +
                    ", " + SQL_ForVidAdd1ModifiedUTC(null) +
                    " OUTPUT INSERTED.id, INSERTED.nr" +
                    ", INSERTED.receiptnr, INSERTED.finalizednr " +
                  "WHERE" +
                    " id = :eid";
        return dbs.CreateSQLQuery(hql)
          .SetParameter("eid", eodId)
          .SetParameter("utc", dbs.CreatedUTC)
          .SetResultTransformer(Transformers.AliasToBean<Eods>())
          .List<Eods>()
          .FirstOrDefault();
      });
    }
    #endregion

    #region ShouldSerializeProperties
    /// <summary>
    /// String constants equal to the mapped property names, for code that names properties as
    /// strings.
    /// </summary>
    public class Properties
    {
      public const string id = "id";
      public const string started = "started";
      public const string ended = "ended";
      public const string nr = "nr";
      public const string type = "type";
      public const string receiptnr = "receiptnr";
      public const string finalizednr = "finalizednr";
      public const string createsession = "createsession";
      public const string closesession = "closesession";
    }

    /// <summary>
    /// Newtonsoft calls ShouldSerialize methods by this naming pattern, so a session that fails
    /// IsInit is left out of the JSON.
    /// </summary>
    public virtual bool ShouldSerializecreatesession() { return EntityHelper.IsInit(createsession); }
    public virtual bool ShouldSerializeclosesession() { return EntityHelper.IsInit(closesession); }

    /// <summary>
    /// Sets sessions that fail IsInit to null on this object before base serialization, so no
    /// serializer reaches them afterward.
    /// </summary>
    public override void OnSerializing()
    {
      if (!this.ShouldSerializecreatesession())
        createsession = null;
      if (!this.ShouldSerializeclosesession())
        closesession = null;

      base.OnSerializing();
    }
    #endregion

    #region Eods.EodType
    /// <summary>
    /// EOD is 0, matching a default int column. PreOrder is stored as 100.
    /// </summary>
    public enum EodType
    {
      EOD,
      PreOrder = 100,
    }
    #endregion

  }
}
