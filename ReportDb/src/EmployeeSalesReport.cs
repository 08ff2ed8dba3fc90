/*
 * Builds a per-employee sales summary: finished or voided purchase and refund receipts that match
 * the active filters are read page by page and folded into one UserSum per clock-in user, and
 * those sums are then bound to the local report. GenerateData clears the sums and hands off to the
 * base implementation; GenerateDataPage pulls one page through ListData and applies each receipt
 * with Generate_Receipt. ListData and GetDataTotalCount share PrepareCriteria, so the count and
 * the pages use the same filters. The UserSums dictionary is the shared state: generation or JSON
 * import fills it, and SetLocalReport and JSON export read it.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using ReportDb.ReportsUI;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ReportDb.ReportsUI
{
    public class EmployeeSalesReport : BaseReportUI
    {
        /// <summary>
        /// Running gross totals for one clock-in user, built up receipt by receipt.
        /// </summary>
        public class UserSum
        {
            public UserSum() { }
            /// <summary>
            /// Only the id and display name come from the user; every counter and total starts at
            /// zero.
            /// </summary>
            public UserSum(Users user) { this.user_id = user.id; this.user_name = user.ReportName; }
            public Guid user_id { get; set; }
            public string user_name { get; set; }
            public int total_guests_count { get; set; }
            public int total_receipts_count { get; set; }
            public decimal total_void_brutto { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_cash_brutto { get; set; }
            public decimal total_change_brutto { get; set; }
            public decimal total_tip_brutto { get; set; }

            /// <summary>
            /// Worked out on each read, so it always matches the two stored totals, e.g.
            /// total_brutto 100 and total_discount_brutto 15 give 85.
            /// </summary>
            public decimal total_nodiscount_brutto { get { return this.total_brutto - this.total_discount_brutto; } }
        }

        private const String UserSumsSectionName = "UserSums";
        /// <summary>
        /// Keyed by the receipt's ClockinUserId. The reference never changes, but its contents are
        /// cleared on each generation and on import of a UserSums section.
        /// </summary>
        private readonly Dictionary<Guid, UserSum> UserSums = new Dictionary<Guid, UserSum>() { };

        public EmployeeSalesReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp) { }
        public override String ReportEmbeddedResource { get { return "ReportDb.rdl.EmployeeSalesReport.rdlc"; } }
        public override Boolean IsFullPreviewAvailable { get { return true; } }
        public override Boolean IsReceiptPreviewAvailable { get { return false; } }
        public override LocalReport SetLocalReport(LocalReport lp, Boolean setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // The report object becomes a one-row "reportDS" so the layout can bind to its own
            // properties. "usersDS" gets a list copied from the dictionary at this moment, so sums
            // added later do not reach this data source.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<EmployeeSalesReport>() { this }));
            lp.DataSources.Add(new ReportDataSource("usersDS", this.UserSums.Values.ToList()));
            return lp;
        }
        public static List<ReportFilterType> SupportedFilterTypes
        {
            get
            {
                return new List<ReportFilterType>()
                { ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal };
            }
        }
        /// <summary>
        /// The clear comes first so that running the report again starts from zero instead of
        /// adding to earlier totals. Any exception is logged and reported as false.
        /// </summary>
        protected override Boolean GenerateData()
        {
            try
            {
                this.UserSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(EmployeeSalesReport), false); return false; }
        }
        /// <summary>
        /// Returns -1 when ListData failed and returned null, 0 for an empty page, and otherwise
        /// the number of receipts applied.
        /// </summary>
        protected override Int32 GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, Int32 pageindex, Int32 pagesize)
        {
            var receipts = this.ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
            if (receipts.IsNOE())
            {
                return receipts is not null ? receipts.Count : -1;
            }

            foreach (var receipt in receipts)
            {
                this.Generate_Receipt(receipt);
            }
            return receipts.Count;
        }
        private void Generate_Receipt(Receipts receipt)
        {
            try
            {
                //user
                UserSum user;
                // The first receipt of a user creates its entry. This depends on clockin.user
                // being loaded, which ListData fetches eagerly.
                if (!this.UserSums.TryGetValue(receipt.ClockinUserId, out user))
                {
                    user = new UserSum(receipt.clockin.user);
                    this.UserSums.Add(receipt.ClockinUserId, user);
                }

                // A voided receipt adds only its void amount. It counts toward neither guests,
                // receipts nor the gross totals.
                if (receipt.IsVoidedStatus)
                {
                    //void
                    user.total_void_brutto += receipt.ri_total_void_brutto;
                }
                else
                {
                    //guests & receipts
                    user.total_guests_count += receipt.GuestQtyEffective;
                    user.total_receipts_count += 1;

                    //totals
                    user.total_brutto += receipt.total_brutto;
                    user.total_discount_brutto += receipt.total_discount_brutto;
                    // A receipt that is not voided still adds the voided amount of its own items.
                    user.total_void_brutto += receipt.ri_total_void_brutto;

                    if (receipt.rpayments.IsInit())
                    {
                        //cash
                        var cash = receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeCash);
                        // Only active cash payments count, summed on base_brutto.
                        user.total_cash_brutto += cash.Sum(p => p.base_brutto);
                    }


                    user.total_change_brutto += receipt.total_change_brutto;
                    user.total_tip_brutto += receipt.rp_tip_brutto;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(EmployeeSalesReport), false); }
        }

        /// <summary>
        /// Adds every filter to cri and returns that same object. It serves both the count query
        /// and the detached paging subquery, so a change here affects both.
        /// </summary>
        private NHibernate.IQueryOver<Receipts, Receipts> PrepareCriteria(NHibernate.ISession isess, NHibernate.IQueryOver<Receipts, Receipts> cri, Eods? eod, Clockins? clockin, Cashups? cashup, DateTime? fromDay, DateTime? toDay)
        {
            Clockins As_clockin = null;
            // The clockin alias is joined before the filters because the eod and user filters
            // below refer to it.
            cri.JoinAlias(r => r.clockin, () => As_clockin);

            //receipt type & status
            cri.Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund) && (r.status == (int)Receipts.ReceiptStatus.Finished || r.status == (int)Receipts.ReceiptStatus.Voided));

            if (eod is not null)
            {
                //eod
                cri.Where(r => As_clockin.eod == eod);
            }
            if (clockin is not null)
            {
                //clockin
                cri.Where(r => r.clockin == clockin);
            }
            if (cashup is not null)
            {
                //cashup
                cri.Where(r => r.cashup == cashup);
            }

            // The lower bound is inclusive and the upper bound exclusive, both converted to UTC.
            // For example, from 1 June to 2 June takes in receipts finalized on 1 June.
            if (fromDay.HasValue)
            {
                //from
                cri.Where(r => r.finalized >= fromDay.Value.ToUniversalTime().ValidateSqlMin());
            }
            if (toDay.HasValue)
            {
                //to
                cri.Where(r => r.finalized < toDay.Value.ToUniversalTime().ValidateSqlMax());
            }


            Sessions As_session = null;
            // An inner join by NHibernate's default, so receipts without a session are left out.
            // The alias is needed for the revenue-center and register filters.
            cri.JoinAlias(r => r.session, () => As_session);

            //rev center
            var revcenters = GetRevCenters();
            if (revcenters.IsNOE() == false)
            {
                // Goes through the session's cash register to filter on its revenue center.
                cri.JoinQueryOver(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
            }

            //register
            var cregs = GetCashRegisters();
            if (cregs.IsNOE() == false)
            {
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cregs);
            }

            //user
            var users = GetUsers();
            if (users.IsNOE() == false)
            {
                cri.WhereRestrictionOn(s => As_clockin.user).IsIn(users);
            }

            //user opened
            var ouser = GetOpenUsers();
            // The createsession join is added only while this filter is set. It narrows the result
            // to sessions whose creating user is in the list.
            if (ouser.IsNOE() == false)
            {
                Sessions As_createsession = null;
                cri.JoinAlias(r => r.createsession, () => As_createsession);

                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(ouser);
            }
            return cri;
        }
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Counts with the same criteria and returns -1 if the transaction throws.
            return new DbScope().RunBodyTransaction<Int32>(dbs => PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(this.QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate).RowCount(), typeof(EmployeeSalesReport), false, null, (ex) => -1);
        }

        private IList<Receipts> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, Int32 pageindex, Int32 pagesize)
        {
            // On failure this records the exception, sets IsFailure and returns null, which
            // GenerateDataPage turns into -1.
            return new DbScope().RunBodyTransaction<IList<Receipts>>(dbs =>
            {
                var detach = DbScope.DetachedQueryOver<Receipts>();
                this.PrepareCriteria(dbs.NhSession, detach, eod, clockin, cashup, fromDate, toDate);
                // Pages over receipt ids ordered by idx, e.g. pageindex 2 with pagesize 500 skips
                // 1000 and takes 500. Paging on ids keeps page sizes in receipts, because the
                // payment fetch below returns one row per payment.
                detach.Select(r => r.id).OrderBy(r => r.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);


                // DistinctRootEntity merges the repeated rows from the rpayments fetch into one
                // receipt each, and the result is sorted by idx again.
                return dbs.QueryOver<Receipts>(this.QueryTimeoutSeconds).WithSubquery.WhereProperty(r => r.id).In(detach).Fetch(SelectMode.Fetch, r => r.clockin).Fetch(SelectMode.Fetch, r => r.clockin.user).Fetch(SelectMode.Fetch, r => r.rpayments).TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity).OrderBy(r => r.idx).Asc.List();
            }, typeof(EmployeeSalesReport), false, null, (ex) => { this.FailureException = ex; this.IsFailure = true; return null; });
        }

        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Exports the whole dictionary, keys included, as a single section, so import can
            // rebuild it as is.
            return new List<ReportSection>()
            {
                CreateJsonSection(UserSumsSectionName, this.UserSums)
            };
        }
        public override Boolean ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // Returns false only for a null or empty section list. Otherwise it returns true, even
            // when no section matched.
            if (reportSections.IsNOE())
            {
                return false;
            }
            // Only sections in JSON or gzip JSON format are read.
            foreach (var rsec in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (rsec.Name == UserSumsSectionName)
                {
                    // Each matching section replaces the sums, so when there are duplicates the
                    // last one wins. A section that deserializes to null leaves the sums empty.
                    this.UserSums.Clear();
                    var qtys = DeserializeJsonSection<Dictionary<Guid, UserSum>>(rsec);
                    if (qtys is not null)
                    {
                        foreach (var item in qtys)
                        {
                            this.UserSums[item.Key] = item.Value;
                        }
                    }
                }
            }
            return true;
        }
    }
}
