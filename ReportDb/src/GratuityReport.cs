/*
 * Builds a gratuity report that totals, per employee, the manual, automatic and additional
 * gratuity on finished purchase and refund receipts whose rp_tip_brutto is nonzero. ListData and
 * GetDataTotalCount both build their query through PrepareCriteria, so the page contents and the
 * row count follow the same filters. GenerateDataPage adds each listed receipt through
 * Generate_Gratuity into two dictionaries keyed by user id, one for the user who closed the
 * receipt and one for the user who opened it. GenerateData empties both before each run, and the
 * filled dictionaries feed the RDLC data sources, the receipt-width text in Report2String and the
 * JSON export and import.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ReportDb.ReportsUI
{
    public class GratuityReport : BaseReportUI
    {
        public GratuityReport( StandardDataDb.Entities.Reports report, List<ReportFilters> reportFilters,
            LocalReport lp ) : base( report, reportFilters, lp ) { }

        public override string ReportEmbeddedResource => "ReportDb.rdl.GratuityReport.rdlc";
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => true;

        /// <summary>
        /// When _report is null these flags fall back to their defaults: the closed-by section is
        /// shown by default and the opened-by section is hidden.
        /// </summary>
        public bool ShowEmplWhoClosed_A4 => _report?.appsetts.GetBool( "rset_show_empl_who_closed_a4_format", true ) ?? true;
        public bool ShowEmplWhoClosed_Receipt => _report?.appsetts.GetBool( "rset_show_empl_who_closed_receipt_format", true ) ?? true;
        public bool ShowEmplWhoOpened_A4 => _report?.appsetts.GetBool( "rset_show_empl_who_opened_a4_format", false ) ?? false;
        public bool ShowEmplWhoOpened_Receipt => _report?.appsetts.GetBool( "rset_show_empl_who_opened_receipt_format", false ) ?? false;

        /// <summary>
        /// The base data sources are added first. "reportDS" wraps this instance in a one-item list
        /// so the RDLC can bind to its properties. ToList copies the dictionary values present at
        /// this call, so totals added afterwards do not reach the report.
        /// </summary>
        public override LocalReport SetLocalReport( LocalReport lp, bool setLocalInstance = true ) {
            lp = base.SetLocalReport( lp, setLocalInstance );
            lp.DataSources.Add( new ReportDataSource( "reportDS", new List<GratuityReport> { this } ) );
            lp.DataSources.Add( new ReportDataSource( "usersclosedDS", UserClosedSums.Values.ToList() ) );
            lp.DataSources.Add( new ReportDataSource( "usersopenedDS", UserOpenedSums.Values.ToList() ) );
            return lp;
        }

        /// <summary>
        /// A new list is built on every access, so callers can change it without affecting later
        /// reads.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes =>
            new List<ReportFilters.ReportFilterType> { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };



        /// <summary>
        /// Both dictionaries are cleared before the base run, so a second generation does not add
        /// onto the previous totals. Any exception is logged through Ex and reported as false.
        /// </summary>
        protected override bool GenerateData() {
            try {
                UserClosedSums.Clear();
                UserOpenedSums.Clear();

                return base.GenerateData();
            }
            catch ( Exception ex ) {
                ex.Ex( typeof( GratuityReport ) );

                return false;
            }
        }

        /// <summary>
        /// A null list, which ListData returns after a database failure, yields -1. An empty list
        /// yields 0. Otherwise every receipt is added to the totals and the page size actually read
        /// is returned.
        /// </summary>
        protected override int GenerateDataPage( Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize ) {
            var receipts = ListData( eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize );
            if ( receipts.IsNOE() )
                return ( receipts != null ) ? receipts.Count : -1;

            foreach ( var r in receipts ) {
                Generate_Gratuity( r );
            }

            return receipts.Count;
        }

        /// <summary>
        /// Each receipt is counted twice: under the clocked-in user who closed it and under the
        /// user of the session that created it. One person can therefore appear in both tables for
        /// the same receipt. Exceptions are logged and the receipt is skipped without stopping the
        /// page.
        /// </summary>
        void Generate_Gratuity( Receipts receipt ) {
            try {
                // closed by
                if ( !UserClosedSums.TryGetValue( receipt.ClockinUserId, out var users ) ) {
                    // ListData fetches clockin.user and createsession.user in the same query, so
                    // these navigations are already loaded with the page.
                    users = new UserSum( receipt.clockin.user );
                    UserClosedSums.Add( receipt.ClockinUserId, users );
                }
                users.total_tip_brutto += receipt.tip_brutto;
                users.total_charge_brutto += receipt.charge_brutto;
                // The additional gratuity is the part of rp_tip_brutto above
                // total_gratuity_brutto. For example, 12.00 against 10.00 adds 2.00. A negative
                // difference, as on a refund, lowers the total.
                users.total_addl_gratuity_brutto += receipt.rp_tip_brutto - receipt.total_gratuity_brutto;

                // opened by
                if ( !UserOpenedSums.TryGetValue( receipt.CreatedUserId, out var usero ) ) {
                    usero = new UserSum( receipt.createsession.user );
                    UserOpenedSums.Add( receipt.CreatedUserId, usero );
                }
                usero.total_tip_brutto += receipt.tip_brutto;
                usero.total_charge_brutto += receipt.charge_brutto;
                usero.total_addl_gratuity_brutto += receipt.rp_tip_brutto - receipt.total_gratuity_brutto;
            }
            catch ( Exception x ) {
				x.Ex( typeof( GratuityReport ) );
			}

        }

        /// <summary>
        /// Wraps the base header and footer around up to two sections, each sorted by user name.
        /// Labels are left-padded to 20 characters and amounts are right-aligned in 22 with two
        /// decimals, so 12.5 prints as "12.50" at the right edge. Returns null if anything throws.
        /// </summary>
        public override string Report2String( LType ltype ) {
            try {
                var ret = new StringBuilder();

                ret.Append( base.Report2String( ltype ) );


                if ( ShowEmplWhoClosed_Receipt ) {
                    ret.Append( Print2String.GenTextB( "Employees who CLOSED order:\n", ltype, true ) );
                    ret.Append( "==========================================\n" );

                    foreach ( var uk in from u in UserClosedSums.Values
                                        orderby u.user_name
                                        select u ) {
                        ret.AppendFormat( "{0}:\n", uk.user_name );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Manual Gratuity:", uk.total_tip_brutto );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Auto Gratuity:", uk.total_charge_brutto );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Addl Gratuity:", uk.total_addl_gratuity_brutto );
                        // TOTAL is the sum of the three lines above it, computed by
                        // UserSum.total_all_gratuity_brutto.
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", $"   TOTAL:", uk.total_all_gratuity_brutto );

                        ret.Append( "\n" );
                    }
                    ret.Append( "\n\n" );
                }


                if ( ShowEmplWhoOpened_Receipt ) {
                    ret.Append( Print2String.GenTextB( "Employees who OPENED order:\n", ltype, true ) );
                    ret.Append( "==========================================\n" );

                    foreach ( var uk in from u in UserOpenedSums.Values
                                        orderby u.user_name
                                        select u ) {
                        ret.AppendFormat( "{0}:\n", uk.user_name );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Manual Gratuity:", uk.total_tip_brutto );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Auto Gratuity:", uk.total_charge_brutto );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", "   Addl Gratuity:", uk.total_addl_gratuity_brutto );
                        ret.AppendFormat( "{0,-20}{1,22:0.00}\n", $"   TOTAL:", uk.total_all_gratuity_brutto );

                        ret.Append( "\n" );
                    }
                    ret.Append( "\n\n" );
                }

                ret.Append( base.Report2String_End( ltype ) );

                return ret.ToString();
            }
            catch ( Exception ex ) {
                ex.Ex( typeof( GratuityReport ) );
            }

            return null;
        }

        #region Data

        /// <summary>
        /// Always restricts the query to finished purchases and refunds with a nonzero
        /// rp_tip_brutto. Each optional filter adds a condition only when its argument is non-null
        /// or its list is non-empty. The conditions combine with AND. The date range includes
        /// fromDay and excludes toDay, and both bounds are converted to UTC and passed through
        /// ValidateSqlMin and ValidateSqlMax.
        /// </summary>
        NHibernate.IQueryOver<Receipts, Receipts> PrepareCriteria( NHibernate.ISession isess, NHibernate.IQueryOver<Receipts, Receipts> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay, DateTime? fromTime, DateTime? toTime ) {
            Clockins As_clockin = null;
            cri.JoinAlias( ( Receipts r ) => r.clockin, () => As_clockin );

            cri.Where( r => ( r.type == (int)Receipts.ReceiptType.Purchase
                       || r.type == (int)Receipts.ReceiptType.Refund )
                       && r.status == (int)Receipts.ReceiptStatus.Finished
                       && r.rp_tip_brutto != 0
                      );

            if ( eod != null ) {
                _ = cri.Where( r => As_clockin.eod == eod );
            }
            if ( clockin != null ) {
                _ = cri.Where( r => r.clockin == clockin );
            }
            if ( cashup != null ) {
                _ = cri.Where( r => r.cashup == cashup );
            }
            if ( fromDay.HasValue ) {
                _ = cri.Where( r => r.finalized >= fromDay.Value.ToUniversalTime().ValidateSqlMin() );
            }
            if ( toDay.HasValue ) {
                _ = cri.Where( r => r.finalized < toDay.Value.ToUniversalTime().ValidateSqlMax() );
            }
            // The time of day is compared in UTC as well. A window whose from is later than its
            // to wraps past midnight, so a receipt matches after from OR before to.
            var fromTimeUTC = fromTime.ToUniversalTime();
            var toTimeUTC = toTime.ToUniversalTime();
            // Only hours and minutes are compared, so seconds are ignored. With a UTC window of
            // 22:00 to 02:00, a receipt at 23:15 matches the first part, one at 01:30 matches the
            // second, and one at 12:00 matches neither.
            if ( fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay ) {
                _ = cri.Where( r => ( r.finalized.Value.Hour > fromTimeUTC.Value.Hour || r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute )
                    || ( r.finalized.Value.Hour < toTimeUTC.Value.Hour || r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute ) );
            }
            else {
                // A non-wrapping window uses two separate conditions that must both hold. With
                // 09:00 to 17:00, 16:59 matches and 17:00 does not. If from and to are equal, both
                // conditions cannot be true at once, so no rows are returned.
                if ( fromTimeUTC.HasValue ) {
                    _ = cri.Where( r => r.finalized.Value.Hour > fromTimeUTC.Value.Hour || r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute );
                }
                if ( toTimeUTC.HasValue ) {
                    _ = cri.Where( r => r.finalized.Value.Hour < toTimeUTC.Value.Hour || r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute );
                }
            }

            Sessions As_session = null;
            cri.JoinAlias( ( Receipts r ) => r.session, () => As_session );

            // Revenue centers are matched through the receipt's session and its cash register,
            // which needs the session alias joined just above.
            var revCenters = GetRevCenters();
            if ( !revCenters.IsNOE() ) {
                _ = cri.JoinQueryOver( s => As_session.cashregister ).WhereRestrictionOn( c => c.revcenter ).IsIn( revCenters );
            }

            var cashRegs = GetCashRegisters();
            if ( !cashRegs.IsNOE() ) {
                _ = cri.WhereRestrictionOn( s => As_session.cashregister ).IsIn( cashRegs );
            }

            // The Employee filter matches the user of the receipt's clockin, which is the same
            // user Generate_Gratuity credits as the closer.
            var closedUsers = GetUsers();
            if ( !closedUsers.IsNOE() ) {
                _ = cri.WhereRestrictionOn( r => As_clockin.user ).IsIn( closedUsers );
            }

            // The create-session join is added only when the opened-by filter is used. ListData
            // fetches createsession separately, so the receipt's opener is loaded either way.
            var openedUsers = GetOpenUsers();
            if ( !openedUsers.IsNOE() ) {
                Sessions As_createsession = null;
                cri.JoinAlias( ( Receipts r ) => r.createsession, () => As_createsession );

                _ = cri.WhereRestrictionOn( r => As_createsession.user ).IsIn( openedUsers );
            }

            return cri;
        }


        /// <summary>
        /// Counts rows with the same criteria that ListData pages through, without ordering or
        /// paging. Any exception yields -1.
        /// </summary>
        protected override int GetDataTotalCount( Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime ) {
            return new DbScope().RunBodyTransaction(
            dbs => PrepareCriteria( dbs.NhSession, dbs.QueryOver<Receipts>( timeoutSeconds: QueryTimeoutSeconds ), eod, clockin, cashup, fromDate, toDate, fromTime, toTime ).RowCount(),

            typeof( GratuityReport ), false, null, ex => -1 );
        }

        /// <summary>
        /// Ordering by idx gives a stable order for paging. Page 2 with size 100 skips 200 rows and
        /// reads rows 200 to 299.
        /// </summary>
        IList<Receipts> ListData( Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize ) {
            return new DbScope().RunBodyTransaction(
            dbs => {
                var crit = PrepareCriteria( dbs.NhSession, dbs.QueryOver<Receipts>( timeoutSeconds: QueryTimeoutSeconds ), eod, clockin, cashup, fromDate, toDate, fromTime, toTime );

                _ = crit
                    .OrderBy( r => r.idx ).Asc
                    .Skip( pageindex * pagesize )
                    .Take( pagesize )
                    ;

                // The fetches load the closing clockin with its user and the creating session with
                // its user in the same query. Generate_Gratuity reads all four.
                return crit
                    .Fetch( SelectMode.Fetch, r => r.clockin )
                    .Fetch( SelectMode.Fetch, r => r.clockin.user )
                    .Fetch( SelectMode.Fetch, r => r.createsession )
                    .Fetch( SelectMode.Fetch, r => r.createsession.user )
                    .List();
            },

            typeof( GratuityReport ), false, null, ex => {
                // The failure is recorded on the report, and the null result makes
                // GenerateDataPage return -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            } );
        }

        #endregion

        #region Sumaries

        /// <summary>
        /// The export and the import both use these names, so sections written by
        /// ExportDataSectionsToJSON are matched again on import.
        /// </summary>
        private const string UserClosedSumsSectionName = "UserClosedSums";
        private const string UserOpenedSumsSectionName = "UserOpenedSums";

        /// <summary>
        /// One row per user in either table. The name is taken from the user's ReportName when the
        /// row is created. The three totals are sums built up receipt by receipt.
        /// </summary>
        public class UserSum
        {
            public UserSum() { }
            public UserSum( StandardDataDb.Entities.Users u ) : this() { this.user_id = u.id; this.user_name = u.ReportName; }

            public Guid user_id { get; set; }
            public string user_name { get; set; }

            public decimal total_tip_brutto { get; set; }
            public decimal total_charge_brutto { get; set; }
            public decimal total_addl_gratuity_brutto { get; set; }
            /// <summary>
            /// Computed on every read and not stored. For example, 5.00 manual plus 10.00 auto plus
            /// 2.00 additional gives 17.00.
            /// </summary>
            public decimal total_all_gratuity_brutto => total_tip_brutto + total_charge_brutto + total_addl_gratuity_brutto;
        }

        /// <summary>
        /// The closed-by table is keyed by the receipt's ClockinUserId and the opened-by table by
        /// its CreatedUserId.
        /// </summary>
        Dictionary<Guid, UserSum> UserClosedSums = new Dictionary<Guid, UserSum>();
        Dictionary<Guid, UserSum> UserOpenedSums = new Dictionary<Guid, UserSum>();

        public override List<ReportSection> ExportDataSectionsToJSON() {
            return new List<ReportSection> {
				CreateJsonSection(UserClosedSumsSectionName, UserClosedSums),
				CreateJsonSection(UserOpenedSumsSectionName, UserOpenedSums),
			};
        }

        /// <summary>
        /// Returns false for a null or empty list. Sections that are not JSON or gzip JSON, or
        /// whose name is unknown, are ignored. A table whose section is absent keeps its current
        /// contents, and true is returned even when nothing matched.
        /// </summary>
        public override bool ImportDataSectionsFromJSON( List<ReportSection> reportSections ) {
            if ( reportSections.IsNOE() )
                return false;

            foreach ( var rs in reportSections.Where( s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson() ) ) {
                if ( rs.Name == UserClosedSumsSectionName ) {
                    UserClosedSums = DeserializeJsonSection<Dictionary<Guid, UserSum>>( rs );

                } else if ( rs.Name == UserOpenedSumsSectionName ) {
                    UserOpenedSums = DeserializeJsonSection<Dictionary<Guid, UserSum>>( rs );
                }

            }

            return true;
        }

        #endregion
    }
}
