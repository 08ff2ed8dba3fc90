/*
 * Builds an invoice report for one receipt. GenerateData takes the receipt from the first receipt
 * filter that carries one, loads it and marks it for invoice printing. SetLocalReport then binds
 * that receipt, its customer, payments, environment and consolidated items as named data sources,
 * and Report2String renders the same receipt as text. GenerateData must succeed first, because
 * both later methods dereference Receipt.
 */
using Microsoft.Reporting.WinForms;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReportDb.ReportsUI
{
    public class InvoiceReport : BaseReportUI
    {
        /// <summary>
        /// Assigned only by GenerateData, and left null when the lookup finds nothing.
        /// </summary>
        private Receipts? Receipt;
        public InvoiceReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp)
        {
        }

        public override string ReportEmbeddedResource => "ReportDb.rdl.InvoiceReport.rdlc";

        public override bool IsFullPreviewAvailable => true;

        public override System.Boolean IsReceiptPreviewAvailable { get { return true; } }

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // The report object itself becomes a one-row data source, so the RDLC can read this
            // instance's public properties.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<InvoiceReport> { this }));
            lp.DataSources.Add(new ReportDataSource("receiptDS", new List<Receipts> { Receipt! }));
            lp.DataSources.Add(new ReportDataSource("customerDS", new List<Customers> { Receipt!.customer! }));
            lp.DataSources.Add(new ReportDataSource("rpaymentsDS", Receipt!.rpayments));
            lp.DataSources.Add(new ReportDataSource("envDS", new List<EnvEntity> { Env.E }));
            // Items are consolidated first. Only rows whose IsActiveStatusItemTypeParent is true
            // are kept, sorted ascending by displayweight, so a receipt with no qualifying items
            // gives an empty ritemsDS.
            lp.DataSources.Add(new ReportDataSource("ritemsDS", Print2String.ConsolidateForReceipt(Receipt.ritems).Where(r => r.IsActiveStatusItemTypeParent).OrderBy(r=>r.displayweight)));
            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes { get { return new List<ReportFilterType>() { ReportFilterType.Receipt }; } }
        protected override bool GenerateData()
        {
            try
            {
                if (FilterReceipts == null)
                    return false;

                // Only the first filter with a non-null Receipt is used, and any later receipt
                // filters are ignored.
                var f = FilterReceipts.Where(v => v.Receipt != null).FirstOrDefault();
                if (f == null)
                    return false;
                var id = f.Receipt!.id;
                // An empty id returns false without setting IsFailure, unlike a receipt that
                // cannot be found.
                if (id == Guid.Empty)
                    return false;
                Receipt = Receipts.Get(null, id, "*");
                if (Receipt == null)
                {
                    FailureException = new Exception("Unable to find " + f.Descr);
                    IsFailure = true;
                    return false;
                }
                Receipt.SetExPrint(Receipts.ReceiptPrintType.Invoice); // invoice to print
                return true;
            }
            catch (Exception ex)
            {
                FailureException = ex;
                IsFailure = true;
                ex.Ex(typeof(InvoiceReport));
                return false;
            }
        }

        public override string? Report2String(LType ltype)
        {
            try
            {
                // Any exception, including a null Receipt when GenerateData has not succeeded,
                // yields null instead of text.
                var print = Print2String.Receipt2String(Receipt!, ltype);
                return print;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(InvoiceReport));
                return null;
            }
        }
    }
}
