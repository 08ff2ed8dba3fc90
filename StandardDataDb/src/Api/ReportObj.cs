/*
 * Carries report requests and responses for an API. A request identifies a report by id, name or
 * numeric type and adds filters, app settings, section include and exclude lists and output
 * options. A response returns named data sections, each tagged with a string naming the format of
 * its raw payload, plus optional PDF and XLS links and receipt text.
 */
using static StandardDataDb.Entities.Reports;
using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using StandardUtilities;

namespace StandardDataDb.Api
{
    public class ReportObj
    {
        public ReportObj() { }

        public class ReportRequest_Api
        {
            public Guid? ReportId { get; set; }
            public string ReportName { get; set; }
            public int? ReportType { get; set; }
            public List<ReportFilters> Filters { get; set; }
            public List<AppSetts> AppSetts { get; set; }
            public List<string> IncludeSections { get; set; }
            public List<string> ExcludeSections { get; set; }
            public int? ReceiptOutputLType { get; set; }
            public bool FullOutput { get; set; }
            public ReportType? GetReportTypeEnum()
            {
                // Converts the stored int to the ReportType enum, passing null as the fallback
                // value.
                return EnumHelper.ToEnumNullable<ReportType>(ReportType, null);
            }
        }

        public class ReportResponse_Api : JalsaLix.ApiContracts.BaseApiResponse
        {
            public List<ReportSection> DataSections { get; set; }
            public string Description { get; set; }
            public int? GenerateDurationSeconds { get; set; }
            public OutputUrls FullOutputUrl { get; set; }
            public string ReceiptOutput { get; set; }
        }

        public class OutputUrls { public string Pdf { get; set; } public string Xls { get; set; } }

        public class ReportSection
        {
            public string Name { get; set; }
            public string RawData { get; set; }
            public string RawDataFormat { get; set; }



            /// <summary>
            /// Uses an exact, case-sensitive comparison, so "json" or a null format gives false;
            /// virtual so subclasses can change the test.
            /// </summary>
            public virtual bool IsRawDataFormatJson()
            {
                return RawDataFormat == "JSON";
            }
            public virtual bool IsRawDataFormatGzipJson()
            {
                return RawDataFormat == "GZIP_JSON";
            }


        }
    }
}
