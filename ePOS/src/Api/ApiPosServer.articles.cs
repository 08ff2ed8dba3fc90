/*
 * Copies API price rows onto an article entity, one row per price level, setting its tax, a
 * rounded gross price and the open-price flag. Rows with no price level, or with one that cannot
 * be loaded, are skipped, and a null list leaves the article unchanged.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using ePOS.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Web;
using System.ServiceModel;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        private static void ApplyArticlePrices(DbScope dbScope, Articles ent, List<ArticlePrice_Api> incoming)
        {
            if (incoming == null)
            {
                return;
            }

            foreach (ArticlePrice_Api row in incoming)
            {
                if (row == null || row.pricelevel_id == Guid.Empty)
                {
                    continue;
                }

                PriceLevels pl = PriceLevels.GetCachedOrGet(dbScope, row.pricelevel_id);
                if (pl == null)
                {
                    continue;
                }

                Taxes tax = row.tax_id.HasValue ? Taxes.Get(dbScope, row.tax_id.Value) : null;
                ent.SetPriceTaxAndCalcBruttoNetto(row.pricelevel_id, tax);
                // Brutto is rounded to two places with Math.Round's default to-even rule, so
                // 12.345 gives 12.34 and 12.355 gives 12.36; a null brutto is passed on as null.
                ent.SetPriceBruttoAndCalcNettoTaxAmount(row.pricelevel_id, null, row.brutto != null ? Math.Round(row.brutto.Value, 2) : (decimal?)null);
                // This lookup runs after both setter calls, and a new open-price entry is added
                // only when no price exists for the level and the row asks for one.
                Prices pr = ent.prices.FirstOrDefault(p => p.PriceLevelId == row.pricelevel_id);
                if (pr != null)
                {
                    pr.isopenprice = row.is_open_price;
                }
                else if (row.is_open_price)
                {
                    ent.prices.Add(new Prices(ent, pl, tax, true, null, null, null));
                }
            }
        }
    }
}
