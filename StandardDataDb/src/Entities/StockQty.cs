/*
 * Keeps an article's stock quantity as rows split by cash register, where a row with no register
 * holds the global share. The entity also holds a static cache of per-article quantity sums. That
 * cache is keyed by a version value and rebuilt only when the remote version differs. The static
 * helpers each wrap the caller's DbScope in a new one and run their work inside it. Setting a
 * global quantity and applying receipt items both run in a transaction. Applying receipt items
 * decrements rows in place with raw SQL and inserts a row when none was updated.
 */
using System;
using System.Collections.Generic;
using StandardPure;
using StandardUtilities;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Stock Qties for Articles
    /// </summary>
    public class StockQty : BaseEntity<StockQty>
    {
        

        #region Static and Constructor

        public static string TableName;
        /// <summary>
        /// Besides this table, the articles and receipt-items tables are listed, so their version
        /// changes also count for the cached data.
        /// </summary>
        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;
        
		/// <summary>
		/// Article id to Articles with summed quantities; null until the first successful
		/// ReloadCacheQuick.
		/// </summary>
		public static Dictionary<Guid, Articles> CachedQuickDict = null;
		/// <summary>
		/// Version the cached dictionary was built from; ReloadCacheQuick compares it with the
		/// remote version and updates it in place after a rebuild.
		/// </summary>
		public static CacheVid CachedQuickVid = new CacheVid(-65535L, Guid.Empty);

		public StockQty() { }

        /// <summary>
        /// Copies the table and class names and the entity type into the BaseEntity&lt;StockQty&gt;
        /// statics, because static fields of the generic base are separate for each closed type and
        /// the base helpers read them from there.
        /// </summary>
        static StockQty()
        {
            TableName = "stockqty";
            VidTableNames = new string[] { TableName, Articles.TableName, RItems.TableName };
            ClassName = "StockQty";
            EntityType = DbFactory.EntityValueType.StockQty;

            Ent = new StockQty();
            BaseEntity<StockQty>.TableName = TableName;
            BaseEntity<StockQty>.VidTableNames = VidTableNames;
            BaseEntity<StockQty>.ClassName = ClassName;
            BaseEntity<StockQty>.EntityType = EntityType;
		}

        /// <summary>
        /// A null register makes this the article's global row rather than a register row.
        /// </summary>
        public StockQty(Articles article, CashRegisters cr, decimal qty)
            : this()
        {
            this.article = article;
            this.cashregister = cr;
            this.qty = qty;
        }
        
        #endregion

        #region Nhibernate

        /// <summary>
        /// String names of the mapped columns and relations, for use in criteria and HQL.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string articleid = "articleid";
            public const string crid = "crid";
            public const string qty = "qty";

            public const string article = "article";
            public const string cashregister = "cashregister";

        };

        
        public virtual decimal qty { get; set; }
        
        public virtual Articles article { get; set; }
        /// <summary>
        /// Null marks the global row for the article; non-null rows hold one register's share.
        /// </summary>
        public virtual CashRegisters cashregister { get; set; }



        #endregion

        #region Helpers

        /// <summary>
        /// Excluded from both JSON serializers, so only the article relation itself is serialized.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ArticleId
        {
            get { return EntityHelper.GetId(article); }
		}

		#endregion

		#region Local Computer EntityCached Helpers

		/// <summary>
		/// Returns true when the cache is current or was rebuilt, and false when loading failed or
		/// threw; on failure the previous dictionary and version are kept.
		/// </summary>
		public static bool ReloadCacheQuick(DbScope dbScope, CacheVid remoteVid)
		{
			try
			{
				// Passing no version forces a rebuild even if the freshly fetched version equals
				// the cached one.
				var doRefreshVid = remoteVid == null;
				if (remoteVid == null) remoteVid = RefreshLastRemoteVid(dbScope);
				if (doRefreshVid || CachedQuickVid.NotEq(remoteVid))
				{
					IList<Articles> qty = Articles.ListQtySum(dbScope, IsolationLevel.ReadUncommitted, null);
					if (qty == null) return false;
					// Duplicate article ids would make ToDictionary throw, which the catch below
					// turns into false.
					CachedQuickDict = qty.ToDictionary(a => a.id, a => a); //Also refresh cache
					CachedQuickVid.Update(remoteVid);
				}

				return true;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(StockQty));
				return false;
			}
		}


        #endregion

        /// <summary>
        /// Get Stock_Qty for given article
        /// </summary>
        public static StockQty Get(DbScope dbScope, Articles article, CashRegisters cr)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(delegate (DbScope dbs)
            {
                // A null register is matched with an explicit IS NULL test, so the global row and
                // register rows are never mixed.
                var q = dbs.QueryOver<StockQty>().Where(s => s.article == article);
                if (cr != null) q.Where(s => s.cashregister == cr);
                else q.Where(s => s.cashregister == null);
                // Take(1) before SingleOrDefault means duplicate rows return the first one instead
                // of throwing; no row gives null.
                return q.Take(1).SingleOrDefault();
            }, typeof(StockQty));
        }

        /// <summary>
        /// Set Quantity of stock level of an Article
        /// </summary>
        public static bool SetGlobalQty(DbScope dbScope, Articles article, decimal? newQty)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(delegate (DbScope dbs)
            {
                // A null quantity removes every row for the article, the global row and all
                // register rows, through an HQL bulk delete.
                if (newQty == null)
                {
                    //#1 Delete All
                    var strDel = "delete from " + StockQty.ClassName + " s where s.article = :part";
                    var qDel = dbs.CreateQuery(strDel);
                    qDel.SetParameter("part", article);
                    qDel.ExecuteUpdate();
                }
                else
                {
                    //#2 Update Global Value
                    var qList = dbs.QueryOver<StockQty>().Where(s => s.article == article).List();
                    // The global row is set so that the article's total equals newQty. For
                    // example, with newQty 10 and register rows of 3 and 2, crQty is 5 and the
                    // global row gets 5, created if absent. If several rows have no register, the
                    // last one seen is used.
                    if (qList != null)
                    {
                        StockQty globalQty = null;
                        var crQty = decimal.Zero;
                        foreach (var item in qList)
                        {
                            if (item.cashregister != null) crQty += item.qty;
                            else globalQty = item;
                        }
                        if (globalQty == null) globalQty = new StockQty(article, null, decimal.Zero);
                        globalQty.qty = newQty.Value - crQty;
                        globalQty.SaveOrUpdate(dbs);
                    }
                }
                return true;
            }, typeof(StockQty));
        }


        /// <summary>
        /// Set Quantity of stock level of an Article
        /// </summary>
        public static Task<bool> SetGlobalQtyAsync(DbScope dbScope, Articles article, decimal? newQty)
        {
            // Same steps as SetGlobalQty, using the async query, update and save calls.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransactionAsync(async delegate (DbScope dbs)
            {
                if (newQty == null)
                {
                    //#1 Delete All
                    var strDel = "delete from " + StockQty.ClassName + " s where s.article = :part";
                    var qDel = dbs.CreateQuery(strDel);
                    qDel.SetParameter("part", article);
                    await qDel.ExecuteUpdateAsync();
                }
                else
                {
                    //#2 Update Global Value
                    var qList = await dbs.QueryOver<StockQty>().Where(s => s.article == article).ListAsync();
                    if (qList != null)
                    {
                        StockQty globalQty = null;
                        var crQty = decimal.Zero;
                        foreach (var item in qList)
                        {
                            if (item.cashregister != null) crQty += item.qty;
                            else globalQty = item;
                        }
                        if (globalQty == null) globalQty = new StockQty(article, null, decimal.Zero);
                        globalQty.qty = newQty.Value - crQty;
                        await globalQty.SaveOrUpdateAsync(dbs);
                    }
                }
                return true;
            }, typeof(StockQty));
        }

        /// <summary>
        /// Update/Create Stock according given ReceiptId's RItems and cr
        /// </summary>
        /// <param name="currentCR">CashRegister of Receipt!</param>
        public static bool HandleRItemsStock(DbScope dbScope, Receipts receipt, CashRegisters currentCR)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(delegate (DbScope dbs)
            {
                // Only stock items with an article, a nonzero measure and a non-deleted status
                // count; they are grouped so each article gets one update with the summed measure.
                var oi_art_group = receipt.ritems.Where(i => i.isstock && i.HasArticle && i.total_measure != 0 && i.IsDeletedStatus == false).GroupBy(i => i.ArticleId);
                foreach (var oi_art in oi_art_group)
                {
                    var art = oi_art.First().article;
                    var chQty = oi_art.Sum(i => i.total_measure);

                    // Subtracts in one statement so the decrement happens in the database rather
                    // than by reading and rewriting qty. OUTPUT INSERTED.id returns a row per
                    // update, which tells whether a matching row existed. The crid test also
                    // matches NULL to NULL for a receipt with no register.
                    var sql = "UPDATE " + TableName + " SET qty = (qty - :chqty), " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + " OUTPUT INSERTED.id WHERE articleid = :aid AND (crid = :crid OR (crid IS NULL AND :crid IS NULL))";
                    var sq = dbs.CreateSQLQuery(sql)
                        .SetParameter("crid", EntityHelper.GetIdNullable(currentCR))
                        .SetParameter("aid", art.id)
                        .SetParameter("chqty", chQty)
                        .SetParameter("utc", dbs.CreatedUTC).SetResultTransformer(Transformers.AliasToBean<StockQty>());
                    var ls = sq.List<StockQty>();

                    var stockQty = ls.FirstOrDefault();

                    // With no matching row, a new one starts from zero minus the sold quantity.
                    // For example, selling 3 of an article with no row yields qty -3.
                    if (stockQty == null)
                    {
                        new StockQty(art, currentCR, decimal.Zero - chQty).Save(dbs);
                    }
                }
                return true;
            }, typeof(StockQty));
        }

        /// <summary>
        /// Get Max Modified for Stock and RItems combined
        /// </summary>
        public static DateTime? GetStockMaxModified(DbScope dbScope)
        {
            // Runs under ReadUncommitted, so the maxima may include uncommitted changes.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                // Both maxima are built as future queries so NHibernate can send them in one round
                // trip when the first Value is read. Only stock items with status 0 or 16 count,
                // and only on receipts with status 0 and type 0 or 1.
                var xSS = dbs.QueryOver<StockQty>().Select(Projections.Max<StockQty>(s => s.modified)).FutureValue<DateTime?>();
                var xRI = dbs
                    .QueryOver<RItems>().Where(i => i.isstock && (i.status == 0 || i.status == 16))
                        .JoinQueryOver(i => i.receipt)
                            .Where(r => r.status == 0 && (r.type == 0 || r.type == 1))
                    .Select(Projections.Max<RItems>(i => i.modified)).FutureValue<DateTime?>();

                var maxStockModif = xSS.Value;
                var maxRItemsModif = xRI.Value;

                // Either value may be null when its query matched no rows; the later of the two
                // dates is returned.
                return MathHelper.MaxFromList(maxStockModif, maxRItemsModif);
            }, typeof(StockQty), false, IsolationLevel.ReadUncommitted);
        }
    }
}
