/*
 * Defines a modifier action with a name, description, quantity, active flag and display weight.
 * The static constructor registers it with BaseEntity<ModifActions> and marks it for data sync.
 * The fixed NoId Guid identifies the system action, and ValidateDelete refuses to remove it. New
 * actions start active with qty 1. The scope-taking constructor can instead place a new action
 * after the current heaviest one. Both List overloads order by displayweight, and one of them can
 * keep only active rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.SqlCommand;
using StandardPure;
using StandardUtilities;
using System.Data;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Newtonsoft.Json;
using DbFactory = StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class ModifActions : BaseEntity<ModifActions>
    {
        public static string TableName = "modifacts";
        public static string[] VidTableNames = { TableName };
        public static string ClassName = "ModifActions";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.ModifActions;
        public static bool DataSync = true;
        public static Guid NoId = new Guid("1CE45370-AD9B-4F9A-8DC6-6FCB5F6F34ED");
        /// <summary>
        /// Shared static instance named MODIFIERS with displayweight -255, below the default 0 that
        /// new actions get.
        /// </summary>
        public static ModifActions BaseAction = new ModifActions { name = "MODIFIERS", displayweight =-255};

        public ModifActions() : base()
        {
            qty = 1;
            displayweight = 0;
            isactive = true;
        }
        /// <summary>
        /// With setMaxDisplayWeight, displayweight becomes one past GetMaxDisplayweight, so a
        /// current maximum of 7 gives 8. Otherwise it keeps the 0 set by the parameterless
        /// constructor.
        /// </summary>
        public ModifActions(DbScope dbScope, bool setMaxDisplayWeight) : this()
        {
            if (setMaxDisplayWeight)
            {
                displayweight = GetMaxDisplayweight(dbScope) + 1;
            }
        }
        /// <summary>
        /// Same registration as other entities, plus copying the DataSync flag into the base.
        /// </summary>
        static ModifActions()
        {
            Ent = new ModifActions();
            BaseEntity<ModifActions>.TableName = TableName;
            BaseEntity<ModifActions>.VidTableNames = VidTableNames;
            BaseEntity<ModifActions>.ClassName = ClassName;
            BaseEntity<ModifActions>.EntityType = EntityType;
            BaseEntity<ModifActions>.DataSync = DataSync;
        }

        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string qty = "qty";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
        }

        public virtual string descr { get; set; }
        public virtual decimal qty { get; set; }
        public virtual bool isactive { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemId { get { return id == NoId; } }

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // Both name and descr pass through Truncate(128) before the base step.
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.descr) fields[idx] = descr?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public static IList<ModifActions> List(DbScope dbScope)
        {
            return ListWhere(dbScope, null, a => a.displayweight);
        }

        /// <summary>
        /// onlyActive adds the isactive filter; with false, every row is returned in ascending
        /// displayweight order.
        /// </summary>
        public static IList<ModifActions> List(DbScope dbScope, bool onlyActive)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<ModifActions>(null);
                if (onlyActive) cri.Where(d => d.isactive);
                return cri.OrderBy(d => d.displayweight).Asc.List();
            }, typeof(ModifActions), false);
        }

        /// <summary>
        /// A null propertyName means a whole-entity check and tests the current name; a name edit
        /// tests formattedValue instead. A non-string formattedValue becomes null through as and is
        /// rejected as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.name)
            {
                if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string))
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        public override DbRR ValidateDelete(DbScope dbScope)
        {
            // IsSystemId compares id with NoId, so only that one action is blocked; any other
            // delete goes on to the base checks.
            if (IsSystemId) return new DbRR(this, "Cannot remove system modifier action", DbRR.DbResult.ERROR_INVALID);
            return base.ValidateDelete(dbScope);
        }
    }
}
