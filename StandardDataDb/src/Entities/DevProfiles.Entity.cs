/*
 * Maps a device profile row with a name, a description and a display weight. The static
 * constructor copies its table, class and entity-type values into the BaseEntity<DevProfiles>
 * statics so the generic base queries target this table; it sets no sync or soft-delete flag. The
 * overrides clip name and description to 128 characters and reject an empty name before handing
 * off to the base class.
 */
namespace StandardDataDb.Entities
{
	using StandardPure;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using Newtonsoft.Json;
	using NHibernate;
	using NHibernate.Criterion;
	using NHibernate.Dialect;
	using NHibernate.Transform;
	using StandardUtilities;
	using StandardDataDb.Provider;

	public class DevProfiles : BaseEntity<DevProfiles>
	{
		public static new string TableName = "devprofiles";
		public static new string[] VidTableNames = new string[] { TableName };
		public static new string ClassName = "DevProfiles";
		public static new DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.DevProfiles;

		static DevProfiles()
		{
			BaseEntity<DevProfiles>.Ent = new DevProfiles();
			BaseEntity<DevProfiles>.TableName = TableName;
			BaseEntity<DevProfiles>.VidTableNames = VidTableNames;
			BaseEntity<DevProfiles>.ClassName = ClassName;
			BaseEntity<DevProfiles>.EntityType = EntityType;
		}

		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string descr = "descr";
			public const string displayweight = "displayweight";
		}

		#region Main Interface Methods

		public virtual string descr { get; set; }


		/// <summary>
		/// Only name and descr are clipped, to 128 characters each; null passes through unchanged.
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

		public static IList<DevProfiles> List(DbScope dbScope)
		{
			// Returns all profiles ordered by displayweight.
			return ListWhere(dbScope, null, s => s.displayweight);
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
		{
			// A null propertyName checks the whole entity. A named property checks only the given
			// field.
			if (propertyName == null || propertyName == Properties.name)
			{
				// If formattedValue is null, the stored name is checked. A non-string value
				// becomes null through the as cast, so it fails too.
				if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
				{
					return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
				}
			}
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
		}

		#endregion Main Interface Methods

		public DevProfiles() : base()
		{
			displayweight = 0;
		}

		/// <summary>
		/// A maximum weight of 4 gives the new profile a weight of 5.
		/// </summary>
		public DevProfiles(DbScope dbScope, bool setMaxDisplayWeight) : this()
		{
			if (setMaxDisplayWeight)
			{
				displayweight = GetMaxDisplayweight(dbScope) + 1;
			}
		}
	}
}
