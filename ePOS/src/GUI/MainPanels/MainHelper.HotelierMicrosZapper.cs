/*
 * Posts payments, voids and refunds from a receipt to external hotel and payment services, and
 * keeps a SignalR connection alive for Zapper payment notifications. The Q2B and Hotelier paths
 * share one pattern: a modal progress form starts the API call from its Load handler, logs the
 * response as an OutPayments row, marks the payment as sent on success, and then the user is asked
 * whether to retry on error. The Micros path builds a charge posting from receipt totals, and a
 * cancellation sends the same posting with a negative amount. For Zapper, ReloadZapper resets the
 * shared static state and starts two one-shot timers. The monitor timer then moves through
 * connect, subscribe and missed-payment stages, while the hub event handlers update the shared
 * flags and raise ZapperConnectionStateChanged.
 */
using GUIs.Common.All;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net.Http;
using static StandardDataDb.Api.ApiMicros;
using static StandardDataDb.Api.ApiQ2B;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
        #region Q2B

        /// <summary>
        /// Returns null when there is nothing to void: a null argument, Q2B not enabled, a payment
        /// not yet sent, or a quoteline that cannot be deserialized. Otherwise it repeats the void
        /// until it succeeds or the user declines a retry, and returns an RR built from the last
        /// response and its raw JSON. Exceptions are logged and wrapped in an RR.
        /// </summary>
        private static RR Q2B_RPaymentVoid(Receipts receipt, RPayments rp)
        {
            try
            {
                if (receipt == null || rp == null) return null;
                if (!ApiQ2B.IsEnabledAndConfigured) return null;
                if (!rp.IsApiStatusPaySent) return null;

                Quoteline q2bQuoteline = rp.Q2B_Quoteline_Deserialize();
                if (q2bQuoteline == default(Quoteline)) return null; // Cannot be deserialized

                // The Load handler overwrites these on each attempt, and the code after the dialog
                // reads them to decide whether to retry.
                ApiQ2B.AddLinesResponse apiResp = null;
                string apiRespJson = null;

                // Try to log the Posting Structure, otherwise try again, until success...
                while (true)
                {
                    // Each attempt creates its own form, because the previous one has already been
                    // passed to ShowDialogFormMainAndDispose.
                    ProgressForm pform = new ProgressForm(true, false);
                    // The API call runs from Load so that it happens while the modal dialog is
                    // open. The finally closes the form even if the call throws, which lets the
                    // ShowDialog call below return.
                    pform.Load += async (a, b) =>
                    {
                        try
                        {
                            pform.SetProgress("Sending Q2B Void '" + q2bQuoteline.room + "'...", 1, 2);

                            RR rr = await ApiQ2B.GlobalAddLinesVoidAsync(receipt, rp, q2bQuoteline.folioNo, DbVars.user);
                            // The typed response is used only when the RR is ok; otherwise it
                            // stays null, and IsError judges the attempt from the null response
                            // together with the raw JSON.
                            apiResp = rr.IsOk() ? (rr.GetTag() as ApiQ2B.AddLinesResponse) : null;
                            apiRespJson = rr.GetJSON();
                            bool isApiError = ApiQ2B.IsError(apiResp, apiRespJson);

                            // Every attempt, failed or not, is stored with its raw JSON and error
                            // flag, so repeated retries leave one row each.
                            new OutPayments(OutPayments.OutPaymentType.HMS_Micros, OutPayments.OutPaymentStatus.Pending, receipt, rp,
                                apiRespJson, "JSON", null, isApiError).SetResponseName("Add Lines VOID", ClockHelper.ClockSqlUTC).Save();

                            // Change Voucher API status
                            if (!isApiError)
                            {
                                pform.SetProgress("Saving Q2B Void " + receipt.Number + " result...", 2, 2);
                                // Passes Sent in the fourth argument position, whereas the
                                // Hotelier pay path passes it in the third.
                                DbHms.SetHmsRpaymentApiStatus(null, rp, null, RPayments.RPaymentApiStatus.Sent);
                            }
                        }
                        finally
                        {
                            pform.Close();
                        }
                    };
                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(pform, null);

                    bool retry = false;
                    // The Popup returns a nullable bool, so only an explicit true answer counts as
                    // a retry; a closed or cancelled popup ends the loop.
                    if (ApiQ2B.IsError(apiResp, apiRespJson))
                        retry = GUIs.Common.Popup.YesNoForm.ShowPopup(StrHelper.JoinNotNOE("\n",
                            "Q2B void '" + q2bQuoteline.room + "' cannot be submitted!",
                            apiResp?.message, apiResp?.messageDetail,
                            "\nDo you want to try again?")) == true;

                    // Leaves the loop on success, or on an error the user chose not to retry.
                    if (ApiQ2B.IsError(apiResp, apiRespJson) == false || retry == false) break;
                } // while (true)

                return new RR(null, ApiQ2B.IsError(apiResp, apiRespJson), apiResp, apiRespJson);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return new RR(ex);
            }
        }

        #endregion Q2B

        #region Hotelier

        /// <summary>
        /// Sends each active Hotelier payment whose API status is not yet sent, one after another.
        /// It stops at the first result that is not ok and returns that RR. It returns null when
        /// every payment succeeds or when there is nothing to send.
        /// </summary>
        public static RR Hotelier_SubmitOrCancelPayments(Receipts receipt)
        {
            try
            {
                if (receipt == null) return null;
                if (!ApiHotelier.IsEnabledAndConfigured) return null;

                foreach (RPayments rp in receipt.rpayments
                    .Where(p => p.IsActiveStatus && p.IsPaymentTypeHMS_Hotelier && p.IsApiStatusPayNotSent))
                {
                    RR rr = Hotelier_RPaymentPay(receipt, rp);
                    if (rr.IsNotOk())
                        return rr;

                    //// Errors must be already reported in the Hotelier_RPaymentPay function!
                }

                return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return new RR(ex);
            }
        }

        /// <summary>
        /// Follows the same retry loop as the Q2B void, but for payments that have not been sent
        /// yet. It posts the inhouse line stored on the payment and marks its pay status as Sent on
        /// success.
        /// </summary>
        private static RR Hotelier_RPaymentPay(Receipts receipt, RPayments rp)
        {
            try
            {
                if (receipt == null || rp == null) return null;
                if (!ApiHotelier.IsEnabledAndConfigured) return null;
                if (!rp.IsApiStatusPayNotSent) return null;

                ApiHotelier.InhouseLine inl = rp.Hotelier_InhouseLine_Deserialize();
                // Inhouse lines that fail to deserialize are skipped silently with a null result,
                // the same as the other guard clauses above.
                if (inl == default) return null; // Cannot be deserialized

                ApiHotelier.TransactionResponse apiResp = null;
                string apiRespJson = null;

                // Try to log the Posting Structure, otherwise try again, until success...
                while (true)
                {
                    ProgressForm pform = new ProgressForm(true, false);
                    pform.Load += async (a, b) =>
                    {
                        try
                        {
                            pform.SetProgress("Sending Hotelier purchase " + receipt.Number + "...", 1, 2);

                            RR rr = await ApiHotelier.GlobalAddLinesAsync(inl, receipt, DbVars.session);
                            apiResp = rr.GetTagAs<ApiHotelier.TransactionResponse>();
                            apiRespJson = rr.GetJSON();
                            // Unlike the Q2B check, the error test here looks only at the typed
                            // response, so an unparsed reply with a null tag counts as an error.
                            bool isApiError = ApiHotelier.IsError(apiResp);

                            new OutPayments(OutPayments.OutPaymentType.HMS_Micros, OutPayments.OutPaymentStatus.Pending,
                                receipt, rp, apiRespJson, "JSON", null, isApiError).SetResponseName("Add Lines", ClockHelper.ClockSqlUTC).Save();

                            // Change Payment API status
                            if (!isApiError)
                            {
                                pform.SetProgress("Saving Hotelier purchase " + receipt.Number + " result...", 2, 2);
                                // Sent goes in the third argument position here, while the Q2B
                                // void passes it in the fourth.
                                DbHms.SetHmsRpaymentApiStatus(null, rp, RPayments.RPaymentApiStatus.Sent, null);
                            }
                        }
                        finally
                        {
                            pform.Close();
                        }
                    };
                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(pform, null);

                    bool retry = false;
                    if (ApiHotelier.IsError(apiResp))
                        retry = GUIs.Common.Popup.YesNoForm.ShowPopup(StrHelper.JoinNotNOE("\n",
                            "Hotelier purchase " + receipt.Number + " cannot be submitted!",
                            apiResp?.error,
                            "\nDo you want to try again?")) == true;

                    // Ends the loop on success or when the user declines to retry.
                    if (ApiHotelier.IsError(apiResp) == false || retry == false) break;
                } // while (true)

                return new RR(null, ApiHotelier.IsError(apiResp), apiResp, apiRespJson);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return new RR(ex);
            }
        }

        #endregion Hotelier

        #region Micros HMS

        /// <summary>
        /// Runs synchronously and may block on the network, so callers on the UI thread wrap it in
        /// Task.Run. A null receipt returns an error RR instead of throwing. The result of the send
        /// is logged before it is returned.
        /// </summary>
        public static RR Micros_SendOutletChargePostingRequestMessage(string accountId,
            Receipts receipt, RPayments rp, Users user, decimal paymentAmount, bool isRefund = false,
            string selectionFieldInfo = null, int? selectionFieldNo = null, IProgress<string> progress = null)
        {
            if (receipt == null) return new RR("Invalid Receipt", true);

            progress?.Report("Creating message...");

            // Only active parent items that have an article with a department contribute to the
            // sales totals and to the revenue-center choice.
            List<RItems> items = receipt.ritems
                .Where(i => i.IsActiveStatusItemTypeParent && i.HasArticle && i.ArticleDepartmentId.HasValue)
                .ToList();

            //// 1) Calculate Department Totals
            //// 2) Find the Department with the lowest display weight (for POS Revenue Center number)

            decimal salesTotal1 = 0.0M;
            decimal salesTotal2 = 0.0M;
            decimal salesTotal3 = 0.0M;
            decimal salesTotal4 = 0.0M;
            Departments poscr = null;
            // Each department's brutto total goes into one of four sales totals by hms_column: 1
            // or less goes to total 1, 2 to total 2, 3 to total 3, and 4 or more to total 4. For
            // example, departments with columns 0 and 1 both add to SalesTotal1, and column 7 adds
            // to SalesTotal4. The department is read from the first item in its group.
            foreach (var grp in items.GroupBy(i => i.ArticleDepartmentId.Value))
            {
                Departments d = grp.First().article.department;
                if (d.hms_column <= 1)
                    salesTotal1 += grp.Sum(d => d.total_brutto);
                else if (d.hms_column == 2)
                    salesTotal2 += grp.Sum(d => d.total_brutto);
                else if (d.hms_column == 3)
                    salesTotal3 += grp.Sum(d => d.total_brutto);
                else if (d.hms_column >= 4)
                    salesTotal4 += grp.Sum(d => d.total_brutto);

                // Keeps the department with the smallest displayweight; because the comparison is
                // strict, a tie keeps the one seen first.
                if (poscr == null || d.displayweight < poscr.displayweight)
                    poscr = d;
            }

            // A refund always posts a negative amount, whatever sign it was given: both 12.50 and
            // -12.50 become -12.50.
            if (isRefund) paymentAmount = -Math.Abs(paymentAmount);

            //// Prepare and send Posting
            int empNo = 1; // Employee Number from POS login: Send with every transaction as a security feature.
            // The user's descr becomes the employee number when it parses as an int no greater
            // than 9999. For example, "42" gives 42, while "12345" and "abc" both leave 1.
            if (int.TryParse(user?.descr, out int tempEmpNo) && tempEmpNo <= 9999) empNo = tempEmpNo;
            // StoreRevCenterNumber falls back from the receipt's price-level HMS number to the
            // lowest-weight department's hms_nr, and then to 1. CurrentPaymentNumber is the count
            // of existing payments plus one, and all four tax totals are sent as zero.
            ChargePostingRequestMessage posting = new ChargePostingRequestMessage
            {
                MessageType = MessageType.Authorised,
                IsRetransmition = false,
                AccountId = accountId,
                ExpirationDate = "0000",
                SelectionFieldInformation = selectionFieldInfo ?? "                ", // 16 characters long MUST
                SelectionFieldNumber = selectionFieldNo,
                TransactionEmployeeNumber = empNo, // Send with every transaction as a security feature.
                CheckOrderEmployeeNumber = empNo, // Order by: Not used.

                StoreRevCenterNumber = receipt.PriceLevelHmsNr ?? poscr?.hms_nr ?? 1,
                ServingPeriodCashierShiftNumber = receipt.eodnr,

                CheckOrderNumber = receipt.crnr ?? 0,
                TransactionNumber = receipt.nr ?? 0,

                NumberOfGuests = receipt.guestsqty,
                CurrentPaymentNumber = receipt.rpayments.Count + 1,
                CurrentPaymentAmount = paymentAmount,

                SalesTotal1 = salesTotal1,
                SalesTotal2 = salesTotal2,
                SalesTotal3 = salesTotal3,
                SalesTotal4 = salesTotal4,
                DiscountTotal = receipt.DiscountCheckBrutto, // sent to DPS as negative
                ServiceChargeTotalKbd = receipt.ManualGratuityPaidBrutto,
                ServiceChargeTotalAuto = receipt.charge_brutto,
                TaxTotal1 = 0.0M,
                TaxTotal2 = 0.0M,
                TaxTotal3 = 0.0M,
                TaxTotal4 = 0.0M,
                PreviousPaymentTotal = receipt.ReceivedTotalBrutto,
            };

            // The address and port come from app settings. The reply is logged as TEXT, with the
            // response name ending in " REFUND" for refunds; concatenating null leaves the plain
            // name.
            RR rr = ApiMicros.SendOutletChargePostingRequestMessage(
                AppSetts.MicrosAddress, AppSetts.MicrosPort, posting, progress);
            new OutPayments(OutPayments.OutPaymentType.HMS_Micros, OutPayments.OutPaymentStatus.Pending,
                receipt, rp, rr.GetJSON(), "TEXT", null, rr.IsNotOk())
                .SetResponseName("Outlet Charge Posting" + (isRefund ? " REFUND" : null), ClockHelper.ClockSqlUTC).Save();

            return rr;
        }

        /// <summary>
        /// Handles only Micros payments that have an account id and returns null for any other
        /// payment. It sends a refund posting of the payment's total while a progress dialog is
        /// shown. If the refund fails or is rejected, the user can either stop, which returns new
        /// RR(true), or continue, which returns a non-error RR carrying the protocol text.
        /// </summary>
        public static RR Micros_CancelPayment(Receipts receipt, RPayments rp, Users user)
        {
            /// HMS API Documentation
            /// Send an Outlet Charge Posting Message with a negative amount (the payment you wish to cancel).
            /// Wait for Success or Rejection message.

            try
            {
                if (rp.IsPaymentTypeHMS_Micros && rp.hms_account_id.IsNotNOE())
                {
                    ProgressForm pform = new ProgressForm(true, false);
                    pform.Load += async (a, b) =>
                    {
                        try
                        {
                            // hms_selected_posting is read as "number|info". For example, "3|ROOM
                            // 101" gives number 3 and info "ROOM 101". With fewer than two parts,
                            // info is null and the number is 0; a non-numeric first part also
                            // gives 0.
                            string[] sp = rp.hms_selected_posting.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            string selectionFieldInfo = sp.Length >= 2 ? sp[1] : null;
                            int selectionFieldNo = sp.Length >= 2 && int.TryParse(sp[0], out int n) ? n : 0;

                            int i = 0;
                            // The Progress is created inside Load, so it captures the UI
                            // synchronization context, and reports from the worker thread update
                            // the form there. Each report advances the counter on a scale of 10
                            // steps.
                            Progress<string> progress = new Progress<string>((s) => pform.SetProgress(s, ++i, 10));

                            // Task.Run keeps the blocking send off the UI thread while the dialog
                            // stays responsive; its result is stored on the form and read after
                            // the dialog closes.
                            pform.rr = await Task.Run(() =>
                            {
                                TraceHelper.Info($"HMS: [Before] Refund payment to account ID {rp.hms_account_id} (Amount={rp.total_brutto:N2}; #{receipt.Number})");
                                RR rr1 = Micros_SendOutletChargePostingRequestMessage(rp.hms_account_id, receipt, rp, user,
                                    rp.total_brutto, true, selectionFieldInfo, selectionFieldNo, progress);
                                TraceHelper.Info($"HMS: [After] Refund payment to account ID {rp.hms_account_id}: {rr1.GetResultNameAndText()}");
                                return rr1;
                            });

                            pform.SetProgress("Please wait...", 10, 10);
                        }
                        finally
                        {
                            pform.Close();
                        }
                    };
                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(pform, null);

                    string txt = null;
                    // The branch is taken when the call failed or its tag is not an
                    // HmsPostingResponse; the pattern variable r is only assigned on the else
                    // path.
                    if (pform.rr.IsNotOk() || pform.rr.Tag is not HmsPostingResponse r)
                    {
                        bool goOn = GUIs.Common.Popup.YesNoForm.ShowPopup("Could not process the refund in the HMS server. Are you sure you want to continue?\nYou can cancel and try again later.\nError: " + pform.rr.GetText()) == true;
                        if (!goOn) return new RR(true);
                    }
                    else
                    {
                        // The protocol exchange is joined with CRLF and becomes the returned text,
                        // even when the server rejected the posting and the user chose to
                        // continue.
                        txt = string.Join("\r\n", r.ProtocolExchange);
                        if (!r.IsCommandSuccessful)
                        {
                            bool goOn = GUIs.Common.Popup.YesNoForm.ShowPopup("Could not process the refund in the HMS server. Are you sure you want to continue?\nYou can cancel and try again later.\nError: Invalid positive posting.") == true;
                            if (!goOn) return new RR(true);
                        }
                    }
                    // Continuing after a failure returns the same non-error result as a success;
                    // txt stays null when no response was received.
                    return new RR(null, false, txt);
                }
                else return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return new RR(ex);
            }
        }

        #endregion Micros HMS

        #region UberEats

        /// <summary>
        /// Returns at once and does its work in a background task. It only runs for Uber
        /// Eats-origin receipts that have an order guid while Uber Eats is configured. If the order
        /// is found to be denied or cancelled, it shows a status warning asking the user to void
        /// the order.
        /// </summary>
        public static void UberEats_WarnIfCancelled(Receipts receipt)
        {
            try
            {
                if (receipt == null) return;
                if (!receipt.IsUberEatsOrginType || receipt.orginguid == null || !ApiUberEats.IsEnabledAndConfigured) return;

                Task.Run(async () =>
                {
                    string token = await ApiUberEats.GetMainAccessTokenAsync();
                    if (token.IsNotNOE())
                    {
                        RR rr = await ApiUberEats.GetOrderAsync(token, receipt.orginguid.Value);
                        ApiUberEats.OrderDetails apiOrder = rr.IsOk() ? (rr.GetTag() as ApiUberEats.OrderDetails) : null;
                        if (apiOrder != null)
                        {
                            if (apiOrder?.IsCurrentState_DENIED == true || apiOrder?.IsCurrentState_CANCELLED == true)
                            {
                                // The task runs on a thread-pool thread, so the status update is
                                // marshalled onto the main form's thread.
                                GUIs.CtrlHelper.SafeBeginInvokeIfRequired(GUIs.Manager.GuiVars.FormMain, () =>
                                {
                                    GUIs.Manager.GuiVars.SetActiveStatus(
                                        $"Uber Eats Order {apiOrder?.display_id} is in {apiOrder?.current_state} state!\n\n" +
                                        $"Please consider voiding the current order #{receipt.Number}!", true);
                                });
                            }
                        }
                    }
                });
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }
        #endregion UberEats


        #region Zapper-SignalR

        /// <summary>
        /// (Re-)Loads Zapper
        /// </summary>
        public static bool ReloadZapper()
        {
            try
            {
                // Closing first resets flags and the connection, so a reload always starts from a
                // disconnected state.
                CloseZapper();

                // When QR code settings cannot be initialised, it returns false with everything
                // already stopped by CloseZapper.
                if (!ApiZapper.InitQrCodeSettings()) return false;

                if (_localPaymentNotifications == null)
                    _localPaymentNotifications = new ConcurrentDictionary<int, LocalPaymentNotification>();
                else
                    _localPaymentNotifications.Clear();
                // It is fine to access _hubConnection and _hubProxy from now on. All previous objects are "Disposed"

                if (_hubConnectionMonitor == null)
                {
                    // The timers and their handlers are created only once, so repeated reloads do
                    // not attach the handlers twice. AutoReset is false, so each timer fires once
                    // per Start. The monitor first fires after 5 seconds and the processor after
                    // 2.5 seconds.
                    _hubConnectionMonitor = new System.Timers.Timer(5 * 1000);
                    _hubConnectionMonitor.Elapsed += HubConnectionMonitorTimer;
                    _hubConnectionMonitor.AutoReset = false;
                }
                _hubConnectionMonitor.Start();

                if (_localPaymentProcessor == null)
                {
                    _localPaymentProcessor = new System.Timers.Timer(2.5 * 1000);
                    _localPaymentProcessor.Elapsed += ProcessLocalPaymentNotifications;
                    _localPaymentProcessor.AutoReset = false;
                }
                _localPaymentProcessor.Start();

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                // Closing again after a failure keeps the timers and connection from being left
                // half started.
                CloseZapper();
                return false;
            }
        }

        /// <summary>
        /// Closes Zapper if already working
        /// </summary>
        public static void CloseZapper()
        {
            // Stops both timers and drops pending notifications. It detaches the hub handlers
            // before Stop so that HubConnectionOnClosed does not run and mark a lost connection;
            // Disconnected is raised explicitly instead. The finally resets both flags and closes
            // the QR settings even when shutdown throws.
            try
            {
                if (_hubConnectionMonitor != null) _hubConnectionMonitor.Stop();
                if (_localPaymentProcessor != null) _localPaymentProcessor.Stop();
                if (_localPaymentNotifications != null) _localPaymentNotifications.Clear();

                if (_hubConnection != null)
                {
                    _hubConnection.Closed -= HubConnectionOnClosed;
                    _hubConnection.Error -= HubConnectionOnError;
                    _hubConnection.Reconnected -= HubConnectionOnReconnected;
                    _hubConnection.Reconnecting -= HubConnectionOnReconnecting;
                    _hubConnection.ConnectionSlow -= HubConnectionOnConnectionSlow;
                    _hubConnection.Stop();
                    _hubConnection.Dispose();
                    _hubConnection = null;
                    OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Disconnected });
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally // clear connected
            {
                _isSubscribed = false;
                _isHubConnected = false;

                ApiZapper.CloseQrCodeSettings();
            }
        }

        /// <summary>
        /// Runs once per timer start and decides its own next interval. The default is 60 seconds,
        /// 10 seconds while connecting or subscribing, and 1 second while missed payments keep
        /// being found. When Zapper is disabled it returns without restarting the timer, so
        /// monitoring stays stopped until ReloadZapper.
        /// </summary>
        private static async void HubConnectionMonitorTimer(object sender, EventArgs e)
        {
            int timerInterval = 60000;

            // Stop if no zapper to be used!
            if (ApiZapper.IsZapperEnabledAndAuthenticated == false)
            {
                CloseZapper();
                OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Disabled });
                return;
            }

            try
            {
                // First stage. Start if activated.
                if (_isHubConnected == false)
                {
                    // StartSignalRClient returns before the connection completes, because
                    // _isHubConnected is set later by its continuation; the next tick 10 seconds
                    // later checks again.
                    StartSignalRClient();
                    timerInterval = 10000; // 10 seconds
                }
                // Second stage. Subscribe in SignalR if not subscribed yet
                else if (_isSubscribed == false)
                {
                    SubscribeToPayments();
                    timerInterval = 10000; // 10 seconds
                }
                // Third stage. Check for missing payments notifications, when connection has reestablished after an error
                else if (_wasConnectionLostAtSomePoint && _hubConnection.State == ConnectionState.Connected)
                {
                    if (await CheckForMissedPayments())
                        timerInterval = 1000; // 1 second
                    else
                        _wasConnectionLostAtSomePoint = false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                // Because AutoReset is false, this restart is the only thing that keeps monitoring
                // going; after an exception the interval falls back to 60 seconds.
                _hubConnectionMonitor.Interval = timerInterval;
                _hubConnectionMonitor.Start();
            }
        }

        private static void StartSignalRClient()
        {
            // A new HubConnection is made on every connect attempt; the previous one is
            // detached, stopped and disposed first.
            if (_hubConnection != null)
            {
                _hubConnection.Closed -= HubConnectionOnClosed;
                _hubConnection.Error -= HubConnectionOnError;
                _hubConnection.Reconnected -= HubConnectionOnReconnected;
                _hubConnection.Reconnecting -= HubConnectionOnReconnecting;
                _hubConnection.ConnectionSlow -= HubConnectionOnConnectionSlow;
                try
                {
                    _hubConnection.Stop();
                    _hubConnection.Dispose();
                }
                catch (Exception ex) { TraceHelper.Ex(ex); }
                _hubConnection = null;
            }
            _hubConnection = new HubConnection(DefaultZapperSignalRUrl);
            HubConnection connection = _hubConnection;

            // The headers identify the site, the POS and the application version, and carry a
            // signature built from the POS token and key. They must be set before Start is called.
            _hubConnection.Headers.Add("SiteId", AppSetts.ZapperMainSiteId.ToString());
            _hubConnection.Headers.Add("PosKey", AppSetts.ZapperPosKey.ToString());
            _hubConnection.Headers.Add("PosId", DbVars.CRID.ToString());
            _hubConnection.Headers.Add("PosType", AppHelper.APPNAME);
            _hubConnection.Headers.Add("PosVersion", VersionHelper.AppVersion.ToString());
            _hubConnection.Headers.Add("Signature", ApiZapper.CreateSecuritySignature(AppSetts.ZapperPosToken.ToString(), AppSetts.ZapperPosKey.ToString()));

            _hubConnection.Reconnected += HubConnectionOnReconnected;
            _hubConnection.Reconnecting += HubConnectionOnReconnecting;
            _hubConnection.ConnectionSlow += HubConnectionOnConnectionSlow;
            _hubConnection.Closed += HubConnectionOnClosed;
            _hubConnection.Error += HubConnectionOnError;

            _isHubConnected = false;
            _isSubscribed = false;

            // The SignalR client requires hub proxies to be created before the connection is
            // started.
            _hubProxy = _hubConnection.CreateHubProxy("paymentsHub");

            // The local connection variable lets the continuation detect a newer connection that
            // has replaced this one; in that case it leaves the flags alone. The continuation runs
            // on a thread-pool thread.
            connection.Start().ContinueWith(connectionTask =>
            {
                if (connectionTask.IsFaulted)
                {
                    if (connection == _hubConnection)
                    {
                        _isHubConnected = false;
                        _isSubscribed = false;
                    }
                    TraceHelper.Ex(connectionTask.Exception);
                }
                else if (connection == _hubConnection)
                {
                    _isHubConnected = true;
                    OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Connected });
                }
            });
        }

        /// <summary>
        /// Marks the connection as lost so the monitor's third stage later checks for missed
        /// payment notifications.
        /// </summary>
        private static void HubConnectionOnReconnecting()
        {
            _wasConnectionLostAtSomePoint = true;
            OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Reconnecting });
        }

        /// <summary>
        /// Only reports the state change; the flags are left as they are, and the missed-payment
        /// check still runs on the next monitor tick.
        /// </summary>
        private static void HubConnectionOnReconnected()
        {
            OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Connected });
        }

        private static void HubConnectionOnConnectionSlow()
        {
            OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.SlowConnection });
        }

        /// <summary>
        /// Errors are only logged; state changes arrive through the Closed and Reconnecting
        /// handlers.
        /// </summary>
        private static void HubConnectionOnError(Exception ex)
        {
            TraceHelper.Ex(ex);
        }

        /// <summary>
        /// Clearing _isHubConnected makes the monitor's first stage create a new connection on its
        /// next tick. _isSubscribed is reset there, by StartSignalRClient.
        /// </summary>
        private static void HubConnectionOnClosed()
        {
            _isHubConnected = false;
            _wasConnectionLostAtSomePoint = true;
            OnZapperConnectionStateChanged(null, new ZapperStateChangeEventArgs { ConnectionState = ZapperConnectionState.Disconnected });
        }

        /// <summary>
        /// Subscribers are called on whatever thread raises the change, such as a timer thread or a
        /// task continuation, so they must marshal any UI work themselves.
        /// </summary>
        public static void OnZapperConnectionStateChanged(object sender, ZapperStateChangeEventArgs e)
        {
            ZapperConnectionStateChanged?.Invoke(sender, e);
        }

        #endregion
    }
}
