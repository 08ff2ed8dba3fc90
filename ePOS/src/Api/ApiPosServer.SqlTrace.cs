/*
 * Implements the SQL, trace and support endpoints of the API server. PostBase64SQL decodes base64
 * text and runs it as native SQL inside a DbScope, returning either the rows or the exception text
 * as data. SendTrace and GetTrace check the caller's level and then hand off to SendTracePack and
 * BuildTraceZip. With allPOS, those two helpers also call every POS cash register over SOAP,
 * passing allPOS false so that each register reports only itself. The JSON mirrors use CheckUser
 * plus RequireDebugReadLevel, reuse the same helpers and send every answer through
 * WriteJsonResponse, which serializes the answer and may gzip it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;

using DataDb;
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate.Type;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using StandardUtilities;
using Azure.Messaging.ServiceBus;
using System.Windows.Forms;
using System.Net.Http;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        #region API - SQL

        /// <summary>
        /// Returns null when the check fails or the input is empty, and the query's rows on
        /// success. When the query throws, it returns a two-item list of exception message and full
        /// exception text, so callers must look at what the elements are.
        /// </summary>
        public IList<object>? PostBase64SQL(string sqlQueryBase64)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Support, ApiEndpoints.PostBase64SQL);
            // The raw base64 argument is logged before the check's outcome is acted on, so refused
            // calls are logged as well.
            OnApiLog("In: " + rrApiAuth.GetText() + ": sql=" + sqlQueryBase64);
            if (rrApiAuth.IsNotOk())
                return null;

            if (StrHelper.IsNOE(sqlQueryBase64))
                return null;

            // The decoded text goes unchanged to CreateSQLQuery, so it must be native SQL for the
            // connected database, not HQL.
            string sqlQuery = StrHelper.Base64Decode(sqlQueryBase64);

            DbScope dbScope = new DbScope();
            return dbScope.RunBody(scope =>
                {
                    var query = scope.CreateSQLQuery(sqlQuery);
                    // For a select with several columns, NHibernate gives each row as an object[];
                    // for a single column, each element is the scalar value.
                    return query.List<object>();
                }, typeof(ApiPosServer)

                , useNoCascadeFactory: false
                , isolationLevel: null
                
                , exceptionBody: (ex) =>
                    {
                        OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                        // The error comes back as data rather than being thrown: index 0 holds the
                        // message and index 1 the full ToString with its stack trace.
                        return new List<object>() { ex.Message, ex.ToString() };
                    }
                );
        }

        #endregion

        #region API - Debug

        /// <summary>
        /// Returns one status line per machine, or null when the level check fails or anything
        /// throws.
        /// </summary>
        public IList<string>? SendTrace(bool allPOS = false, bool allLogs = false)
        {
            // Declared outside the try so that the catch block can put it into the log line.
            RR? rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Trace, ApiEndpoints.SendTrace);
                OnApiLog("In: " + rrApiAuth.GetText());
                if (rrApiAuth.IsNotOk())
                {
                    return null;
                }
                return SendTracePack(allPOS, allLogs);
            }
            catch (Exception ex)
            {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return null;
            }
        }

        /// <summary>
        /// The master always sends first. "MASTER" is passed only when allPOS is set. For example,
        /// allPOS with two registers yields three lines: the master line, then one "POS #nr" line
        /// per register.
        /// </summary>
        private IList<string> SendTracePack(bool allPOS, bool allLogs)
        {
            var result = new List<string>();
            bool ok = SupportHelper.SendSupportTrace("ondemand", allPOS ? "MASTER" : null, null, includeAllTraceFiles: allLogs);
            result.Add("MASTER (hostname: " + Environment.MachineName + "): " + (ok ? "SENT" : "ERROR"));

            if (allPOS)
            {
                foreach (CashRegisters cashRegister in CashRegisters.List4Api(null, CashRegisters.CashRegisterType.POS).AsNotNull())
                {
                    var apiPos = ApiPosClient.NewHttpSoap_ForPos(cashRegister);
                    // Each register is called with allPOS false so it packs only itself and does
                    // not fan out again. RunTry's bool picks SENT or ERROR, and the loop goes on
                    // to the next register.
                    bool okPos = apiPos.RunTry(() => apiPos.SendTrace(allPOS: false, allLogs: allLogs));
                    result.Add(string.Format("POS #{0} (hostname: {1}): {2}",
                        cashRegister.nr, cashRegister.hostname, okPos ? "SENT" : "ERROR"));
                }
            }
            return result;
        }

        public Stream? GetTrace(bool allPOS = false, bool allLogs = false)
        {
            RR? rrApiAuth = null;
            try
            {
                rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Trace, ApiEndpoints.GetTrace);
                OnApiLog("In: " + rrApiAuth.GetText());
                if (rrApiAuth.IsNotOk())
                {
                    return null;
                }
                return BuildTraceZip(allPOS, allLogs);
            }
            catch (Exception ex)
            {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return null;
            }
        }

        /// <summary>
        /// Returns a stream that the caller must dispose: either the local pack file itself or a
        /// combined zip built in a fresh temp directory.
        /// </summary>
        private Stream? BuildTraceZip(bool allPOS, bool allLogs)
        {
            (string local, string name, string upload)? pack = SupportHelper.PrepareSupportZipFile(null, allPOS ? "MASTER" : null, null, includeAllTraceFiles: allLogs);
            // A null from PrepareSupportZipFile means no pack was made, and callers then get null.
            if (pack is null)
            {
                return null;
            }
            if (!allPOS)
            {
                // Without allPOS, the prepared file is streamed directly and no temp directory is
                // created.
                return new FileStream(pack.Value.local, FileMode.Open, FileAccess.Read);
            }

            // An empty path means the temp directory could not be made, so nothing is gathered.
            string tmpDirPath = FileDirHelper.CreateMilisecondsTempDir("GetTrace");
            if (string.IsNullOrEmpty(tmpDirPath))
            {
                return null;
            }

            // The master copy is added only if the pack file exists; otherwise the combined zip
            // holds only POS entries.
            if (File.Exists(pack.Value.local))
            {
                string masterCopy = Path.Combine(tmpDirPath, "MASTER.pack.zip");
                File.Copy(pack.Value.local, masterCopy);
            }

            foreach (CashRegisters cashRegister in CashRegisters.List4Api(null, CashRegisters.CashRegisterType.POS).AsNotNull())
            {
                // isLargeData is set because each register answers with a whole zip stream.
                var apiPos = ApiPosClient.NewHttpSoap_ForPos(cashRegister, isLargeData: true);

                Exception? exceptionPos = null;
                apiPos.RunTryCatch(delegate ()
                {
                    Stream? stream = apiPos.GetTrace(allLogs: allLogs);
                    if (stream != null)
                    {
                        string name = string.Format("POS_{0}.{1}", cashRegister.nr, "pack.zip");
                        string path = Path.Combine(tmpDirPath, name);
                        // A file already present for this nr is kept. If two registers share nr 3,
                        // only the first one's pack lands in the zip.
                        if (!File.Exists(path))
                        {
                            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                            {
                                stream.CopyTo(fileStream);
                            }
                        }
                    }
                }, out exceptionPos);
                // A failing register leaves POS_nr.exception.txt in place of its pack, so the
                // combined zip is still built and shows which register failed.
                if (exceptionPos != null)
                {
                    string nameX = string.Format("POS_{0}.exception.txt", cashRegister.nr);
                    File.WriteAllText(Path.Combine(tmpDirPath, nameX), exceptionPos.ToString());
                }
            }

            string outZip = Path.Combine(tmpDirPath, "pack.zip");
            // Fastest compression is used because most entries are already zip files.
            ZipHelper.CreateZipFromDirectorySafe(tmpDirPath, outZip, CompressionLevel.Fastest);
            // The temp directory is not deleted here; the stream is opened on the new zip file.
            return new FileStream(outZip, FileMode.Open, FileAccess.Read);
        }

        #endregion

        #region API - support (JSON mirrors)

        // Same trace as GetTrace/SendTrace, but answered with a small JSON response.

        public Stream? GetTraceLog(TraceLogRequest_Api request)
        {
            // Uses CheckUser rather than CheckLevel, then a separate RequireDebugReadLevel check.
            // A failed check answers JSON null, while a missing debug level answers with an
            // IsError message.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.Support, ApiEndpoints.GetTraceLog);
            OnApiLog("In: " + rrApiAuth.GetText());
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<TraceLog_Api>>(null);

            if (!RequireDebugReadLevel())
            {
                return WriteJsonResponse<EntityResult_Api<TraceLog_Api>>(new EntityResult_Api<TraceLog_Api> { IsError = true, Message = "Support access is required." });
            }
            try
            {
                // A null request falls back to defaults: max_lines 0 becomes 500, and errors false
                // selects the info log.
                TraceLogRequest_Api req = request ?? new TraceLogRequest_Api();
                // Examples: 0 or -5 give 500, 200 stays 200, and 9000 is capped at 5000.
                int maxLines = req.max_lines <= 0 ? 500 : Math.Min(req.max_lines, 5000);
                string logPath = req.errors ? Log4NetHelper.CURRENT_ERROR_TRACE_FILEPATH : Log4NetHelper.CURRENT_INFO_TRACE_FILEPATH;
                string fileName = Path.GetFileName(logPath);

                // A missing log file is not an error; the answer carries empty text and zero
                // lines.
                if (!File.Exists(logPath))
                {
                    return WriteJsonResponse<EntityResult_Api<TraceLog_Api>>(new EntityResult_Api<TraceLog_Api> { Item = new TraceLog_Api { file_name = fileName, text = "", line_count = 0, truncated = false } });
                }

                List<string> all = new List<string>();
                // FileShare.ReadWrite lets the file be opened while the logger still holds it open
                // for writing.
                using (FileStream fs = new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs))
                {
                    string line;
                    // The whole file is read into memory before it is trimmed.
                    while ((line = sr.ReadLine()) != null)
                    {
                        all.Add(line);
                    }
                }

                bool truncated = all.Count > maxLines;
                List<string> lines = truncated ? all.Skip(all.Count - maxLines).ToList() : all;
                // ReadLine strips line endings, so the text is rejoined with \n whatever the file
                // used.
                var tl = new TraceLog_Api { file_name = fileName, text = string.Join("\n", lines), line_count = lines.Count, truncated = truncated };

                OnApiLog($"Out: {rrApiAuth.GetText()}: traceLog {fileName} lines={tl.line_count} errors={req.errors}");
                return WriteJsonResponse<EntityResult_Api<TraceLog_Api>>(new EntityResult_Api<TraceLog_Api> { Item = tl });
            }
            catch (Exception ex)
            {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<TraceLog_Api>>(new EntityResult_Api<TraceLog_Api> { IsError = true, Message = "Couldn't read the trace log." });
            }
        }

        public Stream? DownloadTrace(TracePackRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.Support, ApiEndpoints.DownloadTrace);
            OnApiLog("In: " + rrApiAuth.GetText());
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<TraceFile_Api>>(null);

            if (!RequireDebugReadLevel())
            {
                return WriteJsonResponse<EntityResult_Api<TraceFile_Api>>(new EntityResult_Api<TraceFile_Api> { IsError = true, Message = "Support access is required." });
            }
            try
            {
                // The zip stream is disposed when the method exits, which closes the file opened
                // by BuildTraceZip.
                TracePackRequest_Api req = request ?? new TracePackRequest_Api();
                using Stream? zip = BuildTraceZip(req.all_pos, req.all_logs);
                if (zip == null)
                {
                    return WriteJsonResponse<EntityResult_Api<TraceFile_Api>>(new EntityResult_Api<TraceFile_Api> { IsError = true, Message = "Couldn't build the trace pack." });
                }
                byte[] bytes;
                // The whole zip is held in memory and base64-encoded, so the JSON is about 4/3 the
                // zip's size.
                using (MemoryStream ms = new MemoryStream())
                {
                    zip.CopyTo(ms);
                    bytes = ms.ToArray();
                }
                // Example: all_pos true and all_logs false gives trace_allpos.zip.
                string fileName = "trace" + (req.all_pos ? "_allpos" : "") + (req.all_logs ? "_alllogs" : "") + ".zip";
                var file = new TraceFile_Api { file_name = fileName, content_base64 = Convert.ToBase64String(bytes), size_bytes = bytes.Length };
                OnApiLog($"Out: {rrApiAuth.GetText()}: trace zip {file.size_bytes} bytes allPos={req.all_pos} allLogs={req.all_logs} by user {CurrentUser?.UserId}");
                return WriteJsonResponse<EntityResult_Api<TraceFile_Api>>(new EntityResult_Api<TraceFile_Api> { Item = file });
            }
            catch (Exception ex)
            {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<TraceFile_Api>>(new EntityResult_Api<TraceFile_Api> { IsError = true, Message = "Couldn't build the trace pack." });
            }
        }

        public Stream? SendTraceToAzure(TracePackRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.Support, ApiEndpoints.SendTraceToAzure);
            OnApiLog("In: " + rrApiAuth.GetText());
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<TraceSendResult_Api>>(null);

            if (!RequireDebugReadLevel())
            {
                return WriteJsonResponse<EntityResult_Api<TraceSendResult_Api>>(new EntityResult_Api<TraceSendResult_Api> { IsError = true, Message = "Support access is required." });
            }
            try
            {
                TracePackRequest_Api req = request ?? new TracePackRequest_Api();
                // This is the same fan-out as SendTrace, but any exception is caught below and
                // answered as "Send failed".
                IList<string>? lines = SendTracePack(req.all_pos, req.all_logs);
                var result = new TraceSendResult_Api { lines = lines != null ? lines.ToList() : new List<string>() };
                OnApiLog($"Out: {rrApiAuth.GetText()}: sendTrace lines={result.lines.Count} allPos={req.all_pos} allLogs={req.all_logs} by user {CurrentUser?.UserId}");
                return WriteJsonResponse<EntityResult_Api<TraceSendResult_Api>>(new EntityResult_Api<TraceSendResult_Api> { Item = result });
            }
            catch (Exception ex)
            {
                OnApiLogEx(string.Format("In: {0}: {1}", rrApiAuth.GetText(), ex), typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<TraceSendResult_Api>>(new EntityResult_Api<TraceSendResult_Api> { IsError = true, Message = "Send failed." });
            }
        }

        // Writes the object as JSON into the returned stream, gzip-compressed when the client
        // accepts it and it makes the payload smaller.
        private static Stream WriteJsonResponse<T>(T value)
        {
            // The serializer is looked up in JsonSerializerCache by type T, and a
            // DataContractJsonSerializer is created only when the lookup adds one.
            var serializer = JsonSerializerCache.GetOrAdd(typeof(T), t => new System.Runtime.Serialization.Json.DataContractJsonSerializer(t));
            byte[] json;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, value!);
                json = ms.ToArray();
            }
            WebOperationContext ctx = WebOperationContext.Current;

            // Accept-Encoding is matched as a case-insensitive substring; a missing context or
            // header gives an empty string and therefore no gzip.
            bool wantsGzip = (ctx?.IncomingRequest?.Headers?[System.Net.HttpRequestHeader.AcceptEncoding] ?? string.Empty)
                             .IndexOf("gzip", StringComparison.OrdinalIgnoreCase) >= 0;
            byte[] payload = json;
            string? contentEncoding = null;
            // Payloads under 1024 bytes are never compressed.
            if (wantsGzip && json.Length >= 1024)
            {
                using (MemoryStream outMs = new MemoryStream())
                {
                    // leaveOpen keeps outMs usable after gz is disposed. Disposing gz before
                    // ToArray writes out the gzip trailer, without which the data would be
                    // incomplete.
                    using (GZipStream gz = new GZipStream(outMs, CompressionLevel.Optimal, leaveOpen: true))
                    {
                        gz.Write(json, 0, json.Length);
                    }
                    byte[] compressed = outMs.ToArray();
                    // Compressed bytes are used only if they are smaller. For example, 2000 bytes
                    // of JSON that compress to 2100 are sent plain, with no Content-Encoding.
                    if (compressed.Length < json.Length)
                    {
                        payload = compressed;
                        contentEncoding = "gzip";
                    }
                }
            }

            // Headers are set only when an outgoing response exists, and Content-Encoding only
            // when gzip was chosen, so the header always matches the body.
            if (ctx?.OutgoingResponse != null)
            {
                ctx.OutgoingResponse.ContentType = "application/json; charset=utf-8";
                if (contentEncoding != null)
                {
                    ctx.OutgoingResponse.Headers[System.Net.HttpResponseHeader.ContentEncoding] = contentEncoding;
                }
            }
            // The returned read-only stream starts at position 0 over the chosen payload.
            return new MemoryStream(payload, writable: false);
        }

        #endregion
    }
}
