/*
 * Persists a menu category: a grid of menu items sized by rows, columns and pages, owned by a
 * menu. The static constructor hands this type's table and sync metadata to the generic base,
 * which the inherited save, copy and query code relies on. Articles are placed into free grid
 * cells inside one transaction, growing the page count when needed. Embed links between categories
 * are checked recursively for repeats, visibility combines local flags with the display group and
 * security level, and every save, update or delete queues a pending multisite sync of the parent
 * menu.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using StandardDataDb.Provider;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using static StandardPure.LinqHelper;
using static StandardPure.StrHelper;
using static StandardPure.TraceHelper;

namespace StandardDataDb.Entities
{
	[KnownType(typeof(HashSet<MenuItems>))]
	public class MenuCategories : BaseEntity<MenuCategories>
	{
		public static string TableName = "menucats";
		public const string MenuIdField = "menuid";
		/// <summary>
		/// Table set registered with the base in the static constructor, covering this table and
		/// four related ones.
		/// </summary>
		public static readonly string[] VidTableNames = [TableName, MenuItems.TableName, DisplayGroups.TableName, DisplayEnts.TableName, Images.TableName];

		public static readonly string ClassName = "MenuCategories";
		public static readonly DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.MenuCategories;
		public static readonly bool DataSync = true;

		static MenuCategories()
		{
			// The generic base keeps separate statics for each closed type, so these assignments
			// make the inherited code for MenuCategories use this table, class name and entity
			// type.
			BaseEntity<MenuCategories>.Ent = new MenuCategories();
			BaseEntity<MenuCategories>.TableName = TableName;
			BaseEntity<MenuCategories>.VidTableNames = VidTableNames;
			BaseEntity<MenuCategories>.ClassName = ClassName;
			BaseEntity<MenuCategories>.EntityType = EntityType;
			BaseEntity<MenuCategories>.DataSync = DataSync;
		}

		public MenuCategories()
		{
			// New categories start with one page, hidden but active, and with an empty item set so
			// later Add calls in SendArticles and ShallowCopyNoId have a collection to use.
			rows = AppSetts.MenuCatDefaultRows;
			columns = AppSetts.MenuCatDefaultCols;
			pages = 1;
			isvisible = false;
			isactive = true;
			menuitems = new HashSet<MenuItems>();
		}

		public override MenuCategories ShallowCopyNoId()
		{
			var dt = base.ShallowCopyNoId();
			dt.menuitems = new HashSet<MenuItems>();
			if (menuitems != null)
				foreach (var pri in menuitems) {
					// Each copied item is re-pointed at the new category, so the copy shares no
					// items with the original.
					var cri = pri.ShallowCopyNoId();
					cri.menucat = dt;
					dt.menuitems.Add(cri);
				}
			return dt;
		}

		public override void ZeroId(bool recursive = false)
		{
			// Item ids are cleared before the category's own id, and only when recursive is set.
			if (recursive && menuitems != null)
				StandardPure.LinqHelper.ForEach(menuitems, i => i.ZeroId(true));
			base.ZeroId(recursive);
		}

		public virtual string descr { get; set; }

		public virtual int rows { get; set; }

		public virtual int columns { get; set; }

		public virtual int pages { get; set; }

		public virtual int? backcolor { get; set; }

		public virtual bool isvisible { get; set; }

		public virtual bool isactive { get; set; }

		public virtual Menus menu { get; set; }

		public virtual ISet<MenuItems> menuitems { get; set; }

		public virtual SecProfiles secprofile { get; set; }

		public virtual DisplayGroups displaygroup { get; set; }

		public virtual Images image { get; set; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid MenuId { get => EntityHelper.GetId(menu); }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string MenuNameDisplay { get => EntityHelper.IsInit(menu) ? menu.NameDisplay : null; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string DisplayGroupName { get => EntityHelper.GetNameInit(displaygroup); }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string SecProfileName { get => EntityHelper.GetNameInit(secprofile); }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int SecProfileLevel { get => EntityHelper.IsInit(secprofile) ? secprofile.displayweight : 0; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int MenuItemsCount { get => EntityHelper.IsInitCount(menuitems) ?? 0; }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual object ImageBitmap { get => EntityHelper.IsInit(image) ? image.GetImageBitmapSmall() : null; }

		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			// Name and description are cut to 128 characters in the values written; every other
			// property is left for the base to handle.
			if (propertyName == Properties.name)
				fields[idx] = name?.Truncate(128);

			else if (propertyName == Properties.descr)
				fields[idx] = descr?.Truncate(128);

			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public override bool EagerLoad(IQueryOver<MenuCategories, MenuCategories> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
			// The "*" wildcard fetches menu, security profile, display group, items, their
			// articles and prices in one query; root transform is forced on because joining the
			// items collection returns one root row per item.
			if (Egr.IsEagerProperty(eagerProperties, "*", null)) {
				isTransformToRoot = true;
				cri
					.Fetch(SelectMode.Fetch, t => t.menu)
					.Fetch(SelectMode.Fetch, t => t.secprofile)
					.Fetch(SelectMode.Fetch, t => t.displaygroup)
					.Fetch(SelectMode.Fetch, t => t.menuitems)
					.Fetch(SelectMode.Fetch, t => t.menuitems.First().article)
					.Fetch(SelectMode.Fetch, t => t.menuitems.First().article.prices);
			}
			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		public static IList<MenuCategories> List(DbScope dbScope, IEnumerable<Guid> menuIds, bool? isActive, params string[] eagerProperties)
		{
			dbScope = new(dbScope);
			return dbScope.RunBody(dbs => {
				var c_criMenuCats = dbs.QueryOver<MenuCategories>();
				Menus As_menu = null;
				c_criMenuCats.JoinAlias(c => c.menu, () => As_menu);
				if (menuIds != null) {
					// Duplicate menu ids are removed before building the IN restriction.
					var d_menuIds = menuIds.GroupBy(id => id).Select(x => x.First()).ToList();
					c_criMenuCats.WhereRestrictionOn(c => As_menu.id).IsIn(d_menuIds);
				}
				if (isActive.HasValue)
					c_criMenuCats.Where(c => c.isactive == isActive.Value);
				// Categories come out grouped by their menu's control mode, type, weight and
				// index, then by their own display weight.
				return c_criMenuCats
						.EagerLoad(eagerProperties)
						.OrderBy(c => As_menu.ctrlmode).Asc.ThenBy(c => As_menu.type).Asc.ThenBy(c => As_menu.displayweight).Asc.ThenBy(c => As_menu.idx).Asc.ThenBy(c => c.displayweight).Asc
						.List();
			});
		}

		/// <summary>
		/// Returns 0 for a null or empty list, -1 if the transaction body throws, otherwise the
		/// count of new items. Cells are walked column by column, then row, then page; each free
		/// cell consumes one article. Example with 2 columns, 2 rows and cell (0,0) taken: the
		/// first article lands at column 1 row 0, the second wraps to column 0 row 1, and 2 is
		/// returned.
		/// </summary>
		public virtual int SendArticles(DbScope dbScope, IList<Articles> articles, bool isFreeModifier = false)
		{
			if (articles == null || articles.Count == 0)
				return 0;

			dbScope = new(dbScope);
			return dbScope.RunBodyTransaction(dbs => {

				int c_sentArtCount = 0, d_currRowIdx = 0, e_currColIdx = 0, f_currPageIdx = 0, g_totalItemsAdded = 0;
				while (true) {

					// Passing the last column wraps to the start of the next row.
					if (e_currColIdx >= columns) {
						e_currColIdx = 0;
						d_currRowIdx++;
					}

					// Passing the last row starts a new page at the top-left cell.
					if (d_currRowIdx >= rows) {
						d_currRowIdx = 0;
						e_currColIdx = 0;
						f_currPageIdx++;
					}

					// The page count grows by one whenever the walk reaches a page beyond it, so
					// every article gets a cell.
					if (f_currPageIdx >= pages)
						pages++;

					if (!menuitems.Any(i => i.posx == e_currColIdx && i.posy == d_currRowIdx && i.page == f_currPageIdx)) {

						// The article is consumed as soon as a free cell is found, even if it is
						// then skipped as a duplicate.
						var art = articles[c_sentArtCount++];

						// An article already on this category adds nothing, and its cell stays
						// empty because the column index still advances below.
						if (!menuitems.Any(i => i.ArticleId == art.id)) {
							// A free-modifier placement sets the add-cost flag and uses the
							// free-modifier function number instead of the plain buy number.
							var newMenuItem = new MenuItems() {
								article = art,
								menucat = this,
								fnnrEnum = isFreeModifier ? FnNumbers.FreeModif_MenuItem_Buy_ID : FnNumbers.Item_Buy_ID,
								isaddcost = isFreeModifier,
								posx = e_currColIdx,
								posy = d_currRowIdx,
								page = f_currPageIdx
							};
							menuitems.Add(newMenuItem);
							g_totalItemsAdded++;
						}

						// The loop ends only here, after the last article has been consumed.
						if (c_sentArtCount >= articles.Count)
							break;
					}

					e_currColIdx++;
				}

				// The new items and any increased page count are persisted within the same
				// transaction.
				Update(dbs);

				return g_totalItemsAdded;

			}, typeof(MenuCategories), exceptionBody: ex => -1);
		}

		/// <summary>
		/// Returns false when this category's id is already in checkedIds, or on an exception. The
		/// list is shared across the whole walk, so both a loop and a second path to the same
		/// category count as repeats. Example: A embeds B and B embeds A; visiting A then B leaves
		/// [A, B], B's link to A returns false, and only that link is switched to GoTo.
		/// </summary>
		public virtual bool CleanRecursiveEmbed(List<Guid> checkedIds = null)
		{
			try {
				if (checkedIds == null)
					checkedIds = [id];
				else if (checkedIds.Contains(id))
					return false;
				else
					checkedIds.Add(id);
				// The query is deferred, so the recursive calls run while the foreach below
				// enumerates it.
				var c_embeddedItemSiblingRefs = from raw_menuItem in menuitems
												where raw_menuItem.IsLinkModeEmbed
												&& raw_menuItem.linkmenucat != null
												&& !raw_menuItem.linkmenucat.CleanRecursiveEmbed(checkedIds)
												select raw_menuItem;
				foreach (var raw_descendantItem_EmbeddedOriginOrphan in c_embeddedItemSiblingRefs) {
					raw_descendantItem_EmbeddedOriginOrphan.linkmodeEnum = MenuItems.LinkMode.GoTo;
				}
				return true;
			}
			catch (Exception ex) {
				StandardPure.TraceHelper.Ex(ex, typeof(MenuCategories));
				return false;
			}
		}

		public virtual bool IsVisible()
		{
			try {
				if (!isvisible)
					return false;
				// Current context values for the display group check are gathered here.
				DisplayGroups.GetVarsForIsAllowed(out var a_allowedValue,
					out var b_priceLevel,
					out var c_userJob,
					out var d_user,
					out var e_desk,
					out var f_dateTime,
					out var g_allowedText1,
					out var h_allowedText2,
					null);
				// An uninitialized or inactive display group does not hide the category; the
				// security profile level must not exceed the current level.
				bool isVisible = (!EntityHelper.IsInit(displaygroup) || !displaygroup.isactive || displaygroup.IsAllowed(a_allowedValue, b_priceLevel, c_userJob, d_user, e_desk, f_dateTime,
				g_allowedText1, h_allowedText2))
					&& SecProfileLevel <= DbVars.CurrentLevel;
				return isVisible;
			}
			catch (Exception ex) {
				StandardPure.TraceHelper.Ex(ex, typeof(MenuCategories));
				return false;
			}
		}

		public static bool AreEqual(MenuCategories menuCat1, MenuCategories menuCat2, bool inclMenuItemChilds = true)
		{
			try {
				bool a_bothInit, b_otherPropsInit;
				// A detected difference ends the comparison; when both sides are not initialized,
				// or the helper reports the other properties as initialized, no deeper comparison
				// is made.
				if (EntityHelper.NotEqVid(menuCat1, menuCat2, out a_bothInit, out b_otherPropsInit)) return false;
				if (b_otherPropsInit || !a_bothInit) return true;

				if (EntityHelper.NotEqCount(menuCat1.menuitems, menuCat2.menuitems, out var c_itemsInit, out b_otherPropsInit)) return false;

				if (b_otherPropsInit || c_itemsInit) {
					// Items are paired by idx order on both sides; running out on the second side
					// means inequality.
					using var orderedCat2Items = menuCat2.menuitems.OrderBy(c => c.idx).GetEnumerator();
					foreach (var orderedCat1Item in menuCat1.menuitems.OrderBy(c => c.idx)) {
						if (!orderedCat2Items.MoveNext()) return false;
						var orderedCat2Item = orderedCat2Items.Current;
						if (!MenuItems.AreEqual(orderedCat1Item, orderedCat2Item, true, inclMenuItemChilds)) return false;
					}
				}

				if (!DisplayGroups.AreEqual(menuCat1.displaygroup, menuCat2.displaygroup)) return false;

				if (EntityHelper.NotEqVid(menuCat1.secprofile, menuCat2.secprofile, out a_bothInit, out b_otherPropsInit)) return false;

				if (EntityHelper.NotEqVid(menuCat1.image, menuCat2.image, out a_bothInit, out b_otherPropsInit)) return false;
				return true;
			}
			catch (Exception ex) {
				StandardPure.TraceHelper.Ex(ex, typeof(MenuCategories));
				return false;
			}
		}

		public override void PostSave_CreateSync(DbScope dbScope, string overrideDescr = null)
		{
			// Saving a category queues an update of the parent menu rather than of the category,
			// labelled with the menu's display name unless an override is given; menu must be set.
			new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending, Menus.TableName, menu.id, overrideDescr ?? menu.NameDisplay)
				.Save(dbScope, false, null);
		}

		public override void PostUpdate_CreateSync(DbScope dbScope, string overrideDescr = null)
		{
			// Same menu-level sync as on save.
			new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending, Menus.TableName, menu.id, overrideDescr ?? menu.NameDisplay)
				.Save(dbScope, false, null);
		}

		public override void PostDelete_CreateSync(DbScope dbScope, string overrideDescr = null)
		{
			// Deleting a category is also recorded as an update of its menu.
			new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending, Menus.TableName, menu.id, overrideDescr ?? menu.NameDisplay)
				.Save(dbScope, false, null);
		}

		/// <summary>
		/// Newtonsoft calls ShouldSerialize methods by name to decide whether each property is
		/// written.
		/// </summary>
		public virtual bool ShouldSerializesecprofile() => EntityHelper.IsInit(secprofile);

		public virtual bool ShouldSerializedisplaygroup() => EntityHelper.IsInit(displaygroup);

		public virtual bool ShouldSerializeimage() => EntityHelper.GetEntityInit(image)?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false;

		public virtual bool ShouldSerializemenuitems() => EntityHelper.IsInitNotEmpty(menuitems);

		/// <summary>
		/// Associations that fail their ShouldSerialize check are set to null on the entity itself
		/// before serialization proceeds.
		/// </summary>
		public override void OnSerializing()
		{
			if (!ShouldSerializesecprofile())
				secprofile = null;
			if (!ShouldSerializedisplaygroup())
				displaygroup = null;
			if (!ShouldSerializeimage())
				image = null;
			if (!ShouldSerializemenuitems())
				menuitems = null;
			base.OnSerializing();
		}

		/// <summary>
		/// Mapped property names, compared against in TruncateSaveOrUpdate.
		/// </summary>
		public class Properties
		{
			public const string id = "id";
			public const string menuid = "menuid";
			public const string name = "name";
			public const string descr = "descr";
			public const string rows = "rows";
			public const string columns = "columns";
			public const string pages = "pages";
			public const string backcolor = "backcolor";
			public const string isvisible = "isvisible";
			public const string displayweight = "displayweight";
			public const string isactive = "isactive";
			public const string menu = "menu";
			public const string menuitems = "menuitems";
			public const string secprofile = "secprofile";
			public const string displaygroup = "displaygroup";
			public const string image = "image";
		}
	}
}
