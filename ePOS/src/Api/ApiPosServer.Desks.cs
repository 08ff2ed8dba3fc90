/*
 * Exposes desk management for the POS API and maps user jobs and articles to their API shapes.
 * Each public desk endpoint follows the same path: CheckUser authorises the caller for that
 * endpoint and the result is logged, a failed check or missing write level ends the call early,
 * and the work then runs inside DbScope.RunBodyTransaction. The transaction body builds the JSON
 * stream, and the error callback logs the exception and returns a fallback response. MapUserJob
 * reads a job's settings through cached AppSetts lookups, ApplyUserJobSettings writes them back
 * under the same keys, and ResolveGroupDept checks and loads the group and department an article
 * request names.
 */
using StandardUtilities;
using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;


namespace ePOS.Api {
    internal partial class ApiPosServer : DataDb.Api.IAPIv1 {

        // ---- User job <-> DTO ---------------------------------------------

        private static JalsaLix.ApiContracts.UserJob_Api MapUserJob(StandardDataDb.Entities.UserJobs j) {
            // Reads the menu category name and discards it, so the related category is touched
            // before the DTO is built. The null-conditional keeps a job with no category from
            // throwing at this step. Each setting below is looked up by its key, with the given
            // fallback and the job as scope. Most flags fall back to false, but
            // allowtoassigncashdrawer and allowtousefloat fall back to true, and the numeric ones
            // fall back to null.
            _ = j.menucat?.name;
            return new JalsaLix.ApiContracts.UserJob_Api {
                userjob_id = j.GetId(),
                userjob_name = j.name,
                userjob_descr = j.descr,
                userjob_is_active = j.isactive,
                userjob_menucat_id = j.menucat.IsInit() ? j.menucat.GetId() : (Guid?) null,
                userjob_menucat_name = j.menucat.GetNameInit(),

                userjob_drawer_autoassign = StandardDataDb.Entities.AppSetts.GetCachedIntNullable("cashdrawer_autoassign", null, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_allow_public_drawer = StandardDataDb.Entities.AppSetts.GetCachedBool("allowtousepubliccashdrawer", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_allow_drawer_abcd = StandardDataDb.Entities.AppSetts.GetCachedBool("allowtoassigncashdrawer", true, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_allow_float = StandardDataDb.Entities.AppSetts.GetCachedBool("allowtousefloat", true, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_assign_drawer_on_clockin = StandardDataDb.Entities.AppSetts.GetCachedBool("assigndrawerwhenclocksin", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_prompt_revenue_report = StandardDataDb.Entities.AppSetts.GetCachedBool("revenuereport_prompt", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_print_clockin_slip = StandardDataDb.Entities.AppSetts.GetCachedBool("employeetimeslip_clockin_print", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_print_clockout_slip = StandardDataDb.Entities.AppSetts.GetCachedBool("employeetimeslip_print", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_breakage_fixed = StandardDataDb.Entities.AppSetts.GetCachedDecimalNullable("breakagefee_brutto", null, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_breakage_percent = StandardDataDb.Entities.AppSetts.GetCachedDecimalNullable("breakagefee_percent", null, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_breakage_min_duration = StandardDataDb.Entities.AppSetts.GetCachedIntNullable("breakagefee_min_duration", null, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_breakage_min_sales = StandardDataDb.Entities.AppSetts.GetCachedDecimalNullable("breakagefee_min_sales", null, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_transfer_neword_to_seluser = StandardDataDb.Entities.AppSetts.GetCachedBool("transfer_neword_toseluser", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_allow_transfer_neword_to = StandardDataDb.Entities.AppSetts.GetCachedBool("allow_transfer_newordto", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_allow_anyuser_open = StandardDataDb.Entities.AppSetts.GetCachedBool("allow_anyuser_access_ord_from_this", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_take_to_order_after_logon = StandardDataDb.Entities.AppSetts.GetCachedBool("taketo_orderscreen_after_logon", false, default(StandardDataDb.Entities.CashRegisters), j),
                userjob_auto_login_after_dbswitch = StandardDataDb.Entities.AppSetts.GetCachedBool("auto_login_this_after_dbswitch", false, default(StandardDataDb.Entities.CashRegisters), j),
            };
        }

        /// <summary>
        /// Mirror of the settings part of MapUserJob. Every key read there is written here with the
        /// same type (int, bool or decimal), scoped to the job with no register or user. Adding a
        /// job setting means adding it in both places, or it will be shown but never saved, or
        /// saved but never shown.
        /// </summary>
        private static void ApplyUserJobSettings(StandardDataDb.DbScope dbScope, StandardDataDb.Entities.UserJobs job, JalsaLix.ApiContracts.UserJob_Api r) {
            // cashdrawer_autoassign and breakagefee_min_duration are the only int settings,
            // matching the GetCachedIntNullable reads in MapUserJob.
            StandardDataDb.Entities.AppSetts.SetInt(dbScope, "cashdrawer_autoassign", r.userjob_drawer_autoassign, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "allowtousepubliccashdrawer", r.userjob_allow_public_drawer, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "allowtoassigncashdrawer", r.userjob_allow_drawer_abcd, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "allowtousefloat", r.userjob_allow_float, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "assigndrawerwhenclocksin", r.userjob_assign_drawer_on_clockin, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "revenuereport_prompt", r.userjob_prompt_revenue_report, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "employeetimeslip_clockin_print", r.userjob_print_clockin_slip, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "employeetimeslip_print", r.userjob_print_clockout_slip, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            // The three breakage amounts (fixed, percent, min sales) are stored as decimals,
            // matching their GetCachedDecimalNullable reads.
            StandardDataDb.Entities.AppSetts.SetDecimal(dbScope, "breakagefee_brutto", r.userjob_breakage_fixed, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetDecimal(dbScope, "breakagefee_percent", r.userjob_breakage_percent, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetInt(dbScope, "breakagefee_min_duration", r.userjob_breakage_min_duration, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetDecimal(dbScope, "breakagefee_min_sales", r.userjob_breakage_min_sales, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "transfer_neword_toseluser", r.userjob_transfer_neword_to_seluser, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "allow_transfer_newordto", r.userjob_allow_transfer_neword_to, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "allow_anyuser_access_ord_from_this", r.userjob_allow_anyuser_open, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "taketo_orderscreen_after_logon", r.userjob_take_to_order_after_logon, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
            StandardDataDb.Entities.AppSetts.SetBool(dbScope, "auto_login_this_after_dbswitch", r.userjob_auto_login_after_dbswitch, default(StandardDataDb.Entities.CashRegisters), job, default(StandardDataDb.Entities.Users));
        }

        // ---- Desks ---------------------------------------------------------

        private static JalsaLix.ApiContracts.Desk_Api MapDesk(StandardDataDb.Entities.Desks d)
            => new JalsaLix.ApiContracts.Desk_Api {
                desk_id = d.GetId(),
                desk_nr = d.nr,
                desk_descr = d.descr,
                desk_location = d.location,
                desk_guests_qty = d.guestsqty,
                desk_is_active = d.isactive,
                desk_tag = d.tag
            };

        /// <summary>
        /// Returns one page of desks as a PagedResult_Api. On failure it returns a null result
        /// rather than an error message.
        /// </summary>
        public Stream GetDesks(JalsaLix.ApiContracts.EntityListRequest_Api request) {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetDesks);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null); }
            if (!RequireWriteLevel()) { return WriteJsonResponse<JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null); }

            // A null body is treated as an empty request, so the list still runs using that type's
            // default paging and filter values.
            JalsaLix.ApiContracts.EntityListRequest_Api req = request ?? new JalsaLix.ApiContracts.EntityListRequest_Api();
            // Maps API field names to entity properties without regard to case, with "nr" passed
            // as the default. For example, SortBy "DESK_LOCATION" resolves to "location".
            string sort = EntityListHelper.ResolveSort(req.SortBy, "nr",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
                    {"desk_nr","nr"},{"desk_descr","descr"},{"desk_location","location"}
                });

            // The read runs at ReadUncommitted isolation, unlike the create, update and delete
            // calls, which pass null for the isolation level.
            Stream response = new StandardDataDb.DbScope(null, false).RunBodyTransaction(dbScope => {
                JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Desk_Api> result =
                    EntityListHelper.RunList<StandardDataDb.Entities.Desks, JalsaLix.ApiContracts.Desk_Api>(dbScope,
                        q => {
                            // QueryOver's Where adds the restriction to the query itself, so the
                            // returned value does not need to be kept. Inactive desks are filtered
                            // out unless the caller asks to include them.
                            if (!req.IncludeInactive) { q.Where(d => d.isactive); }
                            // Blank or whitespace-only search text applies no filter.
                            if (!String.IsNullOrWhiteSpace(req.Search)) {
                                // MatchMode.Anywhere wraps the text on both sides. For example,
                                // "bar" becomes a LIKE on descr with %bar% and matches "Terrace
                                // bar 2".
                                q.WhereRestrictionOn(d => d.descr).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                            }
                        },
                        sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapDesk);
                // Logs the size of the returned page against the total count. For example,
                // desks=20/57 means 20 items were returned out of 57 matching desks.
                OnApiLog(string.Format("Out: {0}: desks={1}/{2}", rrApiAuth.GetText(), result.Items.Count, result.TotalCount), false);
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted, (ex) => {
                // Any exception inside the transaction is logged with the auth text and answered
                // with a null result.
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse<JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null);
            });
            return response;
        }

        /// <summary>
        /// Creates a desk from the DTO and returns the saved desk mapped back through MapDesk.
        /// </summary>
        public Stream CreateDesk(JalsaLix.ApiContracts.Desk_Api request) {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateDesk);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null); }
            // Unlike GetDesks, a caller without write level gets an explicit IsError message here
            // instead of a null result.
            if (!RequireWriteLevel()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "You do not have permission to create tables." }); }
            if (request == null) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "Request is required." }); }

            Stream response = new StandardDataDb.DbScope(null, false).RunBodyTransaction(dbScope => {
                // A positive desk_nr is used as the desk number. For example, 12 gives nr 12. A
                // zero or negative desk_nr takes the constructor that receives the scope, so the
                // number is left to that constructor.
                StandardDataDb.Entities.Desks d = request.desk_nr > 0
                    ? new StandardDataDb.Entities.Desks() { nr = request.desk_nr }
                    : new StandardDataDb.Entities.Desks(dbScope, true);
                d.descr = request.desk_descr;
                d.location = request.desk_location;
                d.guestsqty = request.desk_guests_qty;
                d.tag = request.desk_tag;
                d.isactive = request.desk_is_active;
                // If Save reports a failure, its message is passed to the client, falling back to
                // "Create failed." when it has none.
                StandardDataDb.Entities.DbRR rrSave = d.Save(dbScope);
                if (rrSave.IsNotOk()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = rrSave.GetMessage() ?? "Create failed." }); }
                // CurrentUser may be null, so the user id is logged as empty in that case rather
                // than throwing.
                OnApiLog(string.Format("Out: {0}: created desk {1} by user {2}", rrApiAuth.GetText(), d.GetId(), CurrentUser?.UserId), false);
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>() { Item = MapDesk(d) });
            }, typeof(ApiPosServer), false, null, (ex) => {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "Create failed." });
            });
            return response;
        }

        /// <summary>
        /// Replaces every editable field of an existing desk with the DTO values and returns the
        /// updated desk.
        /// </summary>
        public Stream UpdateDesk(JalsaLix.ApiContracts.Desk_Api request) {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateDesk);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null); }
            if (!RequireWriteLevel()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "You do not have permission to edit tables." }); }
            // An empty Guid is rejected before any database work is done.
            if (request == null || request.desk_id == Guid.Empty) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "A valid table id is required." }); }

            Stream response = new StandardDataDb.DbScope(null, false).RunBodyTransaction(dbScope => {
                // The desk is loaded inside the same transaction that updates it, so the lookup
                // and the write share one scope.
                StandardDataDb.Entities.Desks existing = StandardDataDb.Entities.Desks.Get(dbScope, request.desk_id);
                // An unknown id is reported as an error, unlike DeleteDesk, which treats a missing
                // desk as success.
                if (existing == null) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "Table not found." }); }
                // This is a full replacement, not a patch. Fields left out of the request arrive
                // as their defaults, so desk_nr 0 or a null descr overwrites the stored value.
                existing.nr = request.desk_nr;
                existing.descr = request.desk_descr;
                existing.location = request.desk_location;
                existing.guestsqty = request.desk_guests_qty;
                existing.tag = request.desk_tag;
                existing.isactive = request.desk_is_active;
                // Update is used here instead of Save, since the entity already exists. Its
                // failure message is passed back, with "Update failed." as the fallback.
                StandardDataDb.Entities.DbRR rrSave = existing.Update(dbScope);
                if (rrSave.IsNotOk()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = rrSave.GetMessage() ?? "Update failed." }); }
                OnApiLog(string.Format("Out: {0}: updated desk {1} by user {2}", rrApiAuth.GetText(), existing.GetId(), CurrentUser?.UserId), false);
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>() { Item = MapDesk(existing) });
            }, typeof(ApiPosServer), false, null, (ex) => {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "Update failed." });
            });
            return response;
        }

        /// <summary>
        /// Deletes a desk by id. On success it returns an empty EntityResult_Api with no Item.
        /// </summary>
        public Stream DeleteDesk(JalsaLix.ApiContracts.EntityDeleteRequest_Api request) {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteDesk);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>>(null); }
            if (!RequireWriteLevel()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "You do not have permission to delete tables." }); }
            // A null request and an empty Id get the same message, so the client cannot tell the
            // two apart.
            if (request == null || request.Id == Guid.Empty) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "A valid table id is required." }); }

            Stream response = new StandardDataDb.DbScope(null, false).RunBodyTransaction(dbScope => {
                StandardDataDb.Entities.Desks existing = StandardDataDb.Entities.Desks.Get(dbScope, request.Id);
                // A desk that no longer exists gets the same empty result as a successful delete,
                // with no IsError. Repeating the call for a removed id therefore never reports an
                // error.
                if (existing == null) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>()); }
                StandardDataDb.Entities.DbRR rrDelete = existing.Delete(dbScope);
                // The delete's own failure message is passed through, or "Delete failed." when it
                // has none.
                if (rrDelete.IsNotOk()) { return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = rrDelete.GetMessage() ?? "Delete failed." }); }
                // The id is read from the entity after Delete has run, so the log line still names
                // the removed desk.
                OnApiLog(string.Format("Out: {0}: deleted desk {1} by user {2}", rrApiAuth.GetText(), existing.GetId(), CurrentUser?.UserId), false);
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api>());
            }, typeof(ApiPosServer), false, null, (ex) => {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Desk_Api> { IsError = true, Message = "Delete failed." });
            });
            return response;
        }

        // ---- Articles (Inventory) -----------------------------------------

        private static JalsaLix.ApiContracts.Article_Api MapArticle(StandardDataDb.Entities.Articles a) => new JalsaLix.ApiContracts.Article_Api {
            article_id = a.GetId(),
            article_name = a.name,
            article_display_name = a.displayname,
            article_barcode = a.barcode,
            article_plu = a.plu,
            article_type = a.type,
            article_group_id = a.group?.GetId() ?? Guid.Empty,
            article_group_name = a.group?.name,
            article_department_id = a.department?.GetId() ?? Guid.Empty,
            article_department_name = a.department?.name,
            article_is_active = a.isactive,
            article_is_stock = a.isstock,
            article_display_weight = a.displayweight,
            article_created = a.created.UtcToUnixTime(),
            article_modified = a.modified.UtcToUnixTime(),
        };

        /// <summary>
        /// Checks and loads the group and department named by an article request. It returns false
        /// with a message for the client on the first problem found.
        /// </summary>
        private static bool ResolveGroupDept(StandardDataDb.DbScope dbScope, JalsaLix.ApiContracts.Article_Api request,
            out StandardDataDb.Entities.Groups group, out StandardDataDb.Entities.Departments department, out string error) {
            // The out parameters must be assigned on every return path, so they are cleared first.
            // A false result therefore always comes with a null group and department.
            group = null; department = null; error = null;
            // Both ids are checked for emptiness before any lookup, so a request missing either id
            // causes no database query.
            if (request.article_group_id == Guid.Empty) { error = "Please choose a group."; return false; }
            if (request.article_department_id == Guid.Empty) { error = "Please choose a department."; return false; }
            // The group is loaded first. If it is not found, the department is never looked up and
            // is left null.
            group = StandardDataDb.Entities.Groups.Get(dbScope, request.article_group_id);
            if (group == null) { error = "Selected group not found."; return false; }
            department = StandardDataDb.Entities.Departments.Get(dbScope, request.article_department_id);
            if (department == null) { error = "Selected department not found."; return false; }
            // Reaching this line means both entities were found and error is still null.
            return true;
        }
    }
}
