/*
 * Defines the department entity and registers its statics, including soft delete and data sync,
 * with the generic base. The hms_column value is clamped to 1..4 before every save, and name and
 * descr are truncated. Deleting a department can first move its articles to another department,
 * inside the same transaction as the delete. IsEmpty reports whether any article still points at
 * the department.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace StandardDataDb.Entities
{
    public class Departments : BaseEntity<Departments>
    {
        #region Consts and Statics
        /// <summary>
        /// Fixed identifiers exposed as statics so other code can refer to these specific
        /// department rows.
        /// </summary>
        public static Guid KitchenNoteId = new Guid("41a327fc-46fb-4433-b6dc-122061d1512c");
        public static Guid LabelId = new Guid("26970CE7-15A9-4C09-92BB-2FAAF4D3F9F9");
        public static Guid SurchargeId = new Guid("F86279CA-F8E4-43E6-AD58-5A842D505776");
        public static Guid DeliveryFeeId = new Guid("5A7334F6-5CC9-45FF-9FFF-922408FCA745");


        /// <summary>
        /// Defaults for new departments; hms_column must stay between MinHmsColumn and
        /// MaxHmsColumn, which PreSaveOrUpdateActions enforces.
        /// </summary>
        public const int DefaultHmsId = 1;
        public const int DefaultHmsColumn = 1;
        public const int MaxHmsColumn = 4;
        public const int MinHmsColumn = 1;

        public static string TableName = "departments";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = typeof(Departments).Name;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Departments;

        public static bool SoftDelete = true;
        public static bool DataSync = true;
        #endregion
        #region Constructors
        public Departments() : base()
        {
            hms_nr = DefaultHmsId;
            hms_column = DefaultHmsColumn;
            isactive = true;
            isdeleted = false;

        }

        /// <summary>
        /// With setMaxDisplayWeight the department is placed after the highest existing
        /// displayweight, for example 3 becomes 4.
        /// </summary>
        public Departments(DbScope dbScope, bool setMaxDisplayWeight)
            : this()
        {
            if (setMaxDisplayWeight)
            {
                this.displayweight = GetMaxDisplayweight(dbScope, false) + 1;
            }
        }

        /// <summary>
        /// Copies this entity's settings into the per-type statics of
        /// BaseEntity&lt;Departments&gt;, including DataSync, which DeleteCodes does not set.
        /// </summary>
        static Departments()
        {
            BaseEntity<Departments>.Ent = new Departments();
            BaseEntity<Departments>.TableName = TableName;
            BaseEntity<Departments>.VidTableNames = VidTableNames;
            BaseEntity<Departments>.ClassName = ClassName;
            BaseEntity<Departments>.EntityType = EntityType;
            BaseEntity<Departments>.SoftDelete = SoftDelete;
            BaseEntity<Departments>.DataSync = DataSync;
        }


        #endregion

		#region Fields
		public virtual string descr { get; set; }
		public virtual bool isactive { get; set; }
		public virtual int hms_nr { get; set; }
		public virtual int hms_column { get; set; }		

   		#endregion

        #region Eager and Truncate
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string hms_nr = "hms_nr";
            public const string hms_column = "hms_column";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
        }

        /// <summary>
        /// The truncated value comes from the entity's own name or descr, and null stays null.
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
        #endregion

        #region Utils
        /// <summary>
        /// Returns departments ordered by displayweight through the base ListWhere helper.
        /// </summary>
        public static IList<Departments> List(DbScope dbScope)
        {
            return ListWhere(dbScope, null, d => d.displayweight, null, true);
        }
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.name)
            {
                // A non-string formattedValue turns into null via as string and fails as an empty
                // name.
                if (string.IsNullOrEmpty(formattedValue == null ? this.name : formattedValue as string))
                {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        /// <summary>
        /// Out-of-range columns are corrected rather than rejected: 0 becomes DefaultHmsColumn (1)
        /// and 7 becomes MaxHmsColumn (4).
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            if(this.hms_column < MinHmsColumn) { this.hms_column = DefaultHmsColumn; }
            else if (this.hms_column > MaxHmsColumn) { this.hms_column = MaxHmsColumn; }
            base.PreSaveOrUpdateActions(dbScope);
        }

        /// <summary>
        /// Passing newDep moves every article of this department to newDep before the delete;
        /// passing null deletes without touching articles.
        /// </summary>
        public virtual DbRR Delete(DbScope dbScope, Departments newDep)
        {
            // Moving articles to the department being deleted would leave them pointing at a
            // deleted row, so this case is refused up front.
            if (newDep != null && newDep.id == this.id)
            {
                return new DbRR(this, "New entity must be different than the old one", DbRR.DbResult.ERROR_INVALID);
            }
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                if (newDep != null)
                {
                    // The raw SQL update and base.Delete share one transaction, so a failed delete
                    // also rolls back the article reassignment. The fragment from
                    // SQL_ForVidAdd1ModifiedUTC is expected to use the :utc parameter, which is
                    // set to the scope's CreatedUTC.
                    dbs.CreateSQLQuery(
                            "update " + Articles.TableName + " set departmentid = :gnew, " +
                            SQL_ForVidAdd1ModifiedUTC() + " where departmentid = :gold")
                        .SetParameter("gnew", newDep.id)
                        .SetParameter("gold", this.id)
                        .SetParameter("utc", dbs.CreatedUTC)
                        .ExecuteUpdate();
                }
                return base.Delete(dbs);
            }, null, 
                exceptionBody: err => { return new DbRR(this, err.ToString(), DbRR.DbResult.ERROR_DB); });
        }

        /// <summary>
        /// Take(1) is applied before RowCount, so the query stops after finding one article. The as
        /// bool? == true comparison makes a null or non-bool result read as not empty.
        /// </summary>
        public static bool IsEmpty(DbScope dbScope, Departments dep)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                return dbs.QueryOver<Articles>().Where(a => a.department == dep).Take(1).RowCount() == 0;
            }) as bool? == true;
        }

        #endregion
    }
}
