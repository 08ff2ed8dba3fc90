/*
 * Serves part of the POS server API: looking up receipts that came from external order sources,
 * printing an end-of-day report or caller-supplied text on local devices, handing out the latest
 * backup archive whole or in slices, and running a raw SQL query. Each endpoint calls CheckLevel
 * with its API group and endpoint, logs the inbound call, and returns null when the authorization
 * result is not OK. Database work runs inside DbScope bodies whose exception callbacks log the
 * error and supply the fallback result. The other endpoints wrap their bodies in try/catch blocks
 * that log through OnApiLogEx. Screen and printer work for the report and virtual printing is
 * posted to the main form rather than run on the service thread.
 */
using DataDb.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using DataDb;
using StandardUtilities;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Provider;
using GUIs;
using NHibernate;
using NHibernate.Criterion;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.OnlineOrder;
using StandardDataDb.Entities;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        #region Online Order
        /// <summary>
        /// Returns the single non-voided receipt whose origin type matches the caller and whose
        /// orginid equals externalId. It returns null on failed authorization, when the online
        /// order API is switched off, when nothing matches, or when the query throws.
        /// </summary>
        public GetOrder_ApiResponse GetOrderByExternalId(int externalId)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetOrderByExternalId);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}", false);

            if (RRHelper.IsNotOk(rrApiAuth))
                return null;

            if (!AppSetts.OOApi_Enabled)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: Online Order API disabled", typeof(ApiPosServer));
                return null;
            }

            var apiAuth = RRHelper.GetTag(rrApiAuth) as ApiAuths;
            // The origin type comes from the ApiAuths object tagged on the authorization result.
            // When there is no such tag it falls back to OnlineOrder, so the lookup only finds
            // receipts of the caller's own origin type.
            Receipts.ReceiptOrginType endpOrgintypeEnum = apiAuth?.orgintypeEnum ?? Receipts.ReceiptOrginType.OnlineOrder;

            // The read runs under ReadUncommitted isolation. The exception body logs and returns
            // null, so a failed query looks the same to the caller as a missing order.
            return new DbScope().RunBodyTransaction<GetOrder_ApiResponse>(
                dbScope =>
                {
                    var receipt = Receipts.GetOneWhere(dbScope, eo => eo.orgintype == (int)endpOrgintypeEnum && eo.orginid == externalId && eo.status != (int)Receipts.ReceiptStatus.Voided, null, true, null, true, false, "@");

                    // Create_GetOrderApiResponse maps a null receipt to null, which is why the log
                    // line below uses null-conditional access.
                    var response = Create_GetOrderApiResponse(receipt);

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: #{response?.ReceiptNumber}, Id={response?.Id}, {endpOrgintypeEnum}");

                    return response;
                },
                typeof(ApiPosServer),
                false,
                System.Data.IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                    return null;
                });
        }

        /// <summary>
        /// Batch lookup in which each requested order may carry an internal Id, an ExternalId, or
        /// both. Matching receipts come back in a single response.
        /// </summary>
        public GetOrders_ApiResponse GetOrdersByX(GetOrdersByX_ApiRequest ordersApi)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetOrdersByX);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}: Orders={ordersApi?.Orders?.Count}", false);

            if (RRHelper.IsNotOk(rrApiAuth))
                return null;

            if (!AppSetts.OOApi_Enabled)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: Online Order API disabled", typeof(ApiPosServer));
                return null;
            }

            var apiAuth = RRHelper.GetTag(rrApiAuth) as ApiAuths;
            Receipts.ReceiptOrginType endpOrgintypeEnum = apiAuth?.orgintypeEnum ?? Receipts.ReceiptOrginType.OnlineOrder;

            // The two key lists are built separately and de-duplicated. For example, requests {Id
            // 5}, {Id 5, ExternalId 9} and {ExternalId 9} give idsUq [5] and orginIdsUq [9]. A
            // null request or a null Orders list leaves both lists null.
            var idsUq = ordersApi?.Orders
                ?.Where(o => o.Id.HasValue)
                ?.Select(o => o.Id.Value)
                ?.Distinct()
                ?.ToList();

            var orginIdsUq = ordersApi?.Orders
                ?.Where(o => o.ExternalId.HasValue)
                ?.Select(o => o.ExternalId.Value)
                ?.Distinct()
                ?.ToList();

            // With no usable key, the method returns null instead of an empty response, and no
            // transaction is opened.
            if (LinqHelper.IsNOE(idsUq) && LinqHelper.IsNOE(orginIdsUq))
                return null;

            return new DbScope().RunBodyTransaction<GetOrders_ApiResponse>(
                dbScope =>
                {
                    // The conditions are OR'ed together, so a receipt matches if its id is in
                    // idsUq or its orginid is in orginIdsUq. A list is only added when it is
                    // non-empty, because an empty IN list would not be a useful condition.
                    Disjunction criterias = Restrictions.Disjunction();

                    if (LinqHelper.IsNotNOE(idsUq))
                        criterias.Add(Restrictions.On<Receipts>(r => r.id).IsIn(idsUq));

                    if (LinqHelper.IsNotNOE(orginIdsUq))
                        criterias.Add(Restrictions.On<Receipts>(r => r.orginid).IsIn(orginIdsUq));

                    // Both key conditions are further restricted to the caller's origin type and
                    // to non-voided receipts. Results are ordered by orginid ascending, not in the
                    // order the request listed them.
                    var receipts = dbScope.QueryOver<Receipts>().Where(r => r.orgintype == (int)endpOrgintypeEnum && r.status != (int)Receipts.ReceiptStatus.Voided)
                        .Where(criterias)
                        .EagerLoad("@")
                        .OrderBy(r => r.orginid).Asc.List();

                    // Orders starts as an empty list, so a query with no matches returns an empty
                    // collection rather than null.
                    GetOrders_ApiResponse response = new GetOrders_ApiResponse() { Orders = new List<GetOrder_ApiResponse>() };
                    if (receipts != null)
                        foreach (var receipt in receipts)
                            response.Orders.Add(Create_GetOrderApiResponse(receipt));

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: Orders={response?.Orders?.Count}, {endpOrgintypeEnum}");

                    return response;
                },
                typeof(ApiPosServer),
                false,
                System.Data.IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                    return null;
                });
        }

        /// <summary>
        /// Copies the receipt's identifiers, totals, type, status and order-state fields into the
        /// API shape. A null receipt yields null.
        /// </summary>
        public GetOrder_ApiResponse Create_GetOrderApiResponse(Receipts r)
        {
            if (r == null)
                return null;

            return new GetOrder_ApiResponse()
            {
                Id = r.GetId(),
                ExternalId = r.orginid,
                ReceiptNumber = r.Number,
                TotalDue = r.total_due_brutto,
                Type = r.type,
                TypeDisplay = r.TypeDisplay,
                Status = r.status,
                StatusDisplay = r.StatusDisplay,
                AckStatus = r.OrderStateValueInt,
                AckStatusDisplay = r.OrderStateName,
                ClockinUserName = r.ClockinUserName,
                GuestsQty = r.guestsqty,
                LoopOrderId = r.loop_orderid,
                LoopOrderStatus = r.loop_status,
            };
        }
        #endregion

        #region POS Server
        /// <summary>
        /// Prints the Sales Summary report for one EOD. The method returns null both on success and
        /// on failed authorization, and an error response for bad input or exceptions.
        /// </summary>
        public BaseApiResponse PrintEodReport(Guid eodId)
        {
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.POS, ApiEndpoints.PrintEodReport);

                OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}: eodId={eodId}", false);

                if (RRHelper.IsNotOk(rrApiAuth))
                    return null;

                // An empty Guid is rejected before any database lookup.
                if (eodId == default(Guid))
                {
                    return new BaseApiResponse("Invalid EOD id", true);
                }

                var eod = Eods.Get(null, eodId);

                if (eod == null)
                {
                    return new BaseApiResponse($"EOD not exists", true);
                }

                var receiptPrinter = Devices.DeviceManager.MyReceiptPrinter;

                // A missing receipt printer is tolerated only when the virtual printer is enabled
                // or the build is in debug mode. In that case the output is shown in a preview
                // popup instead.
                if (receiptPrinter == null && !AppSetts.VirtualPrinterEnabled && !DebugHelper.IsDebug)
                {
                    return new BaseApiResponse($"No receipt printer configured", true);
                }

                var eodFilter = new ReportFilters(ReportFilters.ReportFilterType.EOD,
                    new[] { new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.EOD, eod, null) });

                // CreateRunAt builds the Sales Summary reports filtered to this EOD, and only
                // those with a receipt preview are processed. A report that fails to generate or
                // renders to empty text is skipped without an error being reported.
                foreach (var rui in ReportDb.ReportsUI.BaseReportUI.CreateRunAt((DbScope)null, true, false, false, Reports.ReportType.Sales_Summary, "Sales Summary", $"for EOD #{eod.nr}", true, eodFilter).Where(r => r.IsReceiptPreviewAvailable))
                {
                    rui.Generate();

                    if (!rui.IsCompletedWithSuccess)
                        continue;

                    // The report is rendered in the printer's supported LType, or in LType.NONE
                    // when there is no printer and it goes to the preview.
                    var printData = rui.Report2String(receiptPrinter?.SupportedLType ?? LType.NONE);

                    if (StrHelper.IsNOE(printData))
                        continue;

                    // Without a main form the output is dropped, yet the method still ends with
                    // the null success result.
                    GUIs.Manager.MainForm mf = GUIs.Manager.GuiVars.FormMain;
                    if (mf == null)
                        continue;

                    // Printing or previewing is posted to the UI thread, so this method returns
                    // before the output happens and its result says nothing about whether printing
                    // succeeded.
                    CtrlHelper.BeginInvokeIfRequired(mf, new System.Windows.Forms.MethodInvoker(() =>
                    {
                        if (receiptPrinter != null)
                        {
                            receiptPrinter.PrintOut(printData, false);
                        }
                        else
                        {
                            GUI.Forms.ReceiptPreviewForm.ShowPopup(rui.DisplayName, printData);
                        }
                    }));
                }

                return null;
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                return new BaseApiResponse($"Exception: {ex.Message}", true, ex.ToString());
            }
        }

        /// <summary>
        /// Sends caller-supplied data to a printer or line display that belongs to this POS, or to
        /// a preview popup when virtual printing applies. A health-check request skips the data
        /// requirements and only probes the device.
        /// </summary>
        public async System.Threading.Tasks.Task<BaseApiResponse> PrintRawData(PrintObjectRequest printObject)
        {
            RR rrApiAuth = null;
            string printableData;
            try
            {
                if (printObject == null)
                {
                    return new BaseApiResponse("Print object is null", true);
                }

                Guid devConfId = printObject.DevConfId;

                // Virtual output applies only when no DevConfId is given and either the virtual
                // printer or debug mode is on. A request naming a device always goes to that real
                // device.
                bool isVirtual = devConfId == default(Guid) && (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug);

                bool isCheckHealth = printObject.IsCheckHealth;

                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.POS, ApiEndpoints.PrintRawData);

                OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}: DevConfId={devConfId}, ObjectName={printObject.ObjectName}, RawDataSize={StrHelper.LengthNullIsZero(printObject.RawData)}", false);

                if (RRHelper.IsNotOk(rrApiAuth))
                    return null;

                if (StrHelper.IsNOE(printObject.RawData) && !isCheckHealth)
                {
                    return new BaseApiResponse($"No raw data to print", true);
                }

                // The text is derived from RawData by GetPrintableText and can still be empty when
                // RawData is not, hence the second emptiness check.
                printableData = printObject.GetPrintableText();
                if (StrHelper.IsNOE(printableData) && !isCheckHealth)
                {
                    return new BaseApiResponse($"No printable data to print", true, $"RawDataFormat={printObject.RawDataFormat}, RawData={printObject.RawData}");
                }

                if (isVirtual)
                {
                    GUIs.Manager.MainForm mf = GUIs.Manager.GuiVars.FormMain;
                    if (mf != null)
                    {
                        // The preview popup is posted to the main form without waiting for it. If
                        // there is no main form, the success message is still returned.
                        CtrlHelper.BeginInvoke(mf, new Action(() =>
                        {
                            GUI.Forms.ReceiptPreviewForm.ShowPopup(printObject.ObjectName, printableData);
                        }));
                    }

                    return new BaseApiResponse($"Virtual Printing (POS #{DbVars.CRNR}). Printable Data Length {printableData.Length}");
                }

                // Reaching this point with an empty DevConfId means virtual printing was off, so
                // there is no target at all.
                if (devConfId == default(Guid))
                {
                    return new BaseApiResponse($"DevConfId not set", true);
                }

                // Deleted configurations are loaded too, so that a missing device and a deleted
                // device produce different messages.
                var devConf = await DevConfs.GetIncDeletedAsync(null, devConfId, "@");

                if (devConf == null)
                {
                    return new BaseApiResponse($"DevConf {devConfId} not exists", true);
                }

                if (devConf.isdeleted)
                {
                    return new BaseApiResponse($"DevConf {devConf.TypeAndFullNameDisplay} is deleted", true);
                }

                // The device configuration must belong to this POS (CRID). The error message shows
                // both the owning POS number and this POS number.
                if (devConf.CrId != DbVars.CRID)
                {
                    return new BaseApiResponse($"DevConf {devConf.TypeAndFullNameDisplay} (from POS #{devConf.CrNr}) not belongs to this POS #{DbVars.CRNR}", true);
                }

                // A device object is created from the stored configuration on every request.
                var device = Devices.DeviceManager.CreateDeviceByType(devConf.devtypeEnum, devConf, true);

                if (isCheckHealth)
                {
                    var isChealthOk = device.CheckHealth(printObject.ObjectName);

                    return new BaseApiResponse($"Check Health on {devConf.TypeAndFullNameDisplay} (POS #{devConf.CrNr}): {isChealthOk.ToSuccessFailureString().ToUpperInvariant()}");
                }

                if (device is Devices.Type.Printer printer)
                {
                    // Only the presence of PrintLogoIdx reaches the printer, as the boolean second
                    // argument of PrintOut.
                    var hasSet = printObject.PrintLogoIdx.HasValue;
                    var isOk = printer.PrintOut(printableData, hasSet);

                    return new BaseApiResponse($"Printing on {devConf.TypeAndFullNameDisplay} (POS #{devConf.CrNr}): {isOk.ToSuccessFailureString().ToUpperInvariant()}. Printable Data Length {printableData.Length}");
                }
                else if (device is Devices.Type.LineDisplay lineDisplay)
                {
                    bool isOk = lineDisplay.WriteText(printableData);

                    return new BaseApiResponse($"Displaying on {devConf.TypeAndFullNameDisplay} (POS #{devConf.CrNr}): {isOk.ToSuccessFailureString().ToUpperInvariant()}. Printable Data Length {printableData.Length}");
                }
                else
                {
                    return new BaseApiResponse($"{devConf.TypeAndFullNameDisplay} (POS #{devConf.CrNr}) is not printable device", true);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                return new BaseApiResponse($"Exception: {ex.Message}", true, ex.ToString());
            }
        }
        #endregion

        #region Backup
        /// <summary>
        /// Returns the raw text of the latest-backup marker file, or null when the file is absent
        /// or on error.
        /// </summary>
        public string GetBackupLatest()
        {
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Redundancy, ApiEndpoints.GetBackupLatest);

                OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}", false);

                if (RRHelper.IsNotOk(rrApiAuth))
                    return null;

                if (!System.IO.File.Exists(BackupHelper.CURRENT_LATEST_FILEPATH))
                    return null;

                return System.IO.File.ReadAllText(BackupHelper.CURRENT_LATEST_FILEPATH);
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                return null;
            }
        }

        public System.IO.Stream GetBackupLatestFile()
        {
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Redundancy, ApiEndpoints.GetBackupLatestFile);

                OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}", false);

                if (RRHelper.IsNotOk(rrApiAuth))
                    return null;

                if (!System.IO.File.Exists(BackupHelper.CURRENT_LATEST_FILEPATH))
                    return null;

                string latestBakFile = System.IO.File.ReadAllText(BackupHelper.CURRENT_LATEST_FILEPATH);

                if (StrHelper.IsNOE(latestBakFile))
                    return null;

                // The marker must hold exactly three semicolon-separated fields, and the middle
                // one names the backup. For example, "x;bak.zip;y" gives "bak.zip", which is
                // resolved as "DONE_bak.zip".
                string[] res = latestBakFile.Split(';');
                if (res.Length != 3)
                    return null;

                string filename = res[1];

                if (StrHelper.IsNOE(filename))
                    return null;

                // Only the archive carrying the DONE_ prefix is served. If that file does not
                // exist, the result is null.
                string filepath = BackupHelper.GetZipBakFilePath("DONE_" + filename);

                if (!System.IO.File.Exists(filepath))
                {
                    return null;
                }

                // The stream is returned open, and reading and disposing it is left to the caller.
                return new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                return null;
            }
        }

        /// <summary>
        /// Returns one slice of the latest backup archive, starting at fileIndex. Callers fetch the
        /// archive piece by piece by advancing fileIndex by the length of each slice they receive.
        /// </summary>
        public System.IO.Stream GetBackupLatestFileBuffer(long fileIndex = 0, int bufferSize = 2048)
        {
            RR rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Redundancy, ApiEndpoints.GetBackupLatestFileBuffer);

                OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}", false);

                if (RRHelper.IsNotOk(rrApiAuth))
                    return null;

                if (!System.IO.File.Exists(BackupHelper.CURRENT_LATEST_FILEPATH))
                    return null;

                string latestBakFile = System.IO.File.ReadAllText(BackupHelper.CURRENT_LATEST_FILEPATH);

                if (StrHelper.IsNOE(latestBakFile))
                    return null;

                string[] res = latestBakFile.Split(';');
                if (res.Length != 3)
                    return null;

                string filename = res[1];

                if (StrHelper.IsNOE(filename))
                    return null;

                string filepath = BackupHelper.GetZipBakFilePath("DONE_" + filename);

                if (!System.IO.File.Exists(filepath))
                {
                    return null;
                }

                long fileSize = new System.IO.FileInfo(filepath).Length;

                // The last slice is shortened to the bytes that remain. For example, with fileSize
                // 5000, fileIndex 4096 and bufferSize 2048, the sum 6144 exceeds 5000, so
                // bufferSize becomes 904. When fileIndex equals fileSize, the slice is empty.
                if (fileIndex + bufferSize > fileSize)
                {
                    bufferSize = (int)(fileSize - fileIndex);
                }

                using (System.IO.FileStream fileStream = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    byte[] buffer = new byte[bufferSize];
                    fileStream.Position = fileIndex;
                    fileStream.Read(buffer, 0, bufferSize);

                    // The MemoryStream wraps the copied buffer, so it stays readable after the
                    // using block closes the file.
                    return new System.IO.MemoryStream(buffer);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                return null;
            }
        }
        #endregion

        /// <summary>
        /// Runs the given text as a native SQL query through the session and returns the rows as
        /// objects. Authorization failure or an empty query returns null.
        /// </summary>
        public IList<object> PostSQL(string sqlQuery)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Support, ApiEndpoints.PostSQL);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}: sql={sqlQuery}", false);

            if (RRHelper.IsNotOk(rrApiAuth))
                return null;

            if (StrHelper.IsNOE(sqlQuery))
                return null;

            return new DbScope().RunBody<IList<object>>(
                dbScope =>
                {
                    return dbScope.CreateSQLQuery(sqlQuery).List<object>();
                },
                typeof(ApiPosServer),
                false,
                false,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));

                    // On failure, the caller receives a two-item list holding the exception
                    // message and the full exception text, in the same shape as a normal result.
                    return new List<object>() { ex.Message, ex.ToString() };
                });
        }
    }
}
