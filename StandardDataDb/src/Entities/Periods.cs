/*
 * Represents a stored recurring time window, made of an optional date range, an optional
 * time-of-day range and seven weekday flags, and checks whether a given moment falls inside it.
 * The static constructor copies the table name, class name, entity type and sync flag into the
 * generic base's static slots, so base-class queries such as ListWhere run against this table. New
 * instances allow every weekday and start active. The display properties turn the same fields into
 * readable text, and IsAllowed applies the date, weekday and hour checks in that order.
 */
using System;
using System.Linq.Expressions;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using StandardDataDb.Entities;
using System.Collections.Generic;
using System.Runtime.Serialization;
using StandardPure;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json.Converters;
using NHibernate.Impl;
using NHibernate.Util;
using Newtonsoft.Json.Serialization;
using StandardUtilities;
using Microsoft.Data.SqlClient;
using NHibernate.Engine;
using StandardDataDb;
using StandardPure;
using StandardUtilities;
using System.Diagnostics.Contracts;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Collections.Concurrent;
using StringHelper = StandardPure.StrHelper;

namespace StandardDataDb.Entities {
	public class  Periods : BaseEntity<Periods> {
		
		
		public static string TableName = "periods";
		
		public static string[] VidTableNames = { TableName };
		
		public static string ClassName = "Periods";
		
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Periods;
		
		public static bool DataSync = true;
		
		/// <summary>
		/// Every weekday starts enabled and the period starts active, so a fresh period puts no
		/// weekday limit on IsAllowed until a flag is cleared.
		/// </summary>
		public Periods() {
			this.day0 = true;
			this.day1 = true;
			this.day2 = true;
			this.day3 = true;
			this.day4 = true;
			this.day5 = true;
			this.day6 = true;
			this.isactive = true;
		}
		
		/// <summary>
		/// Static field initializers run before this body, so the values copied here are already
		/// set; each closed BaseEntity&lt;T&gt; has its own statics, so this table does not clash
		/// with other entities.
		/// </summary>
		static Periods() {
			BaseEntity<Periods>.Ent = new Periods();
			BaseEntity<Periods>.TableName = TableName;
			BaseEntity<Periods>.VidTableNames = VidTableNames;
			BaseEntity<Periods>.ClassName = ClassName;
			BaseEntity<Periods>.EntityType = EntityType;
			BaseEntity<Periods>.DataSync = DataSync;
		}
		
		/// <summary>
		/// The call to this() applies the defaults first; when asked, the new row is placed after
		/// every existing one, e.g. a current maximum displayweight of 7 gives 8.
		/// </summary>
		public Periods(DbScope dbScope, bool setMaxDisplayWeight):this() {
			if (setMaxDisplayWeight) {
				displayweight = GetMaxDisplayweight(dbScope, false) + 1;
			}
		}
// Class Variables Section
	public virtual DateTime? datefrom	     		{set;get;}
	
	public virtual DateTime? dateto	     		{set;get;}
	
	/// <summary>
	/// day0 is Sunday and day1 to day6 are Monday to Saturday, matching both the IsAllowed switch
	/// and the .NET AbbreviatedDayNames order, where index 0 is Sunday.
	/// </summary>
	public virtual bool day0	     		{set;get;}
	
	public virtual bool day1	     		{set;get;}
	
	public virtual bool day2	     		{set;get;}
	
	public virtual bool day3	     		{set;get;}
	
	public virtual bool day4	     		{set;get;}
	
	public virtual bool day5	     		{set;get;}
	
	public virtual bool day6	     		{set;get;}
	
	/// <summary>
	/// Only the TimeOfDay part of hourfrom and hourto is used; their date part is ignored.
	/// </summary>
	public virtual DateTime? hourfrom	     		{set;get;}
	
	public virtual DateTime? hourto	     		{set;get;}
	
	public virtual bool isactive	     		{set;get;}
// Class Variables Section Ended
		
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsAllDays => day1 && day2 && day3 && day4 && day5 && day6 && day0;
		
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual String DayOfWeekDisplay {
			get {
				// Returning null when every day is allowed lets DayHourWeekDisplay leave out the
				// weekday part.
				if (IsAllDays) {
					return null;
				}
				String[] days = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
				// Days are listed Monday first and Sunday last, e.g. only day1 and day5 set gives
				// "Mon, Fri" under an English culture.
				return StringHelper.JoinNotNOE(", ", (day1) ? days[1] : null, (day2) ? days[2] : null, (day3) ? days[3] : null, (day4) ? days[4] : null, (day5) ? days[5] : null, (day6) ? days[6] : null, (day0) ? days[0] : null);
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual String HourRangeDisplay {
			get {
				if (hourfrom.HasValue && hourto.HasValue) {
					// The "t" format is the current culture's short time pattern, as "d" is the
					// short date pattern below.
					return $"{hourfrom.Value:t} - {hourto.Value:t}";
				}
				if (hourfrom.HasValue) {
					return $"from {hourfrom.Value:t}";
				}
				if (hourto.HasValue) {
					return $"until {hourto.Value:t}";
				}
				return null;
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual String DateRangeDisplay {
			get {
				if (datefrom.HasValue && dateto.HasValue) {
					return $"{datefrom.Value:d} - {dateto.Value:d}";
				}
				if (datefrom.HasValue) {
					return $"from {datefrom.Value:d}";
				}
				if (dateto.HasValue) {
					return $"until {dateto.Value:d}";
				}
				return null;
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual String DayHourWeekDisplay {
			get {
				// Any of the three parts may be null, e.g. a date range plus hours with all days
				// allowed yields only the date and hour texts.
				return StringHelper.JoinNotNOE(", ", DateRangeDisplay, HourRangeDisplay, DayOfWeekDisplay);
			}
		}
		
		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
			switch (propertyName) {
				case Properties.name:
					// The name is cut to 128 characters in the outgoing field array, before the
					// base class processes the same slot.
					fields[idx] = name?.Truncate(128);
					break;
			}
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
		{
			// A null propertyName means the whole entity is being checked, so the name rule
			// applies then too.
			if (propertyName == null || propertyName == Properties.name)
			{
				// A null formattedValue falls back to the current name; a non-string value becomes
				// null through "as" and is rejected.
				if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
				{
					return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
				}
			}
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
		}
		
		public new class Properties {
			public const string id = nameof(id);
			public const string name = nameof(name);
			public const string datefrom = nameof(datefrom);
			public const string dateto = nameof(dateto);
			public const string day0 = nameof(day0);
			public const string day1 = nameof(day1);
			public const string day2 = nameof(day2);
			public const string day3 = nameof(day3);
			public const string day4 = nameof(day4);
			public const string day5 = nameof(day5);
			public const string day6 = nameof(day6);
			public const string hourfrom = nameof(hourfrom);
			public const string hourto = nameof(hourto);
			public const string displayweight = nameof(displayweight);
			public const string isactive = nameof(isactive);
		}

		public enum DateMode {
			Repeat = 0,
		}
		
		public static IList<Periods> List(DbScope dbScope) {
			// Returns the periods ordered by displayweight.
			return ListWhere(dbScope, null, p => p.displayweight, null, true, null, null, false);
		}
		
		public virtual Boolean IsAllowed(DateTime clock) {
			try	{
				// An inactive period never blocks anything.
				if (!isactive) {
					return true;
				}
				DayOfWeek dow = clock.DayOfWeek;
				TimeSpan tod = clock.TimeOfDay;
				// Both date limits compare dates only and are inclusive, so the whole of the
				// dateto day passes.
				if (datefrom.HasValue && (clock.Date < datefrom.Value.Date)) {
					return false;
				}
				if (dateto.HasValue && (clock.Date > dateto.Value.Date)) {
					return false;
				}
				if (dow switch {
					DayOfWeek.Monday => !day1,
					DayOfWeek.Tuesday => !day2,
					DayOfWeek.Wednesday => !day3,
					DayOfWeek.Thursday => !day4,
					DayOfWeek.Friday => !day5,
					DayOfWeek.Saturday => !day6,
					_ => !day0,
				}) {
					return false;
				}
				// A start later than the end means the window crosses midnight, e.g. 22:00 to
				// 06:00 allows 23:30 and 05:00 but rejects 12:00; the weekday check above uses the
				// clock's own day, so Tuesday 05:00 needs day2.
				if (hourfrom.HasValue && hourto.HasValue && hourfrom.Value.TimeOfDay > hourto.Value.TimeOfDay) {
					return tod >= hourfrom.Value.TimeOfDay || tod < hourto.Value.TimeOfDay;
				}
				// In the normal case the start is inclusive and the end exclusive, e.g. 09:00 to
				// 17:00 allows 09:00 but rejects 17:00.
				if (hourfrom.HasValue && (tod < hourfrom.Value.TimeOfDay)) {
					return false;
				}
				if (hourto.HasValue && (tod >= hourto.Value.TimeOfDay)) {
					return false;
				}
				return true;
			} catch(Exception ex) {
				// Any failure is traced and treated as allowed rather than blocking.
				TraceHelper.Ex(ex, typeof(Periods));
				return true;
			}
		}
		
		
	}
	
}
