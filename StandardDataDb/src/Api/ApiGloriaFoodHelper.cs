/*
 * Matches the items, sizes and options of a web menu and of incoming orders against a list of
 * mapping entries that link them to article ids, and fills those entries' Article objects from the
 * database. Which of WebItemId, WebSizeId and WebOptionId are set tells an entry's kind: item
 * alone, item plus size, or option alone. Every FindMapping overload filters on exactly one of
 * these patterns and takes the first match. The Map methods build a new mapping list, add each web
 * element once and carry article ids over from an old list. GetWebGroups collects every group
 * reachable from a menu into one dictionary keyed by id.
 */
using NHibernate;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Linq;
using static StandardDataDb.Api.ApiGloriaFood;

namespace StandardDataDb.Api
{
    public static class ApiGloriaFoodHelper
    {
        /// <summary>
        /// Loads all referenced articles in one ListIsIn query, passing "prices" in the string
        /// array, then sets each entry's Article by its ArticleId. Entries without an ArticleId are
        /// left alone. If the query gives null or IsNOE holds for the dictionary, no entry is
        /// touched. An id missing from the result gets whatever TryGetValueOrDefault returns.
        /// </summary>
        public static void RefreshArticles(this List<GfMappingItem> mapList, DbScope dbScope)
        {
            if (mapList.IsNOE()) return;

            // The query is deferred, so it is evaluated inside ListIsIn; ids repeated across
            // entries are not removed here.
            IEnumerable<Guid> aIds = from m in mapList where m.ArticleId != null select m.ArticleId.Value;

            Dictionary<Guid, Articles> aDic
             = Articles.ListIsIn(dbScope, aIds, false, new string[] { "prices" })?.ToDictionary(a => a.id, a => a);

            if (aDic.IsNOE()) return;

            foreach (GfMappingItem m in from m in mapList where m.ArticleId != null select m)
            {
                m.Article = aDic.TryGetValueOrDefault(m.ArticleId.Value);
            }
        }

        /// <summary>
        /// Item-level entry only: both size and option ids must be null, so item-plus-size entries
        /// for the same item are never returned; a null list gives null.
        /// </summary>
        public static GfMappingItem FindMapping(this List<GfMappingItem> mapList, GfWebItem webItem)
            => mapList?.FirstOrDefault(m => m.WebItemId == webItem.id && m.WebSizeId == null && m.WebOptionId == null);

        public static GfMappingItem FindMapping(this List<GfMappingItem> mapList, GfWebItem webItem, GfWebSize webSize)
            => mapList?.FirstOrDefault(m => m.WebItemId == webItem.id && m.WebSizeId == webSize.id && m.WebOptionId == null);

        public static GfMappingItem FindMapping(this List<GfMappingItem> mapList, GfWebOption webOption)
            => mapList?.FirstOrDefault(m => m.WebItemId == null && m.WebSizeId == null && m.WebOptionId == webOption.id);

        /// <summary>
        /// Resolves an order line rather than a menu element. The order item's type_id plays the
        /// role of WebItemId and the option's type_id that of WebSizeId or WebOptionId. An empty
        /// map list, a null item type_id, or an option that is neither size nor option type yields
        /// null.
        /// </summary>
        public static GfMappingItem FindMapping(this GfMapping gfMap, GfOrderItem ordItem, GfOrderOption ordOption = null)
        {
            if (gfMap.MapList.IsNOE() || ordItem.type_id == null)
            {
                return null;
            }
            if (ordOption == null) // WebItemId
            {
                return gfMap.MapList.FirstOrDefault(m => m.WebItemId == ordItem.type_id && m.WebSizeId == null && m.WebOptionId == null);
            }
            // Checked before IsType_option, so an option flagged as both is looked up as a size.
            if (ordOption.IsType_size) // WebItemId && WebSizeId
            {
                return gfMap.MapList.FirstOrDefault(m => m.WebItemId == ordItem.type_id && m.WebSizeId == ordOption.type_id && m.WebOptionId == null);
            }
            if (ordOption.IsType_option) // WebOptionId
            {
                return gfMap.MapList.FirstOrDefault(m => m.WebItemId == null && m.WebSizeId == null && m.WebOptionId == ordOption.type_id);
            }
            return null;
        }

        /// <summary>
        /// Adds an item entry to mapNew unless one already exists there, so repeated calls for the
        /// same item are no-ops. Its ArticleId is copied from the matching item entry in mapOld, or
        /// left null when mapOld is null or has none, so a rebuilt mapping keeps earlier article
        /// links.
        /// </summary>
        public static void MapWebItem(this List<GfMappingItem> mapNew, List<GfMappingItem> mapOld, GfWebItem webItem)
        {
            if (mapNew == null || webItem == null) return;

            GfMappingItem foundMapNew = FindMapping(mapNew, webItem);
            if (foundMapNew != null) return;

            mapNew.Add(new GfMappingItem()
            {
                WebItem = webItem,
                ArticleId = FindMapping(mapOld, webItem)?.ArticleId
            });
        }

        public static void MapWebItemSize(this List<GfMappingItem> mapNew, List<GfMappingItem> mapOld, GfWebItem webItem, GfWebSize webSize)
        {
            if (mapNew == null || webItem == null || webSize == null) return;

            GfMappingItem foundMapNew = FindMapping(mapNew, webItem, webSize);
            if (foundMapNew != null) return;

            mapNew.Add(new GfMappingItem()
            {
                WebItem = webItem,
                WebSize = webSize,
                ArticleId = FindMapping(mapOld, webItem, webSize)?.ArticleId
            });
        }

        /// <summary>
        /// Option entries carry no WebItem, so an option appearing under several items is mapped
        /// once.
        /// </summary>
        public static void MapWebOption(this List<GfMappingItem> mapNew, List<GfMappingItem> mapOld, GfWebOption webOption)
        {
            if (mapNew == null || webOption == null) return;

            GfMappingItem foundMapNew = FindMapping(mapNew, webOption);
            if (foundMapNew != null) return;

            mapNew.Add(new GfMappingItem()
            {
                WebOption = webOption,
                ArticleId = FindMapping(mapOld, webOption)?.ArticleId
            });
        }

        /// <summary>
        /// Later occurrences of a group id overwrite earlier ones, in walk order category groups,
        /// then item groups, then size groups. Example: group 7 found on a category and again on a
        /// size ends as the size's instance.
        /// </summary>
        public static Dictionary<int, GfWebGroup> GetWebGroups(this GfWebMenu webMenu)
        {
            Dictionary<int, GfWebGroup> webGroupsDic = new Dictionary<int, GfWebGroup>();

            foreach (GfWebCategory webCategory in webMenu.categories.AsNotNull())
            {
                foreach (GfWebGroup webGroup in webCategory.groups.AsNotNull())
                {
                    webGroupsDic[webGroup.id] = webGroup;
                }

                foreach (GfWebItem webItem in webCategory.items.AsNotNull())
                {
                    foreach (GfWebGroup webGroup in webItem.groups.AsNotNull())
                    {
                        webGroupsDic[webGroup.id] = webGroup;
                    }

                    foreach (GfWebSize webSize in webItem.sizes.AsNotNull())
                    {
                        foreach (GfWebGroup webGroup in webSize.groups.AsNotNull())
                        {
                            webGroupsDic[webGroup.id] = webGroup;
                        }
                    }
                }
            }

            return webGroupsDic;
        }
    }
}
