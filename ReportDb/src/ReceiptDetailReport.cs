/*
 * Produces one summary row per selected receipt. GenerateData collects the non-empty receipt ids
 * from the filters, loads those receipts in one call and turns each into an OrderSum snapshot,
 * which SetLocalReport binds as reportDS. The OrderSums list is the only state. Export writes it
 * to a named JSON section and import refills it from one, so the rows SetLocalReport binds may
 * come from JSON instead of GenerateData.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using static StandardDataDb.Api.ReportObj;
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
    public class ReceiptDetailReport : BaseReportUI
    {
        /// <summary>
        /// Import matches sections on this exact name, so a section written under any other name is
        /// skipped.
        /// </summary>
        private const string OrderSumsSectionName = "OrderSums";
        /// <summary>
        /// The list reference never changes. Import clears and refills it in place, and
        /// GenerateData appends to it.
        /// </summary>
        private readonly List<OrderSum> OrderSums = new List<OrderSum>();
        public ReceiptDetailReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp)
        {
        }
        public override bool IsReceiptPreviewAvailable => true;

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            // One row per receipt, its printout (with the items) in receipt_Preview.
            lp = base.SetLocalReport(lp, setLocalInstance);
            lp.DataSources.Add(new ReportDataSource("reportDS", OrderSums));
            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes { get { return new List<ReportFilterType>() { ReportFilterType.Receipt }; } }


        protected override bool GenerateData()
        {
            try
            {
                if (FilterReceipts == null)
                    return false;

                // Filters with no receipt or an empty id are dropped, but duplicates are kept. For
                // example, filters [A, no receipt, Guid.Empty, B] give [A, B].
                List<Guid> receiptIds = FilterReceipts.Where(f => f.Receipt != null && f.Receipt.id != Guid.Empty).Select(f => f.Receipt.id).ToList();
                if (receiptIds.IsNOE())
                    return false;
                // Receipts are loaded by id in a single list call, with the items and payments
                // their printout reads after the session; ids with no stored receipt simply
                // yield no row.
                var receipts = Receipts.ListIsInSplit(null, receiptIds, false, "*");
                // Finding no stored receipts returns false without setting IsFailure.
                if (receipts.IsNOE())
                    return false;

                // Rows are appended in the order the list call returns them, and OrderSums is not
                // cleared first.
                foreach (var receipt in receipts)
                {
                    Generate_Receipt(receipt);
                }

                return true;
            }
            catch (Exception ex)
            {
                FailureException = ex;
                IsFailure = true;
                ex.Ex(typeof(ReceiptDetailReport));
                return false;
            }
        }

        /// <summary>
        /// A receipt whose snapshot throws is logged and skipped. Because Add runs only after
        /// construction succeeds, a partial row never enters the list and the remaining receipts
        /// still appear.
        /// </summary>
        private void Generate_Receipt(Receipts receipt)
        {
            try
            {
                OrderSum os = new OrderSum(receipt);
                OrderSums.Add(os);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ReceiptDetailReport));
                /// NOT IMPORTANT TO CRASH
            }
        }
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Exports a single section holding every current row.
            return new List<ReportSection>() { CreateJsonSection(OrderSumsSectionName, OrderSums) };
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (reportSections.IsNOE())
                return false;
            // Only JSON or gzip JSON sections are read. The method returns true even when no
            // section matches, and in that case OrderSums is left unchanged.
            foreach (var section in reportSections.Where(s=>s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (section.Name == OrderSumsSectionName)
                {
                    // A matching section always clears the existing rows, so an empty or null
                    // payload leaves the report with no rows.
                    OrderSums.Clear();
                    var list = DeserializeJsonSection<List<OrderSum>>(section);
                    if (list.IsNotNOE())
                        OrderSums.AddRange(list);
                }
            }
            return true;
        }

        // BEWARE no List type here! Include Name
        public class OrderSum
        {
            /// <summary>
            /// The parameterless constructor lets the JSON import build empty instances and then
            /// fill the setters.
            /// </summary>
            public OrderSum() { }

            public OrderSum(Receipts receipt)
            {
                receipt_type = receipt.type;
                receipt_TypeDisplay = receipt.TypeDisplay;
                // When finalized is unset, modified is used instead, and the result is converted
                // with ToLocalTime. For example, a UTC value of 10:00 shows as 12:00 on a machine
                // at UTC+2.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                // A missing finalized number is stored as 0, because the column is a non-nullable
                // int.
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
                // Holds the receipt's full plain-text printout with LType.NONE, trimmed at both
                // ends. This column is where each row carries the item detail.
                receipt_Preview = Print2String.Receipt2String(receipt, LType.NONE).Trim();
            }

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
