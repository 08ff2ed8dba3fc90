/*
 * Returns a paged, read-only list of discount records as JSON and converts each stored discount
 * into its API form. GetDiscounts checks the caller against the POS group and the GetDiscounts
 * endpoint and logs the request. It then runs the list query inside a read-uncommitted
 * transaction, passing MapDiscount in to convert each row. A refused caller and a thrown exception
 * both produce a null JSON body rather than an error object. Nothing in this part writes to the
 * database.
 */
using Devices;
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using Krypton.Toolkit;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using static Krypton.Toolkit.KryptonForm;
using System.Drawing.Printing;
using System.Windows.Forms;
using static NHibernate.Criterion.MatchMode;
using System.Text.Json;
using DataDb.Api;
using ReportDb;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using DataDb;
using ePOS.Api;
using Newtonsoft.Json.Linq;
using Microsoft.ServiceBus;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // ---------------------------------------------------------------------
        // Discount mapping
        // ---------------------------------------------------------------------

        static Discount_Api MapDiscount(Discounts d)
        {
            // spName is computed but never read; the name sent to the client comes from
            // SecProfileName.
            var spName = d.secprofile?.name;

            // discount_type_name casts the stored integer to Discounts.DiscountType and passes the
            // enum name through SpaceULcase. A stored value with no matching enum member turns
            // into its number as text, so 7 becomes "7". The profile id is sent only when
            // secprofile.IsInit() is true and is null otherwise.
            return new Discount_Api
            {
                discount_id = d.GetId(),
                discount_name = d.name,
                discount_descr = d.descr,
                discount_type = d.type,
                discount_type_name = ((Discounts.DiscountType)d.type).ToString().SpaceULcase(),
                discount_value = d.value,
                discount_is_active = d.isactive,
                discount_display_weight = d.displayweight,

                discount_secprofile_id = d.secprofile.IsInit() ? d.secprofile.GetId() : (Guid?)null,
                discount_secprofile_name = d.SecProfileName,

                discount_receiptname = d.receiptname,
                discount_minvalue = d.minvalue,
                discount_maxvalue = d.maxvalue,
                discount_is_items = d.isitems,
                discount_is_receipt = d.isreceipt,
                discount_is_comment = d.iscomment,
                discount_is_print_comment = d.isprintcomment,
                discount_is_print_name = d.isprintname,
                discount_is_ask_customer = d.isaskcustomer,
                discount_is_customer_required = d.iscustomerrequired,
                discount_vipcard = d.vipcard,
                discount_vipcard_required = d.vipcard_required,
            };
        }

        /// <summary>
        /// Read-only, paged list of the discount reasons (the Discounts master table).
        /// </summary>
        public Stream GetDiscounts(EntityListRequest_Api request)
        {
            // CheckUser uses this group and endpoint pair to decide whether the current operation
            // context may make this call.
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.GetDiscounts;

            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            // The auth result text is logged before the decision is made, so refused calls also
            // show up in the log.
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            // A refusal returns a null body with no message, the same response the exception
            // handler gives.
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<PagedResult_Api<Discount_Api>>(null);

            // With a null body, the default list settings are used instead of rejecting the call.
            var req = request ?? new EntityListRequest_Api();
            // Discounts sort by display weight by default, so the list follows the same configured
            // order used in the back office.
            string sort = EntityListHelper.ResolveSort(
                req.SortBy,
                defaultSort: "displayweight",
                map: new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["discount_name"] = "name",
                    ["discount_display_weight"] = "displayweight",
                });

            var dbs = new DbScope(null, false);

            // Read-uncommitted isolation lets the list read without waiting on other transactions'
            // locks, but it can return rows those transactions have not committed yet.
            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    // maxPageSize is passed as 1000, the same limit the banknote list uses, and
                    // MapDiscount converts each entity on the page.
                    var paged = EntityListHelper.RunList<Discounts, Discount_Api>(
                        dbScope,
                        filter: q =>
                        {
                            // The filtering matches the banknote list: active rows only unless
                            // asked, and a search matches any part of the name.
                            if (!req.IncludeInactive) q.Where(x => x.isactive);
                            // A search made only of spaces counts as blank, so "  " returns the
                            // list without any name filter.
                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                        },
                        sort: sort,
                        sortDesc: req.SortDesc,
                        pageIndex: req.PageIndex,
                        pageSize: req.PageSize,
                        maxPageSize: 1000,
                        map: MapDiscount);

                    // The log shows rows on this page against the total match count, for example
                    // discounts=50/120.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: discounts={paged.Items.Count}/{paged.TotalCount}");

                    return WriteJsonResponse(paged);
                },
                typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
                ex =>
                {
                    // The full exception goes only to the log, and the caller gets a null body
                    // that looks the same as an auth refusal.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<Discount_Api>>(null);
                });
        }
    }
}
