using System;
using System.Collections.Generic;
using System.Linq;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;

namespace ePOS.Api
{
    /// <summary>
    /// The list endpoints' common query: filter, sort by one entity property, one page, mapped to the API type.
    /// </summary>
    public static class EntityListHelper
    {
        /// <summary>
        /// The entity property to sort by: the client's sort name looked up in the map, else defaultSort.
        /// </summary>
        public static string ResolveSort(string sortBy, string defaultSort, Dictionary<string, string> map)
        {
            if (sortBy.IsNOE() || map == null || !map.TryGetValue(sortBy.Trim(), out string prop) || prop.IsNOE())
                return defaultSort;
            return prop;
        }

        /// <summary>
        /// One page of the entities that the filter leaves. A negative page index counts as 0; a page size
        /// of 0 or less, or above maxPageSize, becomes maxPageSize. TotalCount counts all rows that match.
        /// </summary>
        public static PagedResult_Api<TApi> RunList<TEntity, TApi>(DbScope dbScope,
            Action<IQueryOver<TEntity, TEntity>> filter,
            string sort, bool sortDesc, int pageIndex, int pageSize, int maxPageSize,
            Func<TEntity, TApi> map) where TEntity : BaseEntity<TEntity>
        {
            if (pageIndex < 0)
                pageIndex = 0;
            if (pageSize <= 0 || pageSize > maxPageSize)
                pageSize = maxPageSize;

            IQueryOver<TEntity, TEntity> q = dbScope.QueryOver<TEntity>();
            filter?.Invoke(q);

            int total = q.RowCount();

            if (sort.IsNotNOE())
                q.UnderlyingCriteria.AddOrder(new Order(sort, !sortDesc));
            List<TEntity> rows = q.Skip(pageIndex * pageSize).Take(pageSize).List().ToList();

            return new PagedResult_Api<TApi>
            {
                Items = rows.Select(map).ToList(),
                TotalCount = total,
                PageIndex = pageIndex,
                PageSize = pageSize,
            };
        }
    }
}
