/*
 * Maps a device group row, along with its links to device configurations, and builds views over
 * those links. The static constructor copies this class's table names, class name, entity type and
 * sync flag into the BaseEntity<DevGroups> statics, so the generic base queries and hooks work on
 * this table. CrDevConfs and AllDevConfsDisplay read the devconf2devgroups link set. EagerLoad can
 * fetch that set together with its configurations and cash registers in the same query.
 * OnSerializing always nulls the link set, because ShouldSerializedevconf2devgroups returns false.
 */
namespace StandardDataDb.Entities
{
	using StandardPure;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
	using System.Text;
	using Newtonsoft.Json;
	using NHibernate;
	using NHibernate.Criterion;
	using NHibernate.Dialect;
	using NHibernate.Transform;
	using StandardUtilities;
	using StandardDataDb.Provider;

	/// <summary>
	/// Declares the HashSet type that the default constructor assigns to devconf2devgroups, so the
	/// data contract serializer accepts it.
	/// </summary>
	[KnownType(typeof(HashSet<DevConf2DevGroups>))]
	public class DevGroups : BaseEntity<DevGroups>
	{
		public static new string TableName = "devgroups";
		/// <summary>
		/// Lists the link table alongside this table, so the base class sees both names for this
		/// entity.
		/// </summary>
		public static new string[] VidTableNames = new string[] { TableName, DevConf2DevGroups.TableName };
		public static new string ClassName = "DevGroups";
		public static new DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.DevGroups;
		public static new bool DataSync = true;

		/// <summary>
		/// The static fields hide the base ones with new, so their values must be copied into
		/// BaseEntity&lt;DevGroups&gt;, which has its own statics for each closed generic type.
		/// </summary>
		static DevGroups()
		{
			// Ent comes from the default constructor, so it carries printqty 1, isactive true and
			// an empty link set.
			BaseEntity<DevGroups>.Ent = new DevGroups();
			BaseEntity<DevGroups>.TableName = TableName;
			BaseEntity<DevGroups>.VidTableNames = VidTableNames;
			BaseEntity<DevGroups>.ClassName = ClassName;
			BaseEntity<DevGroups>.EntityType = EntityType;
			BaseEntity<DevGroups>.DataSync = DataSync;
		}

		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string descr = "descr";
			public const string printqty = "printqty";
			public const string displayweight = "displayweight";
			public const string isactive = "isactive";
			public const string devconf2devgroups = "devconf2devgroups";
		}

		#region Main Interface Methods

		public virtual string descr { get; set; }
		public virtual int printqty { get; set; }
		public virtual bool isactive { get; set; }

		public virtual ISet<DevConf2DevGroups> devconf2devgroups { get; set; }


		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual IList<DevConfs> CrDevConfs
		{
			get
			{
				try
				{
					List<DevConfs> all = new List<DevConfs>();

					if (EntityHelper.IsInit(devconf2devgroups))
					{
						// A link counts only when its devconf is initialized and its CrId equals
						// DbVars.CRID. If the link set itself is not initialized, the result is an
						// empty list; it is null only when an exception was traced.
						foreach (DevConf2DevGroups l in devconf2devgroups.Where(l => EntityHelper.IsInit(l.devconf) && l.devconf.CrId == DbVars.CRID))
						{
							all.Add(l.devconf);
						}
					}
					return all;
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(DevGroups), false, false);
					return null;
				}
			}
		}

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string AllDevConfsDisplay
		{
			get
			{
				try
				{
					// Unlike CrDevConfs, this returns null rather than an empty result when the
					// link set is not initialized.
					if (!EntityHelper.IsInit(devconf2devgroups))
					{
						return null;
					}

					StringBuilder sb = new StringBuilder();

					// Groups are sorted by key in ascending order. For example, links keyed 2, 1,
					// 1 give "POS 1:" with two indented lines, then "POS 2:" with one line.
					foreach (var group in devconf2devgroups.GroupBy(d => d.devconfOrcashregisterCrNr).OrderBy(xd => xd.Key))
					{
						sb.Append($"POS {group.Key}:\n");
						foreach (var x in group)
						{
							sb.Append("     - " + x.PrinterOrKdsDisplay + "\n");
						}
					}
					// Each line ends in a newline, so only the final trailing one is trimmed.
					return sb.ToString().TrimEnd('\n');
				}
				catch (Exception ex)
				{
					TraceHelper.Ex(ex, typeof(DevGroups), false, false);
					return null;
				}
			}
		}

		/// <summary>
		/// For name and descr, the value written to fields[idx] is clipped to 128 characters, and
		/// null stays null. Every other property goes straight to the base.
		/// </summary>
		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			if (propertyName == Properties.name)
			{
				fields[idx] = name?.Truncate(128);
			}
			else if (propertyName == Properties.descr)
			{
				fields[idx] = descr?.Truncate(128);
			}
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public override bool EagerLoad(IQueryOver<DevGroups, DevGroups> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
			// Only when all eager properties are requested are the links, their configurations,
			// the configurations' cash registers and the links' own cash registers joined. The
			// First() calls only name the collection element in the path.
			if (Egr.IsEagerProperty(eagerProperties, Egr.All, null))
			{
				// A fetch join on a collection returns one row per link, so the flag passed to the
				// base is forced to true here.
				isTransformToRoot = true;
				cri.Fetch(SelectMode.Fetch, g => g.devconf2devgroups)
					.Fetch(SelectMode.Fetch, g => g.devconf2devgroups.First().devconf)
					.Fetch(SelectMode.Fetch, g => g.devconf2devgroups.First().devconf.cashregister)
					.Fetch(SelectMode.Fetch, g => g.devconf2devgroups.First().cashregister);
			}
			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		public static IList<DevGroups> List(DbScope dbScope, params string[] eagerProperties)
		{
			// Orders groups by displayweight.
			return ListWhere(dbScope, null, g => g.displayweight, null, true, null, null, false, eagerProperties);
		}

		#endregion Main Interface Methods

		public DevGroups() : base()
		{
			printqty = 1;
			isactive = true;
			devconf2devgroups = new HashSet<DevConf2DevGroups>();
		}

		public DevGroups(DbScope dbScope, bool setMaxDisplayWeight) : this()
		{
			if (setMaxDisplayWeight)
			{
				// Places the new group one above the current maximum weight; for example, a
				// maximum of 7 gives 8.
				displayweight = GetMaxDisplayweight(dbScope) + 1;
			}
		}

		public virtual bool ShouldSerializedevconf2devgroups()
		{
			// return trully value here if these properties should be serialized ...

			return false;
		}

		public override void OnSerializing()
		{
			// clear here proxy/empty objects by yourself ...

			if (!ShouldSerializedevconf2devgroups())
			{
				// This assigns null on the entity itself, so after serializing, the instance no
				// longer holds its link set.
				devconf2devgroups = null;
			}

			base.OnSerializing();
		}
	}
}
