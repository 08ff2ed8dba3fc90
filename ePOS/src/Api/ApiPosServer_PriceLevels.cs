/*
 * Serves price-level create, read, update and delete for the POS API, plus helpers that map
 * display groups and their options between entities and wire objects. Each endpoint first runs
 * CheckUser and logs the call. It then returns early on failed auth, missing write permission or
 * bad input, and otherwise runs its work inside a DbScope transaction whose exception callback
 * logs the error and writes a JSON reply. Create and update share ApplyPriceLevelEditable to copy
 * the request onto a PriceLevels entity, then reply with MapPriceLevelFull of the saved entity.
 * ApplyDisplayOptions rebuilds a display group's option rows from an ordered list, reusing rows
 * matched by id.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace ePOS.Api
{
    partial class ApiPosServer : IAPIv1
    {
        // map: editable fields only, never run/computed
        static void ApplyPriceLevelEditable(DbScope dbScope, PriceLevels ent, PriceLevel_Api req)
        {
            // Every field is overwritten from the request, whether or not it was sent, so a
            // default or null value clears what was stored; an update caller must send the whole
            // object, not just the changed fields.
            ent.name = req.pricelevel_name;
            ent.descr = req.pricelevel_descr;
            ent.type = req.pricelevel_type;
            ent.isactive = req.pricelevel_is_active;
            ent.backcolor = req.pricelevel_backcolor;

            // POS behavior prompts
            ent.isasknewtab = req.pricelevel_ask_tab;
            ent.isasknewtable = req.pricelevel_ask_table;
            ent.isaskcustomer = req.pricelevel_ask_customer;
            ent.iscustomerrequired = req.pricelevel_customer_required;
            ent.iscustomerfees = req.pricelevel_customer_fees;
            ent.isasktag_tab = req.pricelevel_asktag_close_tab;
            ent.isasktag_table = req.pricelevel_asktag_close_table;
            ent.isasktag_start_tab = req.pricelevel_asktag_start_tab;
            ent.isasktag_start_table = req.pricelevel_asktag_start_table;

            // printing
            ent.isprintguestcheck = req.pricelevel_print_guest_check;
            ent.isprintsalesreceipt = req.pricelevel_print_sales_receipt;
            ent.isprintkitchen = req.pricelevel_print_kitchen;

            // kitchen print mode: flag set -> 0, otherwise 1
            ent.printkitchenmode = req.pricelevel_kitchen_print ? 0 : 1;

            ent.printprefix = req.pricelevel_print_prefix;
            ent.printsuffix = req.pricelevel_print_suffix;
            ent.printsuffix_nl = req.pricelevel_print_suffix_nl;
            ent.printkitchenprefix = req.pricelevel_print_kitchen_prefix;
            ent.printkitchensuffix = req.pricelevel_print_kitchen_suffix;
            ent.printkitchensuffix_nl = req.pricelevel_print_kitchen_suffix_nl;

            // charge
            ent.ischarge = req.pricelevel_is_charge;
            ent.chargetext = req.pricelevel_charge_text;
            // percentages are % on the wire -> fraction in the DB
            ent.charge_rate = req.pricelevel_charge_pct / 100m;
            ent.charge_brutto = req.pricelevel_charge_fixed;
            ent.chargetrigger_guestqty = req.pricelevel_charge_trigger_guestqty;
            ent.chargetrigger_amount = req.pricelevel_charge_trigger_amount;
            ent.tiptext = req.pricelevel_tip_text;

            // discount
            ent.isdiscount = req.pricelevel_is_discount;
            // Same conversion as the charge rate, e.g. a 10 percent discount is stored as 0.10.
            ent.discount_rate = req.pricelevel_discount_pct / 100m;
            ent.discount_brutto = req.pricelevel_discount_fixed;
            ent.discounttrigger_guestqty = req.pricelevel_discount_trigger_guestqty;
            ent.discounttrigger_amount = req.pricelevel_discount_trigger_amount;

            ent.isfoc = req.pricelevel_foc;
            ent.hms_nr = req.pricelevel_hms_nr;

            // commission: % on the wire -> fraction in the DB
            ent.comm_rate = req.pricelevel_comm_pct == null ? null : (decimal?) (req.pricelevel_comm_pct.Value / 100m);
            ent.comm_prio = req.pricelevel_comm_prio;

            // Blank or whitespace-only input stores null, and other input is trimmed, so " 1234 "
            // is stored as "1234".
            ent.vipcard = string.IsNullOrWhiteSpace(req.pricelevel_vipcard) ? null : req.pricelevel_vipcard.Trim();
            ent.vipcard_required = req.pricelevel_vipcard_required;
            ent.loop_autocreate = req.pricelevel_loop_autocreate;

            ent.grid_idx = req.pricelevel_grid_idx;

            // parent level and security profile; a missing id clears them
            ent.parentpricelvl = req.pricelevel_parent_id == null
                ? null
                : PriceLevels.Get(dbScope, req.pricelevel_parent_id.Value);
            ent.secprofile = req.pricelevel_secprofile_id == null
                ? null
                : SecProfiles.Get(dbScope, req.pricelevel_secprofile_id.Value);

            // Service filter links (junction only; never delete DisplayGroups from Azure)
            if (req.pricelevel_displaygroup_ids != null)
            {
                // A null id list leaves the current links untouched, but any non-null list
                // replaces them all, so an empty list removes every link.
                ent.displaygroups.Clear();
                foreach (var gid in req.pricelevel_displaygroup_ids)
                {
                    var g = DisplayGroups.Get(dbScope, gid);
                    // An id whose lookup returns null is skipped without an error, so the reply
                    // can list fewer groups than were requested.
                    if (g != null)
                        ent.displaygroups.Add(g);
                }
            }
        }

        /// <summary>
        /// One price level, loaded with its display groups.
        /// </summary>
        public Stream GetPriceLevel(EntityByIdRequest_Api request)
        {
            // The CheckUser result drives both the log text and the gate; a failed check replies
            // with a null JSON body rather than an error message.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPriceLevel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(null);

            // A missing request or Guid.Empty is rejected before any transaction is opened.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "A valid price level id is required." });

            // This read uses ReadUncommitted isolation, so it can see rows that concurrent writes
            // have not yet committed.
            return new DbScope(null).RunBodyTransaction(
                (dbScope) =>
                {
                    // The "displaygroups" include loads the level's display group links in the
                    // same scope before mapping.
                    PriceLevels pl = PriceLevels.Get(dbScope, request.Id, "displaygroups");
                    if (pl == null)
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                        { IsError = true, Message = "Price level not found." });

                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { Item = MapPriceLevelFull(pl) });
                },
                typeof(ApiPosServer),
                false,
                IsolationLevel.ReadUncommitted,
                (ex) =>
                {
                    // On an exception this read replies with a null body, unlike the write
                    // endpoints, which reply with IsError and a message.
                    OnApiLogEx(String.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(null);
                });
        }

        public Stream CreatePriceLevel(PriceLevel_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreatePriceLevel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(null);

            // The permission check runs after authentication and logging, so denied calls are
            // still logged as received.
            if (!RequireWriteLevel())
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "You do not have permission to create price levels." });

            if (request == null)
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "Request is required." });

            return new DbScope(null).RunBodyTransaction(
                (dbScope) =>
                {
                    // Only the mapped editable fields are set; request.pricelevel_id is never read
                    // here, so a create cannot choose the new id.
                    PriceLevels ent = new PriceLevels();
                    ApplyPriceLevelEditable(dbScope, ent, request);

                    // If the save fails, its own message is passed to the caller, with "Create
                    // failed." used when that message is null.
                    DbRR rrSave = ent.Save(dbScope);
                    if (DbRRHelper.IsNotOk(rrSave))
                    {
                        OnApiLog(String.Format("Out: {0}: create FAILED ({1}): {2}", RRHelper.GetText(rrApiAuth),
                            DbRRHelper.GetResult(rrSave), DbRRHelper.GetMessage(rrSave)), false);
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                        { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed." });
                    }

                    // GetId is read after Save so the log shows the stored id; CurrentUser may be
                    // null, which leaves the user blank in the log.
                    OnApiLog(String.Format("Out: {0}: created price level {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId), false);
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { Item = MapPriceLevelFull(ent) });
                },
                typeof(ApiPosServer),
                false,
                null,
                (ex) =>
                {
                    OnApiLogEx(String.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { IsError = true, Message = "Create failed." });
                });
        }

        public Stream UpdatePriceLevel(PriceLevel_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdatePriceLevel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "You do not have permission to edit price levels." });

            if (request == null || request.pricelevel_id == Guid.Empty)
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "A valid price level id is required." });

            return new DbScope(null).RunBodyTransaction(
                (dbScope) =>
                {
                    // Display groups are loaded here so that the Clear in ApplyPriceLevelEditable
                    // works on the existing links before they are replaced.
                    PriceLevels ent = PriceLevels.Get(dbScope, request.pricelevel_id, "displaygroups");
                    if (ent == null)
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                        { IsError = true, Message = "Price level not found." });

                    // This is a full overwrite of the editable fields, so omitted values are
                    // cleared just as on create.
                    ApplyPriceLevelEditable(dbScope, ent, request);

                    // Update is used for the existing row where create uses Save, and a failure
                    // message is passed on as it is on create.
                    DbRR rrUpdate = ent.Update(dbScope);
                    if (DbRRHelper.IsNotOk(rrUpdate))
                    {
                        OnApiLog(String.Format("Out: {0}: update {1} FAILED ({2}): {3}", RRHelper.GetText(rrApiAuth), ent.GetId(),
                            DbRRHelper.GetResult(rrUpdate), DbRRHelper.GetMessage(rrUpdate)), false);
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                        { IsError = true, Message = DbRRHelper.GetMessage(rrUpdate) ?? "Update failed." });
                    }

                    OnApiLog(String.Format("Out: {0}: updated price level {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId), false);
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { Item = MapPriceLevelFull(ent) });
                },
                typeof(ApiPosServer),
                false,
                null,
                (ex) =>
                {
                    OnApiLogEx(String.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { IsError = true, Message = "Update failed." });
                });
        }

        public Stream DeletePriceLevel(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeletePriceLevel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "You do not have permission to delete price levels." });

            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                { IsError = true, Message = "A valid price level id is required." });

            return new DbScope(null).RunBodyTransaction(
                (dbScope) =>
                {
                    // No include is needed here because the entity is only deleted.
                    PriceLevels ent = PriceLevels.Get(dbScope, request.Id);
                    // An unknown id replies with an empty result and no error, so repeating a
                    // delete succeeds.
                    if (ent == null)
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api> { });

                    DbRR rrDelete = ent.Delete(dbScope);
                    if (DbRRHelper.IsNotOk(rrDelete))
                    {
                        OnApiLog(String.Format("Out: {0}: delete {1} FAILED ({2}): {3}", RRHelper.GetText(rrApiAuth), ent.GetId(),
                            DbRRHelper.GetResult(rrDelete), DbRRHelper.GetMessage(rrDelete)), false);
                        return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                        { IsError = true, Message = DbRRHelper.GetMessage(rrDelete) ?? "Delete failed." });
                    }

                    OnApiLog(String.Format("Out: {0}: deleted price level {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId), false);
                    // Success returns an empty result with no Item, the same shape as the
                    // not-found reply.
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api> { });
                },
                typeof(ApiPosServer),
                false,
                null,
                (ex) =>
                {
                    OnApiLogEx(String.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                    return WriteJsonResponse<EntityResult_Api<PriceLevel_Api>>(new EntityResult_Api<PriceLevel_Api>
                    { IsError = true, Message = "Delete failed." });
                });
        }

        // ==================== Display Groups / Options ====================

        // summary from entity.DisplayEntsDisplay
        static DisplayGroup_Api MapDisplayGroup(DisplayGroups g)
        {
            // The options summary is the entity's display text, not the option rows;
            // MapDisplayOption maps those one at a time.
            return new DisplayGroup_Api
            {
                displaygroup_id = g.GetId(),
                displaygroup_name = g.name,
                displaygroup_descr = g.descr,
                displaygroup_is_active = g.isactive,
                displaygroup_display_weight = g.displayweight,
                displaygroup_options_summary = g.DisplayEntsDisplay
            };
        }

        static DisplayOption_Api MapDisplayOption(DisplayEnts e)
        {
            // Every link is checked with IsInit before its id or name is read, so an unset link
            // gives null for both instead of reading an empty reference; the service name is null
            // when showmodeEnum is null.
            return new DisplayOption_Api
            {
                option_id = e.GetId(),
                option_is_active = e.isactive,
                option_service = e.showmode,
                option_service_name = e.showmodeEnum == null ? null : e.ShowModeName,
                option_pos_nr = e.crnr,
                option_pricelevel_id = e.pricelvl.IsInit() ? (Guid?)e.pricelvl.GetId() : null,
                option_pricelevel_name = e.pricelvl.IsInit() ? e.PriceLevelName : null,
                option_job_id = e.userjob.IsInit() ? (Guid?)e.userjob.GetId() : null,
                option_job_name = e.userjob.IsInit() ? e.UserJobName : null,
                option_employee_id = e.user.IsInit() ? (Guid?)e.user.GetId() : null,
                option_employee_name = e.user.IsInit() ? e.UserName : null,
                option_period_id = e.period.IsInit() ? (Guid?)e.period.GetId() : null,
                option_period_name = e.period.IsInit() ? e.PeriodName : null,
                option_site_name = e.sitename,
                option_site_tag = e.sitetag,
                option_display_weight = e.displayweight,
                option_info = e.DisplayInfo
            };
        }

        // replace displayents from options list: match existing rows by option id (keeps their
        // other fields), create new rows for ids we don't know, drop rows not in the list
        static void ApplyDisplayOptions(DbScope dbScope, DisplayGroups ent, List<DisplayOption_Api> incoming)
        {
            // A null list leaves the group's options unchanged, while an empty list removes them
            // all at the Clear below.
            if (incoming == null)
                return;

            // Null rows are ignored, and rows that share an id collapse to the first one, so
            // ToDictionary cannot fail on a duplicate key.
            var existing = (ent.displayents ?? Enumerable.Empty<DisplayEnts>())
                .Where(e => e != null)
                .GroupBy(e => e.GetId())
                .ToDictionary(grp => grp.Key, grp => grp.First());

            var keep = new List<DisplayEnts>();
            int index = 0;
            // The weight counter only advances for non-null options, so [A, null, B] gives A
            // weight 0 and B weight 1.
            foreach (var o in incoming)
            {
                // A null entry is skipped and consumes no weight.
                if (o == null)
                    continue;

                DisplayEnts e = null;
                // Guid.Empty always means a new row; a non-empty id not found among the current
                // rows also falls through to a new row, and that id is not adopted.
                if (o.option_id != Guid.Empty)
                    existing.TryGetValue(o.option_id, out e);

                if (e == null)
                    e = new DisplayEnts(ent);

                // Only the fields assigned below are taken from the option; any other field on a
                // reused row keeps its stored value.
                e.isactive = o.option_is_active;
                e.showmode = o.option_service;
                e.crnr = o.option_pos_nr;
                e.sitename = o.option_site_name;
                e.sitetag = o.option_site_tag;

                // Price levels are resolved with GetCachedOrGet, while jobs, employees and periods
                // use a plain Get; a null id clears the link.
                e.pricelvl = o.option_pricelevel_id == null
                    ? null
                    : PriceLevels.GetCachedOrGet(dbScope, o.option_pricelevel_id.Value);
                e.userjob = o.option_job_id == null
                    ? null
                    : UserJobs.Get(dbScope, o.option_job_id.Value);
                e.user = o.option_employee_id == null
                    ? null
                    : Users.Get(dbScope, o.option_employee_id.Value);
                e.period = o.option_period_id == null
                    ? null
                    : Periods.Get(dbScope, o.option_period_id.Value);

                // keep grid order: first row first
                e.displayweight = index++;

                // The rows to keep are collected first, because the collection cannot be cleared
                // while it is still being matched against.
                keep.Add(e);
            }

            // Rows absent from the incoming list are dropped from the collection here, and the
            // kept rows are added back in incoming order, matching their new weights.
            ent.displayents.Clear();
            foreach (var e in keep)
                ent.displayents.Add(e);
        }
    }
}
