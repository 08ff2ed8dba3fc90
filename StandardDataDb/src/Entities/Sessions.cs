/*
 * Maps the sessions table. Each row records a user's session on a cash register, with status and
 * type stored as ints, a last ping time in UTC, and the host, IP, application version and mode
 * captured at creation. Enum and display wrappers over these columns are hidden from both JSON
 * serializers. The static helpers run bulk updates in transactions at low deadlock priority.
 * UpdatePing refreshes ping on chosen active sessions, and ForceClose closes chosen active
 * sessions. ParkTerminated closes active sessions whose ping is 30 seconds or more old, then
 * releases receipts still busy under closed sessions. IsInactiveAndCanBeTerminated applies the
 * same time limits in memory.
 */
using Azure.Messaging.ServiceBus;
using Azure.Messaging.ServiceBus.Administration;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json.Serialization;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;

namespace StandardDataDb.Entities
{
	public class Sessions : BaseEntity<Sessions>
    {
		public static string TableName = "sessions";
		public static string[] VidTableNames = new string[] { TableName };
		public static string ClassName = "Sessions";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Sessions;

		/// <summary>
		/// Registers this type's table, class name and entity type in the
		/// BaseEntity&lt;Sessions&gt; statics, which are separate from those of other entity types.
		/// </summary>
		static Sessions()
		{
			BaseEntity<Sessions>.Ent = new Sessions();
			BaseEntity<Sessions>.TableName = TableName;
			BaseEntity<Sessions>.VidTableNames = VidTableNames;
			BaseEntity<Sessions>.ClassName = ClassName;
			BaseEntity<Sessions>.EntityType = EntityType;
		}

		/// <summary>
		/// New sessions default to Active and Normal.
		/// </summary>
		public Sessions() : base()
		{
			statusEnum = SessionStatus.Active;
			typeEnum = SessionType.Normal;
        }

		/// <summary>
		/// Seconds without a ping before a session counts as terminable: 10 on the caller's own
		/// cash register, 30 elsewhere. The 30-second value is also the cutoff used by
		/// ParkTerminated.
		/// </summary>
		private const int InactiveSecondsCanBeTerminated_SamePOS = 10;
		private const int InactiveSecondsCanBeTerminated_OtherPOS = 30;
		/// <summary>
		/// Host name, local IPs, application version and mode come from IpHelper, VersionHelper and
		/// ArgsHelper, not from the arguments.
		/// </summary>
		public Sessions(SessionType type, CashRegisters cashregister, Users user, SessionStatus status, DateTime pingUTC) : this()
		{
			this.statusEnum = status;
			this.typeEnum = type;
			this.cashregister = cashregister;
			this.user = user;
			this.ping = pingUTC;
			this.hostname = IpHelper.GetHostName();
			this.hostip = IpHelper.GetLocalIPsAsString(false, false);
			this.appver = VersionHelper.AppVersionString;
			this.appmodeEnum = ArgsHelper.ApplicationMode;
		}

		/// <summary>
		/// Raw column value; statusEnum reads and writes it (0 Active, 255 Closed).
		/// </summary>
		public virtual int status { get; set; }
		/// <summary>
		/// Raw column value; typeEnum reads and writes it (0 Normal, 255 Internal).
		/// </summary>
		public virtual int type { get; set; }
		public virtual DateTime? finished { get; set; }
		/// <summary>
		/// Compared against UTC clocks in ParkTerminated and InactiveDurationHmmss, so it holds
		/// UTC.
		/// </summary>
		public virtual DateTime ping { get; set; }
		public virtual string hostname { get; set; }
		public virtual string hostip { get; set; }
		public virtual string appver { get; set; }
		public virtual int? appmode { get; set; }

		public virtual Users user { get; set; }
		public virtual CashRegisters cashregister { get; set; }

		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual SessionStatus statusEnum
		{
			get => (SessionStatus)status;
			set => status = (int)value;
		}
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsActiveStatus { get => statusEnum == SessionStatus.Active; }
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsClosedStatus { get => statusEnum == SessionStatus.Closed; }
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual SessionType typeEnum
		{
			get => (SessionType)type;
			set => type = (int)value;
		}
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsNormalType { get => typeEnum == SessionType.Normal; }
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsInternalType { get => typeEnum == SessionType.Internal; }
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string StatusDisplay
		{ get => statusEnum.ToString().SpaceULcase(); }
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string TypeDisplay
		{ get => typeEnum.ToString().SpaceULcase(); }

		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual ArgsHelper.AppMode? appmodeEnum
		{
			// A null appmode maps to a null enum and back; any other int is cast directly.
			get => (appmode == null) ? default(ArgsHelper.AppMode?) : (ArgsHelper.AppMode)appmode;
			set => appmode = (value == null) ? default(int?) : (int)value;
		}

		/// <summary>
		/// Unlike UserReportName and the cash-register members below, these two do not test IsInit
		/// here. They depend on the GetId and GetNameInit helpers instead.
		/// </summary>
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid UserId => user.GetId();
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string UserName => user.GetNameInit();
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string UserReportName => user.IsInit() ? user.ReportName : null;
		/// <summary>
		/// Null when the cash register is not initialised. That makes the same-register test in
		/// IsInactiveAndCanBeTerminated false.
		/// </summary>
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual int? CRNR => cashregister.IsInit() ? cashregister.nr : default(int?);
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string CashRegisterKitchenName => cashregister.IsInit() ? cashregister.kitchenname : null;
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual string CashRegisterReceiptName => cashregister.IsInit() ? cashregister.receiptname : null;
		/// <summary>
		/// Both times are truncated to whole seconds before subtracting. Example: ping 12:00:00.900
		/// and clock 12:00:10.100 give 10 seconds, which reaches the same-register limit.
		/// </summary>
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual TimeSpan InactiveDurationHmmss => ClockHelper.ClockSqlUTC.TruncateToSeconds() - ping.TruncateToSeconds();

		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime? finishedLocal => finished.ToLocalTime();
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime pingLocal => ping.ToLocalTime();

		public class Properties
		{
			public const string id = "id";
			public const string status = "status";
			public const string type = "type";
			public const string ping = "ping";
			public const string hostname = "hostname";
			public const string hostip = "hostip";
			public const string appver = "appver";
			public const string appmode = "appmode";
			public const string finished = "finished";
			public const string created = "created";
			public const string user = "user";
			public const string cashregister = "cashregister";
		}

        #region TruncateSaveOrUpdate, List, GetActiveCR, UpdateActiveSessionsPing, ParkTerminated, *IsInactive*, ForceClose
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
			// Limits: 128 characters for hostname and hostip, 32 for appver.
			if (propertyName == "hostname")
				fields[idx] = hostname?.Truncate(128);
			else if (propertyName == "hostip")
				fields[idx] = hostip?.Truncate(128);
			else if (propertyName == "appver")
				fields[idx] = appver?.Truncate(32);
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

        public override bool EagerLoad(IQueryOver<Sessions, Sessions> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
			// When Egr.IsEagerProperty matches "@", cashregister and user are fetched together
			// with the session rows.
			if (Egr.IsEagerProperty(eagerProperties, "@", null))
				cri.Fetch(SelectMode.Fetch, s => s.cashregister).Fetch(SelectMode.Fetch, s => s.user);
			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		public static IList<Sessions> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null)
		{
			dbScope = new DbScope(dbScope);
			return dbScope.RunBody((dbs) =>
			{
				// Each non-null option adds a Where clause, and QueryOver combines them with AND.
				// Created bounds are converted to UTC and passed through
				// ValidateSqlMin/ValidateSqlMax. fromCreated is inclusive and toCreated exclusive.
				var cri = dbs.QueryOver<Sessions>(timeoutSeconds);
				if (opt.fromCreated != null)
					cri.Where(r => r.created >= (((DateTime)opt.fromCreated).ToUniversalTime().ValidateSqlMin()));
				if (opt.toCreated != null)
					cri.Where(r => r.created < (((DateTime)opt.toCreated).ToUniversalTime().ValidateSqlMax()));
				if (opt.status != null)
					cri.Where(s => s.status == (int)opt.status);
				if (opt.user != null)
					cri.Where(s => s.user == opt.user);
				if (opt.cr != null)
					cri.Where(s => s.cashregister == opt.cr);
				// Newest first, with user and cash register loaded eagerly.
				return cri.EagerLoad("@").OrderBy(s => s.created).Desc.List();
			}, typeof(Sessions));
		}

		public static Sessions GetActiveCR(DbScope dbScope, Users user)
		{
			// Picks an active session of this user that has a cash register. If several match,
			// ordering by idx decides which one is returned.
			return GetOneWhere(dbScope, whereExpression: s => s.status == (int)SessionStatus.Active &&
				s.user == user && s.cashregister != null, orderByExpression: s => s.idx, eagerProperties: "@");
		}

		/// <summary>
		/// Looks for a Closed session of Internal type for this user, again ordered by idx.
		/// </summary>
		public static Sessions GetClosedInternal(DbScope dbScope, Users user)
		{
			return GetOneWhere(dbScope, whereExpression: s => s.status == (int)SessionStatus.Closed &&
				s.type == (int)SessionType.Internal &&
				s.user == user, orderByExpression: s => s.idx, eagerProperties: "@");
		}

		public static bool UpdatePing(DbScope dbScope, DateTime pingtimeUTC, params Sessions[] sessions)
        {
			// Nulls are dropped and ids deduplicated. When ids.IsNOE() is true, the method returns
			// false before any database work.
			var ids = sessions?.Where(s => s != null).Select(s => s.id).Distinct().ToList();
			if (ids.IsNOE())
				return false;

			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction((dbs) =>
			{
				dbs.CreateSQLQuery($"SET DEADLOCK_PRIORITY LOW").ExecuteUpdate(); // Ensuring this transaction will not win in the case of a deadlock !

				// Only active can be updated
				var hql = $"UPDATE {ClassName} SET ping = :cutc WHERE status = :sstat AND id in (:sids)";
				// A session closed in the meantime keeps its old ping. The returned true means
				// only that the body ran, not how many rows changed. The statement timeout is 15
				// seconds.
				dbs.CreateQuery(hql)
					.SetParameter("cutc", pingtimeUTC)
					.SetParameter("sstat", (int)SessionStatus.Active)
					.SetParameterList("sids", ids)
					.SetTimeout(15).ExecuteUpdate();
				return true;
			}, typeof(Sessions), true);
        }
		
		public static bool ParkTerminated(DbScope dbScope, DateTime clockUTC)
        {
			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction((dbs) =>
			{
				dbs.CreateSQLQuery($"SET DEADLOCK_PRIORITY LOW").ExecuteUpdate(); // Ensuring this transaction will not win in the case of a deadlock !

				// Example: clockUTC 12:00:30 gives a cutoff of 12:00:00, and every active session
				// pinged at or before that becomes Closed.
				var utc = clockUTC.AddSeconds(-InactiveSecondsCanBeTerminated_OtherPOS);
				var hql = $"UPDATE {ClassName} SET status = :stnew WHERE status = :stold AND ping <= :png";
				dbs.CreateQuery(hql).SetParameter("stnew", (int)SessionStatus.Closed)
					.SetParameter("stold", (int)SessionStatus.Active)
					.SetParameter("png", utc).ExecuteUpdate();

				// Raw SQL on the receipts table. Each receipt still busy whose session is Closed,
				// including sessions closed just above, gets isbusy cleared and sessionid and
				// lastsessionid swapped. The swap works because SQL Server evaluates SET
				// expressions on the pre-update row. This must run after the first update.
				var hql2 = $"UPDATE r SET r.isbusy = :stnew, r.sessionid=r.lastsessionid, r.lastsessionid=r.sessionid FROM {Receipts.TableName} AS r INNER JOIN {TableName} AS s ON s.id = r.sessionid WHERE r.isbusy = :stold AND s.status = :sst";
				dbs.CreateSQLQuery(hql2).SetParameter("stnew", false)
					.SetParameter("stold", true)
					.SetParameter("sst", (int)SessionStatus.Closed).ExecuteUpdate();
				return true;
			}, typeof(Sessions), true);
		}

		/// <summary>
		/// Example: with currentCRNR 3 and this session on register 3, 12 idle seconds return true.
		/// On register 5 it needs 30 seconds. A null currentCRNR always uses the 30-second rule.
		/// </summary>
		public virtual bool IsInactiveAndCanBeTerminated(int? currentCRNR = null, Sessions currentSession = null)
        {
			if (currentSession.GetId() == id)
				return false; // Current POS session can not be terminated as inactive, a command is needed to take over

			// A null CRNR never equals a value, so a session without an initialised register takes
			// the 30-second path.
			if (currentCRNR.HasValue && CRNR == currentCRNR)
			{
				return InactiveDurationHmmss.TotalSeconds >= InactiveSecondsCanBeTerminated_SamePOS;
			}
			return InactiveDurationHmmss.TotalSeconds >= InactiveSecondsCanBeTerminated_OtherPOS;
		}

		public static bool ForceClose(DbScope dbScope, params Sessions[] sessions)
		{
			// Same id preparation as UpdatePing: nulls dropped, duplicates removed, and false
			// returned before any database work when IsNOE is true.
			var ids = sessions?.Where(s => s != null).Select(s => s.id).Distinct().ToList();
			if (ids.IsNOE())
				return false;

			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction((dbs) =>
			{
				dbs.CreateSQLQuery($"SET DEADLOCK_PRIORITY LOW").ExecuteUpdate(); // Ensuring this transaction will not win in the case of a deadlock !

				// Only sessions still Active change. Unlike ParkTerminated, this does not release
				// busy receipts.
				var hql = $"UPDATE {ClassName} SET status = :nstat WHERE status = :sstat AND id in (:sids)";
				dbs.CreateQuery(hql)
					.SetParameter("nstat", (int)SessionStatus.Closed)
					.SetParameter("sstat", (int)SessionStatus.Active)
					.SetParameterList("sids", ids)
					.ExecuteUpdate();
				return true;
			}, typeof(Sessions), true);
		}
		#endregion

        #region Serialize (in particular LAN commands)
        /// <summary>
        /// These methods follow the Newtonsoft.Json ShouldSerialize{Property} convention, so a user
        /// or cash register that is not initialised is left out of Newtonsoft output.
        /// </summary>
        public virtual bool ShouldSerializeuser()
        {
			return user.IsInit();
        }
        public virtual bool ShouldSerializecashregister()
        {
			return cashregister.IsInit();
        }
        /// <summary>
        /// Sets user and cashregister to null on the entity itself when IsInit reports them
        /// uninitialised, before the base hook runs. The entity keeps those nulls afterwards.
        /// </summary>
        public override void OnSerializing()
        {
			if (!ShouldSerializeuser()) user = null;
			if (!ShouldSerializecashregister()) cashregister = null;
			base.OnSerializing();
		}
		#endregion

		#region SearchOptions

		/// <summary>
		/// Every field is optional; List skips any that is null.
		/// </summary>
		public class SearchOptions : BaseSearchOptions
		{
			public DateTime? fromCreated, toCreated;
			public SessionStatus? status;
			public CashRegisters cr;
			public Users user;
		}
		#endregion

		/// <summary>
		/// Stored in the int status column, which is why the HQL filters cast these values to int.
		/// </summary>
		public enum SessionStatus
		{
            Active = 0,
            Closed = 255
        }
		public enum SessionType
		{
			Normal = 0,
			Internal = 255
		}
    }
}
