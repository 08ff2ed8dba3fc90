/*
 * Maps the secprofiles table to an entity whose static constructor copies its table name, class
 * name, entity type and data-sync flag into the BaseEntity<SecProfiles> statics, so generic
 * helpers such as ListWhere work on this table. Before saving, name and descr are cut to 128
 * characters, and validation rejects an empty name or a negative displayweight. Delete can first
 * move users' secprofile_in and secprofile_out from this profile to a replacement, within the same
 * transaction as the delete. IsEmpty reports whether any user still refers to the profile in
 * either column.
 */
using NHibernate;
using NHibernate.Criterion;
using StandardPure;
using StandardUtilities;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace StandardDataDb.Entities
{
	public class SecProfiles : BaseEntity<SecProfiles>
    {
		public static string TableName = "secprofiles";
		public static string[] VidTableNames = new string[] { TableName };
		public static string ClassName = "SecProfiles";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.SecProfiles;
		public static bool DataSync = true;

		/// <summary>
		/// Runs once before SecProfiles is first used. Static members of a generic class are kept
		/// separately for each type argument, so these assignments configure only
		/// BaseEntity&lt;SecProfiles&gt;.
		/// </summary>
		static SecProfiles()
		{
			BaseEntity<SecProfiles>.Ent = new SecProfiles();
			BaseEntity<SecProfiles>.TableName = TableName;
			BaseEntity<SecProfiles>.VidTableNames = VidTableNames;
			BaseEntity<SecProfiles>.ClassName = ClassName;
			BaseEntity<SecProfiles>.EntityType = EntityType;
			BaseEntity<SecProfiles>.DataSync = DataSync;
		}

		public SecProfiles() : base()
		{
			displayweight = 0;
        }

		public virtual string descr { get; set; }

		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string descr = "descr";
			public const string displayweight = "displayweight";
		}

        #region TruncateSaveOrUpdate, List, ValidateSaveOrUpdate, Delete, IsEmpty
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
			// Replaces the outgoing value at fields[idx] with the truncated property. A null value
			// stays null through ?., and every other property is handled only by the base.
			if (propertyName == "name")
				fields[idx] = name?.Truncate(128);
			else if (propertyName == "descr")
				fields[idx] = descr?.Truncate(128);
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public static IList<SecProfiles> List(DbScope dbScope)
		{
			// No filter; rows come back sorted by displayweight.
			return ListWhere(dbScope, null, (s => s.displayweight));
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, 
			string propertyName, object formattedValue)
        {
			// A null propertyName validates the whole entity, otherwise only the named property. A
			// null formattedValue means the current field is checked. A non-string value becomes
			// null through as and is rejected as empty.
			if (propertyName == null || propertyName == SecProfiles.Properties.name)
            {
				if(string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
                {
					return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
			if (propertyName == null || propertyName == SecProfiles.Properties.displayweight)
            {
				// If Object2Int yields null, the check is skipped. A resulting -1 fails; 0 passes.
				var ver = formattedValue == null ? (int?)displayweight : ObjHelper.Object2Int(formattedValue);
				if (ver.HasValue && (ver < 0))
					return new DbRR(this, "Level cannot be negative!", DbRR.DbResult.ERROR_INVALID);
			}
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

		public virtual DbRR Delete(DbScope dbScope, SecProfiles newSecPro)
        {
			// Moving users onto the profile that is being deleted is refused by comparing ids.
			if(newSecPro != null && newSecPro.id == this.id)
            {
				return new DbRR(this, "New entity must be different than the old one", DbRR.DbResult.ERROR_INVALID);
            }

			// Runs in a new DbScope built from the caller's scope. Any exception in the body is
			// returned as an ERROR_DB result carrying the exception text.
			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction<DbRR>((dbs) =>
			{
				if (newSecPro != null)
				{
					// HQL update on Users. Rows whose secprofile_in is this profile get the
					// replacement, plus the fragment from SQL_ForVidAdd1ModifiedUTC, whose :utc
					// parameter receives the scope's CreatedUTC.
					var hqlInUsers = "update " + Users.ClassName + " set secprofile_in = :gnew, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + " where secprofile_in = :gold";
					dbs.CreateQuery(hqlInUsers).SetParameter("gnew", newSecPro)
						.SetParameter("gold", this).SetParameter("utc", dbs.CreatedUTC).ExecuteUpdate();
					// The same reassignment for the secprofile_out column.
					hqlInUsers = "update " + Users.ClassName + " set secprofile_out = :gnew, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + " where secprofile_out = :gold";
					dbs.CreateQuery(hqlInUsers).SetParameter("gnew", newSecPro)
						.SetParameter("gold", this).SetParameter("utc", dbs.CreatedUTC).ExecuteUpdate();
				}
				// Runs after both reassignments in the same transaction body. When newSecPro is
				// null, no users are touched and the delete runs directly.
				return base.Delete(dbs, false);
			}, typeof(SecProfiles), exceptionBody: ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB));
		}

		public static bool IsEmpty(DbScope dbScope, SecProfiles secPro)
		{
			dbScope = new DbScope(dbScope);
			return dbScope.RunBody<bool>((dbs) =>
			{
				// True when no user has secPro as either secprofile_in or secprofile_out.
				return dbs.QueryOver<Users>().Where(u => u.secprofile_in == secPro || u.secprofile_out == secPro).Take(1).RowCount() == 0;
			}, typeof(SecProfiles));
		}
        #endregion
    }
}
