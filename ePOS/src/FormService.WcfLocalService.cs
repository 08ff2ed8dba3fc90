/*
 * Hosts a local WCF service that exposes IAPIv1 over HTTP and/or HTTPS, with SOAP or REST
 * endpoints built from the active local rows of ApiAuths, and reports its life cycle in a log list
 * box and a status label. WcfLocalServiceReload closes any current host, builds a new ServiceHost
 * from those rows and opens it, and a re-entry flag keeps overlapping reloads from running. When
 * the host faults, a background task waits and then calls the reload again. AddToLogs can be
 * called from any thread because it marshals to the UI thread, and it merges a repeated message
 * into one line with a counter.
 */
using ePOS.Api;
using GUIs;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using ePOS.Api.Json;
using ePOS.Api.Cors;
using k = Krypton.Toolkit;
namespace ePOS
{
    public partial class FormService : GUIs.Manager.MainForm
    {
        #region Notify
        /// <summary>
        /// Restores the window from the tray icon: it shows the form, returns it to normal state,
        /// puts it back in the taskbar and then calls ApplyService_SETTINGS(true).
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                Show();
                this.WindowState = FormWindowState.Normal;
                this.ShowInTaskbar = true;
                ApplyService_SETTINGS(true);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        private void tsmiCloseApp_Click(object sender, EventArgs e)
        {
            ExitApp();
        }
        #endregion

        #region Logs

        /// <summary>
        /// Runs its body through BeginInvokeIfRequired, so callers on WCF or thread-pool threads
        /// can use it. It trims the list, merges a repeat of the same text into one line and writes
        /// only the first occurrence to the OS log.
        /// </summary>
        void AddToLogs(string logText)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        const int maxEntriesCountDisplayed = MaxLogsCount;
                        // Both i and the shrinking item count move on each pass. With a limit of
                        // 100 and exactly 100 items, one pass removes the oldest entry, leaving
                        // 99, and the new line brings the list back to 100.
                        for (var i = maxEntriesCountDisplayed; i <= lbLogs.Items.Count; i++)
                        {
                            lbLogs.Items.RemoveAt(0);
                        }

                        // An empty or non-numeric box falls back to searching the last 3 rows.
                        var stepsCount = tbUpdateLastRows.Integer ?? 3;
                        // The matched older line is removed and its counter returned, so
                        // ++repCount gives the new line prev+1, or 1 when nothing matched.
                        // Example: "[2]: X" among the last 3 rows is removed and "[3]: X" is
                        // appended at the bottom.
                        var repCount = RemovePreviousLog(logText, stepsCount);
                        lbLogs.Items.Add(string.Format("<{0:G}> [{1}]: {2}", ClockHelper.Clock, ++repCount, logText));
                        if (bAutoScroll.Checked)
                        {
                            // Selecting the last item scrolls the list to it.
                            lbLogs.SelectedIndex = lbLogs.Items.Count - 1;
                        }

                        // Write only first log to the OS logs: download api may produce too many requests
                        if (repCount == 1)
                        {
                            logText.Info(typeof(FormService));
                        }
                    }
                );
            }
            catch (Exception ex2)
            {
                ex2.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Scans the last stepsCount rows from the bottom up for a line whose message part equals
        /// logText exactly. It removes the first match and returns its counter. It returns 0 when
        /// the list is empty, nothing matches or an error is caught. It touches lbLogs, so it must
        /// run on the UI thread, as it does inside AddToLogs.
        /// </summary>
        int RemovePreviousLog(string logText, int stepsCount = 1)
        {
            try
            {
                var lbCount = lbLogs.Items.Count;
                if (lbCount <= 0)
                {
                    return 0;
                }

                // i = 1 is the last row. With 2 items and stepsCount 3, iPrev reaches -1 at i = 3
                // and the loop stops.
                for (var i = 1; i <= stepsCount; i++)
                {
                    var iPrev = lbCount - i;
                    if (iPrev < 0)
                    {
                        break;
                    }

                    var prevItem = lbLogs.Items[iPrev];
                    var prevItemStr = lbLogs.GetItemText(prevItem);

                    // Parses the format written by AddToLogs: group 1 is the timestamp, group 2
                    // the counter and group 3 the message. "." does not match '\n', so a message
                    // containing a line break never equals group 3 and is never merged.
                    var match = Regex.Match(prevItemStr, @"\<(.+?)\> \[(\d+)\]: (.*)");
                    if (match.Success && match.Groups.Count == 4
                        && match.Groups[3].Value == logText
                        && int.TryParse(match.Groups[2].Value, out var prevRepCount))
                    {
                        lbLogs.Items.RemoveAt(iPrev);
                        return prevRepCount;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
                return 0;
            }
        }

        private void btnClearLogs_Click(object sender, EventArgs e)
        {
            try
            {
                lbLogs.Items.Clear();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }
        #endregion

        /// <summary>
        /// The handler must be async void to await the test. The catch keeps a failed test from
        /// escaping the handler.
        /// </summary>
        private async void btnRemoteTest_Click(object sender, EventArgs e)
        {
            try
            {
                await FormConfig.TestConnectionAsync(AppHelper.CurrentConfigProfile_ConnString, this, btnRemoteTest, pbRemoteTest, lRemoteInfo);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Persists the enabled flag first so that ReloadAll applies the new setting.
        /// </summary>
        private void btnActivateService_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigHelper.CfgFile_ServiceEnabled = true;
                ReloadAll();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Persists the disabled flag first so that ReloadAll applies the new setting.
        /// </summary>
        private void btnDeactivateService_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigHelper.CfgFile_ServiceEnabled = false;
                ReloadAll();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }
        /// <summary>
        /// Returns true only when a new host was opened. A call that arrives while another reload
        /// is running returns false at once. The finally block clears the flag on every path,
        /// including the early returns.
        /// </summary>
        bool WcfLocalServiceReload()
        {
            if (WcfLocalServiceIsReloading)
            {
                return false;
            }

            try
            {
                WcfLocalServiceIsReloading = true;
                // Disposes the previous host before a new one is created on the same base
                // addresses.
                WcfLocalServiceClose();

                AddToLogs("Reloading WCF Local Service...");

                ApiPosHelper.WcfLocalApiAuthsVid = ApiAuths.RefreshLastRemoteVid(null);
                var wcfApiAuths = ApiAuths.List(null, connType: ApiAuths.ConnType.Local, isActive: true);
                // With no active local rows, the method returns false and the host stays null,
                // because it was closed above.
                if (wcfApiAuths.IsNOE())
                {
                    AddToLogs("No Local APIs set or enabled...");
                    return false;
                }

                var ipHttp = ApiPosHelper.GetWcfLocalUrl(false, "localhost", 3928, "apiv1http");
                var ipHttps = ApiPosHelper.GetWcfLocalUrl(true, "localhost", 3940, "apiv1https");
                var uris = new List<Uri>();
                // A base address is added only when at least one row uses that mode, so a host
                // with only HTTPS rows gets no HTTP base address.
                if (wcfApiAuths.Any(a => a.IsConnModeHTTP))
                {
                    uris.Add(new Uri(ipHttp));
                }
                if (wcfApiAuths.Any(a => a.IsConnModeHTTPS))
                {
                    uris.Add(new Uri(ipHttps));
                }
                // Handlers are attached before Open so that Opening and Opened are reported to the
                // log.
                SvcHostLocalService = new ServiceHost(typeof(ApiPosServer), uris.ToArray());
                SvcHostLocalService.Opened += svcHostLocal_Opened;
                SvcHostLocalService.Opening += svcHostLocal_Opening;
                SvcHostLocalService.Closed += svcHostLocal_Closed;
                SvcHostLocalService.Closing += svcHostLocal_Closing;
                SvcHostLocalService.Faulted += svcHostLocal_Faulted;
                SvcHostLocalService.UnknownMessageReceived += svcHostLocal_UnknownMessageReceived;
                foreach (var apiRow in wcfApiAuths)
                {
                    AddToLogs("Setting " + apiRow.ConnTypeDisplay + " endpoint '" + apiRow.name + "'...");
                    // Endpoint paths are relative to the base addresses. A leading "apiv1http" or
                    // "apiv1https" segment is dropped: "apiv1http/pos" becomes "pos", and a path
                    // holding only that segment becomes empty, which puts the endpoint at the base
                    // address itself.
                    var endpPath = ApiHelper.CleanEndpointPath(apiRow.endppath);
                    var endpPathArr = endpPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    if (endpPathArr.FirstOrDefault() == "apiv1http" || endpPathArr.FirstOrDefault() == "apiv1https")
                        endpPathArr = endpPathArr.Skip(1).ToArray();
                    endpPath = StrHelper.JoinNotNOE("/", endpPathArr) ?? string.Empty;

                    // Each row adds at most one endpoint. HTTP is checked before HTTPS, and a row
                    // that is neither SOAP nor REST adds none. All bindings stream messages with
                    // 30-minute send and receive timeouts and accept up to 1024*1024*1000 =
                    // 1,048,576,000 bytes per message.
                    if (apiRow.IsConnModeHTTP)
                    {
                        if (apiRow.IsConnProtocolSOAP)
                        {
                            _ = SvcHostLocalService.AddServiceEndpoint(typeof(DataDb.Api.IAPIv1),
                                new BasicHttpBinding(BasicHttpSecurityMode.None)
                                { TransferMode = TransferMode.Streamed, OpenTimeout = TimeSpan.FromMinutes(1), CloseTimeout = TimeSpan.FromMinutes(1), SendTimeout = TimeSpan.FromMinutes(30), ReceiveTimeout = TimeSpan.FromMinutes(30), MaxBufferPoolSize = 1024 * 1024, MaxReceivedMessageSize = 1024 * 1024 * 1000, MaxBufferSize = 1024 * 1024 },
                                endpPath);
                        }
                        else if (apiRow.IsConnProtocolREST)
                        {
                            var ep = SvcHostLocalService.AddServiceEndpoint(typeof(DataDb.Api.IAPIv1),
                                new WebHttpBinding()
                                { TransferMode = TransferMode.Streamed, OpenTimeout = TimeSpan.FromMinutes(1), CloseTimeout = TimeSpan.FromMinutes(1), SendTimeout = TimeSpan.FromMinutes(30), ReceiveTimeout = TimeSpan.FromMinutes(30), MaxBufferPoolSize = 1024 * 1024, MaxReceivedMessageSize = 1024 * 1024 * 1000, MaxBufferSize = 1024 * 1024 },
                                endpPath);
                            ep.Behaviors.Add(new NewtonsoftWebHttpBehavior());  // Replace json serializer
                            ((WebHttpBinding)ep.Binding).ContentTypeMapper = new RawContentTypeMapper();    // Add support to files in json messages
                            ep.Behaviors.Add(new CorsEnabledBehavior());    // Add CORS support
                        }
                    }
                    else if (apiRow.IsConnModeHTTPS)
                    {
                        if (apiRow.IsConnProtocolSOAP)
                        {
                            // Transport security over HTTPS with no client credential: the channel
                            // is encrypted, but callers are not authenticated at the HTTP level.
                            var b = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                            { TransferMode = TransferMode.Streamed, OpenTimeout = TimeSpan.FromMinutes(1), CloseTimeout = TimeSpan.FromMinutes(1), SendTimeout = TimeSpan.FromMinutes(30), ReceiveTimeout = TimeSpan.FromMinutes(30), MaxBufferPoolSize = 1024 * 1024, MaxReceivedMessageSize = 1024 * 1024 * 1000, MaxBufferSize = 1024 * 1024 };
                            b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                            _ = SvcHostLocalService.AddServiceEndpoint(typeof(DataDb.Api.IAPIv1),
                                b,
                                endpPath);
                        }
                        else if (apiRow.IsConnProtocolREST)
                        {
                            var b = new WebHttpBinding(WebHttpSecurityMode.Transport)
                            { TransferMode = TransferMode.Streamed, OpenTimeout = TimeSpan.FromMinutes(1), CloseTimeout = TimeSpan.FromMinutes(1), SendTimeout = TimeSpan.FromMinutes(30), ReceiveTimeout = TimeSpan.FromMinutes(30), MaxBufferPoolSize = 1024 * 1024, MaxReceivedMessageSize = 1024 * 1024 * 1000, MaxBufferSize = 1024 * 1024 };
                            b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                            var ep = SvcHostLocalService.AddServiceEndpoint(typeof(DataDb.Api.IAPIv1),
                                b,
                                endpPath);
                            ep.Behaviors.Add(new NewtonsoftWebHttpBehavior());  // Replace json serializer
                            b.ContentTypeMapper = new RawContentTypeMapper();    // Add support to files in json messages
                            ep.Behaviors.Add(new CorsEnabledBehavior());    // Add CORS support
                        }
                    }
                }

                // Enable the ServiceMetadataBehavior to provide WSDL for use by client tools.
                if (wcfApiAuths.Any(a => a.IsConnProtocolSOAP && a.isconnsoapwsdl))
                {
                    // HttpGetEnabled is true only when some WSDL-enabled SOAP row uses HTTP, and
                    // that same row also caused the HTTP base address to be added above.
                    var smb = new ServiceMetadataBehavior() { HttpGetEnabled = wcfApiAuths.Any(a => a.IsConnProtocolSOAP && a.isconnsoapwsdl && a.IsConnModeHTTP), HttpsGetEnabled = wcfApiAuths.Any(a => a.IsConnProtocolSOAP && a.isconnsoapwsdl && a.IsConnModeHTTPS) };
                    SvcHostLocalService.Description.Behaviors.Add(smb);
                }

                // The debug behavior turns the help page off and sends exception details back to
                // clients inside faults.
                var dbg = SvcHostLocalService.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (dbg != null)
                {
                    dbg.HttpHelpPageEnabled = false;
                    dbg.IncludeExceptionDetailInFaults = true;
                }

                // Binding to the ports happens here, so any failure to open lands in the catch
                // below.
                SvcHostLocalService.Open();
                // Mono's ServiceHost.Open leaves an ambient transaction on the calling (UI) thread,
                // which every later database session of that thread would enlist in and never commit.
                System.Transactions.Transaction.Current = null;

                return true;
            }
            catch (Exception ex)
            {
                // A failed reload is logged, the half-built host is closed or aborted and
                // discarded, and the method returns false.
                ex.Ex(typeof(FormService));
                AddToLogs($"WCF Local init error: {ex}");
                WcfLocalServiceClose();
                return false;
            }
            finally
            {
                WcfLocalServiceIsReloading = false;
            }
        }
        /// <summary>
        /// Shuts the host down and always leaves SvcHostLocalService null, even if Close throws;
        /// exceptions are only logged. Close raises the Closing and Closed events handled below.
        /// </summary>
        private void WcfLocalServiceClose()
        {
            try
            {
                if (SvcHostLocalService != null)
                {
                    AddToLogs("Closing: WCF Local Service...");
                    // Close on a faulted host throws, so a faulted host is aborted instead. The field
                    // is nulled in finally either way.
                    if (SvcHostLocalService.State != CommunicationState.Faulted)
                    {
                        // Causes the communication object to 
                        // transition from the Opened or Created state into the Closed state.
                        SvcHostLocalService.Close();
                    }
                    else
                    {
                        SvcHostLocalService.Abort();
                    }
                    AddToLogs("Closed: WCF Local Service...");
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
            finally
            {
                SvcHostLocalService = null;
            }
        }

        private void svcHostLocal_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
        {
            try
            {
                // AddToLogs already marshals to the UI thread by itself, so this extra
                // BeginInvokeIfRequired adds no further requirement.
                this.BeginInvokeIfRequired(() => AddToLogs("WCF Local service host has received unknown message: " + e.Message));
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Logs the fault and updates the status label, then schedules a reload on a thread-pool
        /// thread. That way the WcfReloadDelayAfterCrash_ms wait does not block the UI. The
        /// reload's own close step aborts the faulted host.
        /// </summary>
        private void svcHostLocal_Faulted(object sender, EventArgs e)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        AddToLogs("WCF Local service host has faulted");
                        tsWcf.Text = "WCF Local faulted";

                        // Restart
                        Task.Run(() =>
                        {
                            // Give some time after the crash...
                            Thread.Sleep(WcfReloadDelayAfterCrash_ms);

                            WcfLocalServiceReload();
                        });
                    }
                );
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// The host can raise this from a non-UI thread, so the label is updated through
        /// BeginInvokeIfRequired.
        /// </summary>
        private void svcHostLocal_Closing(object sender, EventArgs e)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        AddToLogs("WCF Local service host is closing...");
                        tsWcf.Text = "WCF Local closing";
                    }
                );
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Runs after WcfLocalServiceClose calls Close, and also when the host closes on its own;
        /// it updates the label on the UI thread.
        /// </summary>
        private void svcHostLocal_Closed(object sender, EventArgs e)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        AddToLogs("WCF Local service host has been closed");
                        tsWcf.Text = "WCF Local closed";
                    }
                );
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Raised while Open is running inside WcfLocalServiceReload, before the host can accept
        /// messages.
        /// </summary>
        private void svcHostLocal_Opening(object sender, EventArgs e)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        AddToLogs("WCF Local service host is opening...");
                        tsWcf.Text = "WCF Local opening";
                    }
                );
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }

        /// <summary>
        /// Raised once Open succeeds; the label then shows the host is accepting calls.
        /// </summary>
        private void svcHostLocal_Opened(object sender, EventArgs e)
        {
            try
            {
                this.BeginInvokeIfRequired(delegate
                    {
                        AddToLogs("WCF Local service host has been opened");
                        tsWcf.Text = "WCF Local opened";
                    }
                );
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(FormService));
            }
        }
    }
}
