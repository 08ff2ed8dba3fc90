/*
 * Builds report UI objects by merging caller-supplied filters with a report's own preset filters
 * and passing the list to BaseReportUI.CreateReportUI; the invoice variant wraps a receipt in a
 * new invoice report.
 */
using StandardDataDb.Entities;
using StandardPure;
using System.Collections.Generic;
using System.Linq;

namespace ReportDb.ReportsUI
{
    public static class BaseReportUIHelper
    {
        public static BaseReportUI CreateCustomReportUI(this Reports report
            , bool loadFixedFilters = true, bool loadFixedDateEodFilters = false
            , params ReportFilters[] initReportFilters)
        {
            // add fixed filters from init
            var initFilters = new List<ReportFilters>();
            // Caller filters are added first, so they come before any report-defined filters in
            // the list.
            if (initReportFilters.IsNotNOE())
                initFilters.AddRange(initReportFilters);

            // add fixed report filter from report metadata defenition (example: invoice)
            if (loadFixedFilters && report.reportfilters.IsInitNotEmpty())
                initFilters.AddRange(report.reportfilters.Where(f => f.FilterValues.IsNotNOE()
                    && (loadFixedDateEodFilters || !f.IsTypeDateTime)));

            return BaseReportUI.CreateReportUI(report, initFilters, null);
        }

        /// <summary>
        /// Fixed filters are off, so the single receipt filter is the report's only filter.
        /// </summary>
        public static BaseReportUI CreateInvoiceReportUI(this Receipts receiptToInvoice) => new Reports(Reports.ReportType.Invoice
            , $"Invoice #{receiptToInvoice.Number}")
            .CreateCustomReportUI(loadFixedFilters: false, loadFixedDateEodFilters: false
            , new ReportFilters(ReportFilters.ReportFilterType.Receipt
            , new[] { new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Receipt
            , receiptToInvoice) }));
    }
}
