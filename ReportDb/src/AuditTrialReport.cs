/*
 * Builds an audit-trail report from security log entries (SecLogs), turning each one into an
 * AuditSum row that the report layout and JSON exchange both use. The paging hooks
 * GenerateDataPage and GetDataTotalCount both go through PrepareCriteria, so counts and pages rest
 * on the same filters. Each page's rows are appended to the shared AuditSums list, which
 * GenerateData clears before a run. SetLocalReport binds that list as "auditDS" and the report
 * object itself as "reportDS". Export writes the list as one JSON section, and import replaces it
 * from a section of the same name.
 */
namespace ReportDb.ReportsUI {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Runtime.ExceptionServices;

  using NHibernate;
  using NHibernate.Linq;
  using NHibernate.SqlCommand;
  using NHibernate.Criterion;
  using NHibernate.Criterion.Lambda;
  using NHibernate.Util;

  using StandardDataDb.Entities;
  using StandardUtilities;
  using StandardPure;
  using StandardDataDb;
  using static StandardDataDb.Entities.ReportFilters;

  using Microsoft.Reporting.WinForms;

  public class AuditTrialReport : BaseReportUI {

    /// <summary>
    /// Export and import both use this name, so an exported report can be read back in.
    /// </summary>
    private const string AuditSumsSectionName = "AuditSums";

    /// <summary>
    /// Rows collected across every page of a run; it is cleared before generation and when a
    /// matching JSON section is imported.
    /// </summary>
    private readonly List<AuditSum> AuditSums = new List<AuditSum>();

    public AuditTrialReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp) {
    }

    public override string ReportEmbeddedResource { get => "ReportDb.rdl.AuditTrialReport.rdlc"; }
    public override bool IsFullPreviewAvailable { get => true; }
    public override bool IsReceiptPreviewAvailable { get => false; }


    public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true) {

      lp = base.SetLocalReport(lp, setLocalInstance);

      // The report is wrapped in a one-element list so its own properties form the single row of
      // "reportDS".
      lp.DataSources.Add(new ReportDataSource("reportDS", new List<AuditTrialReport>() { this }));
      lp.DataSources.Add(new ReportDataSource("auditDS", AuditSums));

      return lp;
    }

    /// <summary>
    /// Hides the base list with the filter types this report takes into account in PrepareCriteria.
    /// </summary>
    public new static List<ReportFilterType> SupportedFilterTypes => new List<ReportFilterType> { ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal, ReportFilterType.Functions_Multiple };

    protected override bool GenerateData() {
      try {
        // Without clearing, a second run would append its rows onto those of the previous one.
        this.AuditSums.Clear();
        return base.GenerateData();
      } catch (Exception ex) {
        ex.Ex(this.GetType());
      }
      return false;
    }

    protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {
      var seclogs = this.ListData(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
      // A null list, which ListData returns on failure, reports -1; any other list reports its
      // Count, so an empty page gives 0.
      if (seclogs.IsNOE()) {
        return seclogs == null ? -1 : seclogs.Count;
      }
      this.Generate_SecLogs(seclogs);
      return seclogs.Count;
    }

    /// <summary>
    /// Adds one row per entry in query order; an exception stops the loop but keeps the rows
    /// already added.
    /// </summary>
    private void Generate_SecLogs(IList<SecLogs> seclogs) {
      try {
        foreach (var seclog in seclogs) {
          var auditSum = new AuditSum(seclog);
          this.AuditSums.Add(auditSum);
        }
      } catch (Exception ex) {
        ex.Ex(this.GetType());
      }
    }




    /// <summary>
    /// Adds every filter to the given query, and count and list use the same method so the total
    /// matches the pages. The joins made here are inner joins, so entries lacking the joined
    /// association drop out.
    /// </summary>
    private IQueryOver<SecLogs, SecLogs> PrepareCriteria(ISession isess, IQueryOver<SecLogs, SecLogs> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay, DateTime? fromTime, DateTime? toTime) {

      // Entries with a function number of 1000000000 or more are always left out, in counts and
      // pages alike.
      cri.Where(l => l.fnnr < 1000000000);

      // The day-end filter goes through the entry's clockin, so entries without a clockin are
      // excluded when it is set.
      if (eod != null) {
        Clockins As_clockin = null;
        cri.JoinAlias(l => l.clockin, () => As_clockin);
        cri.Where(l => As_clockin.eod == eod);
      }

      if (clockin != null) {
        cri.Where(l => l.clockin == clockin);
      }

      if (cashup != null) {
        // The cashup is matched through the entry's receipt in a subquery, so the receipt join of
        // the opening user filter below stays the only one.
        cri.WithSubquery.WhereProperty(l => l.receipt.id).In(QueryOver.Of<Receipts>().Where(r => r.cashup == cashup).Select(r => r.id));
      }

      // The day range is half-open in UTC: from is inclusive and to is exclusive.
      if (fromDay.HasValue) {
        cri.Where(l => l.created >= fromDay.Value.ToUniversalTime().ValidateSqlMin());
      }
      if (toDay.HasValue) {
        cri.Where(l => l.created < toDay.Value.ToUniversalTime().ValidateSqlMax());
      }

      // The time of day is compared in UTC as well. A window whose from is later than its to wraps
      // past midnight, so an entry matches after from OR before to.
      var fromTimeUTC = fromTime.ToUniversalTime();
      var toTimeUTC = toTime.ToUniversalTime();
      // Example: from 22:00 and to 06:00 wrap, so 23:15 and 05:59 match but 12:00 does not. Only
      // hour and minute are compared, so seconds are ignored.
      if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay) {
        cri.Where(l => (l.created.Hour > fromTimeUTC.Value.Hour || l.created.Hour == fromTimeUTC.Value.Hour && l.created.Minute >= fromTimeUTC.Value.Minute)
          || (l.created.Hour < toTimeUTC.Value.Hour || l.created.Hour == toTimeUTC.Value.Hour && l.created.Minute < toTimeUTC.Value.Minute));
      } else {
        // Here both bounds are ANDed, so 08:00 to 17:00 keeps 08:00 through 16:59. Either bound
        // may also stand alone.
        if (fromTimeUTC.HasValue) {
          cri.Where(l => l.created.Hour > fromTimeUTC.Value.Hour || l.created.Hour == fromTimeUTC.Value.Hour && l.created.Minute >= fromTimeUTC.Value.Minute);
        }
        if (toTimeUTC.HasValue) {
          cri.Where(l => l.created.Hour < toTimeUTC.Value.Hour || l.created.Hour == toTimeUTC.Value.Hour && l.created.Minute < toTimeUTC.Value.Minute);
        }
      }

      // This join is always added, so entries with no session are excluded even with no
      // session-based filter. The revenue centre, register and user filters all use it.
      Sessions As_session = null;
      cri.JoinAlias(l => l.session, () => As_session);

      var revcenters = GetRevCenters();
      if (revcenters.IsNotNOE()) {
        // Joins the session's cash register and restricts its revenue centre to the chosen ones.
        cri.JoinQueryOver(s => As_session.cashregister)
          .WhereRestrictionOn(c => c.revcenter)
          .IsIn(revcenters);
      }

      var cashregs = GetCashRegisters();
      if (cashregs.IsNotNOE()) {
        cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregs);
      }

      var users = this.GetUsers();
      if (users.IsNotNOE()) {
        cri.WhereRestrictionOn(s => As_session.user).IsIn(users);
      }

      var openusers = GetOpenUsers();
      // Open users are matched on the session that created the entry's receipt, not the entry's
      // own session. The receipt join leaves out entries with no receipt.
      if (openusers.IsNotNOE()) {
        Receipts As_receipt = null;
        cri.JoinAlias(l => l.receipt, () => As_receipt);
        Sessions As_createsession = null;
        cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);

        cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openusers);
      }

      var funs = this.GetFunctions();
      if (funs.IsNotNOE()) {
        // Function filters are converted to Int32 to compare with fnnr.
        cri.WhereRestrictionOn(l => l.fnnr).IsIn(funs.Cast<Int32>().ToList()); 
      }

      return cri;

    }

    /// <summary>
    /// Failure yields -1 instead of throwing, and no failure flag is set.
    /// </summary>
    protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime) {

      return new DbScope().RunBodyTransaction(dbs => {
        return this.PrepareCriteria(
          dbs.NhSession,
          dbs.QueryOver<SecLogs>(QueryTimeoutSeconds),
          eod, clockin, cashup, fromDate, toDate, fromTime, toTime)
        .RowCount();
      }, this.GetType(), false, null, ex => -1);

    }



    private IList<SecLogs> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {

      return new DbScope().RunBodyTransaction(dbs => {
        var cri = this.PrepareCriteria(dbs.NhSession, dbs.QueryOver<SecLogs>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);

        // Ordering by idx keeps pages stable. For example, pageindex 2 with pagesize 500 skips
        // 1000 rows and returns rows 1001 to 1500.
        cri.OrderBy(l => l.idx).Asc
           .Skip(pageindex * pagesize)
           .Take(pagesize);
        // Loads these associations in the same query as the entries.
        return cri
          .Fetch(SelectMode.Fetch, s => s.receipt)
          .Fetch(SelectMode.Fetch, s => s.ritem)
          .Fetch(SelectMode.Fetch, s => s.article)
          .Fetch(SelectMode.Fetch, s => s.session)
          .Fetch(SelectMode.Fetch, s => s.session.user)
          .Fetch(SelectMode.Fetch, s => s.exeuser)
          .List();
      }, this.GetType(), false, null, ex => {
        // The failure is recorded on the report, and the null return makes GenerateDataPage report
        // -1.
        this.FailureException = ex;
        this.IsFailure = true;
        return null;
      });
    }

    public override List<StandardDataDb.Api.ReportObj.ReportSection> ExportDataSectionsToJSON() {

      var ret = new List<StandardDataDb.Api.ReportObj.ReportSection>();

      ret.Add(BaseReportUI.CreateJsonSection(AuditSumsSectionName, this.AuditSums));

      return ret;
    }

    /// <summary>
    /// A null or empty list returns false. Otherwise it returns true even when no section matched.
    /// Only JSON or gzip JSON sections are read, and a matching one replaces the rows even if it
    /// holds none.
    /// </summary>
    public override bool ImportDataSectionsFromJSON(List<StandardDataDb.Api.ReportObj.ReportSection> reportSections) {

      if (reportSections.IsNOE()) { return false; }

      foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson())) {
        if (section.Name == AuditSumsSectionName) {
          this.AuditSums.Clear();
          var ss = BaseReportUI.DeserializeJsonSection< List<AuditSum>>(section);
          if(ss.IsNotNOE()) {
            this.AuditSums.AddRange(ss);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// One flat row per log entry, as bound to "auditDS" and written to JSON.
    /// </summary>
    public class AuditSum {

      public AuditSum() {
      }

      public AuditSum(SecLogs seclog) {

        // Uses the entry's createdLocal value, not the UTC created value the filters compare.
        this.seclog_created = seclog.createdLocal;
        this.seclog_fnnr = seclog.fnnr;
        this.seclog_FunctionName = seclog.FunctionName;

        this.seclog_UserName = seclog.UserReportName;
        this.seclog_ExeUserName = seclog.ExeUserReportName;

        this.seclog_ReceiptId = seclog.ReceiptId;
        this.seclog_ReceiptNumber = seclog.ReceiptNumber;
        this.seclog_ReceiptUrlEntityId = seclog.ReceiptUrlEntityId;

        // Falls back to the article name when the item has none, and this name leads the info
        // text.
        this.seclog_RItemArticleName = seclog.RItemArticleName ?? seclog.ArticleName;
        // The article name and the two function info parts are joined with newlines, one per line.
        this.seclog_FunctionInfoABT = StrHelper.JoinNotNOE("\n", this.seclog_RItemArticleName, seclog.FunctionInfoAB, seclog.FunctionInfoT);
        this.seclog_comment = seclog.comment;
        // Severity comes from FnHelper for fnnr taken as an FnNumbers value, and is stored as its
        // string.
        this.seclog_severity = FnHelper.Severity((FnNumbers)seclog.fnnr).ToString();
      }





      public DateTime seclog_created { get; set; }
      public Int32 seclog_fnnr { get; set; }
      public String seclog_FunctionName { get; set; }


      public String seclog_UserName { get; set; }
      public String seclog_ExeUserName { get; set; }

      public Guid? seclog_ReceiptId { get; set; }
      public String seclog_ReceiptNumber { get; set; }
      public String seclog_ReceiptUrlEntityId { get; set; }


      public String seclog_RItemArticleName { get; set; }
      public String seclog_FunctionInfoABT { get; set; }
      public String seclog_comment { get; set; }
      public String seclog_severity { get; set; }




    }


  }



}
