/*
 * Defines the revenue-center entity stored in the revcenters table and marks it for soft deletion.
 * Like the other entities, it copies its metadata into the BaseEntity<RevCenters> statics. The
 * save hooks truncate name and descr to 128 characters and reject an empty name. Before a delete,
 * it supplies one SQL update that detaches cash registers pointing at this center.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using StandardPure;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cache;
using Microsoft.Data.SqlClient;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;


namespace StandardDataDb.Entities
{
	public class RevCenters : BaseEntity<RevCenters>
	{
		public class Properties
		{
		    public const string id = "id"; 
		    public const string name = "name"; 
		    public const string descr = "descr"; 
		    public const string isactive = "isactive"; 
		    public const string isdeleted = "isdeleted";
		}

		public static string TableName;
		public static string[] VidTableNames;
		public static string ClassName;
		public static DbFactory.EntityValueType EntityType;

		/// <summary>
		/// Set to true in the static constructor and copied to
		/// BaseEntity&lt;RevCenters&gt;.SoftDelete.
		/// </summary>
		public static bool SoftDelete;

		public RevCenters()
		{
			this.isactive = true;
			this.isdeleted = false;
		}

		static RevCenters()
		{
			RevCenters.TableName = "revcenters";
			RevCenters.VidTableNames = new string[] { RevCenters.TableName };
			RevCenters.ClassName = "RevCenters"; 
			RevCenters.EntityType = DbFactory.EntityValueType.RevCenters;
			// Of the two entities here, only this one enables SoftDelete.
			RevCenters.SoftDelete = true;
			BaseEntity<RevCenters>.Ent = new RevCenters();
			BaseEntity<RevCenters>.TableName = RevCenters.TableName; 
			BaseEntity<RevCenters>.VidTableNames = RevCenters.VidTableNames; 
			BaseEntity<RevCenters>.ClassName = RevCenters.ClassName; 
			BaseEntity<RevCenters>.EntityType = RevCenters.EntityType; 
			BaseEntity<RevCenters>.SoftDelete = RevCenters.SoftDelete; 
		}

		// Props >>
		public virtual string descr { get; set; }
		public new virtual bool isactive { get; set; }
		// Props <<
		
		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			if (propertyName == "name")
				fields[idx] = this.name?.Truncate(128, false, "...");
			else if (propertyName == "descr")
				fields[idx] = this.descr?.Truncate(128, false, "...");
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public static IList<RevCenters> List(DbScope dbScope)
		{
			// A null filter returns all rows, ordered by name.
			return ListWhere(dbScope, null, r => r.name);
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
		{
			if (propertyName == null || propertyName == "name")
			{
	            // A null formattedValue checks the current name, and a non-string formattedValue
	            // is treated as empty.
	            if (string.IsNullOrEmpty((formattedValue == null ? this.name : formattedValue as string)))
	                return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
			}
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
		}

	    public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
	    {
	        List<IQuery> list = new List<IQuery>();
	        // Sets revcenterid to NULL on each cash register that references this center. The
	        // fragment from SQL_ForVidAdd1ModifiedUTC is spliced into the SET clause, and its utc
	        // parameter is bound to dbScope.CreatedUTC. pnew is passed as a null Guid? so the
	        // parameter still carries a Guid type.
	        list.Add(dbScope.CreateSQLQuery("update " + CashRegisters.TableName + " set revcenterid = :pnew, " + SQL_ForVidAdd1ModifiedUTC(null) + " where revcenterid = :pold")
	                        .SetParameter("pnew", null as Guid?)
                            .SetParameter("pold", this.id)
	                        .SetParameter("utc", dbScope.CreatedUTC));
	        return list;
	    }
	}
}
