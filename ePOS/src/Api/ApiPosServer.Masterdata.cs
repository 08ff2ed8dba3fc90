/*
 * Serves the master-data endpoints that return one article with its prices and settings, a page of
 * modifier templates, or a page of printer groups with their device links, and holds helpers that
 * write request values back onto article and device-group entities. Each public endpoint runs the
 * same sequence. It checks the caller with CheckUser and logs the result, then writes a null JSON
 * payload if the check fails. Otherwise it runs its work inside DbScope.RunBodyTransaction with
 * ReadUncommitted isolation, and the exception body logs the error and writes the same null
 * payload. Mapping happens inside the transaction so that related entities and collections can
 * still be read from the open scope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using NHibernate.Criterion;
using StandardUtilities;
using JalsaLix.ApiContracts;
using StandardDataDb;
using DataDb.Api;
using Devices;
using Equin.ApplicationFramework;
using Newtonsoft.Json;
using StandardDataDb.Entities;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        // ------------------- Article mapping (full: prices + extra) -------------------

        private static Article_Api MapArticleFull(Articles a)
        {
            // Builds the base DTO with MapArticle, then adds the price list and the extended
            // fields that only the full view carries.
            Article_Api dto = MapArticle(a);
            // A null price collection becomes an empty list. Prices whose price level is not
            // initialized are dropped. The rest are ordered by the level's display weight, with
            // ties broken by level name; tax_id stays null when the price has no initialized tax.
            dto.article_prices = (a.prices ?? (IEnumerable<Prices>)Array.Empty<Prices>())
                .Where(p => p != null && EntityHelper.IsInit(p.pricelvl))
                .OrderBy(p => p.PriceLevelDisplayWeight)
                .ThenBy(p => p.PriceLevelName)
                .Select(p => new ArticlePrice_Api
                {
                    pricelevel_id = p.PriceLevelId,
                    pricelevel_name = p.PriceLevelName,
                    pricelevel_display_weight = p.PriceLevelDisplayWeight,
                    brutto = p.brutto,
                    netto = p.netto,
                    taxamount = p.taxamount,
                    tax_id = EntityHelper.IsInit(p.tax) ? EntityHelper.GetId(p.tax) : (Guid?)null,
                    tax_rate = p.TaxRate,
                    is_open_price = p.isopenprice
                })
                .ToList();
            // Copies the operational and settings columns that ApplyArticleEditableExtra can later
            // write back.
            FillArticleExtra(a, dto);
            return dto;
        }

        /// <summary>Fills the full-detail transfer fields (operational/settings columns).</summary>
        private static void FillArticleExtra(Articles a, Article_Api dto)
        {
            dto.article_open_text = a.isopenname;
            dto.article_is_scale = a.isscale;
            dto.article_online_code = a.orgincode;
            dto.article_loyalty_code = a.loyaltycode;
            dto.article_recommended_price = a.recommended_brutto;
            dto.article_is_master = a.ismaster;
            dto.article_display_descr = a.displaydescr;
            dto.article_tag = a.descr;
            dto.article_tag_print = a.isdescrprint;
            dto.article_tag_kitchen_print = a.isdescrkitchenprint;
            dto.article_kitchen_name = a.kitchenname;
            // The template id and name are both null when the article's modifier template
            // reference is not initialized.
            dto.article_modifier_template_id = EntityHelper.IsInit(a.modiftemplate) ? EntityHelper.GetId(a.modiftemplate) : (Guid?)null;
            dto.article_modifier_template_name = EntityHelper.IsInit(a.modiftemplate) ? EntityHelper.GetNameInit(a.modiftemplate) : null;
            dto.article_free_modifier_max_qty = a.freemodif_maxqty;
            IList<DevGroups> groups = a.AllDevGroups;
            // A null group collection is sent as an empty list rather than null, and groups that
            // are not initialized are skipped.
            dto.article_dev_group_ids = groups == null
                ? new List<Guid>()
                : groups.Where(d => EntityHelper.IsInit(d)).Select(d => EntityHelper.GetId(d)).ToList();
            dto.article_dev_groups_display = a.AllDevGroupsNames;
            dto.article_consolidate = a.isconsolidate;
            dto.article_print = a.isprint;
            dto.article_kitchen_print = a.iskitchenprint;
            dto.article_display_print = a.isdisplayprint;
            dto.article_alcohol = a.isalcohol;
            dto.article_block_discount = a.blockdiscount;
            dto.article_comm_enabled = a.iscomm;
            dto.article_comm_priority = a.comm_prio;
            // Commission is stored as either a fixed amount (comm_brutto) or a fraction
            // (comm_rate), and is sent as a flag pair plus one value. If comm_brutto is 2.50, the
            // result is override true, fixed true, value 2.50. If comm_rate is 0.05, the result is
            // override true, fixed false, value 5. If both are set, the fixed amount wins.
            dto.article_comm_override = a.comm_rate != null || a.comm_brutto != null;
            dto.article_comm_is_fixed = a.comm_brutto != null;
            dto.article_comm_value = a.comm_brutto ?? (a.comm_rate == null ? (decimal?)null : a.comm_rate * 100m);
            dto.article_stock_qty = a.QtySum;
            dto.article_restricted_order_type = a.onlyreceipttype;
            dto.article_recipe_id = EntityHelper.IsInit(a.recipe) ? EntityHelper.GetId(a.recipe) : (Guid?)null;
            dto.article_recipe_name = EntityHelper.IsInit(a.recipe) ? EntityHelper.GetNameInit(a.recipe) : null;
        }

        /// <summary>Applies the extended (config/operational) editable fields onto a managed Articles row,
        /// only when the request explicitly opts in (article_apply_extended).</summary>
        private static void ApplyArticleEditableExtra(DbScope dbScope, Articles ent, Article_Api req)
        {
            // Without the opt-in flag, none of the extended columns are touched, so clients that
            // only send the basic fields cannot blank them.
            if (!req.article_apply_extended) return;
            ent.isopenname = req.article_open_text;
            ent.isscale = req.article_is_scale;
            ent.orgincode = req.article_online_code;
            ent.loyaltycode = req.article_loyalty_code;
            ent.recommended_brutto = req.article_recommended_price;
            ent.ismaster = req.article_is_master;
            ent.displaydescr = req.article_display_descr;
            ent.descr = req.article_tag;
            ent.isdescrprint = req.article_tag_print;
            ent.isdescrkitchenprint = req.article_tag_kitchen_print;
            ent.kitchenname = req.article_kitchen_name;
            ent.freemodif_maxqty = req.article_free_modifier_max_qty;
            // A missing template id clears the reference; otherwise the entity is looked up by id
            // in the current scope.
            ent.modiftemplate = req.article_modifier_template_id.HasValue
                ? BaseEntity<ModifTemplates>.Get(dbScope, req.article_modifier_template_id.Value)
                : null;
            ent.recipe = req.article_recipe_id.HasValue
                ? BaseEntity<Recipes>.Get(dbScope, req.article_recipe_id.Value)
                : null;
            ent.isconsolidate = req.article_consolidate;
            ent.isprint = req.article_print;
            ent.iskitchenprint = req.article_kitchen_print;
            ent.isdisplayprint = req.article_display_print;
            ent.isalcohol = req.article_alcohol;
            ent.blockdiscount = req.article_block_discount;
            ent.iscomm = req.article_comm_enabled;
            ent.comm_prio = req.article_comm_priority;
            // Reverses the encoding in FillArticleExtra. A non-fixed value of 5 becomes comm_rate
            // 0.05 with comm_brutto null, and a fixed value keeps the amount and clears the rate.
            // With override off, both columns are cleared.
            if (req.article_comm_override)
            {
                if (req.article_comm_is_fixed)
                {
                    ent.comm_brutto = req.article_comm_value;
                    ent.comm_rate = null;
                }
                else
                {
                    ent.comm_rate = req.article_comm_value == null ? (decimal?)null : req.article_comm_value.Value / 100m;
                    ent.comm_brutto = null;
                }
            }
            else
            {
                ent.comm_rate = null;
                ent.comm_brutto = null;
            }
            ent.onlyreceipttype = req.article_restricted_order_type;
            // Dev group allocation from the client: when a list is sent, it replaces the article's groups.
            if (req.article_dev_group_ids != null)
            {
                var old = ent.article2devgroups.Count;
                // A null list leaves the groups as they are, and an empty list removes all of
                // them. Ids that resolve to no DevGroups entity are dropped silently.
                ent.AllDevGroups = req.article_dev_group_ids
                    .Select(id => BaseEntity<DevGroups>.Get(dbScope, id))
                    .Where(d => d != null)
                    .ToList();
            }
            // The stock quantity is written only when a value is sent and the article is
            // stock-tracked; otherwise the request value is ignored.
            if (req.article_stock_set_qty.HasValue && ent.isstock) ent.QtySum = req.article_stock_set_qty.Value;
        }

        // ------------------- Masterdata: Article (per-article get) -------------------

        public Stream GetArticle(EntityByIdRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetArticle);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            // An authorization failure still returns a JSON body, with a null payload rather than
            // an error message.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<Article_Api>>(null);
            // A missing request or Guid.Empty is rejected before any database work.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "A valid article id is required." });
            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    // Passes the prices, modifier template and recipe association names with the
                    // lookup; MapArticleFull reads all three.
                    Articles a = BaseEntity<Articles>.Get(dbScope, request.Id, "prices", "modiftemplate", "recipe");
                    if (a == null)
                        return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Article not found." });
                    // Touch the dev group collection so it is initialized before the scope is released.
                    if (a.article2devgroups != null) { var groupCount = a.article2devgroups.Count; }
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: article {EntityHelper.GetId(a)} prices={a.prices?.Count ?? 0}");
                    // Mapping happens here, inside the transaction body, so the associations that
                    // MapArticleFull reads are accessed while the scope is open.
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { Item = MapArticleFull(a) });
                },
                typeof(ApiPosServer),
                isolationLevel: IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    // Any exception is logged together with the caller's auth text, and the client
                    // receives a null payload.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<EntityResult_Api<Article_Api>>(null);
                });
        }

        // ------------------- Masterdata: Modifier templates (read-only) -------------------

        public Stream GetModifierTemplates(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetModifierTemplates);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            // Same pattern as GetArticle: on authorization failure only a null paged result is
            // written.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<PagedResult_Api<ModifierTemplate_Api>>(null);
            // A null request is replaced by default list settings, so paging, sorting and search
            // fall back to EntityListRequest_Api defaults.
            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            // The client sort key modifier_template_name maps to the entity column name, matched
            // case-insensitively; the default sort is also name.
            string sort = EntityListHelper.ResolveSort(req.SortBy, "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "modifier_template_name", "name" } });
            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    var result = EntityListHelper.RunList<ModifTemplates, ModifierTemplate_Api>(dbScope, q =>
                    {
                        // A non-blank search term restricts results to templates whose name
                        // contains it anywhere.
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                    }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    m => new ModifierTemplate_Api { modifier_template_id = EntityHelper.GetId(m), modifier_template_name = m.name });
                    // Logs the count on this page against the total count of matching rows.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: modiftemplates={result.Items.Count}/{result.TotalCount}");
                    return WriteJsonResponse(result);
                },
                typeof(ApiPosServer),
                isolationLevel: IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<ModifierTemplate_Api>>(null);
                });
        }

        // ------------------- Masterdata: Printer groups (DevGroups; device assignment read-only) -------------------

        private static PrinterGroup_Api MapPrinterGroup(DevGroups g)
        {
            // Loads the link rows and their devices before the LINQ below reads them.
            InitDevGroupDevices(g);
            // Link rows with a device config become printer ids. Rows without one but with a cash
            // register become KDS ids, so a row with both counts only as a printer. Duplicates are
            // removed, and the display text joins the non-blank printer or KDS names with a comma
            // and space.
            return new PrinterGroup_Api
            {
                printer_group_id = EntityHelper.GetId(g),
                printer_group_name = g.name,
                printer_group_descr = g.descr,
                printer_group_print_qty = g.printqty,
                printer_group_is_active = g.isactive,
                printer_group_display_weight = g.displayweight,
                printer_devconf_ids = g.devconf2devgroups.Where(d => d.devconf != null).Select(d => EntityHelper.GetId(d.devconf)).Distinct().ToList(),
                kds_cashregister_ids = g.devconf2devgroups.Where(d => d.devconf == null && d.cashregister != null).Select(d => EntityHelper.GetId(d.cashregister)).Distinct().ToList(),
                printer_devices_display = string.Join(", ", g.devconf2devgroups.Select(d => d.PrinterOrKdsDisplay).Where(s => !string.IsNullOrWhiteSpace(s))),
            };
        }

        /// <summary>
        /// Reads the collection count and each row's device name and register number only to force
        /// them to load; the values are discarded.
        /// </summary>
        private static void InitDevGroupDevices(DevGroups g)
        {
            if (g?.devconf2devgroups == null) return;
            var count = g.devconf2devgroups.Count;
            foreach (var d in g.devconf2devgroups)
            {
                var devName = d?.devconf?.devname;
                if (d == null) continue;
                var registerNr = d.cashregister?.nr;
            }
        }

        /// <summary>Replaces the group's printer-device/KDS membership with the assigned lists of DevConf ids
        /// (physical printer) and CashRegister ids (KDS display). Leaves the rows untouched when both lists are null.</summary>
        private static void SetDevGroupDevices(DbScope dbScope, DevGroups ent, List<Guid> printerIds, List<Guid> kdsIds)
        {
            // When both lists are null the links stay unchanged. If only one list is null it is
            // treated as empty, so sending only printer ids removes every KDS link.
            if (printerIds == null && kdsIds == null) return;
            var oldCount = ent.devconf2devgroups.Count;
            // Links are rebuilt from scratch. For example, printerIds [A, A, B] with kdsIds null
            // gives one link each for A and B if both exist, and no KDS links.
            ent.devconf2devgroups.Clear();
            foreach (Guid id in (printerIds ?? new List<Guid>()).Distinct())
            {
                DevConfs c = BaseEntity<DevConfs>.Get(dbScope, id);
                if (c != null) ent.devconf2devgroups.Add(new DevConf2DevGroups(ent, c, null));
            }
            foreach (Guid id in (kdsIds ?? new List<Guid>()).Distinct())
            {
                CashRegisters c = BaseEntity<CashRegisters>.Get(dbScope, id);
                if (c != null) ent.devconf2devgroups.Add(new DevConf2DevGroups(ent, null, c));
            }
        }

        public Stream GetPrinterGroups(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPrinterGroups);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            // Unauthorized callers receive a null paged result, as in the other endpoints.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<PagedResult_Api<PrinterGroup_Api>>(null);
            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            // The default sort is display weight. Clients may sort by printer_group_name or
            // printer_group_display_weight, matched case-insensitively.
            string sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "printer_group_name", "name" }, { "printer_group_display_weight", "displayweight" } });
            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    var result = EntityListHelper.RunList<DevGroups, PrinterGroup_Api>(dbScope, q =>
                    {
                        // Inactive groups are excluded unless the request sets IncludeInactive.
                        if (!req.IncludeInactive) q.Where(x => x.isactive);
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                    }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapPrinterGroup);
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: printergroups={result.Items.Count}/{result.TotalCount}");
                    return WriteJsonResponse(result);
                },
                typeof(ApiPosServer),
                isolationLevel: IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    // Any failure during query or mapping is logged, and the client receives a
                    // null paged result.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<PrinterGroup_Api>>(null);
                });
        }
    }
}
