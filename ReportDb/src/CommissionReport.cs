/*
 * Builds a commission report for an RDLC local report by collecting qualifying item rows into
 * ItemSums and binding them to the report. PrepareCriteria applies the shared filter set to both
 * the row count query and the paged row query, so counting and paging see the same rows. Each page
 * is loaded through an id subquery, then narrowed in memory to rows with a nonzero commission and
 * a receipt status the report includes. Each row is copied into a flat RItemCommissionSum.
 * ItemSums can also be saved to and loaded from JSON report sections instead of being rebuilt from
 * the database.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using NHibernate.Linq;
using NHibernate.Transform;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReportDb.ReportsUI
{
  public class CommissionReport : BaseReportUI
  {
    //begin sections
    private const string ItemSumsSectionName = "ItemSums";
    //end sections

    private readonly List<RItemCommissionSum> ItemSums = new List<RItemCommissionSum>();

    public CommissionReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp)
    {

    }

    public override string ReportEmbeddedResource
    {
      get { return "ReportDb.rdl.CommissionReport.rdlc"; }
    }

    public override bool IsFullPreviewAvailable
    {
      get { return true; }
    }

    public override bool IsReceiptPreviewAvailable
    {
      get { return false; }
    }

    public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
    {
      lp = base.SetLocalReport(lp, setLocalInstance);
      // This object is passed as a one-element list, so report-level values come from its own
      // public members. The names "reportDS" and "ritemsDS" must match the dataset names in the
      // embedded RDLC, or the report cannot bind them.
      lp.DataSources.Add(new ReportDataSource("reportDS", new List<CommissionReport>() { this }));
      lp.DataSources.Add(new ReportDataSource("ritemsDS", ItemSums));
      return lp;
    }

    public static List<ReportFilters.ReportFilterType> SupportedFilterTypes
    {
      get
      {
        // A new list is built on each read, so callers may change the result without affecting
        // other callers.
        return new List<ReportFilters.ReportFilterType>()
        { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.RingUpEmployee, ReportFilters.ReportFilterType.Customer, ReportFilters.ReportFilterType.OnAccount, ReportFilters.ReportFilterType.Department, ReportFilters.ReportFilterType.Report_Group, ReportFilters.ReportFilterType.Item, ReportFilters.ReportFilterType.Price_Level, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal, ReportFilters.ReportFilterType.Order_Status };
      }
    }

    protected override bool GenerateData()
    {
      try
      {
        // Without this clear, a second run on the same instance would append its rows after the
        // rows of the first run.
        ItemSums.Clear();

        return base.GenerateData();
      }
      catch (Exception exc)
      {
        TraceHelper.Ex(exc, typeof(CommissionReport), false, false);
        return false;
      }
    }

    protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
    {
      var ritems = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
      if (ritems.IsNOE())
      {
        // A null list means ListData failed, so -1 is returned. An empty page returns 0.
        return ritems == null ? -1 : ritems.Count;
      }

      Generate_Items(ritems);

      // This is the number of rows fetched, counted before Generate_Items drops rows without
      // commission, so it can exceed the number of rows added to ItemSums.
      return ritems.Count;
    }

    private void Generate_Items(IList<RItems> ritems)
    {
      try
      {
        // For example, an active parent item with total_comm_brutto of 0 is skipped even when it
        // has a commission user.
        foreach (var ritem in ritems.Where(i => i.IsActiveStatusItemTypeParent && i.total_comm_brutto != Decimal.Zero && i.CommUserExe.IsInit()))
        {
          // The query already limits receipts to finished or pending. These flags narrow the rows
          // further to the kinds of sales the report currently includes.
          if (((IsContainsFinishedSales && ritem.receipt.IsFinishedStatus) || (IsContainsPendingSales && ritem.receipt.IsPendingStatus)))
          {
            RItemCommissionSum rics = new RItemCommissionSum(ritem);
            ItemSums.Add(rics);
          }
        }
      }
      catch (Exception exc)
      {
        // The exception is logged and swallowed, so rows added before the failure stay in
        // ItemSums.
        TraceHelper.Ex(exc, typeof(CommissionReport), false, false);
      }
    }

    /// <summary>
    /// The method adds restrictions to cri in place and returns the same object, so both the count
    /// query and the detached id subquery can use it. The alias locals stay null; they only label
    /// joins inside the expressions.
    /// </summary>
    private IQueryOver<RItems, RItems> PrepareCriteria(ISession isess, IQueryOver<RItems, RItems> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
    {
      cri.Where(i => i.type == (int)RItems.RItemType.Item && i.status == (int)RItems.RItemStatus.Active);

      Receipts As_receipt = null;
      // JoinAlias defaults to an inner join, so items without a receipt are excluded. The join at
      // the next step likewise drops receipts that have no clockin.
      cri.JoinAlias(i => i.receipt, () => As_receipt);

      Clockins As_clockin = null;
      cri.JoinAlias(i => As_receipt.clockin, () => As_clockin);

      cri.Where(i
        => (As_receipt.type == (int)Receipts.ReceiptType.Purchase || As_receipt.type == (int)Receipts.ReceiptType.Refund)
        && (As_receipt.status == (int)Receipts.ReceiptStatus.Finished || As_receipt.status == (int)Receipts.ReceiptStatus.Pending)
      );

      if (eod != null)
      {
        cri.Where(i => As_clockin.eod == eod);
      }

      if (clockin != null)
      {
        cri.Where(i => As_receipt.clockin == clockin);
      }

      if (cashup != null)
      {
        cri.Where(i => As_receipt.cashup == cashup);
      }

      if (fromDay.HasValue)
      {
        // The range is half-open: the start is inclusive and the end exclusive. A range from
        // midnight to the next midnight therefore covers exactly one day, with no overlap into the
        // next range. Both bounds are converted to UTC before the comparison.
        cri.Where(i => As_receipt.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
      }

      if (toDay.HasValue)
      {
        cri.Where(i => As_receipt.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));
      }

      var pricelvls = GetPriceLevels();
      if (pricelvls.IsNotNOE())
      {
        cri.WhereRestrictionOn(p => As_receipt.pricelvl).IsIn(pricelvls);
      }

      var revcents = GetRevCenters();
      var cashregs = GetCashRegisters();
      var ringusers = GetRingUpUsers();
      // The ringup session is joined only when a filter needs it. Because the join is an inner
      // join, adding it unconditionally would drop items that have no ringup session.
      if (revcents.IsNotNOE() || cashregs.IsNotNOE() || ringusers.IsNotNOE())
      {
        Sessions As_ringup_session = null;
        cri.JoinAlias(i => i.ringup_session, () => As_ringup_session);

        if (revcents.IsNotNOE())
        {
          // The restriction applies to the joined CashRegisters entity. cri itself stays rooted at
          // RItems, so the later restrictions still refer to item aliases.
          cri.JoinQueryOver<CashRegisters>(s => As_ringup_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcents);
        }

        if (cashregs.IsNotNOE())
        {
          cri.WhereRestrictionOn(i => As_ringup_session.cashregister).IsIn(cashregs);
        }

        if (ringusers.IsNotNOE())
        {
          cri.WhereRestrictionOn(i => As_ringup_session.user).IsIn(ringusers);
        }
      }

      var users = GetUsers();
      if (users.IsNotNOE())
      {
        // This user filter matches the receipt's clockin user, which is separate from the ringup
        // and open user filters.
        cri.WhereRestrictionOn(i => As_clockin.user).IsIn(users);
      }

      var openusers = GetOpenUsers();
      if (openusers.IsNotNOE())
      {
        Sessions As_createsession = null;
        // The opening user is reached through the session that created the receipt.
        cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);

        cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openusers);
      }

      var onaccounts = GetOnAccounts();
      if (onaccounts.IsNotNOE())
      {
        // This is a subquery on active payments, so a receipt qualifies only through a
        // non-cancelled payment to one of the selected customers, and a receipt with several
        // matching payments still yields each item row once, in the id pages and the count.
        cri.WithSubquery.WhereProperty(i => As_receipt.id).In(QueryOver.Of<RPayments>().Where(p => p.status == (Int32)RPayments.RPaymentStatus.Active)
          .WhereRestrictionOn(p => p.customer).IsIn(onaccounts).Select(p => p.receipt.id));
      }

      var custs = GetCustomers();
      if (custs.IsNotNOE())
      {
        cri.WhereRestrictionOn(s => As_receipt.customer).IsIn(custs);
      }

      var articles = GetArticles();
      if (articles.IsNotNOE())
      {
        // The article filter compares the item's own reference, so no join is needed. Department
        // and group filters read article columns and need the join below.
        cri.WhereRestrictionOn(i => i.article).IsIn(articles);
      }

      var deps = GetDepartments();
      var groups = GetGroups();
      if (deps.IsNotNOE() || groups.IsNotNOE())
      {
        Articles As_article = null;
        cri.JoinAlias(i => i.article, () => As_article);

        if (deps.IsNotNOE())
        {
          cri.WhereRestrictionOn(i => As_article.department).IsIn(deps);
        }
        if (groups.IsNotNOE())
        {
          cri.WhereRestrictionOn(i => As_article.group).IsIn(groups);
        }
      }

      return cri;
    }

    protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
    {
      // The count runs in its own transaction, and any exception becomes -1.
      return (new DbScope()).RunBodyTransaction(dbs =>
      {
        var cri = dbs.QueryOver<RItems>(QueryTimeoutSeconds, false);
        PrepareCriteria(dbs.NhSession, cri, eod, clockin, cashup, fromDate, toDate);
        return cri.RowCount();
      }
      , typeof(CommissionReport), false
      , null, ex => { return -1; });
    }

    /// <summary>
    /// The page is taken in two steps. First an id subquery orders the rows by idx and applies Skip
    /// and Take; then the full entities are fetched by those ids. Paging on ids keeps the fetch
    /// joins from multiplying rows inside the page window. For example, pageindex 2 with pagesize
    /// 100 skips 200 ids and takes the next 100.
    /// </summary>
    private IList<RItems> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
    {
      return (new DbScope()).RunBodyTransaction(dbs =>
      {
        var sub_cri = DbScope.DetachedQueryOver<RItems>(false);
        PrepareCriteria(dbs.NhSession, sub_cri, eod, clockin, cashup, fromDate, toDate)
          .Select(s => s.id)
          .OrderBy(d => d.idx).Asc
          .Skip(pageindex * pagesize)
          .Take(pagesize);

        return dbs.QueryOver<RItems>(QueryTimeoutSeconds, false)
          .WithSubquery.WhereProperty(r => r.id).In(sub_cri)
          .Fetch(SelectMode.Fetch, i => i.receipt)
          .Fetch(SelectMode.Fetch, i => i.receipt.commuser)
          .Fetch(SelectMode.Fetch, i => i.receipt.clockin)
          .Fetch(SelectMode.Fetch, i => i.receipt.clockin.user)
          .Fetch(SelectMode.Fetch, i => i.article)
          .Fetch(SelectMode.Fetch, i => i.commuser)
          .TransformUsing(Transformers.DistinctRootEntity)
          .List();
      }
      , typeof(CommissionReport), false
      , null, ex => { FailureException = ex; IsFailure = true; return null; });
    }

    public override List<ReportSection> ExportDataSectionsToJSON()
    {
      return new List<ReportSection>()
      {
        CreateJsonSection(ItemSumsSectionName, ItemSums),
      };
    }

    public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
    {
      // The method returns false only for a missing or empty section list. A list without an
      // ItemSums section still returns true and leaves ItemSums unchanged.
      if (reportSections.IsNOE())
      {
        return false;
      }
      foreach (var rs in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
      {
        if (rs.Name == ItemSumsSectionName)
        {
          // The list is cleared only when a matching section is found. If two ItemSums sections
          // are present, the later one replaces the earlier one.
          ItemSums.Clear();
          var cashes = DeserializeJsonSection<List<RItemCommissionSum>>(rs);
          if (cashes.IsNotNOE())
          {
            ItemSums.AddRange(cashes);
          }
        }
      }
      return true;
    }

    //used only for report
    public class RItemCommissionSum
    {
      /// <summary>
      /// Allows instances to be created empty, as when rows are rebuilt from JSON on import.
      /// </summary>
      public RItemCommissionSum()
      {

      }

      /// <summary>
      /// The constructor copies values out of the entity and its receipt, so the row no longer
      /// depends on the entity once it is built.
      /// </summary>
      public RItemCommissionSum(RItems ritem)
      {
        ritem_CommUserExeId = ritem.CommUserExeId;
        ritem_CommUserExeName = ritem.CommUserExeName;
        ritem_total_comm_brutto = ritem.total_comm_brutto;
        ritem_one_comm_rate = ritem.one_comm_rate;
        receipt_id = ritem.ReceiptId;
        receipt_Number = ritem.ReceiptNumber;
        receipt_UrlEntityId = ritem.ReceiptUrlEntityId;
        receipt_total_brutto = ritem.receipt.total_brutto;

        ritem_id = ritem.id;
        ritem_parentid = ritem.ParentRItemId;
        ritem_TypeDisplay = ritem.TypeDisplay;
        ritem_type = ritem.type;
        ritem_displayweight = ritem.displayweight;
        ritem_articlename = ritem.articlename;
        ritem_created = ritem.createdLocal;
        ritem_total_measure = ritem.total_measure;
        ritem_total_brutto = ritem.total_brutto;

        // This is the item price before discount, excluding its child items. For example, 12.00
        // without discount minus 2.00 of children gives 10.00.
        ritem_total_base_brutto = (ritem.total_brutto_no_discount - ritem.child_total_brutto);
        // A zero discount is stored as null, so the report can tell items without a discount apart
        // from items whose discount is a real amount.
        ritem_discount_brutto = (ritem.discount_brutto != Decimal.Zero) ? (Decimal?)ritem.discount_brutto : null;
      }

      /// <summary>
      /// These property names are the field names seen by the RDLC and written to the JSON
      /// sections. Renaming one breaks report bindings and the import of previously exported data.
      /// </summary>
      public Guid? ritem_CommUserExeId { get; set; }

      public string ritem_CommUserExeName { get; set; }

      public decimal ritem_total_comm_brutto { get; set; }

      public decimal ritem_one_comm_rate { get; set; }

      public Guid receipt_id { get; set; }

      public string receipt_Number { get; set; }

      public string receipt_UrlEntityId { get; set; }

      public decimal receipt_total_brutto { get; set; }

      public Guid ritem_id { get; set; }

      public Guid? ritem_parentid { get; set; }

      public string ritem_TypeDisplay { get; set; }

      public int ritem_type { get; set; }

      public int ritem_displayweight { get; set; }

      public string ritem_articlename { get; set; }

      public DateTime ritem_created { get; set; }

      public decimal ritem_total_measure { get; set; }

      public decimal ritem_total_brutto { get; set; }

      public decimal ritem_total_base_brutto { get; set; }

      public decimal? ritem_discount_brutto { get; set; }
    }
  }
}
