/*
 * Maps a discount row, covering its kind, amount limits, printing and customer flags, an optional
 * card value and a linked security profile. The static constructor copies its table names, class
 * name, entity type and soft-delete flag into the BaseEntity<Discounts> statics for the generic
 * base queries. The integer type column is read through typeEnum, which feeds the Is*Type checks.
 * Those checks choose the number format that the three display properties use to turn value,
 * minvalue and maxvalue into text and back. Validation requires a name and a card value that no
 * other discount holds. OnSerializing drops the security profile when it is not initialized.
 */
namespace StandardDataDb.Entities
{
	using StandardPure;
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
	using Newtonsoft.Json;
	using NHibernate;
	using NHibernate.Criterion;
	using NHibernate.Dialect;
	using NHibernate.Transform;
	using StandardUtilities;
	using StandardDataDb.Provider;

	public class Discounts : BaseEntity<Discounts>
	{
		public static new string TableName = "discounts";
		/// <summary>
		/// The security profile table is listed next to this table, matching the secprofile
		/// reference.
		/// </summary>
		public static new string[] VidTableNames = new string[] { TableName, SecProfiles.TableName };
		public static new string ClassName = "Discounts";
		public static new DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Discounts;
		public static new bool SoftDelete = true;

		static Discounts()
		{
			BaseEntity<Discounts>.Ent = new Discounts();
			BaseEntity<Discounts>.TableName = TableName;
			BaseEntity<Discounts>.VidTableNames = VidTableNames;
			BaseEntity<Discounts>.ClassName = ClassName;
			BaseEntity<Discounts>.EntityType = EntityType;
			BaseEntity<Discounts>.SoftDelete = SoftDelete;
		}

		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string receiptname = "receiptname";
			public const string descr = "descr";
			public const string type = "type";
			public const string value = "value";
			public const string minvalue = "minvalue";
			public const string maxvalue = "maxvalue";
			public const string isitems = "isitems";
			public const string isreceipt = "isreceipt";
			public const string iscomment = "iscomment";
			public const string isprintcomment = "isprintcomment";
			public const string isprintname = "isprintname";
			public const string vipcard = "vipcard";
			public const string vipcard_required = "vipcard_required";
			public const string isaskcustomer = "isaskcustomer";
			public const string iscustomerrequired = "iscustomerrequired";
			public const string displayweight = "displayweight";
			public const string isactive = "isactive";
			public const string isdeleted = "isdeleted";
			public const string secprofile = "secprofile";
		}

		#region Main Interface Methods

		public virtual string receiptname { get; set; }
		public virtual string descr { get; set; }
		/// <summary>
		/// The stored integer should hold a DiscountType value. Any other number still casts to the
		/// enum, but matches none of the Is*Type checks.
		/// </summary>
		public virtual int type { get; set; }
		public virtual decimal? value { get; set; }
		public virtual decimal? minvalue { get; set; }
		public virtual decimal? maxvalue { get; set; }
		public virtual bool isitems { get; set; }
		public virtual bool isreceipt { get; set; }
		public virtual bool iscomment { get; set; }
		public virtual bool isprintcomment { get; set; }
		public virtual bool isprintname { get; set; }
		public virtual string vipcard { get; set; }
		public virtual bool vipcard_required { get; set; }
		public virtual bool isaskcustomer { get; set; }
		public virtual bool iscustomerrequired { get; set; }
		public virtual bool isactive { get; set; }

		public virtual SecProfiles secprofile { get; set; }


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual DiscountType typeEnum
		{
			get { return (DiscountType)type; }
			set { type = (int)value; }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsPercentageType => typeEnum == DiscountType.ManualPercentage || typeEnum == DiscountType.FixedPercentage;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsAmountType => typeEnum == DiscountType.ManualAmount || typeEnum == DiscountType.FixedAmount;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsCostPriceType => typeEnum == DiscountType.CostPrice;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsManualType => typeEnum == DiscountType.ManualPercentage || typeEnum == DiscountType.ManualAmount;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsFixedType => typeEnum == DiscountType.FixedPercentage || typeEnum == DiscountType.FixedAmount;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsClear
		{
			// True only for a fixed type whose value is exactly 0. A null value, or any manual
			// type, gives false.
			get { return value.HasValue ? value.Value == 0 && IsFixedType : false; }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string typeDisplay => typeEnum.ToString().SpaceULcase();

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string SecProfileName
		{
			get { return EntityHelper.GetNameInit(secprofile); }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsVipCardAndRequired
		{
			// Requires both a non-empty card value and the required flag.
			get { return vipcard.IsNotNOE() && vipcard_required; }
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string ValueTextFormat => IsPercentageType ? "0.###\\%" : "N2";

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string ValueDisplay
		{
			get
			{
				try
				{
					return value?.ToString(ValueTextFormat);
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					return null;
				}
			}
			set
			{
				try
				{
					// Strips trailing percent signs before parsing, so "15%" stores 15. Empty or
					// unparseable text stores null instead of keeping the old value.
					if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal v))
					{
						this.value = v;
					}
					else
					{
						this.value = null;
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					this.value = null;
				}
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string MinValueDisplay
		{
			get
			{
				try
				{
					// Uses the same format as ValueDisplay, so the limits follow the discount's
					// type.
					return minvalue?.ToString(ValueTextFormat);
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					return null;
				}
			}
			set
			{
				try
				{
					// Parses the same way as the ValueDisplay setter. For example, "5%" stores 5,
					// and "abc" clears minvalue to null.
					if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal v))
					{
						this.minvalue = v;
					}
					else
					{
						this.minvalue = null;
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					this.minvalue = null;
				}
			}
		}


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string MaxValueDisplay
		{
			get
			{
				try
				{
					return maxvalue?.ToString(ValueTextFormat);
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					return null;
				}
			}
			set
			{
				try
				{
					// "100" stores 100, and an empty string clears maxvalue to null.
					if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal v))
					{
						this.maxvalue = v;
					}
					else
					{
						this.maxvalue = null;
					}
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(Discounts), false, false);
					this.maxvalue = null;
				}
			}
		}


		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			if (propertyName == Properties.name)
			{
				fields[idx] = name?.Truncate(128);
			}
			else if (propertyName == Properties.receiptname)
			{
				fields[idx] = receiptname?.Truncate(128);
			}
			else if (propertyName == Properties.descr)
			{
				fields[idx] = descr?.Truncate(128);
			}
			else if (propertyName == Properties.vipcard)
			{
				// vipcard may hold up to 256 characters, twice the limit of the other text fields,
				// and is then passed through TrimEmpty2Null.
				fields[idx] = vipcard?.Truncate(256)?.TrimEmpty2Null();
			}
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public override bool EagerLoad(IQueryOver<Discounts, Discounts> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
			// The security profile is joined when eager loading is asked for with "@" or by its
			// property name.
			if (Egr.IsEagerProperty(eagerProperties, "@", Properties.secprofile))
			{
				cri.Fetch(SelectMode.Fetch, d => d.secprofile);
			}
			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		public static IList<Discounts> List(DbScope dbScope, bool itemsMode, bool receiptMode, bool onlyActive, params string[] eagerProperties)
		{
			// Each flag adds its filter only when true, and leaves a null slot when false. For
			// example, itemsMode and onlyActive give the filters isitems and isactive.
			List<Expression<Func<Discounts, bool>>> criterias = new List<Expression<Func<Discounts, bool>>>();
			criterias.Add(itemsMode ? d => d.isitems : null);
			criterias.Add(receiptMode ? d => d.isreceipt : null);
			criterias.Add(onlyActive ? d => d.isactive : null);

			return ListWhereX(dbScope,
							false,
							null,
							criterias,
							d => d.displayweight,
							null,
							true,
							null,
							null,
							null,
							false,
							eagerProperties);
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
		{
			// With a null formattedValue, the stored name is checked. A non-string value becomes
			// null and is rejected.
			if (propertyName == null || propertyName == Properties.name)
			{
				if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
				{
					return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
				}
			}
			if (propertyName == null || propertyName == Properties.vipcard)
			{
				// An empty card value skips the uniqueness check, so any number of discounts may
				// have no card.
				var vip = formattedValue == null ? this.vipcard : formattedValue as string;
				if (vip.IsNotNOE())
				{
					if (!IsCardDataUnique(dbScope, vip, id))
					{
						return new DbRR(this, "Card Data must be unique!", DbRR.DbResult.ERROR_INVALID);
					}
				}
			}

			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
		}

		public static Discounts GetByVIPcard(DbScope dbScope, string vipcard, params string[] eagerProperties)
		{
			// Returns null for a null or empty card without querying.
			if (string.IsNullOrEmpty(vipcard))
				return null;

			return GetOneWhere(dbScope,
								vp => vp.vipcard == vipcard,
								null,
								true,
								null,
								true,
								false,
								eagerProperties);
		}

		public static bool IsCardDataUnique(DbScope dbScope, string data, Guid omitCustomerId)
		{
			// Leaves out the discount's own id, passed in as omitCustomerId, so saving it again
			// does not clash with its own card value.
			return IsUniqueWhere(dbScope, c => c.vipcard == data && c.id != omitCustomerId, false);
		}

		#endregion Main Interface Methods

		/// <summary>
		/// Manual kinds are 0 and 1, fixed kinds 10 and 11, and the cost price kind 50. The Is*Type
		/// properties group them by these exact values.
		/// </summary>
		public enum DiscountType
		{
			ManualPercentage = 0,
			ManualAmount = 1,
			FixedPercentage = 10,
			FixedAmount = 11,
			CostPrice = 50,
		}

		/// <summary>
		/// A new discount starts as a manual percentage that is active, applies to both items and
		/// receipts, prints its name and comment, and has no customer or card requirement.
		/// </summary>
		public Discounts() : base()
		{
			typeEnum = DiscountType.ManualPercentage;
			isitems = true;
			isreceipt = true;
			iscomment = true;
			isprintcomment = true;
			isprintname = true;
			isaskcustomer = false;
			iscustomerrequired = false;
			vipcard_required = false;
			isactive = true;
			isdeleted = false;
		}

		public Discounts(DbScope dbScope, bool setMaxDisplayWeight) : this()
		{
			if (setMaxDisplayWeight)
			{
				// A maximum weight of 9 gives the new discount a weight of 10.
				displayweight = GetMaxDisplayweight(dbScope) + 1;
			}
		}

		/// <summary>
		/// Json.NET calls a ShouldSerialize method named after a property to decide whether to
		/// write it, so secprofile is written only when initialized.
		/// </summary>
		public virtual bool ShouldSerializesecprofile()
		{
			// return trully value here if these properties should be serialized ...

			return EntityHelper.IsInit(secprofile);
		}

		public override void OnSerializing()
		{
			// clear here proxy/empty objects by yourself ...

			if (!ShouldSerializesecprofile())
			{
				// This clears the reference on the entity itself, not only in the output.
				secprofile = null;
			}

			base.OnSerializing();
		}
	}
}
