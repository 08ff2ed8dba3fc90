/*
 * Generates a report on demand for an API caller and returns the result as a JSON stream.
 * Credentials are checked first. The report is then either loaded by id or built from a type name,
 * and may get its settings replaced. Next it is wrapped in a report UI object that applies the
 * request filters, generated, and exported as data sections, with optional receipt text and a
 * full-output URL. Rejected or invalid requests and exceptions return a JSON response with a null
 * payload, while a failed generation returns a response flagged as an error.
 */
using DataDb.Api;
using ReportDb;
using ReportsUI = ReportDb.ReportsUI;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        public Stream GetCustomReport(ReportRequest_Api apiRequest)
        {
            // Prefix for every log line written before the final "Out:" entry.
            string logPre = "In: ";
            ReportsUI.BaseReportUI reportUI = null;
            // Declared outside the try so the catch block can include the authentication text in
            // its log line.
            RR rrApiAuth = null;
            try
            {
                // Check credentials
                rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetCustomReport);
                // Logged before the auth result is checked, so rejected calls are recorded too;
                // the null-conditional access covers a missing request body.
                OnApiLog($"{logPre}{RRHelper.GetText(rrApiAuth)}: Type={apiRequest?.ReportType}, Id={apiRequest?.ReportId}");
                if (RRHelper.IsNotOk(rrApiAuth))
                {
                    // The caller gets only a null payload; the reason is recorded in the log.
                    return WriteJsonResponse<ReportResponse_Api>(null);
                }

                if (apiRequest == null)
                {
                    OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: No report request provided");
                    return WriteJsonResponse<ReportResponse_Api>(null);
                }

                // Setup report with filters
                var filtersOrig = apiRequest.Filters;
                Reports report;
                if (apiRequest.ReportId != null)
                {
                    // An id takes precedence over ReportType, which is ignored in this branch.
                    report = Reports.Get(null, apiRequest.ReportId.Value, "*");
                    if (report == null)
                    {
                        OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: Invalid ReportId: {apiRequest.ReportId}");
                        return WriteJsonResponse<ReportResponse_Api>(null);
                    }
                    if (apiRequest.ReportName.IsNotNOE())
                    {
                        // Renames the loaded object only when the supplied name is neither null
                        // nor empty.
                        report.name = apiRequest.ReportName;
                    }
                }
                else
                {
                    var reportType = apiRequest.GetReportTypeEnum();
                    if (reportType == null)
                    {
                        OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: Invalid report type: {apiRequest.ReportType}");
                        return WriteJsonResponse<ReportResponse_Api>(null);
                    }
                    // Only a null name falls back to the enum name; unlike the id branch, an empty
                    // string is kept as the name.
                    var reportName = apiRequest.ReportName ?? reportType.ToString();
                    report = new Reports(reportType.Value, reportName);
                }
                // Null AppSetts keeps the report's own settings, while an empty list replaces them
                // with an empty set.
                if (apiRequest.AppSetts != null)
                {
                    report.appsetts = new HashSet<AppSetts>();
                    if (apiRequest.AppSetts.IsNotNOE())
                    {
                        report.appsetts.UnionWith(apiRequest.AppSetts);
                    }
                }

                OnApiLog($"{logPre}{RRHelper.GetText(rrApiAuth)}: Name={report.name}, Type={report.typeEnum}, Filters={filtersOrig?.Count}, AppSetts={report.appsetts?.Count}");

                // Create report from report info (doesn't need to be saved)
                reportUI = ReportsUI.BaseReportUIHelper.CreateCustomReportUI(report,
                                                                             false,
                                                                             false,
                                                                             apiRequest.Filters?.ToArray());
                // Built once and reused in both the log line and the response description.
                var displayFilters = reportUI.GetDisplayFilters("; ");
                OnApiLog($"{logPre}{RRHelper.GetText(rrApiAuth)}: UI: Name={reportUI.DisplayName}, Filters=[{displayFilters}]");
                // Registered before Generate so errors raised during generation are logged with
                // the captured report UI's exception.
                reportUI.OnReportError += (s, e) =>
                {
                    OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: Exception: {reportUI.FailureException?.Message}");
                };

                // Generate report
                reportUI.Generate();
                var response = new ReportResponse_Api();
                if (reportUI.IsCompletedWithSuccess)
                {
                    // The request's exclude and include section lists are passed straight to the
                    // export.
                    response.DataSections = reportUI.ExportDataSectionsToJSON(apiRequest.ExcludeSections, apiRequest.IncludeSections);
                    response.Description = $"Name={reportUI.DisplayName}, Filters=[{displayFilters}], Duration={reportUI.GenerateDurationMsDisplay}";
                    // The cast truncates, so 2.9 seconds becomes 2.
                    response.GenerateDurationSeconds = (int)reportUI.GenerateDurationMs.TotalSeconds;
                    OnApiLog($"{logPre}{RRHelper.GetText(rrApiAuth)}: Generated {reportUI.GenerateDurationMsDisplay}, {response.DataSections?.Count} sections");
                    var receiptOutputLType = apiRequest.ReceiptOutputLType.ToEnumNullable<LType>();
                    // No receipt text is added when the requested output type yields null.
                    if (receiptOutputLType != null)
                    {
                        response.ReceiptOutput = reportUI.Report2String(receiptOutputLType.Value);
                    }
                    if (apiRequest.FullOutput)
                    {
                        response.FullOutputUrl = reportUI.BeginFullOutputUpload();
                    }
                }
                else
                {
                    // Unlike the earlier rejection paths, a failed generation still returns a
                    // non-null response with IsError set.
                    response.Message = "Report generation failed";
                    response.IsError = true;
                    OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: Report generation failed");
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}");
                return WriteJsonResponse(response);
            }
            catch (Exception ex)
            {
                // Catches failures from any step, including CheckUser, and returns the same
                // null-payload response as a rejection.
                OnApiLogEx($"{logPre}{RRHelper.GetText(rrApiAuth)}: {ex}");
                return WriteJsonResponse<ReportResponse_Api>(null);
            }
        }
    }
}
