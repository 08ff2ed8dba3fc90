/*
 * Models one cash-up log entry (a float, paid-in or paid-out amount) linked to a cash-up, the
 * creating session and the creating clock-in, with a running number nr. The static constructor
 * copies this class's table, class and entity-type values into the generic base's static fields
 * and sets Ent to a blank instance. The log type is stored as an integer column and read back
 * through typeEnum and the Is...Type flags. Both list methods order by nr ascending. Before
 * serializing, references that EntityHelper.IsInit reports as not initialized are set to null,
 * then the base hook runs.
 */
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class CashupLogs : BaseEntity<CashupLogs>
    {
        public static String TableName = "cashuplogs";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "CashupLogs";
        public static EntityValueType EntityType = EntityValueType.CashupLogs;

        /// <summary>
        /// Statics of BaseEntity&lt;CashupLogs&gt; belong to that closed generic type, so this
        /// class must fill them itself. This runs before the first use of a CashupLogs static
        /// member or instance, but not when BaseEntity&lt;CashupLogs&gt; alone is touched.
        /// </summary>
        static CashupLogs()
        {
            Ent = new CashupLogs();
            BaseEntity<CashupLogs>.TableName = TableName;
            BaseEntity<CashupLogs>.VidTableNames = VidTableNames;
            BaseEntity<CashupLogs>.ClassName = ClassName;
            BaseEntity<CashupLogs>.EntityType = EntityType;
        }

        /// <summary>
        /// Column and property name constants, compared against by TruncateSaveOrUpdate and passed
        /// to GetMaxProperty.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string nr = "nr";
            public const string type = "type";
            public const string total_brutto = "total_brutto";
            public const string comment = "comment";
            public const string cashup = "cashup";
            public const string createsession = "createsession";
            public const string clockin = "clockin";
        }

        /// <summary>
        /// These numbers are what the type column stores, so keep them fixed when adding members.
        /// Casting a stored number that matches no member yields an unnamed enum value rather than
        /// an exception.
        /// </summary>
        public enum CashupLogType
        {
            Float = 0,
            PaidIn = 10,
            PaidOut = 11,
        }

        #region Constructors

        public CashupLogs() { }

        /// <summary>
        /// With initNr true, nr is one more than the highest nr the query returns, e.g. 41 gives
        /// 42. With initNr false, nr stays 0 and must be set by the caller.
        /// </summary>
        public CashupLogs(DbScope dbScope, Cashups cashUp, Sessions createSession, Clockins createClockin, CashupLogType logType, Decimal totalBrutto, String commentText, Boolean initNr)
            : this()
        {
            cashup = cashUp;
            createsession = createSession;
            createclockin = createClockin;
            typeEnum = logType;
            total_brutto = totalBrutto;
            comment = commentText;

            if (initNr)
                nr = GetMaxProperty<Int32>(dbScope, Properties.nr, true) + 1;
        }

        #endregion

        #region Database Columns

        public virtual Int32 nr { get; set; }

        public virtual Int32 type { get; set; }

        public virtual Decimal total_brutto { get; set; }

        public virtual String comment { get; set; }

        public virtual Cashups cashup { get; set; }

        public virtual Sessions createsession { get; set; }

        public virtual Clockins createclockin { get; set; }

        #endregion

        #region Custom Properties

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual CashupLogType typeEnum { get { return (CashupLogType)type; } set { type = (Int32)value; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String TypeName { get { return StrHelper.SpaceULcase(typeEnum.ToString()); } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Boolean IsFloatType { get { return typeEnum == CashupLogType.Float; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Boolean IsPaidInType { get { return typeEnum == CashupLogType.PaidIn; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Boolean IsPaidOutType { get { return typeEnum == CashupLogType.PaidOut; } }

        /// <summary>
        /// True for PaidIn (10) or PaidOut (11), false for Float and any unnamed value.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Boolean IsPaidInOutType { get { return IsPaidInType || IsPaidOutType; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String CreateSessionUserName { get { return EntityHelper.IsInit(createsession) ? createsession.UserName : null; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String CreateSessionUserReportName { get { return EntityHelper.IsInit(createsession) ? createsession.UserReportName : null; } }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String CashupDrawerPOSDisplay { get { return EntityHelper.IsInit(cashup) ? cashup.DrawerPOSDisplay : null; } }

        #endregion

        #region Public Functions

        /// <summary>
        /// Only the comment field is changed, cut to 128 characters in the outgoing field array at
        /// idx; every property still passes to the base method afterwards.
        /// </summary>
        public override void TruncateSaveOrUpdate(String propertyName, Object[] fields, Int32 idx)
        {
            if (propertyName == CashupLogs.Properties.comment) fields[idx] = comment == null ? null : StrHelper.Truncate(comment, 128, false);

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// The "@" marker fetches cashup, createsession with its user, and createclockin with its
        /// eod in the same query; the base method then handles the rest of the eager list.
        /// </summary>
        public override Boolean EagerLoad(IQueryOver<CashupLogs, CashupLogs> cri, Boolean isTransformToRoot, params String[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "@"))
            {
                cri = cri.Fetch(SelectMode.Fetch, e => e.cashup);
                cri = cri.Fetch(SelectMode.Fetch, e => e.createsession);
                cri = cri.Fetch(SelectMode.Fetch, e => e.createsession.user);
                cri = cri.Fetch(SelectMode.Fetch, e => e.createclockin);
                cri = cri.Fetch(SelectMode.Fetch, e => e.createclockin.eod);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        #endregion

        #region Lists

        public static IList<CashupLogs> List(DbScope dbScope, params String[] eagerProperties)
        {
            // No filter, so every log row is returned.
            return ListWhere(dbScope, null, orderByExpression: it => it.nr, orderByAscending: true, eagerProperties: eagerProperties);
        }

        /// <summary>
        /// A null or empty cashupList means no cash-up filter; a null logType means any type.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public IList<Cashups> cashupList;

            public CashupLogType? logType;
        }

        public static IList<CashupLogs> List(DbScope dbScope, SearchOptions opt)
        {
            // An option that is not set puts a null entry in place of its condition; maxResults is
            // passed through from the options.
            return ListWhereX(
                dbScope,
                whereExpressions: new List<Expression<Func<CashupLogs, Boolean>>>
                {
                    opt.cashupList.IsNotNOE()
                        ? r => r.cashup.IsIn(opt.cashupList.ToList())
                        : (Expression<Func<CashupLogs, Boolean>>)null,
                    opt.logType == null
                        ? null
                        : (Expression<Func<CashupLogs, Boolean>>)(r => r.type == (Int32)opt.logType.Value),
                },
                orderByExpression: it => it.nr,
                orderByAscending: true,
                maxResults: opt.maxResults);
        }

        #endregion

        #region Other

        /// <summary>
        /// A null cash-up returns false without querying. The query reads the id of at most one
        /// matching row; with no row, SingleOrDefault gives Guid.Empty, so the result is false.
        /// </summary>
        public static Boolean HasCashupLogs(DbScope dbScope, Cashups cashup)
        {
            if (cashup == null) return false;

            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
                dbs.QueryOver<CashupLogs>().Where(r => r.cashup == cashup).Select(p => p.id).Take(1).SingleOrDefault<Guid>() != Guid.Empty);
        }

        #endregion

        #region JsonProcessor

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize&lt;property&gt; methods by name to decide whether
        /// each reference is written.
        /// </summary>
        public virtual Boolean ShouldSerializecashup() { return EntityHelper.IsInit(cashup); }
        public virtual Boolean ShouldSerializecreatesession() { return EntityHelper.IsInit(createsession); }
        public virtual Boolean ShouldSerializecreateclockin() { return EntityHelper.IsInit(createclockin); }

        /// <summary>
        /// Changes the entity itself: uninitialized references are set to null before
        /// base.OnSerializing runs.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializecashup()) cashup = null;
            if (!ShouldSerializecreatesession()) createsession = null;
            if (!ShouldSerializecreateclockin()) createclockin = null;
            base.OnSerializing();
        }

        #endregion
    }
}
