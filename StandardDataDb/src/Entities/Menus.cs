/*
 * Defines the menu entity as NHibernate maps and syncs it: a menu with a set of categories, plus a
 * control mode and a menu type stored as integers and exposed as enums. Static state holds a live
 * cached list and a pre-cached list, each tagged with a CacheVid; ReloadCache loads the pre-cache
 * when the remote version changes and can then copy it into the live cache. The GetOrCached_*
 * lookups try the cache before the database, and they resolve default menus through AppSetts keys
 * built by PrepareDefaultAppsettsName. Database reads queue NHibernate Future queries so related
 * entities load into the session in one batch, and the sync overrides save missing referenced
 * entities before the menu and its categories.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Newtonsoft.Json;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// menucats is declared as ISet, so a data contract serializer must be told the concrete
    /// HashSet type that the constructors and ShallowCopyNoId assign.
    /// </summary>
    [KnownType(typeof(HashSet<MenuCategories>))]
    public class Menus : BaseEntity<Menus>
    {
        /// <summary>
        /// Assigned in the static constructor, then copied into the generic base class, which keeps
        /// its own static fields.
        /// </summary>
        public static string TableName;
        /// <summary>
        /// The menu table plus the tables of entities reached from a menu (categories, items,
        /// articles, prices, images, settings and others). The static constructor hands the same
        /// array to BaseEntity&lt;Menus&gt;.VidTableNames.
        /// </summary>
        public static string[] VidTableNames;
        public static string ClassName;
        /// <summary>
        /// Column-name constants for the id, control mode and type columns.
        /// </summary>
        public const string IdField = "id";
        public const string CtrlModeField = "ctrlmode";
        public const string TypeField = "type";
        /// <summary>
        /// Entity kind passed to the base class in the static constructor.
        /// </summary>
        public static DbFactory.EntityValueType EntityType;
        public static bool DataSync;
        /// <summary>
        /// Live cache read by every GetOrCached_* and ListCached* method. ReloadCache replaces its
        /// contents in place, so the instance itself never changes after the static constructor.
        /// </summary>
        public static ObservableRangeCollection<Menus> CachedList;
        /// <summary>
        /// Version of the data now in CachedList. It starts at a sentinel set in the static
        /// constructor and is updated only when a pre-cache is applied.
        /// </summary>
        public static CacheVid CachedListVid;
        /// <summary>
        /// Menus loaded by ReloadCache but not yet applied. It is reset to null once copied into
        /// CachedList, so it only uses memory between the two steps.
        /// </summary>
        private static IList<Menus> PreCachedList;
        /// <summary>
        /// Version of the data in PreCachedList. ReloadCache compares it with the remote version to
        /// decide whether to reload, and with CachedListVid to decide whether to apply.
        /// </summary>
        public static CacheVid PreCachedListVid;

        /// <summary>
        /// Property-name strings that EagerLoad and FutureEager pass to Egr.IsEagerProperty;
        /// callers use the same strings in eagerProperties.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string ctrlmode = "ctrlmode";
            public const string type = "type";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string menucats = "menucats";
            public const string secprofile = "secprofile";
        }
        /// <summary>
        /// In-memory filter criteria for a menu list; a null or empty field means that criterion is
        /// ignored.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public string simpleInput;
            public FlexPanels.CtrlModes? ctrlMode;
            public MenuType? menuType;
            /// <summary>
            /// A whitespace-only simpleInput still counts as set, because only null and empty are
            /// tested.
            /// </summary>
            public bool IsEmpty()
            {
                return string.IsNullOrEmpty(simpleInput) && !ctrlMode.HasValue && !menuType.HasValue;
            }
            /// <summary>
            /// Every criterion that is set must match (AND). The free text matches if any one of
            /// name, descr, ctrlmodeDisplay or typeDisplay is Like it; mode and type must equal the
            /// enum exactly.
            /// </summary>
            public bool DoFilter(Menus m)
            {
                try
                {
                    // optional optimization
                    if (IsEmpty()) { return true; }

                    // Example: simpleInput "lunch" with ctrlMode Online keeps an Online menu whose
                    // name or description matches "lunch", and drops an Order menu with the same
                    // name.
                    return
                        (string.IsNullOrEmpty(simpleInput) || m.name.Like(simpleInput) || m.descr.Like(simpleInput) || m.ctrlmodeDisplay.Like(simpleInput) || m.typeDisplay.Like(simpleInput)) &&
                        (!ctrlMode.HasValue || m.ctrlmodeEnum == ctrlMode.Value) &&
                        (!menuType.HasValue || m.typeEnum == menuType.Value)
                        ;
                }
                catch (Exception ex)
                {
                    // A failure while matching one menu is passed to Ex and the menu is kept
                    // rather than dropped.
                    ex.Ex(typeof(SearchOptions));
                    return true;
                }
            }
        }

        /// <summary>
        /// Defaults for a new menu: active, Order mode, ItemsMiddle type, and an empty category set
        /// so callers can add categories without a null check.
        /// </summary>
        public Menus()
        {
            isactive = true;
            ctrlmodeEnum = FlexPanels.CtrlModes.Order;
            typeEnum = MenuType.ItemsMiddle;
            menucats = new HashSet<MenuCategories>();
        }
        /// <summary>
        /// Used when creating a menu from the UI or code. With setMaxDisplayWeight the new menu
        /// sorts after the existing ones.
        /// </summary>
        public Menus(DbScope dbScope, bool setMaxDisplayWeight) : this()
        {
            // Example: if GetMaxDisplayweight returns 5, the new menu gets displayweight 6.
            if (setMaxDisplayWeight) { displayweight = GetMaxDisplayweight(dbScope, false) + 1; }
        }

        /// <summary>
        /// Runs once before the first use of Menus. The base class has separate static fields, so
        /// each value set here is copied into BaseEntity&lt;Menus&gt; at the end.
        /// </summary>
        static Menus()
        {
            TableName = "menus"; //** db conv lower
            // This array is the one handed to the base class, so both classes refer to the same
            // array instance.
            VidTableNames = new string[] { TableName, MenuCategories.TableName, MenuItems.TableName, DisplayGroups.TableName, DisplayEnts.TableName, Articles.TableName, PriceLevels.TableName, Prices.TableName, Groups.TableName, Departments.TableName, Periods.TableName, DevGroups.TableName, Article2DevGroups.TableName, Images.TableName, AppSetts.TableName };
            ClassName = "Menus";
            EntityType = DbFactory.EntityValueType.Menus;
            DataSync = true;

            CachedList = new ObservableRangeCollection<Menus>();
            // Pre-cache and live cache start at the same sentinel version. PreCachedList is null,
            // so ReloadCache does not apply anything until it has loaded a list.
            CachedListVid = new CacheVid(-65535L, default(Guid));
            PreCachedList = null;
            PreCachedListVid = new CacheVid(-65535L, default(Guid));

            //*** must set entity static vars - store copy in basic generic version
            Ent = new Menus();
            // Copies the values into the generic base, whose static methods (such as the
            // GetOneWhere used below) work from its own fields.
            BaseEntity<Menus>.TableName = TableName;
            BaseEntity<Menus>.VidTableNames = VidTableNames;
            BaseEntity<Menus>.ClassName = ClassName;
            BaseEntity<Menus>.EntityType = EntityType;
            BaseEntity<Menus>.DataSync = DataSync;
        }

        /// <summary>
        /// Returns a copy without id whose categories are copied without ids and owned by the copy.
        /// Item links to categories inside this menu are re-pointed to the copied categories, so
        /// the copy does not reference the source menu's categories.
        /// </summary>
        public override Menus ShallowCopyNoId()
        {
            Menus copy = base.ShallowCopyNoId();
            // A fresh set, so adding copied categories never changes the source menu's set.
            copy.menucats = new HashSet<MenuCategories>();
            if (menucats != null)
            {
                // Maps each source category id to its copy, so item links can be re-pointed after
                // all categories are copied.
                Dictionary<Guid, MenuCategories> mcsNewById = new Dictionary<Guid, MenuCategories>();
                foreach (MenuCategories mc in menucats)
                {
                    MenuCategories mcNew = mc.ShallowCopyNoId();
                    mcNew.menu = copy;
                    copy.menucats.Add(mcNew);
                    // Dictionary.Add throws if two categories in the set share an id; the
                    // exception propagates to the caller.
                    mcsNewById.Add(mc.id, mcNew);
                }
                //** copy linkmenucat guid reference
                foreach (MenuItems mi in copy.menucats.SelectMany(c => c.menuitems).Where(i => i.linkmenucat != null))
                {
                    // The link is resolved by id, so any object that carries the linked category's
                    // id will find its copy.
                    Guid linkMenuCatId = mi.linkmenucat.id;
                    var linkMenuCat = mcsNewById.TryGetValueOrDefault(linkMenuCatId);
                    // Example: an item linking to category A of this menu now links to A's copy; a
                    // link to a category of another menu becomes null.
                    mi.linkmenucat = linkMenuCat; // even if null
                }
            }
            return copy;
        }

        //*** properties
        // name from basic
        public virtual string descr { get; set; }
        /// <summary>
        /// Stores the FlexPanels.CtrlModes value as an int column; read and write it through
        /// ctrlmodeEnum.
        /// </summary>
        public virtual int ctrlmode { get; set; }
        /// <summary>
        /// Stores the MenuType value as an int column; read and write it through typeEnum.
        /// </summary>
        public virtual int type { get; set; }
        // displayweight from basic
        public virtual bool isactive { get; set; } //tinyint
                                                   // needs ISet in mappings
        public virtual ISet<MenuCategories> menucats { get; set; }
        //** references
        public virtual SecProfiles secprofile { get; set; } // needed for levels
        //** ignored
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual FlexPanels.CtrlModes ctrlmodeEnum
        {
            // Plain casts in both directions, so an int with no named enum member is kept as is.
            get { return (FlexPanels.CtrlModes)ctrlmode; }
            set { ctrlmode = (int)value; }
        }
        /// <summary>
        /// Enum view of the type column, excluded from JSON so only the integer is serialized.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual MenuType typeEnum { get { return (MenuType)type; } set { type = (int)value; } }
        /// <summary>
        /// Id of the security profile, taken through EntityHelper.GetIdNullable; excluded from
        /// JSON.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? SecProfileId { get { return EntityHelper.GetIdNullable(secprofile); } }
        /// <summary>
        /// Read-only in effect: the empty setter throws away anything assigned, such as a value
        /// from binding.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SecProfileName
        {
            get { return EntityHelper.GetNameInit(secprofile); }
            set { }
        }
        /// <summary>
        /// Level required to see the menu: 0 when no profile is initialized, otherwise the
        /// profile's displayweight. IsVisible compares the current level with this value.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int SecProfileLevel { get { return !EntityHelper.IsInit(secprofile) ? 0 : secprofile.displayweight; } }
        /// <summary>
        /// Display text built from the enum member name through SpaceULcase; SearchOptions and
        /// NameDisplay use it.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ctrlmodeDisplay
        {
            get { return ctrlmodeEnum.ToString().SpaceULcase(); }
        }
        /// <summary>
        /// Same as ctrlmodeDisplay, for the menu type.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string typeDisplay
        {
            get { return typeEnum.ToString().SpaceULcase(); }
        }
        /// <summary>
        /// Name joined with "mode - type" by ": " through JoinNotNOE; it is the default description
        /// in the PostSave, PostUpdate and PostDelete sync hooks.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string NameDisplay { get { return StrHelper.JoinNotNOE(": ", name, $"{ctrlmodeDisplay} - {typeDisplay}"); } }
        /// <summary>
        /// Uses the cache only and no database scope, so it is true only if the configured default
        /// for this mode and type is in CachedList and has this id.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDefaultCached
        {
            get { return IsDefaultMenu(null, true, this); }
        }
        /// <summary>
        /// Newline-separated list with item counts, using the defaults of GetCategoriesDisplay.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CategoriesDisplay
        {
            get { return GetCategoriesDisplay(); }
        }
        /// <summary>
        /// Lists initialized categories in set order, for example "Drinks (4 items)", or just
        /// "Drinks" when includeItemCount is false.
        /// </summary>
        public virtual string GetCategoriesDisplay(string separator = "\n", bool includeItemCount = true)
        {
            // Returns null, not an empty string, when the set is uninitialized or empty.
            if (!EntityHelper.IsInitNotEmpty(menucats)) { return null; }
            // list all groups
            return StrHelper.JoinNotNOE(separator, menucats.Where(c => EntityHelper.IsInit(c)).Select(c => includeItemCount ? $"{c.name} ({c.MenuItemsCount} items)" : c.name));
        }

        /// <summary>
        /// True for the six Left and Right positions of navigation, basket and items menus.
        /// ItemsMiddle and Miscellaneous are neither left/right nor bottom/top.
        /// </summary>
        public static bool IsAnyLeftRight(MenuType menuType)
        {
            return menuType == MenuType.NavigationLeft || menuType == MenuType.NavigationRight || menuType == MenuType.BasketLeft || menuType == MenuType.BasketRight || menuType == MenuType.ItemsLeft || menuType == MenuType.ItemsRight;
        }
        /// <summary>
        /// True for the six Bottom and Top positions of navigation, basket and items menus.
        /// </summary>
        public static bool IsAnyBottomTop(MenuType menuType)
        {
            return menuType == MenuType.NavigationBottom || menuType == MenuType.NavigationTop || menuType == MenuType.BasketBottom || menuType == MenuType.BasketTop || menuType == MenuType.ItemsBottom || menuType == MenuType.ItemsTop;
        }
        /// <summary>
        /// True for the five Items* positions, including ItemsMiddle.
        /// </summary>
        public static bool IsAnyItems(MenuType menuType)
        {
            return menuType == MenuType.ItemsMiddle || menuType == MenuType.ItemsLeft || menuType == MenuType.ItemsRight || menuType == MenuType.ItemsBottom || menuType == MenuType.ItemsTop;
        }

        /// <summary>
        /// Two-step refresh. Loading into the pre-cache and applying it to the live cache are
        /// separate steps, so a caller can load with applyPreCache false and apply in a later call.
        /// Returns false if anything throws.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
        {
            try
            {
                // A null remoteVid means "initialize": the current remote version is fetched and a
                // reload is forced whatever the stored versions say.
                bool inited = (remoteVid == null);
                if (inited) { remoteVid = RefreshLastRemoteVid(dbScope); } // init new

                // Skips the database read when the pre-cache already holds this remote version.
                if (inited || PreCachedListVid.NotEq(remoteVid))
                {
                    // "*" eager-loads categories together with their items, articles and related
                    // entities, so cached menus are complete without more queries.
                    PreCachedList = List(dbScope, "*");
                    PreCachedListVid.Update(remoteVid);
                }

                // Applies only when a pre-cache exists and its version differs from the live one.
                // A second call with the same version does nothing, because both versions then
                // match.
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    // Replaces the contents of the existing collection instead of assigning a new
                    // one, so references to CachedList kept elsewhere still see the new menus.
                    CachedList.ResetRange(PreCachedList);
                    // Both versions are set to the same remoteVid, so the next call will not
                    // re-apply the same data.
                    CachedListVid.Update(remoteVid);

                    // The list object now lives in CachedList; only this reference is dropped.
                    PreCachedList = null; // remove memory consumption
                    PreCachedListVid.Update(remoteVid);
                }
                return true;
            }
            catch (Exception ex)
            {
                // On failure the caller gets false. Any step finished before the exception stays
                // in effect.
                ex.Ex(typeof(Menus));
                return false;
            }
        }

        //*** override

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            //** truncate only overhead, to be compact
            if (propertyName == "name") { fields[idx] = name?.Truncate(128); }
            else if (propertyName == "descr") { fields[idx] = descr?.Truncate(128); }
            // Name and descr are cut to 128 characters above; every property, including those two,
            // then goes through the base handling.
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Adds joins to the query for the requested eager properties and passes the query on to
        /// the base.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Menus, Menus> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // Both "*" and the menucats name select the category graph.
            if (Egr.IsEagerProperty(eagerProperties, "*", Properties.menucats))
            {
                //** collection complete join, also joins the first MenuItem's references
                isTransformToRoot = true;
                // A collection join repeats the menu row once per joined child row, which is why
                // isTransformToRoot is forced true above. First() inside Fetch is NHibernate path
                // syntax for "element of the collection", not a call that runs.
                cri.Fetch(SelectMode.Fetch, m => m.menucats)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().secprofile)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().displaygroup)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().image)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().image)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().article)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().article.prices)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().article.article2devgroups)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().article.modiftemplate)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().article.image)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().linkmenucat)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().modiftemplate)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().displaygroup)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().menuitems.First().pricelvl)
                    ;
            }
            // "@" and the secprofile name select the menu's own security profile reference.
            if (Egr.IsEagerProperty(eagerProperties, "@", Properties.secprofile))
            {
                cri.Fetch(SelectMode.Fetch, m => m.secprofile);
            }
            // The base receives isTransformToRoot, which is true if categories were joined above.
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        //**
        private static void FutureEager(IQueryOver<Menus, Menus> cri, params string[] eagerProperties)
        {
            //* separate eager for references in collections - Future
            if (Egr.IsEagerProperty(eagerProperties, "*", Properties.menucats))
            {
                // Queues the category graph on a clone as its own Future query, so the main query
                // does not multiply menu rows. When the main query runs, NHibernate executes both
                // in one batch and the categories fill the same session entities.
                cri.Clone().EagerLoad(new string[] { Properties.menucats }).Future();
            }
        }
        /// <summary>
        /// Queues lists of price levels, display groups and modifier templates in the session, so
        /// references from menus resolve to loaded entities when the batch runs.
        /// </summary>
        private static void ListFutureCustom(DbScope dbScope, bool listPriceLevels, bool listDisplayGroups, bool listModifTemps)
        {
            // The second and third arguments differ between calls: true only for modifier
            // templates, and "@" only for price levels.
            if (listPriceLevels) { PriceLevels.ListFuture(dbScope, null, false, "@"); }
            if (listDisplayGroups) { DisplayGroups.ListFuture(dbScope, null, false, "*"); }
            if (listModifTemps) { ModifTemplates.ListFuture(dbScope, null, true, "*"); }
        }
        /// <summary>
        /// Loads all menus, ordered by control mode, then type, then displayweight.
        /// </summary>
        public static IList<Menus> List(DbScope dbScope, params string[] eagerProperties)
        {
            // The query runs inside RunBody on a DbScope built from the given one.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                // Only display groups are queued here; price levels and modifier templates are
                // not.
                ListFutureCustom(dbs, false, true, false);

                // FutureEager must queue its query before this one is enumerated, so both are in
                // the same batch.
                var criFuture = dbs.QueryOver<Menus>();
                FutureEager(criFuture, eagerProperties); // separate eager loads with Future - not as join
                // ToList on the Future runs all queued futures in this session at once, including
                // the display-group list and the category query.
                return criFuture.EagerLoad(new string[] { "@" })
                    .OrderBy(m => m.ctrlmode).Asc.ThenBy(m => m.type).Asc.ThenBy(m => m.displayweight).Asc.Future().ToList();
            });
        }
        /// <summary>
        /// Same batching as List for one id. FutureValue().Value is null when no menu has that id.
        /// </summary>
        public static Menus Get(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                ListFutureCustom(dbs, false, true, false);

                var criFuture = dbs.QueryOver<Menus>().Where(m => m.id == id);
                FutureEager(criFuture, eagerProperties); // separate eager loads with Future - not as join
                return criFuture.EagerLoad(new string[] { "@" })
                    .FutureValue().Value;
            });
        }
        /// <summary>
        /// Reloads this menu from the database by its own id, with the requested eager properties.
        /// </summary>
        public override Menus ReGet(DbScope dbScope, params string[] eagerProperties)
        {
            return Get(dbScope, this.id, eagerProperties);
        }

        //**
        public static Menus GetOnlineMenuSplit(DbScope dbScope, Guid id)
        {
            // Loads one menu for online use through many separate queued queries instead of one
            // large join. The id selects the menu, and every subquery below is limited to this
            // menu's categories.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                // Price levels, display groups and modifier templates are queued first, so the
                // references from items and articles resolve to entities already loaded when the
                // batch runs.
                PriceLevels.ListFuture(dbs, null, false, "@");
                DisplayGroups.ListFuture(dbs, null, false, "*");
                // Modifier templates are shared by many items, so they are loaded as whole lists
                // instead of being joined per item.
                ListFutureModifTemplatesSplit(dbs); // need pre-fetch, as modiftemp is shared reference, so all prefetched nulls fail

                // -- currently multi join runs slow for large menus -> split as query queue

                //** Articles from menuitems - STEP 1
                MenuCategories mcSub1 = null;
                // Ids of articles used by items in this menu's categories. Items with no article
                // are excluded.
                var criArticle = QueryOver.Of<MenuItems>().JoinAlias(mi => mi.menucat, () => mcSub1)
                        .Where(() => (mcSub1.menu.id == id))
                        .WhereRestrictionOn(mi => mi.article).IsNotNull
                    .Select(mi => mi.article.id);
                //** Images from menucats - STEP 1
                var criImagesMc = QueryOver.Of<MenuCategories>()
                    .Where(mc => (mc.menu.id == id))
                    .WhereRestrictionOn(mc => mc.image).IsNotNull
                    .Select(mc => mc.image.id);

                //** Images from menuitems - STEP 1
                MenuCategories mcSub2 = null;
                // Ids of images set directly on items of this menu.
                var criImages = QueryOver.Of<MenuItems>().JoinAlias(mi => mi.menucat, () => mcSub2)
                        .Where(() => (mcSub2.menu.id == id))
                        .WhereRestrictionOn(mi => mi.image).IsNotNull
                    .Select(mi => mi.image.id);

                //** Images from menuitems.article - STEP 1
                MenuCategories mcSub3 = null;
                Articles artSub = null;
                // JoinAlias is an inner join, so items with no article drop out; the projection
                // yields the article's image id.
                var criImagesArt = QueryOver.Of<MenuItems>().JoinAlias(mi => mi.menucat, () => mcSub3)
                        .Where(() => (mcSub3.menu.id == id))
                        .JoinAlias(mi => mi.article, () => artSub)
                        .Where(() => artSub.image != null)
                    .Select(Projections.Property(() => artSub.image.id));

                //** Images from menuitems.linkmenucat - STEP 1
                MenuCategories mcSub4 = null;
                MenuCategories lmcSub = null;
                // Images of categories that this menu's items link to, which may belong to other
                // menus.
                var criImagesLink = QueryOver.Of<MenuItems>().JoinAlias(mi => mi.menucat, () => mcSub4)
                        .Where(() => (mcSub4.menu.id == id))
                        .JoinAlias(mi => mi.linkmenucat, () => lmcSub)
                        .Where(() => lmcSub.image != null)
                    .Select(Projections.Property(() => lmcSub.image.id));

                // STEP 2

                //*** (STEP 2) queue for query - with Future (need .Value)
                // (2.1) menu
                var criFuture = dbs.QueryOver<Menus>(null, true).Where(m => m.id == id)
                    .Fetch(SelectMode.Fetch, m => m.menucats)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().secprofile)
                    .Fetch(SelectMode.Fetch, m => m.menucats.First().displaygroup)
                    .TransformUsing(Transformers.DistinctRootEntity);
                // The root query joins categories with their profile and display group.
                // DistinctRootEntity collapses the repeated menu rows, and FutureValue only queues
                // the query.
                var ifv1 = criFuture.FutureValue();

                // (2.2) menu category full fetches (include menuitem.article)
                dbs.QueryOver<MenuCategories>(null, true).Where(mc => mc.menu.id == id)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems.First().article)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems.First().linkmenucat)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems.First().modiftemplate)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems.First().displaygroup)
                    .Fetch(SelectMode.Fetch, mc => mc.menuitems.First().pricelvl)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .Future();
                // (2.3) articles and images
                dbs.QueryOver<Articles>(null, true).WithSubquery.WhereProperty(a => a.id).In(criArticle)
                    .Fetch(SelectMode.Fetch, a => a.prices)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .Future();
                // Each image query loads Images rows by id, so the entities are in the session
                // when the graph above references them.
                dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesMc).Future();
                dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImages).Future();
                dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesArt).Future();
                dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesLink).Future();

                // Reading Value runs every future queued in this scope in one round trip and
                // returns the menu, or null if the id is not found.
                return ifv1.Value;
            });
        }
        /// <summary>
        /// Queues loads of every modifier template, category and item in the table, without a menu
        /// filter, plus their articles, prices and images, so shared templates are fully in the
        /// session.
        /// </summary>
        private static void ListFutureModifTemplatesSplit(DbScope dbs)
        {
            // Joins categories and their default action onto templates; DistinctRootEntity removes
            // the duplicate template rows that the join creates.
            dbs.QueryOver<ModifTemplates>(null, true)
                .Fetch(SelectMode.Fetch, t => t.modifcats)
                .Fetch(SelectMode.Fetch, t => t.modifcats.First().defmodiftaction)
                .TransformUsing(Transformers.DistinctRootEntity)
                .Future();
            // Modifier categories with their items and the items' articles.
            dbs.QueryOver<ModifCategories>(null, true)
                .Fetch(SelectMode.Fetch, c => c.modifitems)
                .Fetch(SelectMode.Fetch, c => c.modifitems.First().article)
                .TransformUsing(Transformers.DistinctRootEntity)
                .Future();
            // Modifier items with their actions and each action's modifaction.
            dbs.QueryOver<ModifItems>(null, true)
                .Fetch(SelectMode.Fetch, i => i.modifitemacts)
                .Fetch(SelectMode.Fetch, i => i.modifitemacts.First().modifaction)
                .TransformUsing(Transformers.DistinctRootEntity)
                .Future();

            // Articles used by any modifier item, loaded with their prices.
            var criModifItemArticle = QueryOver.Of<ModifItems>()
                .Where(i => i.article != null)
                .Select(i => i.article.id);
            dbs.QueryOver<Articles>(null, true).WithSubquery.WhereProperty(a => a.id).In(criModifItemArticle)
                .Fetch(SelectMode.Fetch, a => a.prices)
                .TransformUsing(Transformers.DistinctRootEntity)
                .Future();

            // Subqueries for image ids used by modifier categories, modifier items and the
            // articles of modifier items.
            var criImagesEcs = QueryOver.Of<ModifCategories>()
                .Where(c => c.image != null)
                .Select(c => c.image.id);
            var criImagesEis = QueryOver.Of<ModifItems>()
                .Where(i => i.image != null)
                .Select(i => i.image.id);
            Articles artModif = null;
            // Inner join on the article, so modifier items without an article add no image id.
            var criImagesAis = QueryOver.Of<ModifItems>().JoinAlias(i => i.article, () => artModif).Where(() => artModif.image != null).Select(Projections.Property(() => artModif.image.id));

            // Like the menu image queries, these only queue work for the batch run by the caller.
            dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesEcs).Future();
            dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesEis).Future();
            dbs.QueryOver<Images>(null, true).WithSubquery.WhereProperty(img => img.id).In(criImagesAis).Future();
        }

        //**
        public static bool IsDefaultMenu(DbScope dbScope, bool cacheOnly, Menus menu)
        {
            // A null menu is never the default.
            if (menu == null) { return false; }
            // getAny is false, so only a default configured in AppSetts counts; there is no
            // fallback to the first menu of the same mode and type.
            Guid? tmpId = GetOrCached_Default(dbScope, null, cacheOnly, false, menu.ctrlmodeEnum, menu.typeEnum)?.id;
            // A null tmpId never equals a Guid, so "no default configured" gives false.
            return menu.id == tmpId;
        }

        /// <summary>
        /// Builds the AppSetts key for the default menu of a mode and type from the enums' integer
        /// values, for example "menudef_&lt;mode&gt;_13" for NavigationLeft. Changing enum numbers
        /// breaks existing keys.
        /// </summary>
        public static string PrepareDefaultAppsettsName(FlexPanels.CtrlModes ctrlMode, MenuType menuType)
        {
            // The same key is used by SetDefaultMenu, GetOrCached_Default and the delete cleanup
            // in PreDeleteQueries.
            return $"{"menudef_"}{(int)ctrlMode}_{(int)menuType}";
        }
        /// <summary>
        /// Stores or removes the default for the menu's mode and type. The key comes from the menu,
        /// so menu must not be null even when unsetting.
        /// </summary>
        public static bool SetDefaultMenu(DbScope dbScope, Menus menu, bool unsetMenu = false)
        {
            // unsetMenu deletes the setting through DeleteExactSetting; otherwise SetId stores
            // this menu as the default.
            string key = PrepareDefaultAppsettsName(menu.ctrlmodeEnum, menu.typeEnum);
            return unsetMenu ? AppSetts.DeleteExactSetting(dbScope, key, null, null, null) : AppSetts.SetId<Menus>(dbScope, key, menu, null, null, null);
        }

        /// <summary>
        /// Shortcut for the default of Order mode with ItemsMiddle type.
        /// </summary>
        public static Menus GetOrCached_Default_OrderItemsMiddle(DbScope dbScope, Guid? tryById = null, bool cacheOnly = false, bool getAny = false, params string[] eagerProperties)
        {
            return GetOrCached_Default(dbScope, tryById, cacheOnly, getAny, FlexPanels.CtrlModes.Order, MenuType.ItemsMiddle, eagerProperties);
        }
        /// <summary>
        /// Shortcut for the default of Online mode with ItemsMiddle type; dbScope may be left out
        /// here.
        /// </summary>
        public static Menus GetOrCached_Default_OnlineItemsMiddle(DbScope dbScope = null, Guid? tryById = null, bool cacheOnly = false, bool getAny = false, params string[] eagerProperties)
        {
            return GetOrCached_Default(dbScope, tryById, cacheOnly, getAny, FlexPanels.CtrlModes.Online, MenuType.ItemsMiddle, eagerProperties);
        }
        /// <summary>
        /// Shortcut for the default of Admin mode with NavigationLeft type.
        /// </summary>
        public static Menus GetOrCached_Default_AdminNavigationLeft(DbScope dbScope, Guid? tryById = null, bool cacheOnly = false, bool getAny = false, params string[] eagerProperties)
        {
            return GetOrCached_Default(dbScope, tryById, cacheOnly, getAny, FlexPanels.CtrlModes.Admin, MenuType.NavigationLeft, eagerProperties);
        }
        /// <summary>
        /// Tries in order: the given id, the default configured for mode and type, then, only with
        /// getAny, the first menu of that mode and type by displayweight.
        /// </summary>
        public static Menus GetOrCached_Default(DbScope dbScope, Guid? tryById = null, bool cacheOnly = false, bool getAny = false, FlexPanels.CtrlModes ctrlMode = FlexPanels.CtrlModes.Online, MenuType menuType = MenuType.ItemsMiddle, params string[] eagerProperties)
        {
            // A tryById that is not found falls through to the configured default instead of
            // returning null.
            if (tryById != null)
            {
                var byIdMenu = GetOrCachedById(dbScope, cacheOnly, tryById.Value, eagerProperties);
                if (byIdMenu != null) { return byIdMenu; }
            }
            // The setting is read from the AppSetts cache whether or not cacheOnly is set.
            Guid? menuId = AppSetts.GetCachedIdNullable(PrepareDefaultAppsettsName(ctrlMode, menuType), null, null, null, null);
            if (menuId != null)
            {
                var m = GetOrCachedById(dbScope, cacheOnly, menuId.Value, eagerProperties);
                // With cacheOnly, a configured default missing from the cache gives null without
                // trying getAny. Without cacheOnly, a default id that no longer exists in the
                // database falls through to getAny.
                if (cacheOnly || m != null) { return m; }
                // try others
            }
            // Without getAny, a missing default gives null.
            if (!getAny) { return null; }
            return GetAnyOrCachedByCtrlModeMenuType(dbScope, cacheOnly, ctrlMode, menuType, eagerProperties);
        }

        /// <summary>
        /// The cache is checked first; eagerProperties only affect the database path, so a cached
        /// menu is returned as cached.
        /// </summary>
        public static Menus GetOrCachedById(DbScope dbScope, bool cacheOnly, Guid id, params string[] eagerProperties)
        {
            // CachedList is non-null after the static constructor, so a null result here means the
            // id is not cached.
            Menus m = CachedList?.FirstOrDefault(p => p.id == id);
            if (cacheOnly || m != null) { return m; }
            return Get(dbScope, id, eagerProperties);
        }

        /// <summary>
        /// Picks the menu of this mode and type with the lowest displayweight, using idx to break
        /// ties, first from the cache and otherwise from the database.
        /// </summary>
        public static Menus GetAnyOrCachedByCtrlModeMenuType(DbScope dbScope, bool cacheOnly, FlexPanels.CtrlModes ctrlMode, MenuType menuType, params string[] eagerProperties)
        {
            Menus menu = null;
            // Example: two Online ItemsMiddle menus with displayweight 2 and 1 give the one with
            // weight 1.
            menu = CachedList?.Where(m => m.ctrlmodeEnum == ctrlMode && m.typeEnum == menuType).OrderBy(m => m.displayweight).ThenBy(m => m.idx).FirstOrDefault();
            if (cacheOnly || menu != null) { return menu; }
            // The database query uses the same filter and the same displayweight-then-idx ordering
            // as the cache query.
            return GetOneWhere
                (dbScope,
                m => m.ctrlmode == (int)ctrlMode && m.type == (int)menuType, // where
                m => m.displayweight, true, // first orderby
                m => m.idx, true, default, // second orderby
                eagerProperties
                );
        }

        /// <summary>
        /// A null mode or type matches all menus. The result is a new list sorted by mode, type,
        /// displayweight and idx, so callers may change it without touching the cache.
        /// </summary>
        public static IList<Menus> ListCachedByCtrlModeMenuType(FlexPanels.CtrlModes? ctrlMode, MenuType? menuType)
        {
            return CachedList?.Where(m => (!ctrlMode.HasValue || m.ctrlmodeEnum == ctrlMode) && (!menuType.HasValue || m.typeEnum == menuType)).OrderBy(m => m.ctrlmode).ThenBy(m => m.type).ThenBy(m => m.displayweight).ThenBy(m => m.idx).ToList();
        }

        //*** extra overrides
        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            // maintenance
            return new List<IQuery>() {
                dbScope.CreateSQLQuery($"DELETE FROM {AppSetts.TableName} WHERE (name = :n0 OR name = :n1 OR name = :n2) AND valueid = :pold")
                .SetParameter("n0", PrepareDefaultAppsettsName(ctrlmodeEnum, typeEnum))
                .SetParameter("n1", "ooapi_orders_menuid")
                .SetParameter("n2", "ubereats_menu_menuid")
                .SetParameter("pold", id)
            };
        }

        //** extra methods
        public virtual int CleanRecursiveEmbed()
        {
            // Counts the categories whose own CleanRecursiveEmbed returns false. If an exception
            // occurs, the count reached so far is returned.
            int cleaned = 0;
            try
            {
                // An uninitialized collection is not iterated, so no lazy load is triggered; the
                // result is 0.
                if (!menucats.IsInit()) { return cleaned; }
                foreach (MenuCategories mc in menucats)
                {
                    if (!mc.CleanRecursiveEmbed(null)) { cleaned++; }
                }
                return cleaned;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(Menus));
                return cleaned;
            }
        }

        /// <summary>
        /// A menu is visible when the current level is at least its profile's level. A menu without
        /// a profile needs level 0. Any exception hides the menu.
        /// </summary>
        public virtual bool IsVisible()
        {
            try
            {
                // Example: a profile with displayweight 3 hides the menu at CurrentLevel 2 and
                // shows it at 3.
                return DbVars.CurrentLevel >= SecProfileLevel;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MenuCategories));
                return false;
            }
        }
        /// <summary>
        /// Compares two menus by version, then profile, then categories paired by idx. The child
        /// comparison goes down into MenuCategories.AreEqual.
        /// </summary>
        public static bool AreEqual(Menus menu1, Menus menu2, bool inclMenuItemChilds = true)
        {
            try
            {
                bool bl1; bool compare;
                // NotEqVid sets the out flags used on the next line. A true compare or a false bl1
                // ends the check as equal without looking at children.
                if (menu1.NotEqVid(menu2, out bl1, out compare)) { return false; }
                if (compare || !bl1) { return true; }

                // Only a reported difference of the profile matters; its flags are overwritten by
                // the count check below.
                if (menu1.secprofile.NotEqVid(menu2.secprofile, out bl1, out compare)) { return false; }

                bool bl2;
                // Category counts must match before they are paired; the flags then decide early
                // exit the same way as for the menu.
                if (menu1.menucats.NotEqCount(menu2.menucats, out bl2, out compare)) { return false; }
                if (compare || !bl2) { return true; }

                // Both sides are sorted by idx so categories are compared by position; two sets
                // with the same members in a different idx order are not equal.
                var enMenuCats2 = menu2.menucats.OrderBy(c => c.idx).GetEnumerator();
                foreach (MenuCategories mCat1 in menu1.menucats.OrderBy(c => c.idx))
                {
                    // Counts were already checked, so running out here only happens if a set
                    // changed during the loop.
                    if (!enMenuCats2.MoveNext()) { return false; }
                    MenuCategories mCat2 = enMenuCats2.Current;
                    if (!MenuCategories.AreEqual(mCat1, mCat2, inclMenuItemChilds)) { return false; }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception in the comparison counts as "not equal".
                ex.Ex(typeof(Menus));
                return false;
            }
        }

        /// <summary>
        /// Collects every image a menu needs, keyed by image id so each appears once. It covers
        /// categories, items (own or article image), and the categories and items of the modifier
        /// templates used by the items.
        /// </summary>
        public virtual IDictionary<Guid, Images> GetImagesUnique(bool onlyActive = true)
        {
            // An inactive menu gives null, not an empty dictionary, when onlyActive is set.
            if (onlyActive && !isactive) { return null; }

            // Templates are gathered by id first, so a template shared by many items is walked
            // only once.
            var dictionaryImages = new Dictionary<Guid, Images>();
            var dictionaryModifTempsUnique = new Dictionary<Guid, ModifTemplates>();
            // GetInitOrEmpty makes uninitialized collections count as empty, so no lazy load is
            // triggered.
            foreach (MenuCategories mc in menucats.GetInitOrEmpty())
            {
                if (!EntityHelper.IsInit(mc)) { continue; }
                if (onlyActive && !mc.isactive) { continue; }

                // menu category
                if (EntityHelper.IsInit(mc.image)) { dictionaryImages[mc.image.id] = mc.image; }
                // With onlyActive, an inactive category skips all its items too; the same holds
                // for templates and modifier categories below.
                foreach (MenuItems mi in mc.menuitems.GetInitOrEmpty())
                {
                    if (!EntityHelper.IsInit(mi)) { continue; }
                    if (onlyActive && !mi.isactive) { continue; }
                    // menu item
                    Images miImg = mi.ImageEntity;
                    if (EntityHelper.IsInit(miImg)) { dictionaryImages[miImg.id] = miImg; } // image or article image
                    // ModifTempExe is the template taken from the item; which template it returns
                    // depends on MenuItems.
                    ModifTemplates mtUnique = mi.ModifTempExe;
                    if (EntityHelper.IsInit(mtUnique)) { dictionaryModifTempsUnique[mtUnique.id] = mtUnique; } // collect unique only
                }

            }
            // modif temps
            foreach (ModifTemplates mt in dictionaryModifTempsUnique.Values) // flattened unique
            {
                if (!EntityHelper.IsInit(mt)) { continue; }
                // Templates are filtered by isactive only here, after being collected without that
                // check.
                if (onlyActive && !mt.isactive) { continue; }

                // modifier temp
                foreach (ModifCategories mc in mt.modifcats.GetInitOrEmpty())
                {
                    if (!EntityHelper.IsInit(mc)) { continue; }
                    if (onlyActive && !mc.isactive) { continue; }

                    // modifier cat
                    if (EntityHelper.IsInit(mc.image)) { dictionaryImages[mc.image.id] = mc.image; } // modif cat
                    foreach (ModifItems mi in mc.modifitems.GetInitOrEmpty())
                    {
                        if (!EntityHelper.IsInit(mi)) { continue; }
                        if (onlyActive && !mi.isactive) { continue; }

                        // modifer item
                        Images miImg = mi.ImageEntity;
                        if (EntityHelper.IsInit(miImg)) { dictionaryImages[miImg.id] = miImg; } // image or article image
                    }
                }
            }
            return dictionaryImages;
        }

        /// <summary>
        /// For ItemsMiddle menus in Order or Online mode, an app setting that defaults to true
        /// decides whether the menu takes part in multisite sync; all other menus use the base
        /// rule.
        /// </summary>
        public override bool IsMultisiteSendOrRecv(DbScope dbScope)
        {
            // option to omit from sending
            if (typeEnum == MenuType.ItemsMiddle)
            {
                // A false setting excludes the menu; the base rule is not consulted in that case.
                if (ctrlmodeEnum == FlexPanels.CtrlModes.Order) { return AppSetts.GetCachedBool("multisite_sync_menu_pos", true, null, null, null); }
                else if (ctrlmodeEnum == FlexPanels.CtrlModes.Online) { return AppSetts.GetCachedBool("multisite_sync_menu_online", true, null, null, null); }
            }
            return base.IsMultisiteSendOrRecv(dbScope);
        }

        /// <summary>
        /// Saves modifier templates in two phases around the base sync save, so the items' template
        /// references can be stored.
        /// </summary>
        public override DbRR SaveOrUpdateRootSync(DbScope dbScope, Syncs sync)
        {
            // sync modiftemps first, because other references
            HashSet<ModifTemplates> modiftempsUqToSave = new HashSet<ModifTemplates>();
            if (menucats.IsInit())
            {
                // Only initialized categories and items are scanned, so lazy collections are not
                // loaded during sync.
                var allItems = menucats.Where(c => c.IsInit() && c.menuitems.IsInit()).SelectMany(c => c.menuitems).Where(i => i.IsInit()).ToList();
                // Templates come both from the items' articles and from the items themselves;
                // FillUq adds them to one set.
                allItems.Where(i => i.article.IsInit() && i.article.modiftemplate.IsInit()).ForEach(i => i.article.modiftemplate.FillUq(modiftempsUqToSave));
                allItems.Where(i => i.modiftemplate.IsInit()).ForEach(i => i.modiftemplate.FillUq(modiftempsUqToSave));
            }
            // Placeholder rows are inserted first, so the menu graph saved next can reference the
            // templates.
            ModifTemplates.InsertDummyUq(dbScope, modiftempsUqToSave);

            // The template update runs only if the base save succeeded; otherwise the base result
            // is returned.
            DbRR rr = base.SaveOrUpdateRootSync(dbScope, sync);
            if (rr.IsOk())
            {
                // The result of the template update replaces the base result, so its failure is
                // what the caller sees.
                rr = ModifTemplates.UpdateDummyUq(dbScope, modiftempsUqToSave, sync);
            }
            return rr;
        }
        /// <summary>
        /// Before a synced menu is saved, its categories are replaced and missing referenced
        /// entities are saved first.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            // Requires every category to be initialized. An initialized empty set also passes,
            // because All is true for an empty sequence, and then deletes any stored categories.
            if (menucats.IsInit() && menucats.All(c => c.IsInit()))
            {
                // special, reset all menucats bc intend to in/out versioning (=> insert as new menucats)
                dbScope.CreateSQLQuery($"DELETE FROM {MenuCategories.TableName} WHERE menuid = :mid").SetParameter("mid", id).ExecuteUpdate();
                // The stored category rows of this menu are deleted above; zeroing the ids makes
                // every received category insert as a new row.
                menucats.ForEach(c => c.ZeroId(true));

                // Display groups used by categories or their items, without duplicates.
                var reqDisplayGrous = menucats.Where(c => c.displaygroup.IsInit()).Select(c => c.displaygroup)
                    .Union(menucats.Where(c => c.menuitems.IsInit()).SelectMany(c => c.menuitems).Where(i => i.IsInit() && i.displaygroup.IsInit()).Select(i => i.displaygroup))// menu items
                    .Distinct().ToList();
                // Entries of those display groups, used only to find the periods and price levels
                // they reference.
                var reqDisplayEnts = reqDisplayGrous.SelectMany(dg => dg.displayents).ToList();
                var reqSecProfs = menucats.Where(c => c.secprofile.IsInit()).Select(c => c.secprofile).Distinct().ToList();
                // The menu's own profile is added after Distinct.
                if (secprofile.IsInit()) { reqSecProfs.Add(secprofile); }
                var reqArticles = menucats.Where(c => c.menuitems.IsInit()).SelectMany(c => c.menuitems).Where(i => i.IsInit() && i.article.IsInit()).Select(i => i.article).Distinct().ToList();
                var reqImages = menucats.Where(c => c.image.IsInit()).Select(c => c.image)
                    .Union(menucats.Where(c => c.menuitems.IsInit()).SelectMany(c => c.menuitems).Where(i => i.IsInit() && i.image.IsInit()).Select(i => i.image))
                    .Distinct().ToList();
                // Periods and price levels are required by display entries; price levels are also
                // required directly by items.
                var reqPeriods = reqDisplayEnts.Where(e => e.period.IsInit()).Select(e => e.period).Distinct().ToList();
                var reqPriceLvls = reqDisplayEnts.Where(e => e.pricelvl.IsInit()).Select(e => e.pricelvl).Union(menucats.Where(c => c.menuitems.IsInit()).SelectMany(c => c.menuitems).Where(i => i.IsInit() && i.pricelvl.IsInit()).Select(i => i.pricelvl)).Distinct().ToList();

                // needed first
                if (reqSecProfs.IsNotNOE())
                {
                    // Only referenced rows that do not exist in the database are saved; the first
                    // failed SaveSync ends the method with its result.
                    var existingDbIds = SecProfiles.ListExistById(dbScope, reqSecProfs.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqSecProfs.Where(i => !existingDbIds.Contains(i.id))) // only missing ones
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
                // The order is profiles, articles, images, periods, price levels, display groups;
                // a change in order affects which references exist when each one is saved.
                if (reqArticles.IsNotNOE())
                {
                    var existingDbIds = Articles.ListExistById(dbScope, reqArticles.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqArticles.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
                if (reqImages.IsNotNOE())
                {
                    var existingDbIds = Images.ListExistById(dbScope, reqImages.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqImages.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
                if (reqPeriods.IsNotNOE())
                {
                    var existingDbIds = Periods.ListExistById(dbScope, reqPeriods.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqPeriods.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
                if (reqPriceLvls.IsNotNOE())
                {
                    var existingDbIds = PriceLevels.ListExistById(dbScope, reqPriceLvls.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqPriceLvls.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
                if (reqDisplayGrous.IsNotNOE())
                {
                    var existingDbIds = DisplayGroups.ListExistById(dbScope, reqDisplayGrous.Select(i => i.id).ToList(), true);
                    foreach (var addEnt in reqDisplayGrous.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var rr = addEnt.SaveSync(dbScope, sync);
                        if (rr.IsNotOk()) { return rr; }
                    }
                }
            }
            else { menucats = null; } // sync without menucats
            // Both branches reach the base pre-sync step unless a save of a referenced entity
            // failed above.
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// Loads menus for sync by id, dropping ids that give no future and futures that yield
        /// null.
        /// </summary>
        public static List<Menus> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                // All three global lists are queued so every reference in the synced graph
                // resolves inside the session.
                ListFutureCustom(dbs, true, true, true); // resolve references with global lists
                // The first ToList queues every per-id future before any Value is read, so the
                // whole set runs as one batch.
                return ids.Select(id => GetFutureIncDeleted(dbs, id, eagerProperties)).Where(f => f != null).ToList().Select(f => f.Value).Where(e => e != null).ToList();
            });
        }

        /// <summary>
        /// The three hooks pass NameDisplay as the sync description unless the caller gives one.
        /// </summary>
        public override void PostSave_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            base.PostSave_CreateSync(dbScope, overrideDescr ?? NameDisplay);
        }
        public override void PostUpdate_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            base.PostUpdate_CreateSync(dbScope, overrideDescr ?? NameDisplay);
        }
        public override void PostDelete_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            base.PostDelete_CreateSync(dbScope, overrideDescr ?? NameDisplay);
        }

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize&lt;PropertyName&gt; methods to decide whether to
        /// write the property; only an initialized profile is written.
        /// </summary>
        public virtual bool ShouldSerializesecprofile()
        {
            return secprofile.IsInit();
        }
        /// <summary>
        /// The category set is written only when initialized and not empty.
        /// </summary>
        public virtual bool ShouldSerializemenucats()
        {
            return menucats.IsInitNotEmpty();
        }
        /// <summary>
        /// Sets uninitialized references to null on the entity itself before serializing, so the
        /// object is changed, not only its output.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializesecprofile()) { secprofile = null; }
            if (!ShouldSerializemenucats()) { menucats = null; }
            base.OnSerializing();
        }
        /// <summary>
        /// The numbers are stored in the type column and used in default-menu keys. Values 9 and 14
        /// to 19 have no member; renumbering a member breaks stored rows and keys.
        /// </summary>
        public enum MenuType { ItemsMiddle = 0, ItemsBottom = 1, ItemsTop = 2, ItemsRight = 3, ItemsLeft = 4, BasketBottom = 5, BasketTop = 6, BasketRight = 7, BasketLeft = 8, NavigationBottom = 10, NavigationTop = 11, NavigationRight = 12, NavigationLeft = 13, Miscellaneous = 20 }
    }
}
