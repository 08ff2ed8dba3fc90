/*
 * Defines the desk (table) entity, which is identified by its number: name returns nr, and numbers
 * must be unique among desks. A desk may have a parent desk; ExecutiveDeskId and DisplayName
 * resolve through that parent, eager loading can fetch it, and sync saves a missing parent before
 * the child. Lookups can create a desk for an unknown number inside one transaction. Deleting is
 * blocked while a receipt is pending for the desk, and serialization drops a parent that
 * EntityHelper.IsInit does not accept.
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
using System.Threading.Tasks;
using Newtonsoft.Json;

using PropertiesSearchOptions = System.Collections.Generic.Dictionary<string, object[]>;

namespace StandardDataDb.Entities
{
    public class Desks : BaseEntity<Desks>
    {
        #region Consts and Statics
        public static string TableName = "desks";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = typeof(Desks).Name;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Desks;

        public static bool SoftDelete = true;
        #endregion
        #region Constructors
        public Desks() : base()
        {
            isactive = true;
            isdeleted = false;
        }

        /// <summary>
        /// With setNextNr the desk takes the next free number above the current maximum: if the
        /// highest nr is 12, this one becomes 13.
        /// </summary>
        public Desks(DbScope dbScope, bool setNextNr)
            : this()
        {
            if (setNextNr)
            {
                this.nr = Desks.GetMaxProperty<int>(dbScope, nameof(this.nr), true) + 1;
            }
        }

        static Desks()
        {
            BaseEntity<Desks>.Ent = new Desks();
            BaseEntity<Desks>.TableName = TableName;
            BaseEntity<Desks>.VidTableNames = VidTableNames;
            BaseEntity<Desks>.ClassName = ClassName;
            BaseEntity<Desks>.EntityType = EntityType;
            BaseEntity<Desks>.SoftDelete = SoftDelete;
        }
        #endregion 

        /// <summary>
        /// Desks have no separate stored name; the number is the name, so it is neither truncated
        /// nor validated here.
        /// </summary>
        public override string name { get => nr.ToString(); }

        public virtual int nr { get; set; }
        public virtual string descr { get; set; }
        public virtual string location { get; set; }

        public virtual int? guestsqty { get; set; }

        public virtual string tag { get; set; }

        public virtual bool isactive { get; set; }

        public virtual Desks parentdesk { get; set; }
        /// <summary>
        /// Work for a joined desk is attributed to its parent: a child of desk X reports X's id,
        /// and a desk without a parent reports its own id.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public virtual Guid ExecutiveDeskId => this.parentdesk?.id ?? this.id;
        /// <summary>
        /// A desk 5 whose initialized parent is desk 3 shows as "5=3"; without one it shows just
        /// "5".
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayName
        {
            get
            {
                if (!EntityHelper.IsInit(parentdesk)) { return nr.ToString(); }
                else { return $"{nr}={parentdesk.nr}"; }
            }
        }

        #region Eager and Truncate
        public class Properties
        {
            public const string id = "id";
            public const string nr = "nr";
            public const string descr = "descr";
            public const string location = "location";
            public const string guestsqty = "guestsqty";
            public const string tag = "tag";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
            public const string parentdesk = "parentdesk";
        }

        /// <summary>
        /// Each field is cut from the entity's own value with Truncate(128), and a null value stays
        /// null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.descr)
            {
                fields[idx] = this.descr?.Truncate(128);
            }
            else if (propertyName == Properties.location)
            {
                fields[idx] = this.location?.Truncate(128);
            }
            else if (propertyName == Properties.tag)
            {
                fields[idx] = this.tag?.Truncate(128);
            }
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// The parent desk is fetched in the same query when IsEagerProperty matches
        /// eagerProperties against "@" or parentdesk; otherwise it is left to the base behaviour.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Desks, Desks> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (eagerProperties.IsEagerProperty("@", Properties.parentdesk))
            {
                cri.Fetch(SelectMode.Fetch, t => t.parentdesk);
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }
        #endregion

        #region Utils
        /// <summary>
        /// The lookup and the possible insert run in one transaction, so a desk created here is
        /// committed together with the caller's work in that scope.
        /// </summary>
        public static Desks GetOrCreateByNr(DbScope dbScope, int number, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                // The query is ordered by created, so if several desks share a number, one
                // specific row is picked deterministically.
                Desks desk = Desks.GetOneWhere(dbs, d => d.nr == number, d => d.created, false, null, true, false, eagerProperties);
                if (desk == null)
                {
                    desk = new Desks() { nr = number };
                    desk.Save(dbs, false);
                }
                return desk;
            }, null) as Desks;
        }
        /// <summary>
        /// Async counterpart of GetOrCreateByNr with the same lookup, ordering and create-on-miss
        /// steps.
        /// </summary>
        public static Task<Desks> GetOrCreateByNrAsync(DbScope dbScope, int number, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransactionAsync<Desks>(async dbs =>
            {
                Desks desk = await Desks.GetOneWhereAsync(dbs, d => d.nr == number, d => d.created, false, null, true, false, eagerProperties);
                if (desk == null)
                {
                    desk = new Desks() { nr = number };
                    await desk.SaveAsync(dbs, false);
                }
                return desk;
            }, null);
        }

        /// <summary>
        /// Results are sorted by nr and then by created, so duplicate numbers still come back in a
        /// stable order; isolationLevel is passed through to the transaction.
        /// </summary>
        public static IList<Desks> List(DbScope dbScope, System.Data.IsolationLevel? isolationLevel = null, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                return dbs.QueryOver<Desks>()
                .EagerLoad(eagerProperties)
                .OrderBy(d => d.nr).Asc.ThenBy(d => d.created).Asc.List();
            }, isolationLevel: isolationLevel) as IList<Desks>;
        }
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.nr)
            {
                // this.nr is a plain int, so a missing number can only come from a formattedValue
                // that Object2Int cannot convert.
                int? nr = formattedValue == null ? this.nr : ObjHelper.Object2Int(formattedValue);
                if (!nr.HasValue)
                {
                    return new DbRR(this, "Number must be set!", DbRR.DbResult.ERROR_INVALID);
                }
                else if (!Desks.IsNrUnique(dbScope, nr.Value, this.id))
                {
                    return new DbRR(this, $"Number '{nr}' already exists!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        public static bool IsNrUnique(DbScope dbScope, int nr, Guid omitDeskId)
        {
            return Desks.IsUniqueWhere(dbScope, d => d.nr == nr && d.id != omitDeskId);
        }

        /// <summary>
        /// Counts desks whose parentdesk is the given desk, which is the number of desks joined
        /// under it.
        /// </summary>
        public static int GetChildsCount(DbScope dbScope, Desks desk)
        {
            return Desks.RowCountWhere(dbScope, d => d.parentdesk == desk);
        }

        public override DbRR ValidateDelete(DbScope dbScope)
        {
            // A desk with a pending receipt cannot be deleted, so open orders are not left without
            // their table.
            if (Receipts.IsPendingByDesk(dbScope, this))
            {
                return new DbRR(this, "Cannot remove table with active order", DbRR.DbResult.ERROR_INVALID);
            }
            return base.ValidateDelete(dbScope);
        }
        /// <summary>
        /// A synced child may reference a parent desk that has no local row yet, so the parent is
        /// saved through sync first; if that fails, its result is returned and the child is not
        /// saved.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            if(EntityHelper.IsInit(parentdesk) && !Desks.IsExistById(dbScope, parentdesk.id))
            {
                var rr = parentdesk.SaveSync(dbScope, sync);
                if(rr.IsNotOk()) { return rr; }
            }
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// Follows the Newtonsoft ShouldSerialize&lt;property&gt; convention, so the parent is
        /// written only when EntityHelper.IsInit accepts it.
        /// </summary>
        public virtual bool ShouldSerializeparentdesk()
        {
            return EntityHelper.IsInit(parentdesk);
        }

        /// <summary>
        /// Clears parentdesk on this entity itself, not just in the output, whenever the serializer
        /// would skip it.
        /// </summary>
        public override void OnSerializing()
        {
            if (!this.ShouldSerializeparentdesk()) { parentdesk = null; }
            base.OnSerializing();
        }
        #endregion

        public class SearchOptions
        {
            public string simpleInput;
            public bool IsEmpty()
            {
                return string.IsNullOrEmpty(this.simpleInput);
            }
            /// <summary>
            /// An empty input matches every desk. Otherwise a desk matches when its number equals
            /// the input or its descr or location is like it.
            /// </summary>
            public bool DoFilter(Desks d)
            {
                try
                {
                    if (string.IsNullOrEmpty(this.simpleInput)) { return true; }
                    if(StrHelper.Is(d.nr.ToString(), this.simpleInput)
                        || StrHelper.Like(d.descr, this.simpleInput)
                        || StrHelper.Like(d.location, this.simpleInput))
                    { return true; }
                    return false;
                }
                catch (Exception ex) { TraceHelper.Ex(ex); return true; }
            }
        }
    }
}
