/*
 * Builds and uploads support packages. PrepareSupportZipFile writes a text description of the app,
 * machine and company into a temp directory, then zips it with trace logs, the config file and any
 * extra files. SendSupportTrace calls it and starts a background Task that passes the zip to
 * SendSupportAzureFile, which uploads it to an Azure file share under company, POS and version
 * folders. MakeSoftwareBetterCheck runs that send only when a trace log was written on a later
 * calendar day than the day stored in its marker file. Every method catches its own exceptions,
 * logs them through Ex, and returns false or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using StandardPure;

namespace StandardUtilities
{
    public class SupportHelper
    {
        /// <summary>
        /// Name of the zip written into the temp directory from FileDirHelper;
        /// PrepareSupportZipFile returns its full path for upload.
        /// </summary>
        public const string SupportPackFileName = "pack.zip";
        private const string SupportPackAboutFileName = "PACK.txt";

        /// <summary>
        /// Public and settable; SendSupportAzureFile reads it at upload time, so a value assigned
        /// before a send is the one used.
        /// </summary>
        public static string AzureRemoteLogs_ConnString = "<azure-remote-logs-connection-string>";

        #region MSB File Helpers
        /// <summary>
        /// Azure file share names; SendSupportAzureFile falls back to ShareName_MSBetter when no
        /// share is given.
        /// </summary>
        public const string ShareName_MSBetter = "msbetter";
        public const string ShareName_OnDemand = "ondemand";
        public const string ShareName_UserException = "userexception";
        public const string ShareName_DbccCheckdb = "dbcccheckdb";
        #endregion

        #region MakeSoftwareBetter
        /// <summary>
        /// Recomputed on each access from Log4NetHelper.LAST_TRACE_MIDDLE, so the marker file
        /// follows whatever that value is at call time.
        /// </summary>
        public static string MSB_FILENAME => "MSB." + Log4NetHelper.LAST_TRACE_MIDDLE + ".txt";
        public static string MSB_FILEPATH => Path.Combine(Log4NetHelper.TRACE_DIRPATH, MSB_FILENAME);
        /// <summary>
        /// Returns true whenever no exception occurs, whether or not a pack was sent; false only
        /// when something threw.
        /// </summary>
        public static bool MakeSoftwareBetterCheck()
        {
            try
            {
                #region Read Last Check
                // A missing or unparsable marker file gives null, which becomes DateTime.MinValue,
                // so the first check sends as soon as any trace log exists.
                var lastCheck = File.Exists(MSB_FILEPATH) ? StrHelper.TryParseNullAs<DateTime>(File.ReadAllText(MSB_FILEPATH), DateTime.TryParse) : null;
                var lastCheckDate = (lastCheck ?? DateTime.MinValue);
                #endregion

                #region Determine Date Used
                // Latest write time across the four trace logs, with missing logs counted as
                // MinValue; if none exist the result is MinValue and the comparison below is
                // false, so nothing is sent.
                var lastModifiedDate = new string[] { Log4NetHelper.POS_ERROR_TRACE_FILEPATH, Log4NetHelper.POS_INFO_TRACE_FILEPATH, Log4NetHelper.SERVICE_ERROR_TRACE_FILEPATH, Log4NetHelper.SERVICE_INFO_TRACE_FILEPATH }.Max(f => File.Exists(f) ? File.GetLastWriteTime(f) : DateTime.MinValue);
                #endregion

                // Only calendar days are compared: a log written at 18:00 on the day of a 09:00
                // check does not trigger a send, but one written on any later day does.
                if (lastModifiedDate.Date > lastCheckDate.Date)
                {
                    SupportHelper.SendSupportTrace(fileShareName: ShareName_MSBetter, extraMessage: "Make Software Better",
                        extraAttachments: null, includeTraceFiles: true, includeAllTraceFiles: false);
                    // Stored once SendSupportTrace returns, whatever its result, and before the
                    // background upload ends. "G" formatting and DateTime.TryParse both use the
                    // current culture, so the value reads back while the culture stays the same.
                    File.WriteAllText(MSB_FILEPATH, ClockHelper.Clock.ToString("G"));
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(StandardPure.TraceHelper));
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Sends a support file as attachment to the devs server.
        /// </summary>
        /// <returns></returns>
        public static bool SendSupportTrace(string fileShareName = null, string extraMessage = null, IList<string> extraAttachments = null, bool includeTraceFiles = true, bool includeAllTraceFiles = false)
        {
            // fileShareName serves twice: as the extra subject text inside the pack and as the
            // target share for the upload.
            try
            {
                #region First Prepare Zip Archive for Upload
                var zipPack = PrepareSupportZipFile(extraSubject: fileShareName, extraMessage: extraMessage, extraAttachments: extraAttachments, includeTraceFiles: includeTraceFiles, includeAllTraceFiles: includeAllTraceFiles);
                // Null means the zip could not be built, so there is nothing to upload.
                if (zipPack == null) { return false; }
                #endregion
                #region Run detached task for upload
                /// Call a Task to make sure the send method works well and in a different thread.
                Task.Run(() => SupportHelper.SendSupportAzureFile(shareName: fileShareName, attachmentFilePath: zipPack.Value.zipFilePath));
                #endregion
                // True means only that the upload was scheduled; the Task's result is never
                // awaited, and SendSupportAzureFile catches and logs its own errors.
                return true;
            }
            catch (Exception handledException)
            {
                handledException.Ex(type: typeof(SupportHelper));
                return false;
            }
        }

        /// <summary>
        /// Uploads to share/company/POS/version/file; returns AzureHelper's result, or false if
        /// anything throws.
        /// </summary>
        private static bool SendSupportAzureFile(string shareName, string attachmentFilePath)
        {
            try
            {
                #region Set Default ShareName
                // Null or empty share names both fall back to the default share.
                if (shareName.IsNOE()) { shareName = ShareName_MSBetter; }
                #endregion
                #region Prepare Support Dirs and Filenames
                // An empty company name becomes the folder "_unknown".
                string clientCompanyCode = Env.E.CompanyName.IsNotNOE() ? Env.E.CompanyName : "_unknown";
                // A null POS number shows as "X", e.g. "POS#3, TILL1" or "POS#X, TILL1".
                string clientPosCode = "POS#" + (ConfigHelper.CfgFile_CRNR?.ToString() ?? "X") + ", " + System.Environment.MachineName;
                string clientPosVersion = VersionHelper.AppVersionStringV;
                // Time-stamped to the second, so two uploads from the same folder in the same
                // second get the same remote name.
                string fileName = $"trace {ClockHelper.Clock:yyyy-MM-dd HHmm_ss}.zip";
                #endregion
                // Folder order is company, then POS and machine, then version, taken from the
                // array order.
                return AzureHelper.FileShare_SendFile(connString: AzureRemoteLogs_ConnString,
                    shareName: shareName, localFilePath: attachmentFilePath,
                    remoteFileName: fileName, remoteDirectoryNames: new string[] { clientCompanyCode, clientPosCode, clientPosVersion });
            }
            catch (Exception handledException)
            {
                handledException.Ex(type: typeof(SupportHelper));
                return false;
            }
        }

        /// <summary>
        /// Returns the zip path with the subject and message used in the text file, or null when
        /// the temp directory cannot be made or any step throws.
        /// </summary>
        public static (string zipFilePath, string subject, string message)? PrepareSupportZipFile(string extraSubject = null, string extraMessage = null, IList<string> extraAttachments = null, bool includeTraceFiles = true, bool includeAllTraceFiles = false)
        {
            try
            {
                #region Prepare Subject and Message
                int? posCode = ConfigHelper.CfgFile_CRNR;
                // The POS and company parts are null when their values are missing, so JoinNotNOE
                // gets only what is known alongside the app and version prefix.
                string subject = StrHelper.JoinNotNOE(" ", new string[] { $"[{AppHelper.APPNAME}] [{VersionHelper.AppVersionStringV}]:", extraSubject,
                    posCode.HasValue ? $"(POS:{posCode.Value})" : null,
                    Env.E.CompanyName.IsNotNOE() ? $"({Env.E.CompanyName})" : null });

                // The two trailing empty strings leave blank lines before the optional
                // extra-message section.
                var msg = string.Join(Environment.NewLine, new string[] {
                    $"Date: {ClockHelper.Clock:G}",
                    $"Timezone: {TimeZoneInfo.Local.GetUtcOffset(DateTime.Now)}",
                    "",
                    $"App Name: {AppHelper.APPNAME}",
                    $"App Version: {VersionHelper.AppVersionString}",
                    $"App Mode: {ArgsHelper.ApplicationMode}",
                    "",
                    $"Machine Name: {Environment.MachineName}",
                    $"User: {Environment.UserName}",
                    $"OS Version: {Environment.OSVersion}",
                    "",
                    $"POS #: {posCode}",
                    "",
                    $"Company Name: {Env.E.CompanyName}",
                    $"Company VAT Number: {Env.E.CompanyTaxID}",
                    $"Company Address: {Env.E.CompanyCity} {Env.E.CompanyZip}, {Env.E.CompanyStreet} {Env.E.CompanyStreetnumber}",
                    $"Company Tel: {Env.E.CompanyTel}",
                    $"Company E-mail: {Env.E.CompanyEmail}",
                    $"Company WWW: {Env.E.CompanyWWW}",
                    "", "",
                });
                // The separator and extra message use "\n" while the body above uses
                // Environment.NewLine.
                if (string.IsNullOrEmpty(extraMessage) == false)
                {
                    msg += "============================================================\n\n";
                    msg += extraMessage + "\n";
                }
                #endregion

                // Returns null before any zip is made if the temp directory path comes back empty.
                var dirPath = FileDirHelper.CreateMilisecondsTempDir("POS"); if (string.IsNullOrEmpty(dirPath)) { return null; }
                var zipFilePath = Path.Combine(dirPath, SupportPackFileName);

                // The archive is finished and its file closed only when this using block ends, so
                // the path is returned after it.
                using (ZipArchive archive = System.IO.Compression.ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
                {
                    #region Create Email File attachment
                    // The description is first written as a file beside the zip, because
                    // CreateEntrySafe reads entries from disk; its name inside the zip is just its
                    // file name.
                    string msgPath = Path.Combine(dirPath, SupportPackAboutFileName);
                    File.WriteAllText(msgPath, (subject + ":\n\n" + msg));
                    archive.CreateEntrySafe(msgPath);
                    #endregion

                    // Each of the four logs is handled alike: the current log must exist; then
                    // either all files matching its prefix in TRACE_DIRPATH, rolled ones included,
                    // are added, or just the current one. If the current log is missing, its
                    // rolled files are skipped too.
                    if (includeTraceFiles)
                    {
                        #region Create Attachments
                        string posErrFilepath = Log4NetHelper.POS_ERROR_TRACE_FILEPATH;
                        if (File.Exists(posErrFilepath))
                        {
                            if (includeAllTraceFiles)
                            {
                                // With includeAllTraceFiles, the current file is in this match as
                                // well, so it is not added a second time.
                                string[] errFiles = FileDirHelper.GetFiles(directoryPath: Log4NetHelper.TRACE_DIRPATH, searchPattern: "pos.error.*");
                                archive.CreateEntrySafe(errFiles);
                            }
                            else
                            {
                                archive.CreateEntrySafe(posErrFilepath);
                            }
                        }
                        string posInfFilepath = Log4NetHelper.POS_INFO_TRACE_FILEPATH;
                        if (File.Exists(posInfFilepath))
                        {
                            if (includeAllTraceFiles)
                            {
                                string[] infoFiles = FileDirHelper.GetFiles(directoryPath: Log4NetHelper.TRACE_DIRPATH, searchPattern: "pos.info.*");
                                archive.CreateEntrySafe(infoFiles);
                            }
                            else
                            {
                                archive.CreateEntrySafe(posInfFilepath);
                            }
                        }
                        string serErrFilepath = Log4NetHelper.SERVICE_ERROR_TRACE_FILEPATH;
                        if (File.Exists(serErrFilepath))
                        {
                            if (includeAllTraceFiles)
                            {
                                string[] errFiles = FileDirHelper.GetFiles(directoryPath: Log4NetHelper.TRACE_DIRPATH, searchPattern: "service.error.*");
                                archive.CreateEntrySafe(errFiles);
                            }
                            else
                            {
                                archive.CreateEntrySafe(serErrFilepath);
                            }
                        }
                        string serInfFilepath = Log4NetHelper.SERVICE_INFO_TRACE_FILEPATH;
                        if (File.Exists(serInfFilepath))
                        {
                            if (includeAllTraceFiles)
                            {
                                string[] infoFiles = FileDirHelper.GetFiles(directoryPath: Log4NetHelper.TRACE_DIRPATH, searchPattern: "service.info.*");
                                archive.CreateEntrySafe(infoFiles);
                            }
                            else
                            {
                                archive.CreateEntrySafe(serInfFilepath);
                            }
                        }
                        #endregion
                    }

                    #region Create Other Files
                    // The config file is added whether or not trace files were requested.
                    string cfgFilepath = ConfigHelper.APPCONFIG_FILEPATH;
                    if (File.Exists(cfgFilepath))
                    {
                        archive.CreateEntrySafe(cfgFilepath);
                    }
                    #endregion

                    // Missing extra files are skipped without error; entries use file names only,
                    // so two attachments with the same name from different folders give two
                    // entries with one name.
                    if (extraAttachments != null)
                    {
                        foreach (var attachment in extraAttachments)
                        {
                            if (File.Exists(attachment))
                            {
                                archive.CreateEntrySafe(attachment);
                            }
                        }
                    }
                }

                // The temp directory and its files are left on disk, because the caller uploads
                // from zipFilePath afterwards.
                return (zipFilePath, subject, msg);
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(SupportHelper));
                return null;
            }
        }

        /// <summary>
        /// Opens Team Viewer Quick Support Tool for support programms
        /// </summary>
        /// <returns></returns>
        public static bool StartRemoteDesktop()
        {
            try
            {
                // Output is discarded and no timeout is passed; true means StartWait returned
                // without throwing.
                ProcessHelper.StartWait(exeFilePath: AppHelper.TeamViewerQS_EXE_FILEPATH, arguments: null, useShellExecute: false, createWindow: false, timeout_inMSec: null, output: out string _);
                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(SupportHelper));
                return false;
            }
        }
    }
}
