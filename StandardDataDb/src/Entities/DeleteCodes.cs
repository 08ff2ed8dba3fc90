/*
 * Defines the delete-code entity and wires its table name, entity type and soft-delete flag into
 * the generic BaseEntity statics when the class is first used. New codes start active,
 * kitchen-printed and not consumed, and can be placed after the current highest display weight.
 * Before saving, name and descr are shortened and the name is checked. List reads the codes back
 * sorted by display weight.
 */
using NHibernate;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using StandardUtilities;
using StandardPure;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using System.Linq;
using System.Data;
using NHibernate.Criterion;

namespace StandardDataDb.Entities
{
    public class DeleteCodes : BaseEntity<DeleteCodes>
    {
        #region Consts and Statics
        public static string TableName = "deletecodes";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = typeof(DeleteCodes).Name;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.DeleteCodes;

        public static bool SoftDelete = true;
        #endregion
        #region Constructors
        public DeleteCodes() : base()
        {
            this.isconsumed = false;
            this.iskitchenprint = true;
            this.iscomment = false;
            this.isprintcomment = true;
            this.isactive = true;
            this.isdeleted = false;
        }

        /// <summary>
        /// With setMaxDisplayWeight the new code sorts after every existing one: if the largest
        /// displayweight is 7, this entity gets 8.
        /// </summary>
        public DeleteCodes(DbScope dbScope, bool setMaxDisplayWeight)
            : this()
        {
            if (setMaxDisplayWeight)
            {
                this.displayweight = GetMaxDisplayweight(dbScope, false) + 1;
            }
        }

        /// <summary>
        /// The generic base keeps one set of statics per entity type, so this entity's own values
        /// are copied into BaseEntity&lt;DeleteCodes&gt; before any base logic runs.
        /// </summary>
        static DeleteCodes()
        {
            BaseEntity<DeleteCodes>.Ent = new DeleteCodes();
            BaseEntity<DeleteCodes>.TableName = TableName;
            BaseEntity<DeleteCodes>.VidTableNames = VidTableNames;
            BaseEntity<DeleteCodes>.ClassName = ClassName;
            BaseEntity<DeleteCodes>.EntityType = EntityType;
            BaseEntity<DeleteCodes>.SoftDelete = SoftDelete;
        }
        #endregion

        #region Fields
        public virtual string descr { get; set; }
        public virtual bool isconsumed { get; set; }
        public virtual bool iskitchenprint { get; set; }
        public virtual bool iscomment { get; set; }
        public virtual bool isprintcomment { get; set; }
        public virtual int? backcolor { get; set; }
        public virtual bool isactive { get; set; }

        #endregion

        #region Eager and Truncate
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string isconsumed = "isconsumed";
            public const string iskitchenprint = "iskitchenprint";
            public const string displayweight = "displayweight";
            public const string iscomment = "iscomment";
            public const string isprintcomment = "isprintcomment";
            public const string backcolor = "backcolor";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
        }

        /// <summary>
        /// The stored value is taken from this entity's own property, not from fields[idx], and is
        /// cut with Truncate(128); a null name or descr stays null.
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
        /// The incoming scope is wrapped in a new DbScope before use. The result of RunBody is cast
        /// with as, so anything other than an IList&lt;DeleteCodes&gt; comes back as null.
        /// </summary>
        public static IList<DeleteCodes> List(DbScope dbScope, bool activeOnly)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                IQueryOver<DeleteCodes, DeleteCodes> qo = dbs.QueryOver<DeleteCodes>();
                if (activeOnly)
                {
                    // Without activeOnly, inactive codes are returned as well, still ordered by
                    // displayweight.
                    qo.Where(d => d.isactive);
                }
                return qo.OrderBy(d => d.displayweight).Asc.List();
            }) as IList<DeleteCodes>;
        }

        /// <summary>
        /// A null propertyName means the whole entity is being validated, so the name check runs
        /// then as well.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.name)
            {
                // A pending formattedValue is checked in preference to the current name; a
                // non-string value becomes null through as string and is rejected as empty.
                if (string.IsNullOrEmpty(formattedValue == null ? this.name : formattedValue as string))
                {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        #endregion
    }
}
