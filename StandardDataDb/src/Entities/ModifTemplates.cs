/*
 * Defines the modifier-template entity, its cache and its sync steps. A template has a name, a
 * description, flags, an optional maximum quantity and a set of categories. The static constructor
 * sets the table and sync settings and copies them into the BaseEntity<ModifTemplates> statics.
 * ReloadCache loads every template into a pre-cache keyed by a remote vid and can swap it into the
 * bindable CachedList. For sync, AreEqual walks the category, item, article, price and action
 * tree. The save paths first make sure every referenced row exists.
 */
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Linq;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.Data.Common;
using System.Collections;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Each static field here hides a base static of the same name, so the static constructor sets
    /// both the field and its BaseEntity&lt;ModifTemplates&gt; counterpart.
    /// </summary>
    [KnownType(typeof(HashSet<ModifCategories>))]
    public class ModifTemplates : BaseEntity<ModifTemplates>
    {
        /// <summary>
        /// Must be set explicitly for each table! Since it is the Master Set. <para> Path within the StandardDataDb (Master Projet)  </para>
        /// </summary>
        public static string TableName;
        /// <summary>
        /// Must be set explicitly for each table! Since it is the Master Set
        /// </summary>
        public static string[] VidTableNames;
        /// <summary>
        /// Must be set explicitly for each table! Since it is the Master Set
        /// </summary>
        public static string ClassName;
        /// <summary>
        /// Must be set explicitly for each table! Since it is the Master Set
        /// </summary>
        public static DbFactory.EntityValueType EntityType;
        /// <summary>
        /// Must be set explicitly for each table! Since it is the Master Set
        /// </summary>
        public static bool DataSync;
        /// <summary>
        /// The bound list is refilled in place by ReloadCache via ResetRange, so the same instance
        /// stays bound. CachedListVid records the vid it was last filled from.
        /// </summary>
        public static ObservableRangeCollection<ModifTemplates> CachedList = new();
        public static StandardUtilities.CacheVid CachedListVid = new();
        /// <summary>
        /// Holds the latest full load until ReloadCache applies it; it is set back to null once
        /// copied into CachedList.
        /// </summary>
        static IList<ModifTemplates> PreCachedList = null;
        public static StandardUtilities.CacheVid PreCachedListVid = new();
        /// <summary>
        /// <para/> Upon Construct, all fields MUST have default values! So, this must c as versionless initializer
        /// </summary>
        public ModifTemplates()
        {
            // Every new instance starts active, not defaults-only, and with an empty category set
            // rather than null, so code that enumerates modifcats works on a fresh object.
            isdefaultsonly = false;
            isactive = true;
            modifcats = new HashSet<ModifCategories>();
        }
        /// <summary>
        /// Reading the other entity classes' TableName values also runs their static constructors
        /// first.
        /// </summary>
        static ModifTemplates()
        {
            /// <summary>
            /// Must be set explicitly for each table! Since it is the Master Set. <para> Path within the StandardDataDb (Master Projet)  </para>
            /// </summary>
            TableName = "modiftemps";
            /// <summary>
            /// Must be set explicitly for each table! Since it is the Master Set
            /// </summary>
            VidTableNames = new[] { TableName, ModifCategories.TableName, ModifItems.TableName, ModifItemActs.TableName, ModifActions.TableName, Articles.TableName, PriceLevels.TableName, Prices.TableName, Images.TableName, AppSetts.TableName };
            /// <summary>
            /// Must be set explicitly for each table! Since it is the Master Set
            /// </summary>
            ClassName = nameof(ModifTemplates);
            /// <summary>
            /// Must be set explicitly for each table! Since it is the Master Set
            /// </summary>
            EntityType = DbFactory.EntityValueType.ModifTemplates;
            /// <summary>
            /// Must be set explicitly for each table! Since it is the Master Set
            /// </summary>
            DataSync = true;

            // Without these assignments, base code reading BaseEntity<ModifTemplates> statics
            // would not see the values set just above.
            Ent = new();
            BaseEntity<ModifTemplates>.TableName = TableName;
            BaseEntity<ModifTemplates>.VidTableNames = VidTableNames;
            BaseEntity<ModifTemplates>.ClassName = ClassName;
            BaseEntity<ModifTemplates>.EntityType = EntityType;
            BaseEntity<ModifTemplates>.DataSync = DataSync;
        }
        
        #region shallow copies
        /// <summary>
        /// Copies the template without its id and copies each category the same way, pointing each
        /// copied category back at the new template instead of the source.
        /// </summary>
        public override ModifTemplates ShallowCopyNoId()
        {
            {
                var ent = base.ShallowCopyNoId();
                ent.modifcats = new HashSet<ModifCategories>();
                if (modifcats != null)
                {
                    foreach (var child in modifcats)
                    {
                        var c = child.ShallowCopyNoId();
                        c.modiftemplate = ent; //- requires the base.id to have no value!
                        ent.modifcats.Add(c);
                    }
                }
                return ent;
            }
        }
        #endregion

        #region Mapped-Computed-Properties

        #region Mapped-Properties
        public virtual string descr { get; set; }
        public virtual bool isdefaultsonly { get; set; }
        public virtual decimal? maxqty { get; set; }
        public virtual bool isactive { get; set; }
        public virtual ISet<ModifCategories> modifcats { get; set; }
        #endregion

        #region Computed-Properties
        #endregion

        #endregion Mapped-Computed-Properties

        #region Cache

        /// <summary>
        /// With a null remoteVid, the current vid is fetched and the pre-cache is always reloaded;
        /// otherwise it reloads only when the pre-cache vid differs. With applyPreCache, a loaded
        /// pre-cache whose vid differs from CachedListVid is copied into CachedList. Both vids then
        /// equal remoteVid and the pre-cache is cleared. Any exception is traced and gives false;
        /// otherwise the result is true.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
        {
            try
            {
                // The flag is true when no vid was passed in, not when one was.
                bool hadVidInput = remoteVid == null;
                if (hadVidInput)
                {
                    remoteVid = RefreshLastRemoteVid(dbScope);
                }
                
                if (hadVidInput || PreCachedListVid.NotEq(remoteVid))
                {
                    //- always refresh when different
                    PreCachedList = List(dbScope, "*");
                    // Example: a stored pre-cache vid of A and a remote vid of B reloads the list
                    // here, and the stored vid becomes B.
                    PreCachedListVid.Update(remoteVid);
                }               
                if (applyPreCache && PreCachedList != null) //- could be race condition-ed here
                {
                    //- we want to apply precache now
                    if (PreCachedListVid.NotEq(CachedListVid))
                    {
                        //- and only if has some changes
                        CachedList.ResetRange(PreCachedList); //- use this not setter, so can still respond to binding despite changed instance

                        // Both vids are set to remoteVid, so a later call with the same vid finds
                        // nothing changed and does no reload or reset.
                        CachedListVid.Update(remoteVid);

                        PreCachedList = null;
                        PreCachedListVid.Update(remoteVid);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(ModifTemplates));
                return false;
            }
        }
        #endregion Cache

        #region Exports-only - put non-exports above the caches to start comparing or viewing
        /// <summary>
        /// One line per category that has an initialised item set, ordered by displayweight.
        /// Example: Sides (weight 1, 2 items) and Sauces (weight 2, 3 items) give "Sides (2
        /// items)\nSauces (3 items)".
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CategoriesDisplay =>
            string.Join("\n", modifcats.GetInitOrEmpty().OrderBy(c => c.displayweight).Where(c => c.modifitems.IsInit()).Select(c => $"{c.name} ({c.modifitems.Count} items)"))
            ;
        /// <summary>
        /// Null unless the template is defaults-only. Otherwise lists every selected item action
        /// across the categories, each as "category: display name", one per line.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DefaultsOnlyModifItemActsDisplay =>
            !isdefaultsonly ? null :
            string.Join("\n", modifcats.GetInitOrEmpty().OrderBy(c => c.displayweight).Where(c => c.modifitems.IsInit()).SelectMany(c => c.modifitems).SelectMany(i => i.modifitemacts).Where(ia => ia.isselected).Select(ia => ia.ModifCatName + ": " + ia.DisplayName))
            ;

        #endregion Exports-only

        #region Extention, eager load

        /// <summary>
        /// Both name and descr are cut to 128 characters before the base handling runs; a null
        /// value stays null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == nameof(name))
                fields[idx] = (name)?.Truncate(128);
            else if (propertyName == nameof(descr))
                fields[idx] = (descr)?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Overridden-only as a placeholder of deep details construct
        /// </summary>
        /// <param name="eagerProperties"></param>
        public override bool EagerLoad(IQueryOver<ModifTemplates, ModifTemplates> cri, bool isTransformToRoot, params string[] eagerProperties){
            // Applies when "*" or "modifcats" is requested. It fetches the categories with their
            // default action and image, their items with each item's article, prices,
            // article2devgroups and images, and the item actions with their actions. The
            // Enumerable.First calls sit inside expression lambdas that only name a path through
            // the collections; they are never run.
            if (Egr.IsEagerProperty(eagerProperties, "*", nameof(modifcats)))
            {
                // Joining collections repeats the root row once per child row, so the base call is
                // told to transform to the root.
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, t => t.modifcats)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(t.modifcats).defmodiftaction)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(t.modifcats).image)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(t.modifcats).modifitems)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).article)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).article.prices)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).article.article2devgroups)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).article.image)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).image)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(t.modifcats).modifitems).modifitemacts)
                    .Fetch(SelectMode.Fetch, t => Enumerable.First(Enumerable.First(Enumerable.First(t.modifcats).modifitems).modifitemacts).modifaction)
                    ;
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }
        /// <summary>
        /// Typed static constructor list
        /// </summary>
        /// <param name="dbScope"></param>
        public static IList<ModifTemplates> List(DbScope dbScope, params string[] eagerProperties) => ListWhere(dbScope
                , null
                , orderByExpression: t => t.name, orderByAscending: true, eagerProperties: eagerProperties)
            ;
        
        #endregion
		
        #region Extensions, Path-Method
        /// <summary>
        /// The name check runs for a whole-entity check (propertyName null) or a name edit. It
        /// tests formattedValue when given, else the current name. Example: formattedValue ""
        /// fails; null with name "Pizza" passes; a non-string value becomes null through the
        /// as-cast and fails.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if ((propertyName == null || propertyName == nameof(name))
                && string.IsNullOrEmpty(formattedValue == null ? name : (formattedValue as string)))
                return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        #endregion

        #region sync

        /// <summary>
        /// compare all prop inputs, even Test-purpose item ones
        /// <para> SAAS-Standalone - Client-Local and API - both used </para>
        /// </summary>
        /// <param name="temp1"></param>
        /// <param name="temp2"></param>
        /// <returns></returns>
        public static bool AreEqual(ModifTemplates temp1, ModifTemplates temp2)
        {
            try
            {
                if (temp1.NotEqVid(temp2, out var isVidNeq, out var isVidOE))
                    return false;
                if (isVidOE || !isVidNeq)
                    return true;
                
                // Same vid test applied to the category counts: a mismatch returns false, and
                // isVidOE or a clear isCountNeq ends the check as equal.
                if (temp1.modifcats.NotEqCount(temp2.modifcats, out var isCountNeq, out isVidOE)) return false;
                if (isVidOE || !isCountNeq) return true;

                //- categories
                var cats2 = temp2.modifcats.OrderBy(c => c.idx).GetEnumerator();
                foreach (var cat1 in temp1.modifcats.OrderBy(c => c.idx))
                {
                    if (!cats2.MoveNext())
                        return false;
                    var cat2 = cats2.Current;
                    if (cat1.NotEqVid(cat2, out isVidNeq, out isVidOE))
                        return false;
                    if (isVidOE || !isVidNeq)
                        continue;

                    // Items are walked only when this check sets isVidOE or isCountNeq; otherwise
                    // the category goes straight to its action and image checks.
                    if (cat1.modifitems.NotEqCount(cat2.modifitems, out isCountNeq, out isVidOE)) return false;
                    if (isVidOE || isCountNeq)
                    {
                        //- items
                        var items2 = cat2.modifitems.OrderBy(c => c.idx).GetEnumerator();
                        foreach (var item1 in cat1.modifitems.OrderBy(c => c.idx))
                        {
                            if (!items2.MoveNext())
                                return false;
                            var item2 = items2.Current;
                            if (item1.NotEqVid(item2, out isVidNeq, out isVidOE))
                                return false;
                            if (isVidOE || !isVidNeq)
                                continue;

                            // An item's prices are compared only when its article passes NotEqVid
                            // with isVidOE clear and isVidNeq set.
                            if (item1.article.NotEqVid(item2.article, out isVidNeq, out isVidOE))
                                return false;
                            if (!isVidOE && isVidNeq)
                            {
                                if (item1.article.prices.NotEqCount(item2.article.prices, out isCountNeq, out isVidOE)) return false;
                                if (!isVidOE && isCountNeq)
                                {
                                    //- prices
                                    var prices2 = item2.article.prices.OrderBy(c => c.idx).GetEnumerator();
                                    foreach (var price1 in item1.article.prices.OrderBy(c => c.idx))
                                    {
                                        if (!prices2.MoveNext())
                                            return false;
                                        var price2 = prices2.Current;
                                        if (price1.NotEqVid(price2, out isVidNeq, out isVidOE))
                                            return false;
                                        // The price level is compared only when the two prices'
                                        // vids differ and isVidOE is clear.
                                        if (!isVidOE && isVidNeq && price1.pricelvl.NotEqVid(price2.pricelvl, out isVidNeq, out isVidOE))
                                            return false;
                                    }
                                }
                            }

                            if (item1.modifitemacts.NotEqCount(item2.modifitemacts, out isCountNeq, out isVidOE)) return false;
                            if (!isVidOE && isCountNeq)
                            {
                                //- item actions
                                var acts2 = item2.modifitemacts.OrderBy(c => c.idx).GetEnumerator();
                                foreach (var act1 in item1.modifitemacts.OrderBy(c => c.idx))
                                {
                                    if (!acts2.MoveNext())
                                        return false;
                                    var act2 = acts2.Current;
                                    if (act1.NotEqVid(act2, out isVidNeq, out isVidOE))
                                        return false;
                                    // The linked action is compared only when the two item
                                    // actions' vids differ and isVidOE is clear.
                                    if (!isVidOE && isVidNeq && act1.modifaction.NotEqVid(act2.modifaction, out isVidNeq, out isVidOE))
                                        return false;
                                }
                            }

                            // Runs for every item pair that was not skipped by the item's own vid
                            // check.
                            if (item1.ImageEntity.NotEqVid(item2.ImageEntity, out isVidNeq, out isVidOE))
                                return false;
                        }
                    }

                    // The default action and the image are checked for every category that reaches
                    // this point, whether or not its items were walked.
                    if (cat1.defmodiftaction.NotEqVid(cat2.defmodiftaction, out isVidNeq, out isVidOE))
                        return false;
                    if (cat1.image.NotEqVid(cat2.image, out isVidNeq, out isVidOE))
                        return false;
                }
                return true;

            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(ModifTemplates));
                return false;
            }
        }

        /// <summary>
        /// Save or Update
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="sync"></param>
        /// <returns></returns>
        public override DbRR SaveOrUpdateRootSync(DbScope dbScope, Syncs sync)
        {
            //- prep the not-null refs that are not in the collections
            var modiftempsUq = new HashSet<ModifTemplates>();
            // The set is filled with this template and, recursively, every template reachable
            // through the items' articles.
            FillUq(modiftempsUq);
            // After this call the set holds only the templates that got placeholder rows, because
            // ones already in the database are removed.
            InsertDummyUq(dbScope, modiftempsUq);

            var aft = base.SaveOrUpdateRootSync(dbScope, sync);
            if (DbRRHelper.IsOk(aft))
                aft = UpdateDummyUq(dbScope, modiftempsUq, sync);
            return aft;
        }
        public virtual void FillUq(HashSet<ModifTemplates> modiftempsUq)
        {
            // HashSet.Add returns false for a template already collected, which stops the
            // recursion on repeated or circular references.
            if (!modiftempsUq.Add(this)) return;
            if (modifcats.IsInit())
                modifcats.Where(c => c.IsInit() && c.modifitems.IsInit()).SelectMany(c => c.modifitems).Where(i => i.IsInit() && i.article.IsInit() && i.article.modiftemplate.IsInit())
                    .ForEach(i => i.article.modiftemplate.FillUq(modiftempsUq));
        }
        /// <summary>
        /// to make - NHibernate-
        /// <para/>- FK constraint
        /// <para/>- all related next-sync uq checks, of same flow first sync
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="modiftempsUqToSave"></param>
        internal static void InsertDummyUq(DbScope dbScope, HashSet<ModifTemplates> modiftempsUqToSave)
        {
            // The ids are checked against the database, and templates already stored are dropped
            // from the caller's set.
            if (modiftempsUqToSave.IsNOE())
                return;

            var existingDbIds = ListExistById(dbScope, modiftempsUqToSave.Select(i => i.id).ToList(), true);
            modiftempsUqToSave.RemoveWhere(t => existingDbIds.Contains(t.id));
            if (modiftempsUqToSave.IsNOE())
                return;

            //rather: a single effective sql call, than many inefficient HQLs ones
            var sql = $"INSERT INTO {TableName} (id, name) VALUES {string.Join(", ", modiftempsUqToSave.Select(t => $"('{t.id}', '')"))}";
            var aft = dbScope.CreateSQLQuery(sql).ExecuteUpdate();

        }
        /// <summary>
        /// Update non-id info
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="modiftempsUqToSave"></param>
        /// <param name="sync"></param>
        /// <returns></returns>
        internal static DbRR UpdateDummyUq(DbScope dbScope, HashSet<ModifTemplates> modiftempsUqToSave, Syncs sync)
        {
            // Calls UpdateSync on each placeholder and returns the first result that is not ok. It
            // returns null when the set is empty or all updates pass.
            if (modiftempsUqToSave.IsNOE())
                return null;

            foreach (var modiftempsUq in modiftempsUqToSave)
            {
                var aft = modiftempsUq.UpdateSync(dbScope, sync);
                if (DbRRHelper.IsNotOk(aft))
                    return aft;
            }
            return null;
        }
        /// <summary>
        /// Save or Update
        /// <para/> Override the Parent-only routine since it is: 1. nested-map which no other auto-control can exec to add within same Trn; 2. to not add sync where normal are changing the id.
        /// </summary>
        /// <param name="dbScope"></param>
        /// <returns></returns>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            if (modifcats.IsInit())
            {
                {
                    if (modifcats.All(c => c.IsInit()))
                    {
                        //- always delete before saving
                        dbScope.CreateSQLQuery($"DELETE FROM {ModifCategories.TableName} WHERE modiftempid = :mtid").SetParameter("mtid", id).ExecuteUpdate();
                        // Copies are made after the delete and carry no id, so they are written as
                        // new rows instead of referring to the deleted ones.
                        var prevModifcats = modifcats.Select(c => c.ShallowCopyNoId()).ToList();
                        modifcats = new HashSet<ModifCategories>(prevModifcats);
                        // Default actions of categories and actions of item actions are merged and
                        // de-duplicated, so each action is checked and saved once.
                        var actions = modifcats.Where(c => c.IsInit() && c.defmodiftaction.IsInit()).Select(c => c.defmodiftaction)
                            .Union(modifcats.Where(c => c.modifitems.IsInit()).SelectMany(c => c.modifitems).Where(i => i.modifitemacts.IsInit()).SelectMany(i => i.modifitemacts).Where(a => a.modifaction.IsInit()).Select(a => a.modifaction))
                            .Distinct().ToList();
                        if (actions.IsNotNOE())
                        {
                            var existingActionDbIds = BaseEntity<ModifActions>.ListExistById(dbScope, actions.Select(i => i.id).ToList(), true);
                            foreach (var action in actions.Where(i => !existingActionDbIds.Contains(i.id)))
                            {
                                var aft = action.SaveSync(dbScope, sync);
                                if (DbRRHelper.IsNotOk(aft))
                                    return aft;
                            }
                        }
                        // Articles used by several items appear once, so the existence check and
                        // any save happen once per article.
                        var articles = modifcats.Where(c => c.modifitems.IsInit()).SelectMany(c => c.modifitems).Where(i => i.article.IsInit()).Select(i => i.article).Distinct().ToList();
                        if (articles.IsNotNOE())
                        {
                            var existingArticleDbIds = BaseEntity<Articles>.ListExistById(dbScope, articles.Select(i => i.id).ToList(), true);
                            foreach (var article in articles.Where(i => !existingArticleDbIds.Contains(i.id)))
                            {
                                var aft = article.SaveSync(dbScope, sync);
                                if (DbRRHelper.IsNotOk(aft))
                                    return aft;
                            }
                        }
                        // Category images and item images are merged and de-duplicated before the
                        // existence check.
                        var images = modifcats.Where(c => c.image.IsInit()).Select(c => c.image).Union(
                            modifcats.Where(c => c.modifitems.IsInit()).SelectMany(c => c.modifitems).Where(i => i.image.IsInit()).Select(i => i.image)).Distinct().ToList();
                        if (images.IsNotNOE())
                        {
                            var existingImageDbIds = BaseEntity<Images>.ListExistById(dbScope, images.Select(i => i.id).ToList(), true);
                            foreach (var image in images.Where(i => !existingImageDbIds.Contains(i.id)))
                            {
                                var aft = image.SaveSync(dbScope, sync);
                                if (DbRRHelper.IsNotOk(aft))
                                    return aft;
                            }
                        }
                    }
                    else
                        modifcats = null;
                    return base.PreSyncSaveOrUpdate(dbScope, sync);
                }
            }
            modifcats = null;
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }
        /// <summary>
        /// ListAll from the selecteds, and the maintree ones-those at first-sync, by cursor-iterrate without save the access memory.
        /// <para/> return-Typed
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static List<ModifTemplates> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids,
            params string[] eagerProperties)
        {
            // Works in a new DbScope built from the given one. The price-level and template list
            // calls are made inside the same body before the per-id lookups, and their results are
            // not kept. Every per-id future is created by the first ToList before any Value is
            // read. Ids with no future or with a null value are dropped, so the result can be
            // shorter than ids.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                BaseEntity<PriceLevels>.ListFuture(dbs, null, false, new[] { "@" });
                BaseEntity<ModifTemplates>.ListFuture(dbs, null, true, new[] { "*" });
                return ids.Select(id => BaseEntity<ModifTemplates>.GetFutureIncDeleted(dbs, id, eagerProperties)).Where(f => f != null).ToList().Select(f => f.Value).Where(e => e != null).ToList();
            });
        }
        
        #endregion Sync

        #region serialize ignored
        /// <summary>
        /// Json.NET calls ShouldSerialize plus the property name to decide whether to write
        /// modifcats; it is written only when initialised and not empty.
        /// </summary>
        public virtual bool ShouldSerializemodifcats() { return EntityHelper.IsInitNotEmpty(modifcats); }
        public override void OnSerializing()
        {
            // This sets the live entity's modifcats to null when empty, and it stays null after
            // serialization.
            if (!ShouldSerializemodifcats()) modifcats = null;
            base.OnSerializing();
        }
        #endregion

        #region inner-class
        /// <summary>
        /// Enum-like of all - for GenericGrid-sort or the like
        /// </summary>
        public new class Properties
        {
            public const string id = nameof(id);
            public const string name = nameof(name);
            public const string descr = nameof(descr);
            public const string isdefaultsonly = nameof(isdefaultsonly);
            public const string maxqty = nameof(maxqty);
            public const string displayweight = nameof(displayweight);
            public const string isactive = nameof(isactive);
            public const string modifcats = nameof(modifcats);
            public Properties() { }
        }
        /// <summary>
        /// All optional params in Json-format
        /// <para/> for search
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public string simpleInput;
            public bool IsEmpty() //- need not have entries case default one, thats Search-All
            {
                return string.IsNullOrEmpty(simpleInput);
            }
            /// <summary>
            /// An empty input keeps every template. Otherwise a template is kept when name or descr
            /// matches by StrHelper.Like. An exception is traced and the template is kept.
            /// </summary>
            public bool DoFilter(ModifTemplates t)
            {
                try
                {
                    if (string.IsNullOrEmpty(simpleInput))
                        return true;
                    if (StrHelper.Like(t.name, simpleInput) || StrHelper.Like(t.descr, simpleInput))
                        return true;
                    return false;
                }
                catch (Exception e)
                {
                    TraceHelper.Ex(e, typeof(SearchOptions));
                    return true;
                }
            }
        }
        #endregion inner-class
    }
}
