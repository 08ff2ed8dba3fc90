/*
 * Maps the sites table. The static constructor registers soft delete and data sync for
 * BaseEntity<Sites>. Lookup is by azuresubscription, returning the newest row with that name. In
 * one transaction, Startup finds or creates the site for a subscription, then overwrites its name,
 * descr and azurenamespace from Env, VersionHelper and AppSetts. It then saves the site, clears
 * finished Multisite sync records and stores the site in DbVars.site. Before saving, text fields
 * are cut to 128 characters, and validation rejects an empty name.
 */
using Azure.Messaging.ServiceBus;
using Azure.Messaging.ServiceBus.Administration;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json.Serialization;

namespace StandardDataDb.Entities
{
	public class Sites : BaseEntity<Sites>
    {
		public static string TableName = "sites";
		public static string[] VidTableNames = new string[] { TableName };
		public static string ClassName = "Sites";
		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Sites;
		public static bool SoftDelete = true;
		public static bool DataSync = true;

		/// <summary>
		/// Unlike the other entities here, this one also registers SoftDelete in its
		/// BaseEntity&lt;Sites&gt; statics.
		/// </summary>
		static Sites()
		{
			BaseEntity<Sites>.Ent = new Sites();
			BaseEntity<Sites>.TableName = TableName;
			BaseEntity<Sites>.VidTableNames = VidTableNames;
			BaseEntity<Sites>.ClassName = ClassName;
			BaseEntity<Sites>.EntityType = EntityType;
			BaseEntity<Sites>.SoftDelete = SoftDelete;
			BaseEntity<Sites>.DataSync = DataSync;
		}

		/// <summary>
		/// New sites start active with displayweight 0.
		/// </summary>
		public Sites() : base()
		{
			displayweight = 0;
			this.isactive = true;
		}

		public virtual string descr { get; set; }

		public virtual string azurenamespace { get; set; }
		public virtual string azuresubscription { get; set; }
		public virtual bool isactive { get; set; }

		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string descr = "descr";
			public const string azurenamespace = "azurenamespace";
			public const string azuresubscription = "azuresubscription";
			public const string displayweight = "displayweight";
			public const string isactive = "isactive";
			public const string isdeleted = "isdeleted";
		}

        #region TruncateSaveOrUpdate, List, ValidateSaveOrUpdate
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
			// Each text column is cut to 128 characters; a null stays null, and other properties
			// go only to the base.
			if (propertyName == "name")
				fields[idx] = this.name?.Truncate(128);
			else if (propertyName == "descr")
				fields[idx] = this.descr?.Truncate(128);
			else if (propertyName == "azurenamespace")
				fields[idx] = this.azurenamespace?.Truncate(128);
			else if (propertyName == "azuresubscription")
				fields[idx] = this.azuresubscription?.Truncate(128);
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public static Sites GetBySubscriptionName(DbScope dbScope, string azureSubscriptionName)
        {
			dbScope = new DbScope(dbScope);
			return dbScope.RunBody((dbs) =>
			{
				// Several rows may share a subscription name. The most recently created one is
				// returned, or null when none match.
				return dbs.QueryOver<Sites>().Where(s => s.azuresubscription == azureSubscriptionName)
					.OrderBy(s => s.created).Desc.Take(1).SingleOrDefault();
			}, typeof(Sites));
		}

		public static IList<Sites> List(DbScope dbScope)
		{
			// No filter; rows are sorted by displayweight.
			return ListWhere(dbScope, null, (s => s.displayweight));
		}

		public static bool Startup(DbScope dbScope, string azureMultisiteSubscriptionName)
        {
			dbScope = new DbScope(dbScope);
			return dbScope.RunBodyTransaction((dbs) =>
			{
				// The lookup receives the transaction's scope dbs. If nothing matches, a new site
				// carrying the subscription name is created.
				var s = GetBySubscriptionName(dbs, azureMultisiteSubscriptionName);
				if (s == null) { s = new Sites(); s.azuresubscription = azureMultisiteSubscriptionName; }
				// These fields are overwritten on every startup, for new and existing rows alike.
				// descr receives the application version string.
				s.name = Env.E.CompanyName;
				s.descr = VersionHelper.AppVersionStringV;
				s.azurenamespace = AppSetts.AzureRelayNamespace;
				s.SaveOrUpdate(dbs, false);
				// Cleanup of finished Multisite sync records runs after the site is saved, inside
				// the same transaction body.
				Syncs.DeleteDeprecatedFinished(dbs, Syncs.SyncRootType.Multisite, 14);
				// Assigned as the last step of the body, so an exception in the save or the
				// cleanup leaves DbVars.site unchanged.
				DbVars.site = s;
				return true;
			}, typeof(Sites));
        }

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, 
			string propertyName, object formattedValue)
        {
			// A null propertyName validates the whole entity. A null formattedValue checks the
			// current name. A non-string value becomes null through as and is rejected as empty.
			if (propertyName == null || propertyName == Sites.Properties.name)
            {
				if(string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
                {
					return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
		#endregion
	}
}
