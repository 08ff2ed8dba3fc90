/*
 * Defines a modifier category: a grid of rows by columns holding ModifItems that point at
 * articles, plus selection limits, price bounds, a template, a default action and an image. Static
 * setup registers the table names and the data-sync flag with BaseEntity<ModifCategories>.
 * SendArticles fills free grid cells with articles not yet present and saves the category in one
 * transaction. Save, update and delete each queue a pending multisite sync record for the owning
 * template rather than for the category. ShallowCopyNoId gives the copy its own item set. The
 * serialization hooks drop uninitialised references before JSON output.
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
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using DbFactory = StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Declares HashSet&lt;ModifItems&gt; as a known type for DataContract serialization, since
    /// modifitems is typed as ISet but holds a HashSet.
    /// </summary>
    [KnownType(typeof(HashSet<ModifItems>))]
    public class ModifCategories : BaseEntity<ModifCategories>
    {
        public static string TableName = "modifcats";
        /// <summary>
        /// The item and item-action tables are listed alongside the category table.
        /// </summary>
        public static string[] VidTableNames = { TableName, TableName, ModifItems.TableName, ModifItemActs.TableName };
        public static string ClassName = "ModifCategories";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.ModifCategories;
        public static bool DataSync = true;

        /// <summary>
        /// Grid size defaults come from AppSetts. modifitems starts as an empty set, so
        /// SendArticles and ShallowCopyNoId can use it on a new instance.
        /// </summary>
        public ModifCategories() : base()
        {
            rows = AppSetts.ModifCatDefaultRows;
            columns = AppSetts.ModifCatDefaultCols;
            isprintname = false;
            isgotonext_ifall = true;
            isaddno_ifunselected = false;
            isactive = true;
            modifitems = new HashSet<ModifItems>();
        }
        static ModifCategories()
        {
            Ent = new ModifCategories();
            BaseEntity<ModifCategories>.TableName = TableName;
            BaseEntity<ModifCategories>.VidTableNames = VidTableNames;
            BaseEntity<ModifCategories>.ClassName = ClassName;
            BaseEntity<ModifCategories>.EntityType = EntityType;
            BaseEntity<ModifCategories>.DataSync = DataSync;
        }

        /// <summary>
        /// The copy gets its own set. Each item is copied with ShallowCopyNoId and its modifcat is
        /// set to the new category, so the two categories never share item objects. A null
        /// modifitems gives the copy an empty set.
        /// </summary>
        public override ModifCategories ShallowCopyNoId()
        {
            var modifCat = base.ShallowCopyNoId();
            modifCat.modifitems = new HashSet<ModifItems>();
            if (modifitems != null)
            {
                foreach (var modifItem in modifitems)
                {
                    var modifItem2 = modifItem.ShallowCopyNoId();
                    modifItem2.modifcat = modifCat;
                    modifCat.modifitems.Add(modifItem2);
                }
            }
            return modifCat;
        }

        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string minselected = "minselected";
            public const string maxselected = "maxselected";
            public const string modiftempid = "modiftempid";
            public const string rows = "rows";
            public const string columns = "columns";
            public const string isprintname = "isprintname";
            public const string total_brutto_max = "total_brutto_max";
            public const string total_brutto_min = "total_brutto_min";
            public const string isgotonext_ifall = "isgotonext_ifall";
            public const string isaddno_ifunselected = "isaddno_ifunselected";
            public const string maxqty = "maxqty";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string modiftemplate = "modiftemplate";
            public const string defmodiftaction = "defmodiftaction";
            public const string image = "image";
            public const string modifitems = "modifitems";
        }

        public virtual string descr { get; set; }
        public virtual int minselected { get; set; }
        public virtual int maxselected { get; set; }
        public virtual int rows { get; set; }
        public virtual int columns { get; set; }
        public virtual bool isprintname { get; set; }
        public virtual decimal? total_brutto_max { get; set; }
        public virtual decimal? total_brutto_min { get; set; }
        public virtual decimal? fixed_one_brutto { get; set; }
        public virtual bool isgotonext_ifall { get; set; }
        public virtual bool isaddno_ifunselected { get; set; }
        public virtual decimal? maxqty { get; set; }
        public virtual bool isactive { get; set; }
        public virtual ModifTemplates modiftemplate { get; set; }
        public virtual ModifActions defmodiftaction { get; set; }
        public virtual Images image { get; set; }
        public virtual ISet<ModifItems> modifitems { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ModifTemplateId { get { return modiftemplate.GetId(); } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ModifTemplateName { get { return modiftemplate.GetNameInit(); } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? DefModifActionId { get { return defmodiftaction.GetIdNullable(); } }
        /// <summary>
        /// Null unless defmodiftaction.IsInit() holds, so idx is read only from an initialised
        /// action.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? DefModifActionIdx
        {
            get
            {
                return defmodiftaction.IsInit() ? defmodiftaction.idx : (int?)null;
            }
        }
        /// <summary>
        /// Falls back to 0 when IsInitCount returns null.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int ModifItemsCount { get { return modifitems.IsInitCount().GetValueOrDefault(); } }
        
        /// <summary>
        /// Null unless the image is initialised; otherwise it returns the small bitmap.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual object ImageBitmap { get { return image.IsInit() ? image.GetImageBitmapSmall() : null; } }

        /// <summary>
        /// Both name and descr pass through Truncate(128).
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.descr) fields[idx] = descr?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Fetching the modifitems collection joins one row per item, so isTransformToRoot is
        /// forced true whenever "*" is requested. Each item's article and that article's prices are
        /// fetched in the same query; First() only spells out the path through the collection's
        /// element type.
        /// </summary>
        public override bool EagerLoad(IQueryOver<ModifCategories, ModifCategories> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "*"))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, t => t.modiftemplate)
                   .Fetch(SelectMode.Fetch, t => t.modifitems)
                   .Fetch(SelectMode.Fetch, t => t.modifitems.First().article)
                   .Fetch(SelectMode.Fetch, t => t.modifitems.First().article.prices)
                   ;
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public static IList<ModifCategories> List(DbScope dbScope, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<ModifCategories>(null).EagerLoad(eagerProperties);
                ModifTemplates As_modiftemplate = null;
                // QueryOver's JoinAlias defaults to an inner join, so categories without a
                // template are left out. The alias is needed to sort by template name, then by
                // displayweight within each template.
                cri.JoinAlias(c => c.modiftemplate, () => As_modiftemplate);
                return cri.OrderBy(c => As_modiftemplate.name).Asc.ThenBy(c => c.displayweight).Asc.List();
            }, typeof(ModifCategories), false);
        }

        /// <summary>
        /// Returns 0 for null or empty input, otherwise the number of items added, or -1 through
        /// the ex =&gt; -1 handler when the body throws.
        /// </summary>
        public virtual int SendArticles(DbScope dbScope, IList<Articles> articles)
        {
            if (articles == null || articles.Count == 0) return 0;
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                //doesn't return current articles, add all that were selected
                int articlesIdx = 0;
                int currRowIdx = 0;
                int currColIdx = 0;
                int addedCount = 0;
                // Cells are walked row by row from (0,0). For example, with columns=3 and rows=1,
                // items at (0,0) and (1,0), and two new articles A and B: A goes to (2,0). The
                // column then wraps to (0,1), rows grows to 2, and B goes to (0,1). The loop stops
                // with a result of 2.
                while (true)
                {
                    //fit it in row
                    if (currColIdx >= this.columns)
                    {
                        currColIdx = 0;
                        currRowIdx++;
                    }

                    // The grid gains a row whenever the walk passes the last one, so it grows
                    // instead of running out of cells; Update saves the new rows value.
                    if (currRowIdx >= this.rows)
                    {
                        this.rows++;
                    }

                    // Occupied cells are skipped. An article already in the category still uses up
                    // a free cell's turn: it is not added, and the walk moves on, leaving that
                    // cell empty.
                    if (!this.modifitems.Any(i => i.posx == currColIdx && i.posy == currRowIdx)) //not existing #KeySelect
                    {
                        //get next article to add / must exist
                        Articles article = articles[articlesIdx++];
                        //check if the article is not yet in modifier categories
                        if (!this.modifitems.Any(i => i.ArticleId == article.id))
                        {
                            var modifItem = new ModifItems(true) { article = article, modifcat = this, posx = currColIdx, posy = currRowIdx };
                            modifitems.Add(modifItem);
                            addedCount++;
                        }

                        //if all articles added stop
                        if (articlesIdx >= articles.Count) break;
                    }
                    currColIdx++;
                }
                // Saves the new items and any grown row count together in the same transaction.
                this.Update(dbs);
                return addedCount;
            }, typeof(ModifCategories), false, null, ex => -1);
        }

        /// <summary>
        /// Same name rule as other entities: it tests the current name for a whole-entity check and
        /// formattedValue for a name edit, and a non-string value counts as empty.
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

        /// <summary>
        /// Queues a pending Multisite UpdateEntity sync keyed by the template table and
        /// modiftemplate.id, not by the category, described by overrideDescr or the category name.
        /// modiftemplate must be non-null here.
        /// </summary>
        public override void PostSave_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            var sync = new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending,
                  ModifTemplates.TableName, modiftemplate.id, overrideDescr ?? this.name);
            sync.Save(dbScope);
        }
        /// <summary>
        /// Same record as after a save.
        /// </summary>
        public override void PostUpdate_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            var sync = new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending,
                  ModifTemplates.TableName, modiftemplate.id, overrideDescr ?? this.name);
            sync.Save(dbScope);
        }
        /// <summary>
        /// Even a delete is reported as an update of the owning template.
        /// </summary>
        public override void PostDelete_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            var sync = new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending,
                  ModifTemplates.TableName, modiftemplate.id, overrideDescr ?? this.name);
            sync.Save(dbScope);
        }

        #region Serialization / Json
        /// <summary>
        /// Newtonsoft calls ShouldSerialize followed by a property name to decide whether to write
        /// that property.
        /// </summary>
        public virtual bool ShouldSerializedefmodiftaction()
        {
            return defmodiftaction.IsInit();
        }
        public virtual bool ShouldSerializeimage()
        {
            // True only when GetEntityInit returns an entity and
            // ClearLargeImageDataIfSmallIsSet_ReturnIsInit returns true on it; a null entity gives
            // false.
            return image.GetEntityInit()?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false;
        }
        public virtual bool ShouldSerializemodifitems()
        {
            return modifitems.IsInitNotEmpty();
        }
        /// <summary>
        /// Nulls the references that should not be written. This changes the instance itself, so
        /// once it runs, those references are gone from this object, not only from the output.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializedefmodiftaction()) defmodiftaction = null;
            if (!ShouldSerializeimage()) image = null;
            if (!ShouldSerializemodifitems()) modifitems = null;
            base.OnSerializing();
        }
        #endregion Serialization / Json
    }
}
