/*
 * Builds report objects for a report entity plus the user's filter selections, runs their paged
 * data generation, and, once a run succeeds, emails the rendered output or uploads it to blob
 * storage. The static factory picks a report subclass by report type. Generate resets the run
 * state and snapshots the filters into protected fields. It then walks every combination of EOD,
 * clock-in, cashup, date range and time range, pulling pages through the overridable
 * GenerateDataPage. Every run ends in GenerateFinish, whose finish event the constructor wires to
 * the notification sender, so a configured email goes out after any successful run.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ReportDb.ReportsUI
{
    public partial class BaseReportUI
    {
        /// <summary>
        /// Report entity this object renders: its name feeds DisplayName, and its notify flag and
        /// address list drive email notifications.
        /// </summary>
        protected readonly Reports _report;
        /// <summary>
        /// Raw filter selections from the caller; every GetFv* helper reads from this list, and a
        /// null list yields empty filter sets.
        /// </summary>
        private readonly List<ReportFilters> _filtersUI;
        /// <summary>
        /// RDLC instance given to the constructor or stored by SetLocalReport when setLocalInstance
        /// is true; the export paths build their own instance and leave this one untouched.
        /// </summary>
        protected LocalReport _localRdlc = null;

        /// <summary>
        /// Fallback passed to the cached "reports_pagesize" setting lookup in the constructor.
        /// </summary>
        public const int DefaultPageSize = 2000;
        /// <summary>
        /// The initial 50 is always replaced in the constructor. The retry loop in GenerateData
        /// lowers this in place, and the lowered value stays for later pages and later Generate
        /// calls on the same instance.
        /// </summary>
        public int PageSize = 50;

        /// <summary>
        /// Subscribing to its own finish event here means every Generate call, whatever its
        /// outcome, reaches the notification check in SendNotificationsAsync.
        /// </summary>
        public BaseReportUI(Reports report, List<ReportFilters> reportFilters, LocalReport lp = null)
        {
            _report = report;
            _filtersUI = reportFilters;
            _localRdlc = lp;
            PageSize = AppSetts.GetCachedInt("reports_pagesize", DefaultPageSize);

            OnReportFinish += BaseReportUI_OnReportFinish;
        }

        /// <summary>
        /// Returns null both for report types with no case below and when a subclass constructor
        /// throws; callers must check for null before use.
        /// </summary>
        public static BaseReportUI CreateReportUI(Reports report, List<ReportFilters> reportFilters, LocalReport lp = null)
        {
            try
            {
                // Each case here has a matching case in GetUISupportedFilterTypes; a new report
                // type needs an entry in both switches to get both its object and its filter list.
                switch (report.typeEnum)
                {
                    // ORDERS
                    case Reports.ReportType.Sales_Summary: return new SalesSummaryReport(report, reportFilters, lp);
                    case Reports.ReportType.Sales_Detail: return new SalesDetailReport(report, reportFilters, lp);
                    case Reports.ReportType.Orders_Detail: return new OrdersDetailReport(report, reportFilters, lp);

                    // EODS
                    case Reports.ReportType.Eod_Range: return new EodRangeReport(report, reportFilters, lp);

                    // ITEMS
                    case Reports.ReportType.Item_Sales: return new ItemSalesReport(report, reportFilters, lp);
                    case Reports.ReportType.Item_History: return new ItemHistoryReport(report, reportFilters, lp);

                    // CUSTOMERS
                    case Reports.ReportType.Customer_Sales: return new CustomerSalesReport(report, reportFilters, lp);
                    case Reports.ReportType.Customer_Detail: return new CustomerDetailReport(report, reportFilters, lp);

                    // ON ACCOUNT
                    case Reports.ReportType.Account_Detail: return new AccountDetailReport(report, reportFilters, lp);
                    case Reports.ReportType.Account_Balance: return new AccountBalanceReport(report, reportFilters, lp);

                    // GRATUITIES
                    case Reports.ReportType.Gratuity: return new GratuityReport(report, reportFilters, lp);

                    // DELETED ITEMS
                    case Reports.ReportType.Deleted_Items: return new DeletedItemsReport(report, reportFilters, lp);

                    // AUDIT TRIALS
                    case Reports.ReportType.Audit_Trail: return new AuditTrialReport(report, reportFilters, lp);

                    // ITEMS TRANSFER
                    case Reports.ReportType.Items_Transfer: return new ItemsTransferReport(report, reportFilters, lp);

                    // PAYMENTS CHANGE
                    case Reports.ReportType.Payment_Change: return new PaymentChangeReport(report, reportFilters, lp);

                    // RE PRINT
                    case Reports.ReportType.RePrint: return new RePrintReport(report, reportFilters, lp);

                    // DISCOUNT ITEMS REPORT
                    case Reports.ReportType.Discount_Items: return new DiscountItemsReport(report, reportFilters, lp);

                    // EMPLOYEE SALES REPORT
                    case Reports.ReportType.Employee_Sales: return new EmployeeSalesReport(report, reportFilters, lp);

                    // ATTENDANCE REPORT
                    case Reports.ReportType.Employee_Attendance: return new AttendanceReport(report, reportFilters, lp);

                    // COMMISSION DETAIL / SUMMARY
                    case Reports.ReportType.Commission: return new CommissionReport(report, reportFilters, lp);

                    // DRAWER CASHUP DETAIL / SUMMARY
                    case Reports.ReportType.Drawer_Cashup: return new DrawerCashupReport(report, reportFilters, lp);

                    // INVOICING
                    case Reports.ReportType.Invoice: return new InvoiceReport(report, reportFilters, lp);
                    case Reports.ReportType.Receipt_Detail: return new ReceiptDetailReport(report, reportFilters, lp);

                    // An unmapped report type yields no report object rather than a base instance.
                    default: return null;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a failing constructor looks the same
                // to the caller as an unknown report type.
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Lets the UI ask which filter controls to offer before any report object exists, by
        /// reading each subclass's static SupportedFilterTypes.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> GetUISupportedFilterTypes(Reports.ReportType reportType)
        {
            switch (reportType)
            {
                // ORDERS
                case Reports.ReportType.Sales_Summary: return SalesSummaryReport.SupportedFilterTypes;
                case Reports.ReportType.Sales_Detail: return SalesDetailReport.SupportedFilterTypes;
                case Reports.ReportType.Orders_Detail: return OrdersDetailReport.SupportedFilterTypes;

                // EODS
                case Reports.ReportType.Eod_Range: return EodRangeReport.SupportedFilterTypes;

                // ITEMS
                case Reports.ReportType.Item_Sales: return ItemSalesReport.SupportedFilterTypes;
                case Reports.ReportType.Item_History: return ItemHistoryReport.SupportedFilterTypes;

                // CUSTOMERS
                case Reports.ReportType.Customer_Sales: return CustomerSalesReport.SupportedFilterTypes;
                case Reports.ReportType.Customer_Detail: return CustomerDetailReport.SupportedFilterTypes;

                // ON ACCOUNT
                case Reports.ReportType.Account_Detail: return AccountDetailReport.SupportedFilterTypes;
                case Reports.ReportType.Account_Balance: return AccountBalanceReport.SupportedFilterTypes;

                // GRATUITIES
                case Reports.ReportType.Gratuity: return GratuityReport.SupportedFilterTypes;

                // DELETED ITEMS
                case Reports.ReportType.Deleted_Items: return DeletedItemsReport.SupportedFilterTypes;

                // AUDIT TRIALS
                case Reports.ReportType.Audit_Trail: return AuditTrialReport.SupportedFilterTypes;

                // ITEMS TRANSFER
                case Reports.ReportType.Items_Transfer: return ItemsTransferReport.SupportedFilterTypes;

                // PAYMENTS CHANGE
                case Reports.ReportType.Payment_Change: return PaymentChangeReport.SupportedFilterTypes;

                // RE PRINT
                case Reports.ReportType.RePrint: return RePrintReport.SupportedFilterTypes;

                // DISCOUNT ITEMS REPORT
                case Reports.ReportType.Discount_Items: return DiscountItemsReport.SupportedFilterTypes;

                // EMPLOYEE SALES REPORT
                case Reports.ReportType.Employee_Sales: return EmployeeSalesReport.SupportedFilterTypes;

                // ATTENDANCE REPORT
                case Reports.ReportType.Employee_Attendance: return AttendanceReport.SupportedFilterTypes;

                // COMMISSION DETAIL / SUMMARY
                case Reports.ReportType.Commission: return CommissionReport.SupportedFilterTypes;

                // DRAWER CASHUP DETAIL / SUMMARY
                case Reports.ReportType.Drawer_Cashup: return DrawerCashupReport.SupportedFilterTypes;

                // INVOICING.
                case Reports.ReportType.Invoice: return InvoiceReport.SupportedFilterTypes;
                case Reports.ReportType.Receipt_Detail: return ReceiptDetailReport.SupportedFilterTypes;

                // Unmapped types fall back to a fixed set of seven filter types, and this branch
                // builds a fresh list on every call.
                default: return new List<ReportFilters.ReportFilterType>
                {
                    ReportFilters.ReportFilterType.Date_Range,
                    ReportFilters.ReportFilterType.Time_Range,
                    ReportFilters.ReportFilterType.Price_Level,
                    ReportFilters.ReportFilterType.Revenue_Center,
                    ReportFilters.ReportFilterType.POS_Terminal,
                    ReportFilters.ReportFilterType.Department,
                    ReportFilters.ReportFilterType.Report_Group
                };
            }
        }

        /// <summary>
        /// Subclasses name their embedded RDLC resource here; SetLocalReport copies it onto the
        /// LocalReport, and the base value is null.
        /// </summary>
        public virtual String ReportEmbeddedResource { get { return null; } }
        /// <summary>
        /// Gates the PDF and Excel attachments in SendNotificationsAsync and the whole of
        /// BeginFullOutputUpload.
        /// </summary>
        public virtual bool IsFullPreviewAvailable => false;
        /// <summary>
        /// Gates Report2String and the plain-text email attachment.
        /// </summary>
        public virtual bool IsReceiptPreviewAvailable => false;
        /// <summary>
        /// Default timeout of 300 seconds that subclasses can override.
        /// </summary>
        public virtual int QueryTimeoutSeconds => 300;

        /// <summary>
        /// Creates a LocalReport when none is passed, turns on external images and hyperlinks, sets
        /// the resource and display name, and adds the environment data source. Overrides add their
        /// own data sources on top of this.
        /// </summary>
        public virtual LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            if (lp == null) lp = new LocalReport();

            lp.EnableExternalImages = true;
            lp.EnableHyperlinks = true;
            lp.ReportEmbeddedResource = ReportEmbeddedResource;
            lp.DisplayName = DisplayName;
            // The single environment entity is wrapped in a one-element list because a data source
            // takes a collection; the RDLC refers to it as envDS.
            lp.DataSources.Add(new ReportDataSource("envDS", new List<EnvEntity> { Env.E }));

            // Export callers pass false so a rendering made for email or upload does not replace
            // the instance held for on-screen preview.
            if (setLocalInstance) _localRdlc = lp;

            return lp;
        }

        /// <summary>
        /// Builds only the receipt-style header: title, filters, company address and a separator
        /// line. It returns null when the report has no receipt preview, and overrides can append
        /// body text.
        /// </summary>
        public virtual String Report2String(LType ltype)
        {
            if (!IsReceiptPreviewAvailable) return null;

            var reportStr = new StringBuilder();
            // The title is wrapped at 21 characters and rendered centered at double width and
            // height; " (includes Pending Sales)" is added when the Order_Status filter includes
            // Pending.
            reportStr.Append(Print2String.GenText(StrHelper.WrapText(DisplayName, 21, true) + (IsContainsPendingSales ? " (includes Pending Sales)" : "") + "\n", ltype, LAlign.center, LFontSize.width_height_x2));
            reportStr.Append("\n");

            reportStr.Append("FILTERS: " + DisplayFilters + "\n");
            reportStr.Append("\n");

            // Company name, street with number, and zip with city each go on their own line from
            // the shared environment entity.
            reportStr.Append(Env.E.CompanyName + "\n" + Env.E.CompanyStreet + " " + Env.E.CompanyStreetnumber + "\n" + Env.E.CompanyZip + " " + Env.E.CompanyCity + "\n");
            reportStr.Append("==========================================\n");
            reportStr.Append("\n");

            return reportStr.ToString();
        }

        /// <summary>
        /// Footer with finish time, run duration and the user who ran the report; it reads the
        /// values GenerateStart and GenerateFinish recorded.
        /// </summary>
        public virtual String Report2String_End(LType ltype)
        {
            var reportStr = new StringBuilder();

            // With a run of 125 seconds the bracket reads "2m 05s", using
            // GenerateDurationMsDisplay.
            reportStr.Append(string.Format("GENERATED: {0:G} [{1}]\n", GenerateFinishDate, GenerateDurationMsDisplay));
            reportStr.Append("GENERATED BY: " + GenerateUserName + "\n");

            return reportStr.ToString();
        }

        #region EXPORT & IMPORT

        /// <summary>
        /// Base reports export no sections; subclasses that support JSON exchange return their
        /// named sections here.
        /// </summary>
        public virtual List<ReportSection> ExportDataSectionsToJSON()
        {
            // By default no sections are generated for any report.
            return null;
        }
        /// <summary>
        /// Filters the subclass's sections by name, applying the include list first and the exclude
        /// list second. Sections A, B, C with include [a, b] and exclude [B] leave only A. A null
        /// result from the subclass is passed through as null.
        /// </summary>
        public List<ReportSection> ExportDataSectionsToJSON(List<string> excludeSections, List<string> includeSections = null)
        {
            var sections = ExportDataSectionsToJSON();
            if (sections == null) return null;

            if (includeSections != null && includeSections.Count > 0)
            {
                // Name matching ignores case, and an empty include list means keep everything.
                sections = sections.Where(s => includeSections.Contains(s.Name, StringComparer.OrdinalIgnoreCase)).ToList();
            }

            if (excludeSections != null && excludeSections.Count > 0)
            {
                // Exclusion runs after inclusion, so a name in both lists is dropped.
                sections = sections.Where(s => !excludeSections.Contains(s.Name, StringComparer.OrdinalIgnoreCase)).ToList();
            }

            return sections;
        }

        /// <summary>
        /// Base reports accept any input and import nothing, reporting success.
        /// </summary>
        public virtual bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // By default nothing is imported from client JSON, everything is filtered and returned from the server.
            return true;
        }

        /// <summary>
        /// Serializes the payload to a JSON string and tags the section as plain "JSON", so
        /// DeserializeJsonSection reads it back without decompression.
        /// </summary>
        protected static ReportSection CreateJsonSection(String name, object data)
        {
            return new ReportSection { Name = name, RawData = JsonV1Helper.SerializeToJsonNone(data), RawDataFormat = "JSON" };
        }

        /// <summary>
        /// Passes the section's own gzip flag to the deserializer, so both plain and gzip-tagged
        /// JSON sections are read.
        /// </summary>
        protected static T DeserializeJsonSection<T>(ReportSection section)
        {
            return JsonV1Helper.DeserializeFromJson<T>(section.RawData, section.IsRawDataFormatGzipJson());
        }
        #endregion

        #region GENERATE

        /// <summary>
        /// Set from ClockHelper.Clock in GenerateStart; it is MinValue only during the reset inside
        /// that method.
        /// </summary>
        public DateTime GenerateStartDate { get; set; }
        /// <summary>
        /// MinValue until GenerateFinish runs; IsNotStarted and IsCompletedWithSuccess both test it
        /// against MinValue.
        /// </summary>
        public DateTime GenerateFinishDate { get; set; }
        /// <summary>
        /// Captured from DbVars.user when each run starts, and shown in the text footer via
        /// GenerateUserName.
        /// </summary>
        public Users GenerateUser { get; set; }

        /// <summary>
        /// True from the end of GenerateStart until GenerateFinish, which the finally block in
        /// Generate always reaches.
        /// </summary>
        public bool InProgress = false; // request to run in progress...
        /// <summary>
        /// Read before each page fetch in GenerateData. GenerateStart clears it, so a cancel set
        /// before Generate starts has no effect.
        /// </summary>
        public bool IsCancel = false; // cancel requesst...
        /// <summary>
        /// Set by Generate when GenerateData returns false or throws. The retry loop clears it
        /// before each new attempt, so subclasses setting it while fetching a page does not stop a
        /// retry.
        /// </summary>
        public bool IsFailure { get; set; } // request failed...
        /// <summary>
        /// Only the exception path of Generate assigns this, and GenerateStart does not clear it,
        /// so it keeps the exception of an earlier failed run.
        /// </summary>
        public Exception FailureException = null; // the failed exception
        /// <summary>
        /// Zero-based page number, reset to 0 for each filter combination and raised after each
        /// non-empty page.
        /// </summary>
        public int PageIndex = 0;

        /// <summary>
        /// Joins only the non-empty parts with newlines, e.g. prefix null, ProgressValue 100,
        /// ProgressMax 400 and one EOD gives "Please wait (100/400)..." followed by "EOD #" and
        /// that EOD's number.
        /// </summary>
        private String GenerateProgressText(String prefixText, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            return StrHelper.JoinNotNOE("\n", prefixText, String.Format("Please wait ({0}/{1})...", ProgressValue, ProgressMax),
                (eod != null ? String.Format("EOD #{0}", eod.nr) : null),
                (clockin != null ? "Clock In/Out #" + clockin.NumberDisplay : null),
                (cashup != null ? "Cashup " + cashup.name : null),
                (fromDate != null ? String.Format("From Date {0:d}", fromDate.Value) : null),
                (fromTime != null ? String.Format("From Time {0:t}", fromTime.Value) : null),
                (toDate != null ? String.Format("To Date {0:d}", toDate.Value) : null),
                (toTime != null ? String.Format("To Time {0:t}", toTime.Value) : null)
                );
        }

        /// <summary>
        /// Joins the non-empty parts with spaces: prefix null, pending sales selected, report name
        /// "Sales" and suffix "Bar" give "Provisional Sales Bar".
        /// </summary>
        public virtual String DisplayName => StrHelper.JoinNotNOE(" ", DisplayNamePrefix, IsContainsPendingSales ? "Provisional" : null, _report.name, DisplayNameSuffix);

        /// <summary>
        /// Reads the filters afresh from _filtersUI on each access rather than the Generate
        /// snapshot, so it works before Generate; a null or empty status list gives false.
        /// </summary>
        public bool IsContainsPendingSales
        {
            get
            {
                var fvReceiptStatuses = GetFvReceiptStatuses();
                if (fvReceiptStatuses != null)
                {
                    // contains reports only for "Pending Sales".
                    return fvReceiptStatuses.Any(x => x.ReceiptStatus == Receipts.ReceiptStatus.Pending);
                }
                return false;
            }
        }

        /// <summary>
        /// With no Order_Status filter, or an empty one, the report counts as covering finished
        /// sales; otherwise Finished must be one of the selected statuses.
        /// </summary>
        public bool IsContainsFinishedSales
        {
            get
            {
                var fvReceiptStatuses = GetFvReceiptStatuses();
                if (fvReceiptStatuses != null && fvReceiptStatuses.Count > 0)
                {
                    // contains reports for "Finished Sales".
                    return fvReceiptStatuses.Any(x => x.ReceiptStatus == Receipts.ReceiptStatus.Finished);
                }
                return true;
            }
        }

        /// <summary>
        /// True only for an object whose run has not begun. While a run is going, InProgress is
        /// true, so it reads false.
        /// </summary>
        public bool IsNotStarted { get { return GenerateFinishDate == DateTime.MinValue && !IsFailure && !IsCancel && !InProgress; } }
        /// <summary>
        /// Cancelled and failed runs read false even though GenerateFinish has stamped a finish
        /// date; SendNotificationsAsync relies on this.
        /// </summary>
        public bool IsCompletedWithSuccess { get { return GenerateFinishDate != DateTime.MinValue && !IsFailure && !IsCancel && !InProgress; } }
        /// <summary>
        /// Despite the name this is a TimeSpan; both ends are truncated to whole seconds before
        /// subtracting.
        /// </summary>
        public virtual TimeSpan GenerateDurationMs { get { return GenerateFinishDate.TruncateToSeconds() - GenerateStartDate.TruncateToSeconds(); } }
        /// <summary>
        /// Minutes are the whole total (they may exceed 59) and seconds are zero-padded, e.g. 3725
        /// seconds gives "62m 05s".
        /// </summary>
        public String GenerateDurationMsDisplay { get { TimeSpan ts = GenerateDurationMs; return String.Format("{0}m {1:00}s", (int)ts.TotalMinutes, ts.Seconds); } }
        /// <summary>
        /// Null when no user was captured at run start.
        /// </summary>
        public String GenerateUserName { get { return GenerateUser?.ReportName; } }



        /// <summary>
        /// Clears all run state and progress counters, then sets InProgress last so OnReportStart
        /// handlers see a running report.
        /// </summary>
        private void GenerateStart()
        {
            IsCancel = false;
            IsFailure = false;
            GenerateStartDate = DateTime.MinValue;
            GenerateFinishDate = DateTime.MinValue;
            PageIndex = 0;
            ProgressMax = 0;
            ProgressValue = 0;
            GenerateStartDate = ClockHelper.Clock;
            GenerateUser = DbVars.user;

            InProgress = true;
            OnReportStart?.Invoke(this, null);
        }

        /// <summary>
        /// The finish date is stamped and InProgress cleared before the event fires, so the
        /// notification handler sees IsCompletedWithSuccess for a successful run.
        /// </summary>
        private void GenerateFinish()
        {
            GenerateFinishDate = ClockHelper.Clock;
            InProgress = false;
            OnReportFinish?.Invoke(this, null);
        }

        /// <summary>
        /// Async void handler. Everything in SendNotificationsAsync before the email await,
        /// including PDF and Excel rendering, runs on the thread that called Generate, before
        /// Generate returns.
        /// </summary>
        private async void BaseReportUI_OnReportFinish(object sender, EventArgs e)
        {
            await SendNotificationsAsync();
        }

        /// <summary>
        /// Raised at the end of GenerateStart, after the run state is reset.
        /// </summary>
        public event EventHandler OnReportStart;
        /// <summary>
        /// Raised on every run outcome from the finally block of Generate.
        /// </summary>
        public event EventHandler OnReportFinish;
        /// <summary>
        /// Raised only when GenerateData returns false; the exception path of Generate does not
        /// raise it.
        /// </summary>
        public event EventHandler OnReportError;
        /// <summary>
        /// Raised after each progress update so a UI can read ProgressText, ProgressValue and
        /// ProgressMax.
        /// </summary>
        public event EventHandler OnReportStep;

        /// <summary>
        /// Runs one full generation and returns true on success. Cancellation or exhausted retries
        /// return false through IsFailure, and exceptions are logged and return false.
        /// </summary>
        public bool Generate()
        {
            try
            {
                GenerateStart();

                // Must run before GenerateData, which reads the filter fields filled here without
                // null checks.
                PrepareFilters();

                // When any Site filter value is present, GenerateData is not called and the run
                // ends as a success with no data generated.
                if (!FilterSites.IsNotNOE() && !GenerateData())
                {
                    IsFailure = true;
                    OnReportError?.Invoke(this, null);
                }

                return !IsFailure;
            }
            catch (Exception ex)
            {
                FailureException = ex;
                IsFailure = true;
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                // Runs on every path, so the finish event and its notification check follow
                // success, failure and cancellation alike.
                GenerateFinish();
            }
        }

        /// <summary>
        /// Snapshots each filter kind into its field for this run; EOD filters are expanded into
        /// one entry per EOD so GenerateData handles each EOD separately.
        /// </summary>
        private void PrepareFilters()
        {
            FilterEods = GetFvEods(true);
            FilterClockins = GetFvClockins();
            FilterCashups = GetFvCashups();
            FilterDateRanges = GetFvDateRanges();
            FilterTimeRanges = GetFvTimeRanges();
            FilterDayOfWeeks = GetFvDayOfWeeks();
            FilterPriceLevels = GetFvPriceLevels();
            FilterRevCenters = GetFvRevCenters();
            FilterCashRegisters = GetFvCashRegisters();
            FilterDepartments = GetFvDepartments();
            FilterGroups = GetFvGroups();
            FilterArticles = GetFvArticles();
            FilterUsers = GetFvUsers();
            FilterOpenUsers = GetFvOpenUsers();
            FilterRingUpUsers = GetFvRingUpUsers();
            FilterOnAccounts = GetFvOnAccounts();
            FilterOnAccountCompanies = GetFvOnAccountCompanies();
            FilterCustomers = GetFvCustomers();
            FilterCustomerCompanies = GetFvCustomerCompanies();
            FilterPayments = GetFvPayments();
            FilterClockinTypes = GetFvClockinTypes();
            FilterReceiptStatuses = GetFvReceiptStatuses();
            FilterReceipts = GetFvReceipts();
            FilterFunctions = GetFvFunctions();
            FilterSites = GetFvSites();
        }

        /// <summary>
        /// Runs the cross product of EOD, clock-in, cashup, date range and time range values. Each
        /// do-while runs at least once with null for an empty list, so an empty filter means one
        /// pass with no restriction. With 2 EODs, 3 date ranges and none of the others, it runs
        /// 2×1×1×3×1 = 6 combinations.
        /// </summary>
        protected virtual bool GenerateData()
        {
            int index_fvEods = 0;
            do
            {
                // The index advances only when an element is taken, so the enclosing while
                // condition ends the loop after the last element.
                Eods eod = index_fvEods < FilterEods.Count ? FilterEods[index_fvEods++].FromEod : null;
                int index_fvClockins = 0;
                do
                {
                    Clockins clockin = index_fvClockins < FilterClockins.Count ? FilterClockins[index_fvClockins++].Clockin : null;
                    int index_fvCashups = 0;
                    do
                    {
                        Cashups cashup = index_fvCashups < FilterCashups.Count ? FilterCashups[index_fvCashups++].Cashup : null;
                        int index_fvDateRanges = 0;
                        do
                        {
                            // The from and to dates come from the same element; only the read of
                            // ToDate advances the index.
                            DateTime? fromDate = index_fvDateRanges < FilterDateRanges.Count ? FilterDateRanges[index_fvDateRanges].FromDate : null;
                            DateTime? toDate = index_fvDateRanges < FilterDateRanges.Count ? FilterDateRanges[index_fvDateRanges++].ToDate : null;
                            int index_fvTimeRanges = 0;
                            do
                            {
                                // Same pattern as the date ranges: one element supplies both times
                                // and the second read advances the index.
                                DateTime? fromTime = index_fvTimeRanges < FilterTimeRanges.Count ? FilterTimeRanges[index_fvTimeRanges].FromTime : null;
                                DateTime? toTime = index_fvTimeRanges < FilterTimeRanges.Count ? FilterTimeRanges[index_fvTimeRanges++].ToTime : null;

                                // ITERATE BY PAGES.
                                ProgressMax = GetDataTotalCount(eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                                // ProgressMax comes from the subclass count for this combination
                                // alone, so the progress counters restart for each combination.
                                ProgressValue = 0;

                                ProgressText = GenerateProgressText(null, eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                                OnReportStep?.Invoke(this, null);

                                // Page numbering restarts for each combination because each
                                // combination is a separate query.
                                PageIndex = 0;
                                while (true)
                                {
                                    // Cancellation is only seen between pages and returns false,
                                    // which Generate records as a failure.
                                    if (IsCancel) { return false; }

                                    // The subclass returns rows fetched, 0 when no rows remain, or
                                    // a negative value on error.
                                    int rowsCount = GenerateDataPage(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, PageIndex, PageSize);

                                    // IF FAILED PARTIALY RETRY EVERY 3 SECONDS FOR MAX 5 TIMES WITH SMALLER PAGE SIZE...
                                    if (rowsCount < 0)
                                    {
                                        // Up to five retries, each dividing PageSize by 3 with a
                                        // floor of 10: 2000 becomes 666, 222, 74, 24, then 10. The
                                        // same PageIndex is requested each time with the smaller
                                        // size.
                                        for (int mpi = 1; mpi <= 5; mpi++)
                                        {
                                            PageSize = Math.Max(PageSize / 3, 10);
                                            ProgressText = GenerateProgressText($"Retrying ({mpi}/{5})...", eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                                            OnReportStep?.Invoke(this, null);

                                            // Blocks the calling thread three seconds per attempt,
                                            // up to fifteen seconds before giving up on a page.
                                            System.Threading.Thread.Sleep(3000);

                                            // Cleared so a flag set by the failed attempt does not
                                            // make Generate report failure after a retry succeeds.
                                            IsFailure = false; // reset IsFailure to allow retrying.
                                            rowsCount = GenerateDataPage(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, PageIndex, PageSize);
                                            if (rowsCount >= 0) break; // successfull retry...
                                        }

                                        // failed all retries...
                                        if (rowsCount < 0) return false;
                                    }

                                    // FINISHED?
                                    if (rowsCount == 0) break;

                                    // ProgressValue adds up the rows fetched, which can exceed
                                    // ProgressMax if the count and page queries disagree.
                                    ProgressValue += rowsCount;

                                    ProgressText = GenerateProgressText(null, eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                                    OnReportStep?.Invoke(this, null);

                                    PageIndex++;
                                }
                            } while (index_fvTimeRanges < FilterTimeRanges.Count);
                        } while (index_fvDateRanges < FilterDateRanges.Count);
                    } while (index_fvCashups < FilterCashups.Count);
                } while (index_fvClockins < FilterClockins.Count);
            } while (index_fvEods < FilterEods.Count);

            // Reached only when every combination paged through to an empty page without cancel or
            // exhausted retries.
            return true;
        }

        // RETURNS THE TOTAL AMOUNT OF DATA IN DB FOR GIVEN PARAMETERS...
        protected virtual int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // The base count is 0; it only feeds the progress display and plays no part in when
            // paging stops.
            return 0;
        }

        // RETURN THE RETRIEVED NUMBER OF RECORDS, IF == 0 FINISHED, IF < 0 ERROR...
        protected virtual int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            // The base returns 0, so a subclass that does not override this makes one page call
            // per combination and produces no rows.
            return 0;
        }

        #endregion

        #region FILTERS

        // ALL FILTERPAGEITEMS OF TYPE FROM/TO EOD HAVE TO BE PROCESSED TO SEPARATE LINES WHEN EACH EOD HAVE TO BE PROCESSED SEPARATELY EG. ITEM LAST SALES OR EOD ITEM MOVEMENTS OR SALES INVOICES...
        protected List<ReportFilters.ReportFilterValues> FilterEods;
        /// <summary>
        /// These fields are filled by PrepareFilters at each Generate; before the first run they
        /// are null, which the protected Get* helpers pass on as null through their ?. operators.
        /// </summary>
        protected List<ReportFilters.ReportFilterValues> FilterClockins;
        protected List<ReportFilters.ReportFilterValues> FilterCashups;
        protected List<ReportFilters.ReportFilterValues> FilterDateRanges;
        protected List<ReportFilters.ReportFilterValues> FilterTimeRanges;
        protected List<ReportFilters.ReportFilterValues> FilterPriceLevels;
        protected List<ReportFilters.ReportFilterValues> FilterRevCenters;
        protected List<ReportFilters.ReportFilterValues> FilterCashRegisters;
        protected List<ReportFilters.ReportFilterValues> FilterDepartments;
        protected List<ReportFilters.ReportFilterValues> FilterGroups;
        protected List<ReportFilters.ReportFilterValues> FilterArticles;
        protected List<ReportFilters.ReportFilterValues> FilterUsers;
        protected List<ReportFilters.ReportFilterValues> FilterOpenUsers;
        protected List<ReportFilters.ReportFilterValues> FilterRingUpUsers;
        protected List<ReportFilters.ReportFilterValues> FilterOnAccounts;
        protected List<ReportFilters.ReportFilterValues> FilterOnAccountCompanies;
        protected List<ReportFilters.ReportFilterValues> FilterCustomers;
        protected List<ReportFilters.ReportFilterValues> FilterCustomerCompanies;
        protected List<ReportFilters.ReportFilterValues> FilterPayments;
        protected List<ReportFilters.ReportFilterValues> FilterClockinTypes;
        protected List<ReportFilters.ReportFilterValues> FilterDayOfWeeks;
        protected List<ReportFilters.ReportFilterValues> FilterReceiptStatuses;
        protected List<ReportFilters.ReportFilterValues> FilterReceipts;
        protected List<ReportFilters.ReportFilterValues> FilterFunctions;
        protected List<ReportFilters.ReportFilterValues> FilterSites;

        /// <summary>
        /// Concatenates the values of every UI filter whose type matches any given type, so two
        /// Department filters add up. It returns an empty list when nothing matches or no filters
        /// exist, and null only when an exception is logged.
        /// </summary>
        private List<ReportFilters.ReportFilterValues> GetFvCustom(params ReportFilters.ReportFilterType[] filterTypes)
        {
            try
            {
                List<ReportFilters.ReportFilterValues> fvResult = new List<ReportFilters.ReportFilterValues>();
                if (_filtersUI != null && filterTypes.IsNotNOE())
                {
                    // Filters with null FilterValues are skipped, so a filter row with no values
                    // adds nothing rather than throwing.
                    foreach (var f in _filtersUI.Where(f => f.FilterValues != null && filterTypes.Any(ft => ft == f.typeEnum)))
                    {
                        fvResult.AddRange(f.FilterValues);
                    }
                }
                return fvResult;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        // FROM/TO TIMES...
        private List<ReportFilters.ReportFilterValues> GetFvTimeRanges()
        {
            // Single and multiple time range filters are merged, and each value becomes one
            // time-range pass in GenerateData.
            return GetFvCustom(ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.Time_Range_Multiple);
        }

        // USERS...
        protected List<Users> GetUsers()
        {
            var fv = FilterUsers;
            // Returns null before the first Generate; afterwards only values carrying a User
            // entity are returned.
            return fv?.Where(f => f.User != null).Select(f => f.User).ToList();
        }

        // UsersOpen...
        // Only the orders (receipts) that have the user selected in Field: n_user or n_isOpenRing.
        protected List<Users> GetOpenUsers()
        {
            var fv = FilterOpenUsers;
            // Takes the OpenUser entity from each value, skipping values where it is null.
            return fv?.Where(f => f.OpenUser != null).Select(f => f.OpenUser).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvOpenUsers()
        {
            // Merges the single and multiple variants of the open-employee filter.
            return GetFvCustom(ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.OpenEmployee_Multiple);
        }

        // UsersRingUp...
        // Only the orders (receipts) that have the user selected in Field: n_isOpenRing.
        protected List<Users> GetRingUpUsers()
        {
            var fv = FilterRingUpUsers;
            // Same shape as GetOpenUsers but reads the RingUpUser entity of each value.
            return fv?.Where(f => f.RingUpUser != null).Select(f => f.RingUpUser).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvRingUpUsers()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.RingUpEmployee, ReportFilters.ReportFilterType.RingUpEmployee_Multiple);
        }

        // Departments...
        protected List<Departments> GetDepartments()
        {
            var fv = FilterDepartments;
            // Values without a Department entity are dropped, so the list can be shorter than
            // FilterDepartments.
            return fv?.Where(f => f.Department != null).Select(f => f.Department).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvDepartments()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Department, ReportFilters.ReportFilterType.Department_Multiple);
        }

        // Groups...
        protected List<Groups> GetGroups()
        {
            var fv = FilterGroups;
            // Returns the Group entities from the Report_Group filters captured at the last
            // Generate.
            return fv?.Where(f => f.Group != null).Select(f => f.Group).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvGroups()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Report_Group, ReportFilters.ReportFilterType.Report_Group_Multiple);
        }

        // Articles...
        protected List<Articles> GetArticles()
        {
            var fv = FilterArticles;
            // Item filters map to Articles entities.
            return fv?.Where(f => f.Article != null).Select(f => f.Article).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvArticles()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Item, ReportFilters.ReportFilterType.Item_Multiple);
        }

        // OnAccont...
        protected List<Customers> GetOnAccounts()
        {
            var fv = FilterOnAccounts;
            // On-account filters carry Customers entities, the same type GetCustomers returns.
            return fv?.Where(f => f.OnAccount != null).Select(f => f.OnAccount).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvOnAccounts()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.OnAccount, ReportFilters.ReportFilterType.OnAccount_Multiple);
        }

        // On Account Company...
        protected List<Companies> GetOnAccountCompanies()
        {
            var fv = FilterOnAccountCompanies;
            // Company entities come from the on-account company filters.
            return fv?.Where(f => f.OnAccountCompany != null).Select(f => f.OnAccountCompany).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvOnAccountCompanies()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.OnAccountCompany, ReportFilters.ReportFilterType.OnAccountCompany_Multiple);
        }

        // Customer...
        protected List<Customers> GetCustomers()
        {
            var fv = FilterCustomers;
            // Reads the Customer entity of each value, skipping nulls.
            return fv?.Where(f => f.Customer != null).Select(f => f.Customer).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvCustomers()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Customer, ReportFilters.ReportFilterType.Customer_Multiple);
        }

        // Customer Company...
        protected List<Companies> GetCustomerCompanies()
        {
            var fv = FilterCustomerCompanies;
            // Reads the CustomerCompany entity of each value, skipping nulls.
            return fv?.Where(f => f.CustomerCompany != null).Select(f => f.CustomerCompany).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvCustomerCompanies()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.CustomerCompany, ReportFilters.ReportFilterType.CustomerCompany_Multiple);
        }

        // Payment...
        protected List<Payments> GetPayments()
        {
            var fv = FilterPayments;
            // Payment entities from the single or multiple payment filters.
            return fv?.Where(f => f.Payment != null).Select(f => f.Payment).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvPayments()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Payment, ReportFilters.ReportFilterType.Payment_Multiple);
        }

        // PriceLevels...
        protected List<PriceLevels> GetPriceLevels()
        {
            var fv = FilterPriceLevels;
            // PriceLevel entities from the single or multiple price level filters.
            return fv?.Where(f => f.PriceLevel != null).Select(f => f.PriceLevel).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvPriceLevels()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Price_Level, ReportFilters.ReportFilterType.Price_Level_Multiple);
        }

        // RevCenters...
        protected List<RevCenters> GetRevCenters()
        {
            var fv = FilterRevCenters;
            // Only the single Revenue_Center filter type feeds this list.
            return fv?.Where(f => f.RevCenter != null).Select(f => f.RevCenter).ToList();
        }

        private List<ReportFilters.ReportFilterValues> GetFvRevCenters()
        {
            // Unlike most filters here, revenue centers have no multiple-selection type merged in.
            return GetFvCustom(ReportFilters.ReportFilterType.Revenue_Center);
        }

        // CashRegisters...
        protected List<CashRegisters> GetCashRegisters()
        {
            var fv = FilterCashRegisters;
            // Reads the FilterCashRegisters snapshot taken in PrepareFilters.
            return fv?.Where(f => f.CashRegister != null).Select(f => f.CashRegister).ToList();
        }

        // ReceiptStatuses...   (Pending, Finished, Finished>Tips, Finished>Delivered, Finished>Test)
        private List<ReportFilters.ReportFilterValues> GetFvReceiptStatuses()
        {
            // Also read directly by IsContainsPendingSales and IsContainsFinishedSales, outside
            // the Generate snapshot.
            return GetFvCustom(ReportFilters.ReportFilterType.Order_Status);
        }

        // DayOfWeeks...  (List<DayOfWeek>)
        private List<ReportFilters.ReportFilterValues> GetFvDayOfWeeks()
        {
            // Each value here carries a list of days rather than a single entity.
            return GetFvCustom(ReportFilters.ReportFilterType.Order_DayOfWeek);
        }

        // DayOfWeeks...  (List<DayOfWeek>)
        protected List<DayOfWeek> GetDayOfWeeks()
        {
            var fv = FilterDayOfWeeks;
            // SelectMany flattens the day lists of all values into one list, keeping duplicates.
            return fv?.Where(f => f.DayOfWeeks != null).SelectMany(f => f.DayOfWeeks).ToList();
        }

        // Receipts...
        private List<ReportFilters.ReportFilterValues> GetFvReceipts()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Receipt, ReportFilters.ReportFilterType.Receipt_Multiple);
        }

        // Functions
        private List<ReportFilters.ReportFilterValues> GetFvFunctions()
        {
            // Only the multiple-selection functions filter type exists here.
            return GetFvCustom(ReportFilters.ReportFilterType.Functions_Multiple);
        }

        protected List<FnNumbers> GetFunctions()
        {
            var fv = FilterFunctions;
            // Function numbers are nullable on the value; only those set are returned.
            return fv?.Where(f => f.FnNr.HasValue).Select(f => f.FnNr.Value).ToList();
        }

        // Cashups...
        private List<ReportFilters.ReportFilterValues> GetFvCashups()
        {
            // Each cashup value becomes one cashup pass in GenerateData.
            return GetFvCustom(ReportFilters.ReportFilterType.Cashup);
        }

        // Clockins...
        private List<ReportFilters.ReportFilterValues> GetFvClockins()
        {
            // Each clock-in value becomes one clock-in pass in GenerateData.
            return GetFvCustom(ReportFilters.ReportFilterType.Clockin_No);
        }

        // ClockinType...
        private List<ReportFilters.ReportFilterValues> GetFvClockinTypes()
        {
            // Clock-in types are returned through GetClockinTypes and are not a loop level in
            // GenerateData.
            return GetFvCustom(ReportFilters.ReportFilterType.Clockin_Type);
        }

        protected List<Clockins.ClockinType> GetClockinTypes()
        {
            var fv = FilterClockinTypes;
            // Unwraps the nullable ClockinType of each value that has one.
            return fv?.Where(f => f.ClockinType != null).Select(f => f.ClockinType.Value).ToList();
        }

        // Eods from / to...
        private List<ReportFilters.ReportFilterValues> GetFvEods(bool generateSingleEodIds)
        {
            // With false, returns the EOD filter values as selected, ranges included. With true,
            // expands each from/to pair through Eods.ListRange into one EOD-type value per EOD,
            // with from and to the same. An EOD returned by overlapping ranges is added once. Null
            // is returned only when an exception is logged.
            try
            {
                List<ReportFilters.ReportFilterValues> fvResult = new List<ReportFilters.ReportFilterValues>();
                if (_filtersUI != null)
                {
                    foreach (var f in _filtersUI.Where(f => f.FilterValues != null && (f.typeEnum == ReportFilters.ReportFilterType.EOD || f.typeEnum == ReportFilters.ReportFilterType.EOD_Current || f.typeEnum == ReportFilters.ReportFilterType.EOD_Range)))
                    {
                        if (!generateSingleEodIds)
                        {
                            fvResult.AddRange(f.FilterValues);
                        }
                        else
                        {
                            foreach (var fv in f.FilterValues)
                            {
                                var eods = Eods.ListRange(null, fv.FromEod, fv.ToEod, false);
                                if (eods != null)
                                {
                                    foreach (var eod in eods)
                                    {
                                        // Duplicates are found by EOD id with a linear scan, so
                                        // the cost grows with the square of the EOD count.
                                        if (!fvResult.Any(r => r.FromEod.id == eod.id))
                                        {
                                            fvResult.Add(new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.EOD, eod, eod));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return fvResult;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        // Sites (When there are more restaurants at the same venue (e.g. food court) you can see data from a specific restaurant, and select which one when requesting reports from Admin > Sales Statistics)
        private List<ReportFilters.ReportFilterValues> GetFvSites()
        {
            // A non-empty result makes Generate skip GenerateData entirely.
            return GetFvCustom(ReportFilters.ReportFilterType.Site);
        }

        // GENERATE FILTERS DISPLAY (FROM LocalReport / TO LocalReport) TO EXPLAIN WHAT FILTERS WERE USED WHEN REPORT CREATED.
        protected List<ReportFilters.ReportFilterValues> GetDisplayFilterValues()
        {
            // GENERATE THE mro.Descr FOR EACH REPORT PAGE ITEM TO BE RENDERED IN LocalReport.
            if (_filtersUI != null)
            {
                // Fills in a missing description for each filter value in place, so the shared
                // filter objects keep the computed text for later calls.
                foreach (var filterUI in _filtersUI)
                {
                    if (filterUI?.FilterValues != null)
                    {
                        foreach (var fv in filterUI.FilterValues)
                        {
                            if (string.IsNullOrEmpty(fv.Descr)) fv.Descr = fv.ComputeDescr(filterUI.typeEnum);
                        }
                    }
                }
            }

            // The order of these calls fixes the order filters appear in display text; EODs are
            // listed as the original ranges, not the per-EOD expansion.
            return new List<ReportFilters.ReportFilterValues>().SafeAddRange(GetFvEods(false))
                .SafeAddRange(GetFvClockins())
                .SafeAddRange(GetFvClockinTypes())
                .SafeAddRange(GetFvCashups())
                .SafeAddRange(GetFvDateRanges())
                .SafeAddRange(GetFvTimeRanges())
                .SafeAddRange(GetFvReceipts())
                .SafeAddRange(GetFvDayOfWeeks())
                .SafeAddRange(GetFvReceiptStatuses())
                .SafeAddRange(GetFvPriceLevels())
                .SafeAddRange(GetFvRevCenters())
                .SafeAddRange(GetFvCashRegisters())
                .SafeAddRange(GetFvPayments())
                .SafeAddRange(GetFvDepartments())
                .SafeAddRange(GetFvGroups())
                .SafeAddRange(GetFvArticles())
                .SafeAddRange(GetFvUsers())
                .SafeAddRange(GetFvOpenUsers())
                .SafeAddRange(GetFvRingUpUsers())
                .SafeAddRange(GetFvCustomers())
                .SafeAddRange(GetFvCustomerCompanies())
                .SafeAddRange(GetFvOnAccounts())
                .SafeAddRange(GetFvOnAccountCompanies())
                .SafeAddRange(GetFvFunctions());
        }

        /// <summary>
        /// Joins the non-empty descriptions, so values whose description is still empty leave no
        /// gaps.
        /// </summary>
        public String GetDisplayFilters(string separator) { return StrHelper.JoinNotNOE(separator, GetDisplayFilterValues().Select(x => x.Descr)); }
        /// <summary>
        /// Comma-and-newline form used in the text header, the email subject and the email body,
        /// where the newlines become HTML breaks.
        /// </summary>
        public String DisplayFilters => GetDisplayFilters(",\n");

        #endregion

        #region FILL AT CANDIDATES
        /// <summary>
        /// False when there is no report entity.
        /// </summary>
        public bool RunVisible => _report?.RunVisible ?? false;
        public Reports ReportEnt { get { return _report; } }
        /// <summary>
        /// Loads or creates the report entities set to run at EOD, clock-out or cashup and builds a
        /// report object for each with fixed filters plus the given initial filters. The first
        /// becomes the primary and receives the suffix. The others point to it as parent so they
        /// show the same suffix unless given their own.
        /// </summary>
        public static List<BaseReportUI> CreateRunAt(DbScope dbScope, bool runAtEod, bool runAtClockOut, bool runAtCashup, Reports.ReportType reportType, String reportName, String reportNameSuffix, bool disableNotifications, params ReportFilters[] initReportFilters)
        {
            Reports.GetRunAtOrNew(dbScope, runAtEod, runAtClockOut, runAtCashup, reportType, reportName, out IList<Reports> resultReports, true);

            // CREATE ALL REPORTS AND OPTIONALLY ADD SUFFIX (E.G. USERNAME)...
            var resultReportsUI = resultReports.Select(r => BaseReportUIHelper.CreateCustomReportUI(r, loadFixedFilters: true, loadFixedDateEodFilters: false, initReportFilters)).ToList();
            // With no matching reports the list is empty and neither the suffix nor the
            // notification flag is applied.
            BaseReportUI primaryReportUI = resultReportsUI.FirstOrDefault();
            if (primaryReportUI != null)
            {
                primaryReportUI.SetDisplayNameSuffix(reportNameSuffix);
                for (var i = 0; i < resultReportsUI.Count; i++)
                {
                    // The notification switch goes on every object, the primary included, so one
                    // call can silence email for a whole batch.
                    resultReportsUI[i].DisableNotification = disableNotifications;
                    // replicate the suffix from the primary to other replicated generated reports (run at Eod + run at ClockOut).
                    if (i > 0) resultReportsUI[i].ParentReportUI = primaryReportUI;
                }
            }

            return resultReportsUI;
        }

        /// <summary>
        /// Runs Generate synchronously, one after another, for each report not yet started that
        /// would send email; the rest stay unrun, and a null or empty list does nothing.
        /// </summary>
        public static void GenerateNotStartedIfNotificationAny(IList<BaseReportUI> reportUIsToRun)
        {
            if (reportUIsToRun.IsNOE()) return;

            foreach (var r in reportUIsToRun.Where(r => r.IsNotStarted && r.IsNotificationAnyEnabledAndConfigured))
            {
                r.Generate();
            }
        }

        /// <summary>
        /// Per-combination total from GetDataTotalCount, reset to 0 at run start.
        /// </summary>
        public int ProgressMax = 0;
        /// <summary>
        /// Rows fetched so far in the current combination.
        /// </summary>
        public int ProgressValue = 0;
        /// <summary>
        /// Multi-line status text rebuilt before each OnReportStep, including the retry notice
        /// during page retries.
        /// </summary>
        public string ProgressText;

        #endregion

        #region PrefixSuffix

        /// <summary>
        /// A locally set value wins; otherwise the parent report's value is used, which in turn may
        /// come from its own parent.
        /// </summary>
        public virtual String DisplayNamePrefix { get { return _DisplayNamePrefix ?? ParentReportUI?.DisplayNamePrefix; } set { _DisplayNamePrefix = value; } }
        public virtual String DisplayNameSuffix { get { return _DisplayNameSuffix ?? ParentReportUI?.DisplayNameSuffix; } set { _DisplayNameSuffix = value; } }

        /// <summary>
        /// Set only in CreateRunAt for the second and later reports of a batch; the primary and
        /// reports from CreateReportUI have none.
        /// </summary>
        private BaseReportUI ParentReportUI;// for tracking run repliaction parent-child for suffix propagation...
        private String _DisplayNamePrefix = null;
        /// <summary>
        /// Setting this to null makes the suffix fall back to the parent again.
        /// </summary>
        private String _DisplayNameSuffix = null; // adds the report (e.g. username)...

        #endregion

        #region EMAIL

        private const String ExtensionPDF = ".pdf";
        /// <summary>
        /// The Excel rendering is attached and uploaded with the .xls extension.
        /// </summary>
        private const String ExtensionExcel = ".xls";
        private const String ExtensionTxt = ".txt";

        /// <summary>
        /// Combines company name and display name, passes them through RemoveNonAlphanumeric with
        /// space, underscore and hyphen as extra arguments, then turns spaces into underscores for
        /// use as an attachment or blob file name.
        /// </summary>
        private string GetAttachmentFileNameNoExtension()
        {
            return $"{StrHelper.RemoveNonAlphanumeric(StrHelper.JoinNotNOE(" ", Env.E.CompanyName, this.DisplayName), ' ', '_', '-').Replace(' ', '_')}";
        }

        private string GenerateRandomBlobDirPath()
        {
            // Unix time, a 32-hex-digit GUID and the app version with dots turned into
            // underscores, joined by underscores, so each call gives a new folder for uploaded
            // blobs.
            return StrHelper.JoinNotNOE("_", DateHelper.UtcToUnixTime(ClockHelper.ClockUTC).ToString(), Guid.NewGuid().ToString("N"), VersionHelper.AppVersionStringV.Replace('.', '_'));
        }

        /// <summary>
        /// CreateRunAt sets this for whole batches; when true, notifications are skipped even with
        /// addresses configured.
        /// </summary>
        public bool DisableNotification { get; set; } = false; // sendgrid can be temporarily disabled...
        /// <summary>
        /// Requires notifications not disabled and at least one address from
        /// GetNotification_Emails, which already checks the report flag and the mail settings.
        /// </summary>
        public bool IsNotificationAnyEnabledAndConfigured => !DisableNotification && StrHelper.IsNotNOE(GetNotification_Emails());
        /// <summary>
        /// Returns null when the report has email notification off, or when checking and neither
        /// SMTP nor SendGrid is set up; otherwise the validated addresses joined with ", ".
        /// </summary>
        public string GetNotification_Emails(bool checkSmtpIsEnabledAndConfigured = true)
        {
            if (!(_report?.IsNotifyEmail ?? false)) return null;
            if (checkSmtpIsEnabledAndConfigured && !StandardDataDb.Entities.AppSetts.EmailSmtpEnabledAndConfigured && !StandardDataDb.Entities.AppSetts.SendGridEnabledAndConfigured) return null;

            return EmailHelper.EmailsWithValidate2Emails(_report.NotifyEmail, ", ");
        }

        private async Task<bool> SendNotificationsAsync()
        {
            try
            {
                // Called from the finish handler after every run. It returns false without sending
                // when the run did not complete successfully, notifications are disabled or no
                // address is configured.
                if (!IsCompletedWithSuccess) return false;
                if (!IsNotificationAnyEnabledAndConfigured) return false;

                string emails = GetNotification_Emails();
                if (emails.IsNOE()) return false;

                var attachments = new Dictionary<string, byte[]>();
                var attachmentFileNameNoExtension = GetAttachmentFileNameNoExtension();

                // PDF/XLS...
                if (IsFullPreviewAvailable)
                {
                    // A fresh LocalReport is built so the preview instance in _localRdlc is not
                    // replaced or altered.
                    var lpExport = this.SetLocalReport(null, false);
                    // PDF and Excel come from the same rendered instance, one export call each.
                    byte[] reportBytesPdf = lpExport.ExportTo("PDF");
                    attachments.Add(attachmentFileNameNoExtension + ExtensionPDF, reportBytesPdf);

                    byte[] reportBytesXls = lpExport.ExportTo("Excel");
                    attachments.Add(attachmentFileNameNoExtension + ExtensionExcel, reportBytesXls);
                }

                // TXT...
                if (IsReceiptPreviewAvailable)
                {
                    // The text attachment is built with LType.NONE and encoded as UTF-8.
                    var reportString = this.Report2String(LType.NONE);
                    attachments.Add(attachmentFileNameNoExtension + ExtensionTxt, Encoding.UTF8.GetBytes(reportString));
                }

                // The addresses were already checked above, so this check only repeats that
                // condition.
                if (emails.IsNotNOE())
                {
                    // The subject holds company, report name and filters, cut at 512 characters
                    // with "..." at the end.
                    var emailSubject = $"{Env.E.CompanyName}: {this.DisplayName} - {this.DisplayFilters}".Truncate(512, true, "...");
                    // The body is HTML: the company name underlined, the report name in bold, then
                    // one filter per line.
                    var emailBody = $"<u>{Env.E.CompanyName}</u>:<br/><br/><strong>{this.DisplayName}</strong><br/>{StrHelper.ReplaceNewLine(this.DisplayFilters, "<br/>")}";

                    // Attachments are keyed by file name; with neither preview available the email
                    // goes out with none.
                    await DbUtils.SendEmailAsync(emails, emailSubject, emailBody, null, attachments);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logged and reported as false; the finish handler ignores the result.
                TraceHelper.Ex(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the final PDF and Excel URLs at once and uploads in the background, so a URL can
        /// be used before its blob exists. An upload failure is only logged and the URLs are still
        /// returned. Null comes back when full preview is off or storage settings are missing.
        /// </summary>
        public OutputUrls BeginFullOutputUpload()
        {
            if (!IsFullPreviewAvailable) return null;

            // Connection string, container name derived from the company name, and endpoint URL
            // are all needed; any one empty ends the method with null.
            var connectionString = AppSetts.AzureColdBlobConnString_EnabledOrDefault;
            var containerName = AzureHelper.BlobShare_PrepareContainerName(Env.E.CompanyName);
            var blobEndpoint = AzureHelper.BlobShare_ParseUrl(connectionString, containerName);

            if (connectionString.IsNOE() || containerName.IsNOE() || blobEndpoint.IsNOE()) return null;

            var blobDirPath = GenerateRandomBlobDirPath();
            var attachmentFileNameNoExtension = GetAttachmentFileNameNoExtension();

            // Both blobs share the random folder, so the two URLs differ only in extension.
            var pdfBlobPath = AzureHelper.BlobShare_PrepareBlobName(blobDirPath + "/" + attachmentFileNameNoExtension + ExtensionPDF);
            var xlsBlobPath = AzureHelper.BlobShare_PrepareBlobName(blobDirPath + "/" + attachmentFileNameNoExtension + ExtensionExcel);
            var reportOutputs = new OutputUrls();
            reportOutputs.Pdf = blobEndpoint + "/" + pdfBlobPath;
            reportOutputs.Xls = blobEndpoint + "/" + xlsBlobPath;

            // UPLOAD RENDERED REPORTS TO BLOB ASYNCH... 
            _ = Task.Run(async () =>
            {
                try
                {
                    // Rendering runs on a worker thread with a fresh LocalReport, after this
                    // method has already returned the URLs.
                    var lpExport = this.SetLocalReport(null, false);
                    byte[] pdfBytes = lpExport.ExportTo("PDF");
                    byte[] xlsBytes = lpExport.ExportTo("Excel");

                    // If the container cannot be created or reached, nothing is uploaded and the
                    // returned URLs point at nothing.
                    var resContainer = await AzureHelper.BlobShare_CreateContainerAsync(connectionString, containerName, true);
                    if (!resContainer.IsOk()) return;

                    // An empty rendering is skipped rather than uploaded as an empty blob.
                    if (pdfBytes.IsNotNOE()) await AzureHelper.BlobShare_UploadDataAsync(connectionString, containerName, pdfBytes, pdfBlobPath, "application/pdf");
                    if (xlsBytes.IsNotNOE()) await AzureHelper.BlobShare_UploadDataAsync(connectionString, containerName, xlsBytes, xlsBlobPath, "application/vnd.ms-excel");
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex);
                }
            });

            return reportOutputs;
        }

        #endregion

        #region FILLER METHODS
        /// <summary>
        /// Returns this object so calls can be chained; a null prefix falls back to the parent's
        /// prefix.
        /// </summary>
        public BaseReportUI SetDisplayNamePreffix(String prefix) { DisplayNamePrefix = prefix; return this; }
        /// <summary>
        /// Chainable like the prefix setter; CreateRunAt calls it on the primary report so the
        /// batch shares the suffix.
        /// </summary>
        public BaseReportUI SetDisplayNameSuffix(String suffix) { DisplayNameSuffix = suffix; return this; }

        #endregion
    }
}
