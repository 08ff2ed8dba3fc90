/*
 * Defines the persisted report filter entity and the values it filters on. Each ReportFilters row
 * stores its kind as an integer `type`, read and written through the ReportFilterType enum, plus a
 * `valuestr`, an active flag and a link to its report. At run time a filter also carries a list of
 * ReportFilterValues. Each value's typed constructor puts its argument in the property that the
 * filter type selects, then calls ComputeDescr, which reads that same property to build the label.
 * The static helpers turn the values' ValueStr into one ';'-joined string and split such a string
 * back into values built by the string constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandardPure;
using StandardUtilities;
using Newtonsoft.Json;

namespace StandardDataDb.Entities
{
	public class ReportFilters : BaseEntity<ReportFilters>
	{
		/// <summary>
		/// Members are grouped in numeric blocks, and `type` holds the enum's integer value.
		/// Renumbering a member would change what already stored rows mean.
		/// </summary>
		public enum ReportFilterType
		{
			Date_Range = 0,
			Date_Year = 1,
			Date_Month = 2,
			Date_Day = 3,
			Date_Day_Current = 4,
			Date_Custom = 9,

			Time_Range = 10,
			Time_Range_Multiple = 11,

			Employee = 20,
			Employee_Current = 21,
			Employee_Multiple = 22,
			OpenEmployee = 25,
			OpenEmployee_Multiple = 26,
			RingUpEmployee = 27,
			RingUpEmployee_Multiple = 28,

			OnAccount = 30,
			OnAccount_Multiple = 31,

			OnAccountCompany = 35,
			OnAccountCompany_Multiple = 36,

			Department = 40,
			Department_Multiple = 41,

			Report_Group = 50,
			Report_Group_Multiple = 51,

			Item = 60,
			Item_Multiple = 61,

			Price_Level = 90,
			Price_Level_Multiple = 91,

			Revenue_Center = 100,

			POS_Terminal = 110,
			POS_Terminal_Current = 111,
			POS_Terminal_Multiple = 112,

			Customer = 120,
			Customer_Multiple = 121,

			CustomerCompany = 125,
			CustomerCompany_Multiple = 126,

			Payment = 130,
			Payment_Multiple = 131,

			Order_Status = 150,
			Order_DayOfWeek = 155,

			Functions_Multiple = 170,

			Calendar_Custom = 1000,

			Clockin_Type = 2000,
			Clockin_No = 2001,
			EOD = 2008,
			EOD_Current = 2009,
			EOD_Range = 2010,

			Cashup = 2020,

			Receipt = 2050,
			Receipt_Multiple = 2051,

			Site = 5101,
		}

		public static string TableName = "reportfilters";
		public static string[] VidTableNames = new[] { TableName };
		public static string ClassName = "ReportFilters";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.ReportFilters;

		public ReportFilters()
		{
			// A new filter starts as Date_Range (0) and active. Every other constructor chains
			// here first.
			typeEnum = ReportFilterType.Date_Range;
			isactive = true;
		}

		public ReportFilters(ReportFilterType filterType, params ReportFilterValues[] filterValues) : this()
		{
			typeEnum = filterType;
			// A null array leaves FilterValues null. Passing no values at all gives an empty array
			// and so an empty list.
			FilterValues = filterValues?.ToList();
		}

		public ReportFilters(DbScope dbScope, bool setMaxDisplayWeight) : this()
		{
			// Places the new filter after the existing ones. For example, if GetMaxDisplayweight
			// returns 4, displayweight becomes 5. When the flag is false, displayweight keeps its
			// default.
			if (setMaxDisplayWeight)
				displayweight = GetMaxDisplayweight(dbScope, false) + 1;
		}

		static ReportFilters()
		{
			// Ent is built with the parameterless constructor, so it is a Date_Range filter that
			// is active.
			Ent = new ReportFilters();
			// Each chained assignment copies this class's static value into the
			// BaseEntity<ReportFilters> static of the same name, so the generic base code uses
			// this entity's table, class name and entity type. The field initializers above have
			// already run when this body executes, so the copied values are set.
			TableName = BaseEntity<ReportFilters>.TableName = TableName;
			VidTableNames = BaseEntity<ReportFilters>.VidTableNames = VidTableNames;
			ClassName = BaseEntity<ReportFilters>.ClassName = ClassName;
			EntityType = BaseEntity<ReportFilters>.EntityType = EntityType;
		}

		public class Properties
		{
			/// <summary>
			/// Column name constants. Each matches the name of its property.
			/// </summary>
			public const string id = "id";
			public const string type = "type";
			public const string valuestr = "valuestr";
			public const string displayweight = "displayweight";
			public const string isactive = "isactive";
			public const string reportset = "reportset";
		}

		/// <summary>
		/// The raw enum value. Code should normally go through typeEnum.
		/// </summary>
		public virtual int type { get; set; }
		public virtual string valuestr { get; set; }
		public virtual bool isactive { get; set; }

		public virtual Reports report { get; set; }

		/// <summary>
		/// Only ValueStr from these values is written into valuestr by GetStrFromFilterValues.
		/// </summary>
		public virtual List<ReportFilterValues> FilterValues { get; set; }

		#region Non DB properties

		/// <summary>
		/// A cast with no range check. A stored integer with no enum member still converts and
		/// reads back as that number.
		/// </summary>
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual ReportFilterType typeEnum { get { return (ReportFilterType)type; } set { type = (int)value; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string typeDisplay { get { return typeEnum.ToString().SpaceULcase(); } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsVisible { get { return true; } }

		/// <summary>
		/// Calendar_Custom and Clockin_Type are not among the date/time types. IsTypeDate and
		/// IsTypeClockin leave both of them out.
		/// </summary>
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeDateTime { get { return IsTypeDate || IsTypeTimeRange || IsTypeEod || IsTypeClockin || IsTypeCashup; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeDate { get { return typeEnum==ReportFilterType.Date_Range || typeEnum == ReportFilterType.Date_Year || typeEnum == ReportFilterType.Date_Month || typeEnum == ReportFilterType.Date_Day || typeEnum == ReportFilterType.Date_Day_Current || typeEnum == ReportFilterType.Date_Custom; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeTimeRange { get { return typeEnum == ReportFilterType.Time_Range || typeEnum == ReportFilterType.Time_Range_Multiple; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeEod { get { return typeEnum == ReportFilterType.EOD || typeEnum == ReportFilterType.EOD_Range || typeEnum == ReportFilterType.EOD_Current; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeClockin { get { return typeEnum == ReportFilterType.Clockin_No; } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsTypeCashup { get { return typeEnum == ReportFilterType.Cashup; } }

		/// <summary>
		/// One selected value of a filter. Only the properties that match the filter type are
		/// filled, and the rest stay null.
		/// </summary>
		public class ReportFilterValues
		{
			#region Base properties for all types

			public string Descr { get; set; }
			private string _DescrShort;
			/// <summary>
			/// Falls back to Descr until a short text is set. The EOD and clock-in constructors set
			/// one.
			/// </summary>
			public string DescrShort { get { return _DescrShort ?? Descr; } set { _DescrShort = value; } }
			public string ValueStr { get; set; }

			/// <summary>
			/// Builds the display label from whichever property the filter type uses. Every enum
			/// member has a case that returns, so the code after the switch runs only for an
			/// integer that is not a named member. Cases that use `?.` inside an interpolation give
			/// just the label when the source is null, for example "Payment: ". The clock-in,
			/// receipt, status, day-of-week, function and site cases return null instead.
			/// </summary>
			public string ComputeDescr(ReportFilterType filterType)
			{
				switch (filterType)
				{
					case ReportFilterType.Date_Day:
					case ReportFilterType.Date_Day_Current:
						return $"Day: {FromDate:d}";
					case ReportFilterType.Date_Month:
						return $"Month: {FromDate:MMMM yyyy}";
					case ReportFilterType.Date_Year:
						return $"Year: {FromDate:yyyy}";
					case ReportFilterType.Date_Range:
					case ReportFilterType.Date_Custom:
					case ReportFilterType.Calendar_Custom:
						return "From " + (FromDate?.ToString("G") ?? "*") + " - To " + (ToDate?.ToString("G") ?? "*");
					case ReportFilterType.Time_Range:
					case ReportFilterType.Time_Range_Multiple:
						return "From Time " + (FromTime?.ToString("t") ?? "*") + " - To Time " + (ToTime?.ToString("t") ?? "*");
					case ReportFilterType.EOD:
					case ReportFilterType.EOD_Current:
					case ReportFilterType.EOD_Range:
						// Either end stands in for the other when it is missing. Null is returned
						// only when both ends are null.
						var fromEod = FromEod ?? ToEod;
						var toEod = ToEod ?? FromEod;
						if (fromEod == null)
							return null;
						var fromEodId = fromEod.GetIdNullable();
						var toEodId = toEod.GetIdNullable();
						// When both ends have the same id, one EOD is shown with its own start and
						// end. Otherwise the text runs from the first EOD's start to the second
						// EOD's end, and "now" replaces a missing end time.
						if (fromEodId == toEodId)
							return $"EOD #{fromEod.nr} ({fromEod.startedLocal:g} - {fromEod.endedLocal?.ToString("g") ?? "now"})";
						else
							return $"From EOD #{fromEod.nr} ({fromEod.startedLocal:g}) - To EOD #{toEod.nr} ({toEod.endedLocal?.ToString("g") ?? "now"})";
					case ReportFilterType.Employee:
					case ReportFilterType.Employee_Current:
					case ReportFilterType.Employee_Multiple:
						return $"Employee: {User?.ReportName}";
					case ReportFilterType.OpenEmployee:
					case ReportFilterType.OpenEmployee_Multiple:
						return $"Open Employee: {OpenUser?.ReportName}";
					case ReportFilterType.RingUpEmployee:
					case ReportFilterType.RingUpEmployee_Multiple:
						return $"Ring Up Employee: {RingUpUser?.ReportName}";
					case ReportFilterType.Payment:
					case ReportFilterType.Payment_Multiple:
						return $"Payment: {Payment?.name}";
					case ReportFilterType.Customer:
					case ReportFilterType.Customer_Multiple:
						return $"Customer: {Customer?.name}";
					case ReportFilterType.OnAccount:
					case ReportFilterType.OnAccount_Multiple:
						return $"On Account: {OnAccount?.name}";
					case ReportFilterType.CustomerCompany:
					case ReportFilterType.CustomerCompany_Multiple:
						return $"Company: {CustomerCompany?.name}";
					case ReportFilterType.OnAccountCompany:
					case ReportFilterType.OnAccountCompany_Multiple:
						return $"On Account Company: {OnAccountCompany?.name}";
					case ReportFilterType.Department:
					case ReportFilterType.Department_Multiple:
						return $"Department: {Department?.name}";
					case ReportFilterType.Report_Group:
					case ReportFilterType.Report_Group_Multiple:
						return $"Report Group: {Group?.name}";
					case ReportFilterType.Price_Level:
					case ReportFilterType.Price_Level_Multiple:
						return $"Price Level: {PriceLevel?.name}";
					case ReportFilterType.Item:
					case ReportFilterType.Item_Multiple:
						return $"Item: {Article?.name}";
					case ReportFilterType.Revenue_Center:
						return $"Revenue Center: {RevCenter?.name}";
					case ReportFilterType.POS_Terminal:
					case ReportFilterType.POS_Terminal_Current:
					case ReportFilterType.POS_Terminal_Multiple:
						return $"POS #{CashRegister?.nr}";
					case ReportFilterType.Clockin_No:
						return Clockin == null ? null : $"{Clockin.TypeNumberUserDisplay} ({Clockin.startedLocal:g} - {Clockin.endedLocal?.ToString("g") ?? "now"}) [{Clockin.DurationHmmDisplay}]";
					case ReportFilterType.Clockin_Type:
						return ClockinType == null ? null : $"Clock In/Out Type: {ClockinType}";
					case ReportFilterType.Cashup:
						return $"Cashup: {Cashup?.name}";
					case ReportFilterType.Receipt:
					case ReportFilterType.Receipt_Multiple:
						return Receipt == null ? null : $"Order #{Receipt.Number}";
					case ReportFilterType.Order_Status:
						// Pending maps to "Pending Sales", and every other status maps to "Closed
						// Sales".
						return ReceiptStatus == null ? null : $"Order Status: {(ReceiptStatus.Value == Receipts.ReceiptStatus.Pending ? "Pending Sales" : "Closed Sales")}";
					case ReportFilterType.Order_DayOfWeek:
						return !DayOfWeeks.IsNotNOE() ? null : StrHelper.JoinNotNOE(", ", DayOfWeeks.Select(d => d.ToString().SpaceULcase()));
					case ReportFilterType.Functions_Multiple:
						return FnNr == null ? null : $"Fn: " + FnNr.Value.ToString().SpaceULcase();
					case ReportFilterType.Site:
						return Site != null ? $"Site: {Site.name}" : null;
				}

				// Reached only for unnamed type values: a date range is used if a date is set,
				// then Email, and otherwise null.
				if (FromDate != null || ToDate != null)
					return "From " + (FromDate?.ToString("G") ?? "*") + " - To " + (ToDate?.ToString("G") ?? "*");
				if (!string.IsNullOrEmpty(Email))
					return $"Email: {Email}";
				return null;
			}

			#endregion Base properties for all types

			#region Date properties

			public ReportFilterValues() { }
			public DateTime? FromDate { get; set; }
			public DateTime? ToDate { get; set; }
			public DateTime? FromTime { get; set; }
			public DateTime? ToTime { get; set; }

			public ReportFilterValues(ReportFilterType filterType, DateTime? fromDate, DateTime? toDate) : this()
			{
				// The two time-range types store the arguments as times. Every other type stores
				// them as dates. The filter type also picks the label.
				if (filterType == ReportFilterType.Time_Range || filterType == ReportFilterType.Time_Range_Multiple)
				{
					FromTime = fromDate;
					ToTime = toDate;
				}
				else
				{
					FromDate = fromDate;
					ToDate = toDate;
				}
				// ComputeDescr reads the properties set above, so it has to run last. The same
				// order holds in every typed constructor.
				Descr = ComputeDescr(filterType);
			}

			public ReportFilterValues(ReportFilterType filterType, DateTime? day, DateTime? month, DateTime? year) : this()
			{
				// Day wins over month, and month wins over year. If all three are null, the dates
				// stay null and only Descr is set.
				if (day != null)
				{
					FromDate = day.Value.Date;
					ToDate = FromDate.Value.AddDays(1);
				}
				else if (month != null)
				{
					// Moves back to day 1 of the month. For example, day 17 goes back 16 days to
					// day 1, and ToDate is day 1 of the next month.
					FromDate = month.Value.Date.AddDays(-month.Value.Day + 1);
					ToDate = FromDate.Value.AddMonths(1);
				}
				else if (year != null)
				{
					// Moves back to January 1st. For example, month 5 day 10 first moves back 4
					// months to January 10, then back 9 days to January 1, and ToDate is January 1
					// of the next year.
					FromDate = year.Value.Date.AddMonths(-year.Value.Month + 1).AddDays(-year.Value.Day + 1);
					ToDate = FromDate.Value.AddYears(1);
				}
				Descr = ComputeDescr(filterType);
			}

			#endregion Date properties

			#region EOD Properties

			public Eods FromEod { get; set; }
			public Eods ToEod { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Eods fromEod, Eods toEod) : this()
			{
				// With one EOD given, both ends hold it, so the single-EOD label and short text
				// are used.
				if (toEod == null)
					toEod = fromEod;
				FromEod = fromEod;
				ToEod = toEod;
				this.Descr = ComputeDescr(filterType);
				var fromEodId = fromEod.GetIdNullable();
				var toEodId = toEod.GetIdNullable();
				// The short text leaves out the times that Descr includes.
				this.DescrShort = (fromEodId == toEodId) ? $"EOD #{fromEod.nr}" : $"From EOD #{fromEod.nr} - To EOD #{toEod.nr}";
			}

			#endregion EOD

			#region User properties

			public Users User { get; set; }
			public Users OpenUser { get; set; }
			public Users RingUpUser { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Users user) : this()
			{
				// Routes the user to the property that ComputeDescr reads for this type. Plain
				// Employee types, and any other type, use User.
				if (filterType == ReportFilterType.OpenEmployee || filterType == ReportFilterType.OpenEmployee_Multiple)
					OpenUser = user;
				else if (filterType == ReportFilterType.RingUpEmployee || filterType == ReportFilterType.RingUpEmployee_Multiple)
					RingUpUser = user;
				else
					User = user;
				Descr = ComputeDescr(filterType);
			}

			#endregion User properties

			#region Payment properties

			public Payments Payment { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Payments payment) : this()
			{
				Payment = payment;
				Descr = ComputeDescr(filterType);
			}

			#endregion Payment properties

			#region Customer properties

			public Customers Customer { get; set; }
			public Customers OnAccount { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Customers customer) : this()
			{
				// OnAccount types fill OnAccount, and all other types fill Customer. The companies
				// constructor below splits the same way.
				if (filterType == ReportFilterType.OnAccount || filterType == ReportFilterType.OnAccount_Multiple)
					OnAccount = customer;
				else
					Customer = customer;
				Descr = ComputeDescr(filterType);
			}

			public Companies CustomerCompany { get; set; }
			public Companies OnAccountCompany { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Companies customerGroup) : this()
			{
				if (filterType == ReportFilterType.OnAccountCompany || filterType == ReportFilterType.OnAccountCompany_Multiple)
					OnAccountCompany = customerGroup;
				else
					CustomerCompany = customerGroup;
				Descr = ComputeDescr(filterType);
			}

			#endregion Customer properties

			#region Department properties

			public Departments Department { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Departments dept) : this()
			{
				Department = dept;
				Descr = ComputeDescr(filterType);
			}

			#endregion Department properties

			#region Group properties

			public Groups Group { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Groups group) : this()
			{
				Group = group;
				Descr = ComputeDescr(filterType);
			}

			#endregion Group properties

			#region Price Level properties

			public PriceLevels PriceLevel { get; set; }

			public ReportFilterValues(ReportFilterType filterType, PriceLevels pl) : this()
			{
				PriceLevel = pl;
				Descr = ComputeDescr(filterType);
			}

			#endregion Price Level properties

			#region Article properties

			public Articles Article { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Articles article) : this()
			{
				Article = article;
				Descr = ComputeDescr(filterType);
			}

			#endregion Article properties

			#region RevCenter properties

			public RevCenters RevCenter { get; set; }

			public ReportFilterValues(ReportFilterType filterType, RevCenters rc) : this()
			{
				RevCenter = rc;
				Descr = ComputeDescr(filterType);
			}

			#endregion RevCenter properties

			#region CashRegister properties

			public CashRegisters CashRegister { get; set; }

			public ReportFilterValues(ReportFilterType filterType, CashRegisters cr) : this()
			{
				CashRegister = cr;
				Descr = ComputeDescr(filterType);
			}

			#endregion CashRegister properties

			#region Clockin properties

			public Clockins Clockin { get; set; }
			public Clockins.ClockinType? ClockinType { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Clockins clockin) : this()
			{
				Clockin = clockin;
				Descr = ComputeDescr(filterType);
				// The short text is just the clock-in's own display string, without times or
				// duration.
				DescrShort = clockin.TypeNumberUserDisplay;
			}

			public ReportFilterValues(ReportFilterType filterType, Clockins.ClockinType clockinType) : this()
			{
				ClockinType = clockinType;
				Descr = ComputeDescr(filterType);
			}

			#endregion Clockin properties

			#region Cashup properties

			public Cashups Cashup { get; set; }
			public ReportFilterValues(ReportFilterType filterType, Cashups cashup) : this()
			{
				Cashup = cashup;
				Descr = ComputeDescr(filterType);
			}

			#endregion Cashup properties

			#region Receipt properties

			public Receipts Receipt { get; set; }
			public Receipts.ReceiptStatus? ReceiptStatus { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Receipts receipt) : this()
			{
				Receipt = receipt;
				Descr = ComputeDescr(filterType);
			}

			public ReportFilterValues(ReportFilterType filterType, Receipts.ReceiptStatus receiptStatus) : this()
			{
				ReceiptStatus = receiptStatus;
				Descr = ComputeDescr(filterType);
			}

			public IList<DayOfWeek> DayOfWeeks { get; set; }

			public ReportFilterValues(ReportFilterType filterType, IList<DayOfWeek> dayOfWeeks) : this()
			{
				DayOfWeeks = dayOfWeeks;
				Descr = ComputeDescr(filterType);
			}
			#endregion

			public FnNumbers? FnNr { get; set; }

			public ReportFilterValues(ReportFilterType filterType, FnNumbers fnnrEnum) : this()
			{
				FnNr = fnnrEnum;
				Descr = ComputeDescr(filterType);
			}

			public string Email { get; set; }

			/// <summary>
			/// Of the constructors, only this one sets ValueStr, and it sets Descr directly without
			/// calling ComputeDescr. LoadFilterValuesFromValueStr builds every value it loads
			/// through this constructor.
			/// </summary>
			public ReportFilterValues(string emails) : this()
			{
				Email = emails;
				Descr = "Email: " + emails;
				ValueStr = emails;
			}

			public Sites Site { get; set; }

			public ReportFilterValues(ReportFilterType filterType, Sites site) : this()
			{
				Site = site;
				Descr = ComputeDescr(filterType);
			}
		}

		#endregion

		#region Static Helper Functions

		public static string GetStrFromFilterValues(IEnumerable<ReportFilterValues> reportFilterValues)
		{
			// The result is what LoadFilterValuesFromValueStr splits on ';' to rebuild the values.
			return StrHelper.JoinNotNOE(";", reportFilterValues?.Select(f => f.ValueStr)).TrimEmpty2Null();
		}

		/// <summary>
		/// Filters with a null or empty valuestr keep their current FilterValues. The others get
		/// one value for each ';'-joined entry, as GetStrFromFilterValues writes them, whatever
		/// their type. This method always returns true.
		/// </summary>
		public static bool LoadFilterValuesFromValueStr(DbScope dbScope, IEnumerable<ReportFilters> rfs, params string[] eagerProperties)
		{
			// An empty input returns at once and changes nothing.
			if (rfs.IsNOE())
				return true;
			foreach (var ent in rfs.Where(f => f.valuestr.IsNotNOE()))
			{
				// Split keeps empty entries. For example, "a;b" gives two values with ValueStr and
				// Email set to "a" and "b", and "a;;b" gives three, the middle one empty.
				var fvs = ent.valuestr.Split(';').Select(v => new ReportFilterValues(v)).ToList();
				ent.FilterValues = fvs;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Newtonsoft.Json calls a public ShouldSerialize method named after a property to decide
		/// whether to write that property. This one writes report only when EntityHelper.IsInit
		/// accepts it.
		/// </summary>
		public virtual bool ShouldSerializereport()
		{
			return EntityHelper.IsInit(report);
		}
		public override void OnSerializing()
		{
			// Clears the reference before the base hook runs, so serializers that skip the
			// ShouldSerialize check also leave out a report that is not initialised. The object
			// itself keeps report null afterwards.
			if (!ShouldSerializereport())
				report = null;

			base.OnSerializing();
		}
	}
}
