/*
 * Persists one row type that holds clock-in/out shifts, breaks and pre-orders, told apart by the
 * integer type column, through the NHibernate-based BaseEntity<Clockins>. The static constructor
 * copies the table and class metadata into the generic base, which the static query helpers below
 * then rely on. Read-only derived properties turn the stored columns and linked entities into
 * durations, ids and display strings. Closing an entry goes through SetClockOutFields, which
 * stamps the end and, for shifts, copies breakage-fee settings onto the row. Before serialization,
 * OnSerializing clears every linked entity for which EntityHelper.IsInit is false, so Json.NET
 * writes only loaded references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Data;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using NHibernate.SqlCommand;
using StandardDataDb;
using StandardUtilities;
using StandardPure;

namespace StandardDataDb.Entities
{
	/// <summary>
	/// Also serves as RollCalls for I-Rollcall app and Clockins for ClockinOut app
	/// To find clockins, either type==Clockin/Break or != PreOrder (to allow for future custom types)
	/// </summary>
	[Serializable]
	public class Clockins : BaseEntity<Clockins>
	{
		public static string TableName = "clockins";
		public static string[] VidTableNames = [ TableName ];
		public static string ClassName = "Clockins";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Clockins;

		/// <summary>
		/// The runtime runs this before the first Clockins instance is created or any Clockins
		/// static member is used. Until then, the static fields of BaseEntity&lt;Clockins&gt; do
		/// not hold these values.
		/// </summary>
		static Clockins()
		{
			// Creating Ent runs the parameterless constructor, so the template entity has type
			// ClockInOut.
			BaseEntity<Clockins>.Ent = new Clockins();
			BaseEntity<Clockins>.TableName = TableName;
			BaseEntity<Clockins>.VidTableNames = VidTableNames;
			BaseEntity<Clockins>.ClassName = ClassName;
			BaseEntity<Clockins>.EntityType = EntityType;
		}

		/// <summary>
		/// These string constants match the mapped property names, so queries and sync code can
		/// name columns without literals.
		/// </summary>
		public class Properties // also used for sync method plus more
		{
			public const string id = "id";

			public const string type = "type";
			public const string nr = "nr";
			public const string started = "started";
			public const string ended = "ended";
			public const string draweroption = "draweroption"; // ClockinType.ClockInOut only!!
			public const string breakage_brutto = "breakage_brutto"; // ClockinType.ClockInOut only!!
			public const string breakage_rate = "breakage_rate"; // ClockinType.ClockInOut only!!
			public const string breakage_minduration = "breakage_minduration"; // ClockinType.ClockInOut only!!
			public const string breakage_minsales = "breakage_minsales"; // ClockinType.ClockInOut only!!
			public const string started_first = "started_first";
			public const string ended_first = "ended_first";

			public const string eodid = "eodid";
			public const string eod = "eod";
			public const string user = "user";
			public const string userjob = "userjob";
			public const string parentclockin = "parentclockin";
			public const string createsession = "createsession";
			public const string closesession = "closesession";
			public const string drawercr = "drawercr";
		}

		/// <summary>
		/// The value is stored as an int in type. List, List(SearchOptions) and ListActive select
		/// only 0 and 1, so PreOrder rows (100) never appear in them.
		/// </summary>
		public enum ClockinType
		{
			ClockInOut = 0, // cannot obsolate - might have corresponding PreOrders
			Break = 1, // cannot obsolate - might have corresponding PreOrders

			PreOrder = 100,
		}

		/// <summary>
		/// Stored in the nullable draweroption column. IsAssignCashDrawer is true for values 1 to
		/// 4, and IsPublicCashDrawer is true for 0 only.
		/// </summary>
		public enum DrawerOption
		{
			PublicCashDrawer = 0, // open cash drawer - general purpose - using any drawer from cashdrawer plugin
			CashDrawerA = 1, // only open cash drawer for this drawer
			CashDrawerB = 2, // only open cash drawer for this drawer
			CashDrawerC = 3, // only open cash drawer for this drawer
			CashDrawerD = 4, // only open cash drawer for this drawer
		}

		public Clockins() : base()
		{
			typeEnum = ClockinType.ClockInOut;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, then overwrites its type. ended,
		/// closesession, drawercr, draweroption and the breakage fields stay unset until
		/// SetClockOutFields or other code assigns them.
		/// </summary>
		public Clockins(ClockinType type, Users clockinUser, UserJobs clockinUserJob, int number, Clockins parentClockin, Eods clockinEod, Sessions createSession, DateTime startedUTC) : this()
		{
			typeEnum = type;
			user = clockinUser;
			userjob = clockinUserJob;
			nr = number;
			parentclockin = parentClockin;
			eod = clockinEod;
			createsession = createSession;
			started = startedUTC;
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public override string name
		{ 
			get
			{
				return NumberDisplay;
			}
		}

		/// <summary>
		/// Which type of clockin
		/// </summary>
		public virtual int type { get; set; } // enum

		/// <summary>
		/// Clockin/Break/PreOrder Number: 1,2,3 etc - RollCallNumber for Clockin/Break/PreOrder types - Number for ClockinOut type
		/// </summary>
		public virtual int nr { get; set; }

		public virtual DateTime started { get; set; }
		
		public virtual DateTime? ended { get; set; }
		
		public virtual int? draweroption { get; set; } // Always ClockinOut - Clockins.DrawerOption Enum
		public virtual decimal? breakage_brutto { get; set; } // Always ClockinOut
		public virtual decimal? breakage_rate { get; set; } // Always ClockinOut
		public virtual int? breakage_minduration { get; set; } // Always ClockinOut
		public virtual decimal? breakage_minsales { get; set; } // Always ClockinOut
		public virtual DateTime? started_first { get; set; }
		public virtual DateTime? ended_first { get; set; }
		
		// Foreign entity fields

		public virtual Eods eod { get; set; }
		public virtual Users user { get; set; } // Always Present
		public virtual UserJobs userjob { get; set; } // Only ClockinOut type
		public virtual Clockins parentclockin { get; set; } // Only PreOrder type
		public virtual Sessions createsession { get; set; }
		public virtual Sessions closesession { get; set; }
		public virtual CashRegisters drawercr { get; set; } // Only ClockinOut - draweroption==CashDrawerA/B/C/D - This is so all clockouts when drawer was closed, can then re-open the drawer for peace of mind

		// Derived Properties - Saved Database Cols, but readonly
		// None

		// Derived Properties - Not Saved Database Cols


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual ClockinType typeEnum
		{
			// The cast is unchecked, so any stored int becomes a ClockinType value even if no
			// member is defined for it.
			get { return (ClockinType)type; }
			set { type = (int)value; }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsClockInOutType
		{
			get
			{
				return (typeEnum == ClockinType.ClockInOut);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsBreakType
		{
			get
			{
				return (typeEnum == ClockinType.Break);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsPreOrderType
		{
			get
			{
				return (typeEnum == ClockinType.PreOrder);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsClockInOutOrBreakType
		{
			get
			{
				return (IsClockInOutType || IsBreakType);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool HasBreakageFee
		{
			get
			{
				if (IsClockInOutType)
				{
					// Either a fixed amount or a rate counts as a fee. Break and PreOrder rows
					// always report false, even if the columns hold values.
					return breakage_brutto.HasValue || breakage_rate.HasValue;
				}

				return false;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string BreakageFeeRateBruttoDisplay
		{
			get
			{
				if (!HasBreakageFee) return null;

				// A missing half is passed as 0. SetClockOutFields sets at most one of the two, so
				// normally one of the arguments is 0.
				return MathHelper.RateOrBruttoToString(breakage_rate ?? 0, breakage_brutto ?? 0);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DrawerOption? draweroptionEnum // ClockInOut
		{
			get { return (DrawerOption?)draweroption; }
			set { draweroption = (int?)value; }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsPublicCashDrawer
		{
			get
			{
				// With no drawer option (null), both this and IsAssignCashDrawer are false.
				return (draweroptionEnum == DrawerOption.PublicCashDrawer);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsAssignCashDrawer
		{
			get
			{
				return (draweroptionEnum == DrawerOption.CashDrawerA || draweroptionEnum == DrawerOption.CashDrawerB || draweroptionEnum == DrawerOption.CashDrawerC || draweroptionEnum == DrawerOption.CashDrawerD);
			}
		}

		/// <remarks>
		/// Round up/down to minutes, so no millisecond stuff
		/// </remarks>
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual TimeSpan DurationHmm
		{
			get
			{
				// An open entry (ended null) is measured up to ClockHelper.ClockSqlUTC. Both ends
				// pass through TruncateToMinutes before subtracting, so seconds do not leak into
				// the result.
				return (ended ?? ClockHelper.ClockSqlUTC).TruncateToMinutes() - started.TruncateToMinutes();
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DurationHmmDisplay
		{
			get
			{
				var d = DurationHmm;
				// Hours come from TotalHours, so whole days are not split off. For example, 1 day
				// 2 h 5 m gives TotalHours 26.08, which shows as "26h 05m".
				return string.Format("{0}h {1:00}m", (int)d.TotalHours, d.Minutes);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual TimeSpan DurationHmm_ClockInOut
		{
			get
			{
				// Non-shift rows give zero, so the value can be summed over a mixed list of rows
				// without filtering first.
				if (!IsClockInOutType) return TimeSpan.Zero;

				return DurationHmm;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DurationHmm_ClockInOutDisplay
		{
			get
			{
				var d = DurationHmm_ClockInOut;
				return string.Format("{0}h {1:00}m", (int)d.TotalHours, d.Minutes);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual TimeSpan DurationHmm_Break
		{
			get
			{
				if (!IsBreakType) return TimeSpan.Zero;

				return DurationHmm;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DurationHmm_BreakDisplay
		{
			get
			{
				var d = DurationHmm_Break;
				return string.Format("{0}h {1:00}m", (int)d.TotalHours, d.Minutes);
			}
		}


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual TimeSpan DurationHmm_ClockInOut_NoBreak
		{
			get
			{
				// On a single row, at most one of the two terms is non-zero. A shift gives its own
				// length, a break gives its length negated, and a pre-order gives zero. Summed
				// over a shift of 8 h and its break of 30 m, this gives 8 h + (−30 m) = 7 h 30 m.
				return DurationHmm_ClockInOut.Subtract(DurationHmm_Break);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DurationHmm_ClockInOut_NoBreakDisplay
		{
			get
			{
				var d = DurationHmm_ClockInOut_NoBreak;
				return string.Format("{0}h {1:00}m", (int)d.TotalHours, d.Minutes);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid UserId
		{
			get
			{
				return EntityHelper.GetId(user);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string UserName
		{
			get
			{
				return EntityHelper.GetNameInit(user);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string UserReportName
		{
			get
			{
				// Returns null when user fails EntityHelper.IsInit, so it does not read through an
				// unloaded reference.
				if (!EntityHelper.IsInit(user)) return null;

				return user.ReportName;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid? UserJobId
		{
			get
			{
				return EntityHelper.GetIdNullable(userjob);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string UserJobName
		{
			get
			{
				return EntityHelper.GetNameInit(userjob);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid EodId
		{
			get
			{
				return EntityHelper.GetId(eod);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int EodNr
		{
			get
			{
				// Gives −1 when eod fails IsInit. NumberDisplay then shows that value, for example
				// "-1-3".
				return EntityHelper.IsInit(eod) ? eod.nr : -1;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime? EodEnded
		{
			get
			{
				return EntityHelper.IsInit(eod) ? eod.ended : null;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int? ParentClockinNr
		{
			get
			{
				// Gives null when the parent fails IsInit. In NumberDisplay, null formats as empty
				// text.
				return EntityHelper.IsInit(parentclockin) ? parentclockin.nr : null;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid? DrawerCrId // ClockinOut
		{
			get
			{
				return EntityHelper.GetIdNullable(drawercr);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int? DrawerCrNr // ClockinOut
		{
			get
			{
				return EntityHelper.IsInit(drawercr) ? drawercr.nr : null;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DrawerOptionName
		{
			get
			{
				if (draweroptionEnum == null) return null;

				// Turns the enum member name into display text with StrHelper.SpaceULcase. Null is
				// returned earlier when no option is stored.
				return StrHelper.SpaceULcase(draweroptionEnum.ToString());
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string CreatedUserName
		{
			get
			{
				return EntityHelper.IsInit(createsession) ? createsession.UserName : null;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string ClosedUserName
		{
			get
			{
				return EntityHelper.IsInit(closesession) ? closesession.UserName : null;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string TypeDisplay
		{
			get
			{
				// Anything that is neither 0 nor 1 is shown as "Pre-Order", including undefined
				// type values.
				if (IsClockInOutType) return "Clock In/Out";
				else if (IsBreakType) return "Break";
				else return "Pre-Order";
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string NumberDisplay
		{
			get
			{
				// ClockInOut and PreOrder rows show eod number and own number: eod 12, nr 3 gives
				// "12-3".
				if (IsClockInOutType || IsPreOrderType)
				{
					return string.Format("{0}-{1}", EodNr, nr);
				}
				else
				{
					// Break rows, and any type outside the first branch, also include the parent
					// number: eod 12, parent 5, nr 2 gives "12-5:2". An unloaded parent gives
					// "12-:2".
					return string.Format("{0}-{1}:{2}", EodNr, ParentClockinNr, nr);
				}
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DrawerPOSDisplay
		{
			get
			{
				// With no cash register attached, only the option name is returned, which may
				// itself be null. Otherwise the result has the form "POS 2: " plus the option
				// name.
				if (DrawerCrNr == null)
				{
					return DrawerOptionName;
				}

				return string.Format("POS {0}: {1}", DrawerCrNr, DrawerOptionName);
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string TypeNumberUserDisplay
		{
			get
			{
				// A null UserReportName adds nothing, so the text ends with "for ".
				return TypeDisplay + " #" + NumberDisplay + " for " + UserReportName;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string StartedToEndedDisplay
		{
			get
			{
				// "G" uses the current culture's general date/time pattern. An open entry shows
				// "now" as its end.
				return string.Format("{0:G} - {1}", startedLocal, endedLocal?.ToString("G") ?? "now");
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime startedLocal
		{
			get
			{
				return started.ToLocalTime();
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime? endedLocal
		{
			get
			{
				return ended.ToLocalTime();
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime? started_firstLocal
		{
			get
			{
				return started_first.ToLocalTime();
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DateTime? ended_firstLocal
		{
			get
			{
				return ended_first.ToLocalTime();
			}
		}

		public override bool EagerLoad(IQueryOver<Clockins, Clockins> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
			// Only when Egr.IsEagerProperty accepts the "@" marker are these references
			// fetch-joined into the same query. This includes the users behind both sessions,
			// which CreatedUserName and ClosedUserName read through. The base class then applies
			// its own eager rules in every case.
			if (Egr.IsEagerProperty(eagerProperties, "@", null))
			{
				cri.Fetch(SelectMode.Fetch, r => r.user)
				   .Fetch(SelectMode.Fetch, r => r.userjob)
				   .Fetch(SelectMode.Fetch, r => r.eod)
				   .Fetch(SelectMode.Fetch, r => r.createsession)
				   .Fetch(SelectMode.Fetch, r => r.createsession.user)
				   .Fetch(SelectMode.Fetch, r => r.closesession)
				   .Fetch(SelectMode.Fetch, r => r.closesession.user)
				   .Fetch(SelectMode.Fetch, r => r.parentclockin)
				   .Fetch(SelectMode.Fetch, r => r.drawercr);
			}
			
			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		/// <summary>
		/// Ordered by type,nr for display convenience - included ToRollCall and ToClockin
		/// </summary>
		public static IList<Clockins> List(DbScope dbScope, params string[] eagerProperties)
		{
			// Only shift and break rows are returned, ordered by idx ascending, so pre-orders are
			// left out.
			return ListWhere(dbScope: dbScope,
								whereExpression: r => (r.type == (int)ClockinType.ClockInOut || r.type == (int)ClockinType.Break),
								orderByExpression: r => r.idx,
								orderByAscending: true,
								eagerProperties: eagerProperties);
		}

		/// <summary>
		/// Each field left null adds no filter. The result limit comes from maxResults in the base
		/// options.
		/// </summary>
		public class SearchOptions : BaseSearchOptions
		{
			public Eods fromEod;

			public Eods toEod;

			public DateTime? fromStarted;

			public DateTime? toStarted;

			public ClockinType? type;

			public Users user;
		}

		public static IList<Clockins> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null)
		{
			dbScope = new DbScope(dbScope, false);

			return dbScope.RunBody(dbs =>
				{
					// Filter 1 always limits the rows to shifts and breaks. If opt.type is
					// PreOrder, filter 6 combines with it and the result is empty.
					var cri = dbs.QueryOver<Clockins>(timeoutSeconds, false)
						.Where(r => (r.type == (int)ClockinType.ClockInOut || r.type == (int)ClockinType.Break)); // 1

					if (opt.fromEod != null || opt.toEod != null) // Eods
					{
						Eods As_eod = null;
						// The eod join is added only when an eod bound is given. JoinAlias
						// defaults to an inner join, so rows without an eod drop out only in that
						// case.
						cri.JoinAlias(r => r.eod, () => As_eod);

						if (opt.fromEod != null)
						{
							// Bounds compare eod numbers, not ids, and both ends are inclusive.
							// fromEod 10 and toEod 12 keep eods 10, 11 and 12.
							cri.Where(r => As_eod.nr >= opt.fromEod.nr); // 2
						}

						if (opt.toEod != null)
						{
							cri.Where(r => As_eod.nr <= opt.toEod.nr); // 3
						}
					}

					if (opt.fromStarted != null)
					{
						// fromStarted is inclusive and toStarted exclusive, so local midnights of
						// two consecutive days select exactly that one local day. Both are
						// converted to UTC before comparing with the stored started.
						cri.Where(r => r.started >= opt.fromStarted.Value.ToUniversalTime().ValidateSqlMin()); // 4
					}

					if (opt.toStarted != null)
					{
						cri.Where(r => r.started < opt.toStarted.Value.ToUniversalTime().ValidateSqlMax()); // 5
					}

					if (opt.type != null) // 6
					{
						cri.Where(r => r.type == (int)opt.type);
					}

					if (opt.user != null)
					{
						cri.Where(r => r.user == opt.user); // 7
					}

					if (opt.maxResults != null)
					{
						// The limit is applied in SQL after the ordering by idx, so it keeps the
						// earliest matching rows.
						cri.Take(opt.maxResults.Value); // 8
					}

					return cri.EagerLoad("*")
                              .OrderBy(r => r.idx).Asc
                              .List();
				}, typeof(Clockins));
		}

		public static int GetNextNr(DbScope dbScope, ClockinType clockinType, Eods eod, Users user, Clockins parentClockin)
		{
			// Takes nr from the matching row with the highest idx and adds 1. With no match, the
			// result is 0 + 1 = 1. It follows the newest row, not the largest nr: if the newest
			// row has nr 2 and an older one has nr 7, the result is 3. Each null argument puts a
			// null entry in place of its filter.
			return 1 + (GetWhereX<int?>(dbScope: dbScope,
									whereExpressions:
										[
											r => r.type == (int)clockinType, // 1
											eod == null ? null : r => r.eod == eod, // 2
											user == null ? null : r => r.user == user, // 3
											parentClockin == null ? null : r => r.parentclockin == parentClockin, // 4
										],
									orderByExpression: r => r.idx,
									orderByAscending: false,
									projectionExpression: r => r.nr,
									maxResults: 1) ?? 0);
					
		}

		/// <summary>
		/// Same filters as GetNextNr. Returns the whole matching row with the highest idx instead
		/// of its number.
		/// </summary>
		public static Clockins GetLast(DbScope dbScope, ClockinType clockinType, Eods eod, Users user, Clockins parentClockin = null, params string[] eagerProperties)
		{
			return GetOneWhereX(dbScope: dbScope,
								whereExpressions:
									[
										r => r.type == (int)clockinType, // 1
										eod == null ? null : r => r.eod == eod, // 2
										user == null ? null : r => r.user == user, // 3
										parentClockin == null ? null : r => r.parentclockin == parentClockin, // 4
									],
								orderByExpression: r => r.idx,
								orderByAscending: false,
								eagerProperties: eagerProperties);
        }

		public static async Task<Clockins> GetLastAsync(DbScope dbScope, ClockinType clockinType, Eods eod, Users user, Clockins parentClockin = null, params string[] eagerProperties)
        {
            // Asynchronous form of GetLast, with identical filters and ordering.
            return await GetOneWhereXAsync(dbScope: dbScope,
								whereExpressions:
									[
										r => r.type == (int)clockinType, // 1
										eod == null ? null : r => r.eod == eod, // 2
										user == null ? null : r => r.user == user, // 3
										parentClockin == null ? null : r => r.parentclockin == parentClockin, // 4
									],
								orderByExpression: r => r.idx,
								orderByAscending: false,
								eagerProperties: eagerProperties);
        }

        public static IList<Clockins> ListNotEndedForUser(DbScope dbScope, Users user, params string[] eagerProperties)
        {
            // Open shifts and open breaks for one user, oldest first by idx.
            return ListWhere(dbScope: dbScope,
								whereExpression: r => (r.ended == null && (r.type == (int)ClockinType.ClockInOut || r.type == (int)ClockinType.Break) && r.user == user),
								orderByExpression: r => r.idx,
								orderByAscending: true,
								eagerProperties: eagerProperties);
        }

        public static IList<Clockins> ListActiveForDrawer(DbScope dbScope, DrawerOption? drawerOption, CashRegisters drawerCR, params string[] eagerProperties)
        {
            // Only open shifts count. Drawer option and cash register each narrow the result only
            // when given.
            return ListWhereX(dbScope: dbScope,
								beginTransaction: false,
								isolationLevel: null,
								whereExpressions:
									[
										r => r.ended == null && r.type == (int)ClockinType.ClockInOut, // 1
										drawerOption == null ? null : r => r.draweroption == (int)drawerOption, // 2
										drawerCR == null ? null : r => r.drawercr == drawerCR, // 3
									],
								orderByExpression: r => r.idx,
								orderByAscending: true,
								eagerProperties: eagerProperties);
        }

        /// <remarks>
        /// ClockinOut and Break types
        /// </remarks>
        public static IList<Clockins> ListActive(DbScope dbScope, Eods eod, params string[] eagerProperties)
        {
            // Open shifts and breaks, limited to one eod when it is given, ordered by idx
            // ascending.
            return ListWhereX(dbScope: dbScope,
								beginTransaction: false,
								isolationLevel: null,
								whereExpressions:
									[
										r => r.ended == null && (r.type == (int)ClockinType.ClockInOut || r.type == (int)ClockinType.Break), // 1
										eod == null ? null : r => r.eod == eod, // 2
									],
								orderByExpression: r => r.idx,
								orderByAscending: true,
								eagerProperties: eagerProperties);

        }

        public static bool IsUserClockedIn(DbScope dbScope, Users user)
		{
			// Only open ClockInOut rows count, so a user with nothing open but a break is reported
			// as not clocked in.
			return (GetClockedInCount(dbScope, user) > 0);
		}

		/// <returns> 
		/// The count of the amount of users that are clocked in
		/// </returns>
		public static int GetClockedInCount(DbScope dbScope, Users user = null, UserJobs userJob = null)
		{
			// Counts open shift rows. A user, a job or both narrow the count when they are given.
			return RowCountWhereX(dbScope: dbScope,
									whereExpressions:
										[
											r => r.ended == null && r.type == (int)ClockinType.ClockInOut, // 1
											user == null ? null : r => r.user == user, // 2
											userJob == null ? null : r => r.userjob == userJob, // 3
										]);
		}

		/// <remarks>
		/// AppSetts accessed with UserJob preference
		/// </remarks>
		public virtual void SetClockOutFields(Sessions userSession, DateTime endedUTC)
		{
			// The closing session and end time are set for every type. Saving the row is left to
			// the caller.
			this.closesession = userSession;
			this.ended = endedUTC;

			// Only do other stuff for ClockInOut
			if (IsClockInOutType)
			{
				// The settings are read with userjob passed in, so a job-specific value is used
				// when AppSetts holds one.
				var _breakage_brutto = AppSetts.GetCachedDecimalNullable("breakagefee_brutto", null, null, userjob);
				var _breakage_percent = AppSetts.GetCachedDecimalNullable("breakagefee_percent", null, null, userjob);

				if (_breakage_brutto != null)
				{
					// A fixed amount takes precedence over a percentage and is stored as a
					// negative value: 2.50 or −2.50 both become −2.50.
					breakage_brutto = -Math.Abs(_breakage_brutto.Value);
				}
				else if (_breakage_percent != null)
				{
					// A percentage is turned into a negative rate: 15 or −15 both become −0.15. If
					// neither setting exists, breakage_brutto and breakage_rate keep whatever they
					// held before.
					breakage_rate = -Math.Abs(_breakage_percent.Value / 100);
				}

				// These two are overwritten on every shift clock-out, even when the setting is
				// missing and the value is null.
				breakage_minduration = AppSetts.GetCachedIntNullable("breakagefee_min_duration", null, null, userjob);
				breakage_minsales = AppSetts.GetCachedDecimalNullable("breakagefee_min_sales", null, null, userjob);
			}
		}

		// Custom serialization logic
		public virtual bool ShouldSerializeeod()
		{
			return EntityHelper.IsInit(eod);
		}

		public virtual bool ShouldSerializeuser()
		{
			return EntityHelper.IsInit(user);
		}

		public virtual bool ShouldSerializeuserjob()
		{
			return EntityHelper.IsInit(userjob);
		}

		public virtual bool ShouldSerializeparentclockin()
		{
			return EntityHelper.IsInit(parentclockin);
		}

		public virtual bool ShouldSerializecreatesession()
		{
			return EntityHelper.IsInit(createsession);
		}

		public virtual bool ShouldSerializeclosesession()
		{
			return EntityHelper.IsInit(closesession);
		}

		public virtual bool ShouldSerializedrawercr()
		{
			return EntityHelper.IsInit(drawercr);
		}

		public override void OnSerializing()
		{
			// Clearing the references changes this entity itself, not just its serialized copy.
			// Any reference that fails IsInit is gone from the object after serialization. The
			// base hook runs last, after the references are cleared.
			if (!ShouldSerializeeod())
			{
				eod = null;
			}

			if (!ShouldSerializeuser())
			{
				user = null;
			}

			if (!ShouldSerializeuserjob())
			{
				userjob = null;
			}

			if (!ShouldSerializeparentclockin())
			{
				parentclockin = null;
			}

			if (!ShouldSerializecreatesession())
			{
				createsession = null;
			}

			if (!ShouldSerializeclosesession())
			{
				closesession = null;
			}

			if (!ShouldSerializedrawercr())
			{
				drawercr = null;
			}

			base.OnSerializing();
		}
	}
}
