/*
 * Builds a customer detail report from receipts of type 0 or 1 with status 255 or 16 that have a
 * customer, narrowed by the selected filters, and turns each receipt into a flat OrderSum row
 * bound to an embedded RDLC layout. GenerateData empties the shared OrderSums list before the base
 * generation runs, and GenerateDataPage fills it one page at a time. GetDataTotalCount and the
 * paged ListData both build their filters through PrepareCriteria, so the count and the pages
 * match the same receipts. The rows can also be exported to, and restored from, JSON sections
 * instead of being queried.
 */
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Reporting.WinForms;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using NHibernate.Linq;
using static StandardDataDb.Entities.ReportFilters;

namespace ReportDb.ReportsUI
{
    /// <summary>
    /// Rapport des détails sur les clients en fonction des critères sélectionnés
    /// </summary>
    public class CustomerDetailReport : BaseReportUI
    {
        /// <summary>
        /// The same name is written on export and matched on import, so changing it stops earlier
        /// exported sections from being read back.
        /// </summary>
        const string OrderSumsSectionName = "OrderSums";
        /// <summary>
        /// This one instance is bound as "ordersDS" and is only cleared or filled in place, so the
        /// data source always sees the current rows.
        /// </summary>
        private readonly List<OrderSum> OrderSums = new List<OrderSum>();

        public CustomerDetailReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp)
          : base(report, reportFilters, lp)
        {
        }

        public override string ReportEmbeddedResource { get { return "ReportDb.rdl.CustomerDetailReport.rdlc"; } }
        public override bool IsFullPreviewAvailable { get { return true; } }
        public override bool IsReceiptPreviewAvailable { get { return false; } }

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            // Base setup runs first. Then "reportDS" exposes this report object as a one-row
            // source so the layout can read its members, and "ordersDS" supplies one row per
            // receipt.
            lp = base.SetLocalReport(lp, setLocalInstance);

            // setting the datasource of record type 
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<CustomerDetailReport>() { this }));
            // setting the datasource of order sums type 
            lp.DataSources.Add(new ReportDataSource("ordersDS", OrderSums));

            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes => new List<ReportFilterType>(new[]
        {
            ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Customer, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal
        });

        /// <summary>
        /// Rows are cleared before the base generation so that running the report again does not
        /// add duplicate rows; any exception is logged and reported as false.
        /// </summary>
        protected override bool GenerateData()
        {
            try
            {
                OrderSums.Clear();

                return base.GenerateData();
            }
            catch (Exception exc)
            {
                exc.Ex(typeof(CustomerDetailReport), false, false); return false;
            }
        }

        /// <summary>
        /// Rapport adapté selon les critères
        /// </summary>
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            // ListData returns null when the query fails and an empty list past the last page, so
            // a null result gives -1 and otherwise the row count is returned.
            var receipts = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);

            // 14.08.2019: dans tous les cas il faut arreter la génération, car on a pas encore traité
            //  une page entière => donc la prochaine page devrait contenir les mêmes lignes
            if (receipts.IsNOE()) return receipts == null ? -1 : receipts.Count;

            foreach (var row in receipts)
            {
                // Each receipt adds at most one row. A receipt whose row cannot be built is
                // skipped, yet it is still counted in the returned page size.
                Generate_Receipt(row);
            }
            return receipts.Count;
        }

        private void Generate_Receipt(Receipts receipt)
        {
            try
            {
                // An exception while building the row is only logged, so one bad receipt leaves
                // the rest of the page intact.
                var orderSum = new OrderSum(receipt);

                OrderSums.Add(orderSum);
            }
            catch (Exception exc)
            {
                exc.Ex(typeof(CustomerDetailReport), false, false);
            }
        }

        /// <summary>
        /// Adds every filter to the given query and returns the same instance, so it serves both
        /// the live count query and the detached id subquery.
        /// </summary>
        private IQueryOver<Receipts, Receipts> PrepareCriteria(ISession isess, IQueryOver<Receipts, Receipts> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
        {
            Clockins As_clockin = null;
            // The clockin alias is needed by the end-of-day and user filters below.
            cri.JoinAlias(r => r.clockin, () => As_clockin);
            cri.Where(r => (r.type == 0 || r.type == 1) && (r.status == 255 || r.status == 16));

            cri.Where(r => r.customer != null);

            // Each single-entity filter is optional, and a null argument adds no condition.
            if (eod != null)
                cri.Where(r => As_clockin.eod == eod);
            if (clockin != null)
                cri.Where(r => r.clockin == clockin);
            if (cashup != null)
                cri.Where(r => r.cashup == cashup);
            // Both bounds are converted to UTC and passed through DateHelper, giving a half-open
            // range: the start is inclusive and the end is exclusive.
            if (fromDay != null)
                cri.Where(r => r.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
            if (toDay != null)
                cri.Where(r => r.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));

            Sessions As_session = null;
            // The session join is always added because the revenue-center and cash-register
            // filters go through the session's cash register.
            cri.JoinAlias(r => r.session, () => As_session);

            var revCenters = GetRevCenters();
            // Each list filter applies only when its list has entries, and all applied filters
            // combine with AND.
            if (revCenters.IsNotNOE())
                cri.JoinQueryOver(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revCenters);

            var cashregisters = GetCashRegisters();
            if (cashregisters.IsNotNOE())
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregisters);
            var users = GetUsers();
            if (users.IsNotNOE())
                cri.WhereRestrictionOn(s => As_clockin.user).IsIn(users);

            var openUsers = GetOpenUsers();
            if (openUsers.IsNotNOE())
            {
                Sessions As_createsession = null;
                // The creating session is joined only for this filter, so receipts match on the
                // user who opened them rather than the clockin user.
                cri.JoinAlias(r => r.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUsers);
            }

            var customers = GetCustomers();
            if (customers.IsNotNOE())
            {
                cri.WhereRestrictionOn(r => r.customer).IsIn(customers);
            }


            return cri;
        }

        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Uses the same criteria as the pages, and a failed query yields -1.
            return new DbScope().RunBodyTransaction(dbs =>
            {
                return PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate).RowCount();
            }, typeof(CustomerDetailReport), false, null, ex => -1);
        }

        /// <summary>
        /// Pages in two steps: a subquery selects one page of ids ordered by idx, then the receipts
        /// with those ids are loaded. Paging on ids keeps fetched collections from multiplying rows
        /// inside the page. Example: pageindex 2 with pagesize 50 skips 100 ids and takes the next
        /// 50.
        /// </summary>
        private IList<Receipts> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction(dbs =>
            {
                var detachedIdQuery = DbScope.DetachedQueryOver<Receipts>().Select(r => r.id);

                PrepareCriteria(dbs.NhSession, detachedIdQuery, eod, clockin, cashup, fromDate, toDate);

                detachedIdQuery.OrderBy(r => r.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);

                // a new query
                var query = dbs.QueryOver<Receipts>(QueryTimeoutSeconds)
                    .WithSubquery.WhereProperty(r => r.id).In(detachedIdQuery);

                // two statements to fetch
                var queryFetch = query.Clone();
                // The clones become futures that run together when the first one is enumerated.
                // The item and payment results are never read directly; they load those
                // collections onto the same receipts.
                var queryFetchRItems = query.Clone();

                // 1) fetch main statement, 2) fetch query with fetch mode set
                var receiptsFuture = queryFetch.Fetch(
                    SelectMode.Fetch,
                    r => r.clockin,
                    r => r.clockin.user,
                    r => r.clockin.eod,
                    r => r.customer,
                    r => r.desk,
                    r => r.createsession,
                    r => r.createsession.user)
                        .OrderBy(r => r.idx).Asc.Future<Receipts>();


                // Items are loaded together with their article, parent item, child items and
                // delete code, as the rows and previews need them.
                queryFetchRItems.Fetch(
                    SelectMode.Fetch,
                    r => r.ritems,
                    r => r.ritems.First().article,
                    r => r.ritems.First().parentritem,
                    r => r.ritems.First().childritems,
                    r => r.ritems.First().deletecode)
                        .Future<Receipts>();

                // separate statement for single rpayments (cannot have multiple that are fetched)
                var queryFetchRPayments = query.Clone();
                queryFetchRPayments.Fetch(
                    SelectMode.Fetch,
                    r => r.rpayments,
                    r => r.rpayments.First().customer)
                    .Future<Receipts>();

                // finally a future docs enumerable: Unique Result Transformer is automatic when fetching only first collection mode
                var receipts = receiptsFuture.ToList<Receipts>();
                // ToList runs all pending futures, and the idx ordering keeps the rows in page
                // order.
                return receipts;
            }, typeof(CustomerDetailReport), false, null, ex =>
            {
                // The failure is stored for the caller, and the null return makes GenerateDataPage
                // return -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        /// <summary>
        /// Only the per-receipt rows are exported, not the report object itself.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>
            {
                CreateJsonSection(OrderSumsSectionName, OrderSums),
            };
        }

        /// <summary>
        /// Returns false only for a null or empty list, and true otherwise, even when no section
        /// matches.
        /// </summary>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (reportSections.IsNOE())
                return false;

            // máme zpracovat sekci s daty, mohou mít dvě různé formáty dat, v JSON nebo JSON+Gzip+Base64
            foreach (var itemsSection in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                // Sections in other raw formats are ignored. A matching section replaces the
                // current rows, so if the name appears twice the last section wins.
                if (itemsSection.Name == OrderSumsSectionName)
                {
                    OrderSums.Clear();

                    var items = DeserializeJsonSection<List<OrderSum>>(itemsSection);
                    if (items.IsNotNOE())
                    {
                        OrderSums.AddRange(items);
                    }
                }
            }

            return true;
        }

        // cannot use a temporary object because reporting is dynamically accessing members through reflection
        public class OrderSum
        {
            /// <summary>
            /// The parameterless constructor allows JSON deserialization on import.
            /// </summary>
            public OrderSum() { }

            public OrderSum(Receipts receipt)
            {
                receipt_type = receipt.type;
                receipt_TypeDisplay = receipt.TypeDisplay;
                // Falls back to the modified time when the receipt was never finalized and
                // converts to local time; a missing finalized number becomes 0.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_finalizednr = receipt.finalizednr ?? 0;
                receipt_id = receipt.id;
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_EodNr = receipt.eodnr;
                receipt_CustomerId = receipt.CustomerId;
                receipt_CustomerName = receipt.DeliveryCustomerName;
                receipt_UserName = receipt.ClockinUserReportName;
                receipt_DeskAndSeatName = receipt.DeskAndSeatName;
                receipt_total_brutto = receipt.total_brutto;
                receipt_total_discount_brutto = receipt.total_discount_brutto;
                receipt_ri_total_qty = (decimal)receipt.ri_total_qty;
                // The text rendering of the receipt is trimmed for display.
                receipt_Preview = Print2String.Receipt2String(receipt, LType.NONE).Trim();
            }

            /// <summary>
            /// The layout fields and the exported JSON refer to these property names, so renaming
            /// one breaks both the bindings and earlier exports.
            /// </summary>
            public int receipt_type { get; set; }
            public string receipt_TypeDisplay { get; set; }
            public DateTime receipt_finalized { get; set; }
            public int receipt_finalizednr { get; set; }
            public Guid receipt_id { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public int receipt_EodNr { get; set; }
            public Guid? receipt_CustomerId { get; set; }
            public string receipt_CustomerName { get; set; }
            public string receipt_UserName { get; set; }
            public string receipt_DeskAndSeatName { get; set; }
            public decimal receipt_total_brutto { get; set; }
            public decimal receipt_total_discount_brutto { get; set; }
            public decimal receipt_ri_total_qty { get; set; }
            public string receipt_Preview { get; set; }
        }
    }
}
