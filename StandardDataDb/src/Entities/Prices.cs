/*
 * Represents a price row that ties an article and a price level to an optional tax, with nullable
 * gross, net and tax amounts. The static constructor copies this class's table name, class name
 * and entity type into the shared BaseEntity<Prices> statics. Derived read-only properties expose
 * price level and tax details, fall back to -1, null or zero when the linked entity is not
 * initialized, and are ignored by both JSON serializers.
 */
using Newtonsoft.Json;
using System;

namespace StandardDataDb.Entities
{
	public class Prices : BaseEntity<Prices>
	{
		public static string TableName = "prices";
		public static string[] VidTableNames = new string[] { TableName };
		public static string ClassName = "Prices";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Prices;

		public Prices()
		{
			isopenprice = false;
			isactive = true;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so a new price starts active.
		/// </summary>
		public Prices(Articles art, PriceLevels pl, Taxes? tax = null, bool isOpenPrice = false, decimal? brutto = null, decimal? netto = null, decimal? taxAmount = null) : this()
		{
			this.article = art;
			this.pricelvl = pl;
			this.brutto = brutto;
			this.netto = netto;
			this.taxamount = taxAmount;
			this.tax = tax;
			this.isopenprice = isOpenPrice;
		}

		/// <summary>
		/// Also creates one Prices instance and stores it as BaseEntity&lt;Prices&gt;.Ent.
		/// </summary>
		static Prices()
		{
			BaseEntity<Prices>.Ent = new Prices();
			BaseEntity<Prices>.TableName = TableName;
			BaseEntity<Prices>.VidTableNames = VidTableNames;
			BaseEntity<Prices>.ClassName = ClassName;
			BaseEntity<Prices>.EntityType = EntityType;
		}

		//Properties
		public virtual decimal? brutto { get; set; }
		public virtual decimal? netto { get; set; }
		public virtual decimal? taxamount { get; set; }
		public virtual bool isopenprice { get; set; }
		public virtual bool isactive { get; set; }
		public virtual Articles article { get; set; }
		public virtual PriceLevels pricelvl { get; set; }
		public virtual Taxes tax { get; set; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid PriceLevelId => pricelvl.id;

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string PriceLevelName => EntityHelper.GetNameInit(pricelvl);

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int PriceLevelDisplayWeight
		{
			get
			{
				// Returns -1 when no initialized price level is linked, so callers can still order
				// on it.
				if (!EntityHelper.IsInit(pricelvl))
					return -1;

				return pricelvl.displayweight;
			}
		}


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int? PriceLevelGridIdx
		{
			get
			{
				if (!EntityHelper.IsInit(pricelvl))
					return null;

				return pricelvl.grid_idx;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual decimal? TaxRate
		{
			get
			{
				if (!EntityHelper.IsInit(tax))
					return null;

				return tax.rate;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual decimal TaxRateDefaultZero
		{
			get
			{
				// With no initialized tax and no default tax rate set, this falls through to 0; an
				// initialized tax's rate is used even if that rate is 0.
				return TaxRate ?? AppSetts.DefaultTax?.rate ?? 0m;
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsNotSet => !brutto.HasValue && !netto.HasValue && tax == null && !isopenprice;

		/// <summary>
		/// Newtonsoft.Json calls ShouldSerialize plus the property name to decide whether to write
		/// that property.
		/// </summary>
		public virtual bool ShouldSerializearticle() => EntityHelper.IsInit(article);
		public virtual bool ShouldSerializepricelvl() => EntityHelper.IsInit(pricelvl);
		public virtual bool ShouldSerializetax() => EntityHelper.IsInit(tax);

		public override void OnSerializing()
		{
			if (!ShouldSerializearticle())
				article = null;
			if (!ShouldSerializepricelvl())
				pricelvl = null;
			if (!ShouldSerializetax())
				tax = null;

			base.OnSerializing();
		}

		/// <summary>
		/// Name constants; articleid has no matching property on this class.
		/// </summary>
		public class Properties
		{
			public const string id = "id";
			public const string articleid = "articleid";
			public const string brutto = "brutto";
			public const string netto = "netto";
			public const string taxamount = "taxamount";
			public const string isopenprice = "isopenprice";
			public const string isactive = "isactive";
			public const string article = "article";
			public const string pricelvl = "pricelvl";
			public const string tax = "tax";
		}
	}
}
