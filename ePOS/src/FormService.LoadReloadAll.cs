/*
 * Sends pending multisite sync records to an Azure Service Bus topic and drives the service
 * window's lifecycle: startup checks, periodic reload of database and remote connections, status
 * display and shutdown. HandleMultisitePendingSyncs serialises each sync to JSON, optionally gzips
 * it, and either sends it whole or splits it into numbered part files on disk that are sent and
 * deleted one by one, so an interrupted run resumes from the files left behind. ReloadAll compares
 * the config profile and cached settings with what is running and closes, reopens or leaves the
 * database, local API service, relay and multisite connections. Its re-entry flag is cleared only
 * when its background task finishes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Web;
using StandardUtilities;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardDataDb.Entities;
using StandardDataDb.Api;
using ePOS.Api;
using GUIs;
using GUIs.Manager;
using ePOS.GUI.MainPanels;
using Azure.Messaging.ServiceBus;
using System.Net;

namespace ePOS
{
    public partial class FormService : MainForm
    {
        private async Task HandleMultisitePendingSyncs()
        {
            // Skip this pass while the multisite connection is being reloaded or isn't ready.
            // Pending syncs stay in the table and are picked up on a later call.
            if (_WcfMultisiteIsReloading) return;

            if (!IsDDMultisiteReady()) return;

            // Only one pass runs at a time. The matching release is in the finally block, so an
            // early return or an exception inside the try still frees it.
            await lockerSync.WaitAsync();
            try
            {
                IList<Syncs> syncsToSend = Syncs.List(null, null, Syncs.SyncRootType.Multisite, Syncs.SyncStatus.Pending);
                // A null or empty list ends the pass. The return still goes through the finally
                // block.
                if (syncsToSend?.IsNOE() ?? true) return;
                if (DbVars.site != null)
                {
                    // Refresh the current site from the database so that syncs without a sender
                    // are stamped with its latest data.
                    Sites _site = DbVars.site.ReGet();
                    if (_site != null) DbVars.site = _site;
                }
                for (int syncIdx = 0; syncIdx < syncsToSend.Count; syncIdx++)
                {
                    Syncs sync = syncsToSend[syncIdx];
                    // Skips null and non-idle entries. Entries that an earlier iteration marked
                    // Duplicate are skipped only if that status makes isIdle false.
                    if (sync?.isIdle != true) continue;
                    if (sync.fromsite == null) sync.fromsite = DbVars.site;
                    // The sync id serves as both the Service Bus session id and the send-directory
                    // key, so every part of one sync shares a session.
                    string msgSessionId = sync.id.ToString();
                    int msgPackTotal = 1;
                    string msgDescr = $"{sync.typeDisplay}: {sync.tablename} - {sync.descr} [idx={sync.idx}]";
                    string msgFrom = DD_SubscriptionName;
                    string msgTo = "all";
                    // Without a target site that has a subscription, the message is addressed to
                    // "all".
                    if (sync.tosite.IsInit() && sync.tosite.azuresubscription.IsNotNOE()) msgTo = sync.tosite.azuresubscription;
                    string ddSendDirPath = CacheHelper.GetMultisiteSendDirPath(msgSessionId);
                    // A directory that already exists holds parts left by an earlier, interrupted
                    // pass. Those parts are resent as they are, below, without running the checks
                    // and serialisation again.
                    if (!Directory.Exists(ddSendDirPath))
                    {
                        // Later entries in this batch that match the current sync are marked
                        // Duplicate and saved. The loop then skips them if that status makes them
                        // non-idle.
                        for (int j = syncIdx + 1; j < syncsToSend.Count; j++)
                        {
                            Syncs _sync = syncsToSend[j];
                            if (_sync != null && sync.IsDuplicate(_sync))
                            {
                                _sync.statusEnum = Syncs.SyncStatus.Duplicate;
                                _sync.Update();
                            }
                        }

                        // Syncs with no entity id, or for tables that are not enabled for
                        // multisite, are logged and deleted instead of being sent.
                        if (sync.entityid == null)
                        {
                            AddToLogs("INVALID sync: " + msgDescr);
                            sync.Delete();
                            continue;
                        }
                        else if (!AppSetts.IsMultisiteReadyForTable(sync.tablename))
                        {
                            AddToLogs("DISABLED sync: " + msgDescr);
                            sync.Delete();
                            continue;
                        }

                        if (sync.IsTypeUpdateEntity || sync.IsTypeCreateEntity)
                        {
                            // Create and update syncs carry the entity's current data as JSON. If
                            // nothing comes back, the entity has no data to send and the sync is
                            // dropped.
                            sync.EntityJSON = Syncs.EntitiesToJsonByTableName(rootType: sync.roottypeEnum, tableName: sync.tablename, ids: new Guid[] { sync.entityid.Value });
                            if (sync.EntityJSON.IsNOE())
                            {
                                AddToLogs("NO DATA TO SEND: " + msgDescr);
                                sync.Delete();
                                continue;
                            }
                        }

                        string syncString = JsonV1Helper.SerializeToJsonNone(sync);
                        // Compression is on unless the cached setting turns it off.
                        bool compressBody = AppSetts.GetCachedBool("multisite_msg_compress", true);
                        string contentEncoding = null;
                        // The local function sets contentEncoding as a side effect, so it has to
                        // run before contentEncoding is read for the properties or for
                        // encoding.txt.
                        ServiceBusMessage createMsg()
                        {
                            if (compressBody)
                            {
                                contentEncoding = "gzip";
                                return new ServiceBusMessage(new BinaryData(CompressionHelper.CompressBytesGZip(Encoding.UTF8.GetBytes(syncString)))) { ContentType = "application/json" };
                            }
                            else
                            {
                                return new ServiceBusMessage(syncString) { ContentType = "application/json" };
                            }
                        }
                        ServiceBusMessage msg = createMsg();
                        long msgBytesSize = msg.Body.Length;
                        int maxMsgByteSize = AppSetts.GetCachedInt("multisite_msg_maxsize", 61440);
                        // Ceiling division gives the number of parts. For example, a 150000-byte
                        // body with the 61440-byte default gives (150000 + 61439) / 61440 = 3
                        // parts.
                        msgPackTotal = (int)((msgBytesSize + maxMsgByteSize - 1) / maxMsgByteSize);
                        if (msgPackTotal == 1)
                        {
                            string sendLogText = SetServiceBusMsg_AppProperties(msg, DD_TopicName, msgSessionId, msgFrom, msgTo, msgDescr, 1, 1, contentEncoding);
                            // If the connection dropped, return before sending. The sync is not
                            // deleted and is retried on a later pass.
                            if (!IsDDMultisiteReady()) return;
                            await MultisiteSend_Sender.SendMessageAsync(msg);
                            AddToLogs(sendLogText);
                            sync.Delete();
                            continue;
                        }
                        else
                        {
                            // A large body is written as files named 1.bin, 2.bin and so on, plus
                            // encoding.txt when compressed. The parts are then sent by the shared
                            // loop below, the same one that resumes an interrupted send.
                            ddSendDirPath = CacheHelper.InitMultisiteSendDir(msgSessionId);
                            if (contentEncoding.IsNotNOE()) System.IO.File.WriteAllText(Path.Combine(ddSendDirPath, "encoding.txt"), contentEncoding);
                            var stream = msg.Body.ToStream();
                            for (int packNo = 0; packNo < msgPackTotal; packNo++)
                            {
                                // Each part is maxMsgByteSize bytes except the last. In the
                                // 150000-byte example, the parts are 61440, 61440 and 150000 -
                                // 2*61440 = 27120 bytes.
                                long splitSize = Math.Min(msgBytesSize - packNo * maxMsgByteSize, maxMsgByteSize);
                                byte[] tempBytes = new byte[splitSize];
                                int result = stream.Read(tempBytes, 0, (int)splitSize);
                                System.IO.File.WriteAllBytes(Path.Combine(ddSendDirPath, $"{packNo + 1}.bin"), tempBytes);
                            }
                        }
                    }
                    // Entries that convert to an integer are kept and sorted in ascending order,
                    // so parts are sent in numeric order.
                    int[] fileIdxs = FileDirHelper.GetFiles(ddSendDirPath, "*.bin")?.Select(t => t.ToInt())?.Where(t => t != null)?.Select(t => t.ToSafeInt())?.OrderBy(t => t)?.ToList()?.ToArray();
                    List<int> fileIdxsList = fileIdxs?.ToList();
                    if (fileIdxsList.IsNotNOE())
                    {
                        // The part total is taken from the highest remaining index. Parts go out
                        // in ascending order and each file is deleted after it is sent, so the
                        // highest index stays on disk until the last send. A resumed send
                        // therefore still reports the original total.
                        msgPackTotal = fileIdxsList.Max();
                        string encodingFilePath = Path.Combine(ddSendDirPath, "encoding.txt");
                        // On resume, the encoding is read back from disk because the message that
                        // set it no longer exists.
                        String contentEncoding = System.IO.File.Exists(encodingFilePath) ? System.IO.File.ReadAllText(encodingFilePath).Trim() : null;
                        foreach (int fileIdx in fileIdxsList)
                        {
                            string partFilePath = Path.Combine(ddSendDirPath, $"{fileIdx}.bin");
                            ServiceBusMessage msg = new ServiceBusMessage(System.IO.File.ReadAllBytes(partFilePath));
                            string sendLogText = SetServiceBusMsg_AppProperties(msg, DD_TopicName, msgSessionId, msgFrom, msgTo, msgDescr, msgPackTotal, fileIdx, contentEncoding);
                            // A connection drop mid-send returns and leaves the unsent parts and
                            // the sync for the next pass.
                            if (!IsDDMultisiteReady()) return;
                            await MultisiteSend_Sender.SendMessageAsync(msg);
                            AddToLogs(sendLogText);
                            // Each part is deleted right after a successful send, so a later
                            // resume never sends it twice.
                            FileDirHelper.DeleteFile(partFilePath);
                        }
                    }
                    // Reached once every part is sent, or when the directory held no parts. Both
                    // the directory and the sync record are removed.
                    FileDirHelper.DeleteDirectory(ddSendDirPath, true);
                    sync.Delete();
                }

                return;
            }
            catch (Exception ex)
            {
                // An exception is traced and logged, and the pass ends. The current sync and any
                // remaining part files stay in place for a retry.
                TraceHelper.Ex(ex, dontHideException: false);
                AddToLogs("Exception: " + ex.Message);
                return;
            }
            finally
            {
                lockerSync.Release();
            }
        }

        /// <summary>
        /// Stamps one outgoing message with routing and diagnostic properties and returns a log
        /// line. For example, the second of three parts addressed to all produces "SEND from
        /// &lt;subscription&gt; to all [2/3]: &lt;descr&gt; [&lt;size&gt;]" with " [gzip]" appended
        /// when compressed.
        /// </summary>
        private string SetServiceBusMsg_AppProperties(ServiceBusMessage msg, string topicName, string msgSessionId, string msgFrom, string msgTo, string msgDescr, int msgPackTotal, int msgPackNo, string contentEncoding = null)
        {
            // ServiceBusMessage
            msg.Subject = topicName;
            // The session id lets a receiver group all parts of one sync together.
            msg.SessionId = msgSessionId;
            // ServiceBusMessage.ApplicationProperties
            msg.ApplicationProperties["from"] = msgFrom;
            msg.ApplicationProperties["to"] = msgTo;
            msg.ApplicationProperties["descr"] = msgDescr;
            msg.ApplicationProperties["priority"] = DbVars.SitePriority;
            msg.ApplicationProperties["password"] = AppSetts.MultisitePassword;
            msg.ApplicationProperties["appver"] = VersionHelper.AppVersionString;
            msg.ApplicationProperties["appname"] = AppHelper.APPNAME;
            msg.ApplicationProperties["hostclock"] = ClockHelper.Clock.ToString("G");
            msg.ApplicationProperties["hostname"] = Environment.MachineName;
            msg.ApplicationProperties["hostos"] = Environment.OSVersion.ToString();
            msg.ApplicationProperties["hostusername"] = Environment.UserName;
            msg.ApplicationProperties["pack_total"] = msgPackTotal;
            msg.ApplicationProperties["pack_no"] = msgPackNo;
            // content-encoding is set only when the body was gzipped. Uncompressed messages carry
            // no such property.
            if (contentEncoding.IsNotNOE()) msg.ApplicationProperties["content-encoding"] = contentEncoding;
            string sizeString = FileDirHelper.Bytes2String(msg.Body.Length);
            string enc = contentEncoding.IsNotNOE() ? " [" + contentEncoding + "]" : "";
            return $"SEND from {msgFrom} to {msgTo} [{msgPackNo}/{msgPackTotal}]: {msgDescr} [{sizeString}]{enc}";
        }

        /// <summary>
        /// Default window and tray icon. ApplyService_SETTINGS uses it alongside the configured
        /// Form_Icon_Image.
        /// </summary>
        public virtual Icon EPOS_ICON => Properties.Resources.epos_service;

        /// <summary>
        /// Once setting the keep-alive task fails, ReloadAll stops trying for the rest of the
        /// process lifetime.
        /// </summary>
        bool KeepAlive_TaskScheduler_Success = true;

        /// <summary>
        /// ReloadAll compares this against ApiAuths.LastRemoteVid to decide whether the relay needs
        /// a full reload.
        /// </summary>
        private CacheVid RelayApiAuthsVid = new CacheVid(-65535, default);
        private CacheVid LastUberMenuSendVid = new CacheVid(-65535, default);
        private CacheVid LastOOApiMenusImagesSendVid = new CacheVid(-65535, default);

        /// <summary>
        /// The form registers itself as the main form and initialises the GUI helpers before its
        /// components are built. It then wires the timers and database and API events.
        /// </summary>
        public FormService()
        {
            GUIs.Manager.GuiVars.FormMain = this;
            GUIs.GUIsHelper.Init(this);
            InitializeComponent();

            ApplyService_SETTINGS();
            // The cache event can fire off the UI thread, so the settings are reapplied through
            // BeginInvokeIfRequired.
            AppSetts.OnAfterApplyPreCacheEvent += () => this.BeginInvokeIfRequired(() => ApplyService_SETTINGS());

            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Every timer is created disabled with AutoReset on, so each fires repeatedly once
            // enabled. System.Timers.Timer raises Elapsed on thread-pool threads unless a
            // synchronizing object is set.
            timerPing = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerPing.Elapsed += new System.Timers.ElapsedEventHandler(timerPing_Tick);
            timerPingWebV2 = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerPingWebV2.Elapsed += new System.Timers.ElapsedEventHandler(timerPingWebV2_Tick);
            timerPingWebV1 = new System.Timers.Timer(10 * 1000) { AutoReset = true, Enabled = false };
            timerPingWebV1.Elapsed += new System.Timers.ElapsedEventHandler(timerPingWebV1_Tick);
            timerAutoEod = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerAutoEod.Elapsed += new System.Timers.ElapsedEventHandler(timerAutoEod_Tick);

            timerGloriaFood = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerGloriaFood.Elapsed += new System.Timers.ElapsedEventHandler(timerGloriaFood_Tick);
            timerUberEats = new System.Timers.Timer(AppSetts.UberEats_NewOrdersTimer_Seconds * MaxLogsCount) { AutoReset = true, Enabled = false };
            timerUberEats.Elapsed += new System.Timers.ElapsedEventHandler(timerUberEats_Tick);
            timerSnapScan = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerSnapScan.Elapsed += new System.Timers.ElapsedEventHandler(timerSnapScan_Tick);
            timerOOApi = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerOOApi.Elapsed += new System.Timers.ElapsedEventHandler(timerOOApi_Tick);

            timer60sec = new System.Timers.Timer(60 * 1000) { AutoReset = true, Enabled = false };
            timer60sec.Elapsed += new System.Timers.ElapsedEventHandler(timer60sec_Tick);
            timerAutoUpdate = new System.Timers.Timer(5 * 60 * 1000) { AutoReset = true, Enabled = false };
            timerAutoUpdate.Elapsed += new System.Timers.ElapsedEventHandler(timerAutoUpdate_Tick);
            MainHelper.AutoUpdateChanged += MainHelper_AutoUpdateChanged;

            timerSync = new System.Timers.Timer(5000) { AutoReset = true, Enabled = false };
            timerSync.Elapsed += new System.Timers.ElapsedEventHandler(timerSync_Tick);

            DbEvents.ConnectionLost += DbEvents_ConnectionFailure;
            DbEvents.ConnectionBack += DbEvents_ConnectionBack;

            DbEvents.ReloadDatabase += DbEvents_RefreshCurrents;
            ApiPosServer.ApiLog += Api_Log;

            tsVersion.Text = VersionHelper.AppVersionStringV;

            this.lRemember.Text = $"Remember: only one instance of {AppHelper.APPNAME_LONG} can be activated for entire site";

            if (ArgsHelper.IsModeExtra_Activate)
            {
                this.tableAD.Visible = false;
            }
        }

        private void ApplyService_SETTINGS(bool forceIconReload = false)
        {
            MainHelper.ApplyFormTextAndIcon_SETTINGS(this, notifyIcon, AppSetts.Form_Icon_Image, EPOS_ICON, forceIconReload);
        }

        /// <summary>
        /// Runs the startup checks in order. Any failed step sets IsInitializationError before
        /// closing, so FormMain_FormClosing closes without asking for confirmation.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
                ApplyService_SETTINGS();

                if (!ConfigHelper.CfgFile_ServiceAllowed)
                {
                    IsInitializationError = true;
                    this.Close();
                    return;
                }

                // A named pipe lets another process request shutdown. The callback is marshalled
                // to the UI thread and exits without prompting.
                Utilities.PipeHelper.StartPipeServer(Utilities.PipeHelper.InitPipeName_Shutdown(AppHelper.APPNAME_SHORT, ArgsHelper.ApplicationArgsInline), () => { this.BeginInvokeIfRequired(() => ExitApp(true)); });

                if (ArgsHelper.IsModeExtra_Notset)
                {
                    // In the default mode, a downloaded update that gets installed ends this run.
                    if (MainHelper.InstallNewVersionIfDownloaded(true, false))
                    {
                        IsInitializationError = true;
                        this.Close();
                        return;
                    }
                }

                // The config file is read and a profile chosen (its own at startup with no profile
                // name given).
                if (!FormMain.SelectConfigProfile(this))
                {
                    IsInitializationError = true;
                    this.Close();
                    return;
                }

                // The first reload runs synchronously up to the point where it starts its
                // background task.
                ReloadAll();

                timerClock.Start();
                if (!DebugHelper.IsDebug) SupportHelper.MakeSoftwareBetterCheck();

                // Minimized once shown: Mono's WinForms hangs when the window is minimized while it is
                // first being shown (FormService_Resize's ShowInTaskbar re-creates its handle).
                if (ArgsHelper.IsModeExtra_Startup && !DebugHelper.IsDebug) this.BeginInvoke((Action)(() => this.WindowState = FormWindowState.Minimized));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
                this.Close();
            }
        }

        /// <summary>
        /// Reconciles the running connections with the config file and cached settings. The guard
        /// flag is cleared only in the continuation that runs after the background task, so timer
        /// ticks that arrive meanwhile return immediately.
        /// </summary>
        private void ReloadAll()
        {
            if (IsReloadAll_Running) return;
            IsReloadAll_Running = true;

            try
            {
                // Stopped here and restarted in the finally block so the timer does not fire
                // during the synchronous part.
                timerReloadAll.Stop();

                lLocalIPs.Text = IpHelper.GetLocalIPsAsString(twoLines: false, lineBreak: false);
                lHostname.Text = IpHelper.GetHostName();

                string configConnectionString = AppHelper.CurrentConfigProfile_ConnString;
                // The service counts as enabled only when the config file allows it, and either
                // the activate mode is on or the file enables it.
                bool configServiceEnabled = ConfigHelper.CfgFile_ServiceAllowed && (ArgsHelper.IsModeExtra_Activate || ConfigHelper.CfgFile_ServiceEnabled);
                lRemoteConnString.Text = configConnectionString;
                // The buttons and log change only on a transition compared with the previous
                // reload. An unchanged state leaves them as they are.
                if (!configServiceEnabled && PreviousServiceEnabled)
                {
                    AddToLogs("Deactivating " + AppHelper.APPNAME_LONG + "...");
                    this.btnDeactivateService.Enabled = false;
                    this.btnActivateService.Enabled = true;
                }
                else if (configServiceEnabled && !PreviousServiceEnabled)
                {
                    AddToLogs("Activating " + AppHelper.APPNAME_LONG + "...");
                    this.btnActivateService.Enabled = false;
                    this.btnDeactivateService.Enabled = true;
                }

                // The setting, price-level and currency caches are reloaded on the UI thread
                // before the background task reads AppSetts.
                AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, applyPreCache: true);
                PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, applyPreCache: true);
                Currencies.ReloadCache(null, Currencies.PreCachedListVid, applyPreCache: true);

                Task.Run(async () =>
                {
                    PreviousServiceEnabled = configServiceEnabled;

                    if (KeepAlive_TaskScheduler_Success)
                    {
                        KeepAlive_TaskScheduler_Success = Utilities.TaskSchedulerHelper.SetServiceApp_KeepAlive(configServiceEnabled);
                        if (!KeepAlive_TaskScheduler_Success) AddToLogs("Setting KeepAlive Task Scheduler failed...");
                    }

                    // Three cases. If the service is disabled, everything is closed. If there is
                    // no database or the connection string changed, everything is closed and
                    // reopened. Otherwise only the relay, multisite and local API parts whose
                    // settings changed are reloaded.
                    if (!configServiceEnabled)
                    {
                        WcfLocalServiceClose();
                        WcfRelayClose();
                        await WcfMultisiteClose();

                        DatabaseClose();
                    }
                    else if (DbVars.cfg == null || configConnectionString != RunningConfigConnectionString)
                    {
                        WcfLocalServiceClose();
                        WcfRelayClose();
                        await WcfMultisiteClose();

                        // The remote services reopen only if the database reload succeeded.
                        // Otherwise they stay closed until a later tick.
                        if (DatabaseReload(configConnectionString))
                        {
                            CultureHelper.Init(AppSetts.LanguageChangeCode, Currencies.DefaultSymbol);

                            WcfLocalServiceReload();

                            if (AppSetts.AzureRelayEnabled)
                            {
                                WcfRelayReload(AppSetts.AzureRelayNamespace, AppSetts.AzureRelaySharedAccessKey);
                            }
                            if (AppSetts.MultisiteEnabled)
                            {
                                await WcfMultisiteReload(AppSetts.MultisiteNamespace, AppSetts.MultisiteSharedAccessKey, AppSetts.MultisiteSubscriptionName);
                            }
                        }
                    }
                    else
                    {
                        if (!AppSetts.AzureRelayEnabled)
                        {
                            WcfRelayClose();
                        }
                        else if (AppSetts.AzureRelayNamespace != RelayNamespaceDefault || AppSetts.AzureRelaySharedAccessKey != RelaySharedKeyDefault || ApiAuths.LastRemoteVid.NotEq(RelayApiAuthsVid))
                        {
                            WcfRelayReload(AppSetts.AzureRelayNamespace, AppSetts.AzureRelaySharedAccessKey);
                        }
                        else
                        {
                            WcfRelayReload(RelayNamespaceDefault, RelaySharedKeyDefault, reloadFaultyOnly: true);
                        }

                        if (!AppSetts.MultisiteEnabled)
                        {
                            await WcfMultisiteClose();
                        }
                        else if (AppSetts.MultisiteNamespace != DD_Namespace || AppSetts.MultisiteSharedAccessKey != DD_SharedAccessKey || AppSetts.MultisiteSubscriptionName != DD_SubscriptionName)
                        {
                            await WcfMultisiteReload(AppSetts.MultisiteNamespace, AppSetts.MultisiteSharedAccessKey, AppSetts.MultisiteSubscriptionName);
                        }

                        // The local API service is rebuilt when the configured port differs from
                        // 3928 or its API auth version is out of date.
                        if (AppSetts.ApiServiceHttpPort != 3928 || ApiAuths.LastRemoteVid.NotEq(ApiPosHelper.WcfLocalApiAuthsVid))
                        {
                            WcfLocalServiceReload();
                        }
                    }
                }).ContinueWith(t =>
                {
                    IsReloadAll_Running = false;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
                // A synchronous exception means the continuation was never attached, so the flag
                // is cleared here instead.
                IsReloadAll_Running = false;
            }
            finally
            {
                // Runs on every call, even one that threw, and restarts the reload timer.
                RefreshCurrents();
                timerReloadAll.Start();
            }
        }

        private void timerReloadAll_Tick(object sender, EventArgs e)
        {
            try
            {
                ReloadAll();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        /// <summary>
        /// Closes the remote endpoints before the database. The async multisite close is run
        /// synchronously because callers expect teardown to finish before they return.
        /// </summary>
        public void Deinitilize()
        {
            try
            {
                WcfLocalServiceClose();
                WcfRelayClose();
                AsyncHelper.RunSync(() => WcfMultisiteClose());

                DatabaseClose();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        public override DialogResult ExitApp(bool withoutAsking)
        {
            try
            {
                DialogResult rr = withoutAsking ? DialogResult.Yes : MessageBox.Show($"Are you sure you want to close {AppHelper.APPNAME_FORMTEXT}?", "Close " + AppHelper.APPNAME_LONG, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rr == DialogResult.Yes)
                {
                    // Setting this before Close lets FormMain_FormClosing skip a second
                    // confirmation.
                    DbVars.IsClosingAppInProgress = true;
                    // In a debug build, exiting also turns the service off in the config file.
                    if (DebugHelper.IsDebug) ConfigHelper.CfgFile_ServiceEnabled = false;
                    Deinitilize();
                    this.Close();
                }
                return rr;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
                // Returns Yes after an exception, so the caller proceeds as though the close was
                // confirmed.
                return DialogResult.Yes;
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a user-initiated close asks for confirmation, and only if no exit or init
                // failure is already in progress. No or Cancel from ExitApp cancels the close.
                if (e.CloseReason == CloseReason.UserClosing && !DbVars.IsClosingAppInProgress && !IsInitializationError && ExitApp(false) != DialogResult.Yes) e.Cancel = true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        /// <summary>
        /// Shows the current-state validation message in the status bar, then refreshes the
        /// database and clock labels. Each refresh catches its own errors.
        /// </summary>
        internal void RefreshCurrents()
        {
            try
            {
                RR rr = DbVars.ValidateCurrent();
                if (rr.IsNotOk())
                {
                    tsError.Text = rr.GetText();
                    tsError.Visible = true;
                }
                else
                {
                    tsError.Visible = false;
                    tsError.Text = null;
                }

                Refresh_StatusDatabase();
                Refresh_StatusClock();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        private void Refresh_StatusDatabase()
        {
            try
            {
                CfgFactory db = DbVars.cfg;
                // Shows the instance and database name, for example 'SQLEXPRESS' : 'pos'. The
                // label is hidden when no database is configured.
                this.tsDatabase.Text =
                    db != null ? ("'" + db.CpSqlInstanceName + "' : '" + db.CpSqlDbName + "'")
                    : string.Empty;
                this.tsDatabase.Visible = (db != null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        private void Refresh_StatusClock()
        {
            try
            {
                this.tsClock.Text = ClockHelper.Clock.ToString("G");
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        private void DbEvents_RefreshCurrents(object sender, EventArgs e)
        {
            // Database reload events can arrive off the UI thread, so the refresh is marshalled to
            // it.
            this.SafeBeginInvokeIfRequired(RefreshCurrents, true);
        }

        private void Api_Log(object sender, RREventArgs e)
        {
            try
            {
                if (e == null) return;

                // An API result that is not ok is logged as an error. Any other result is logged
                // as info.
                string prefix = e.rr.IsNotOk() ? "API error" : "API info";
                AddToLogs($"{prefix}: {e.rr.GetText()}");
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }

        private void FormService_Resize(object sender, EventArgs e)
        {
            try
            {
                // Minimising hides the window and drops it from the taskbar. Restoring shows it
                // again and forces an icon reload, because the style changes re-create the window.
                if (FormWindowState.Minimized == this.WindowState)
                {
                    this.Hide();
                    this.ShowInTaskbar = false;
                    this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                }
                else
                {
                    this.Show();
                    this.ShowInTaskbar = true;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    ApplyService_SETTINGS(forceIconReload: true);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, dontHideException: false);
            }
        }
    }
}
