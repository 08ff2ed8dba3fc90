/*
 * Registers this register with a SignalR hub for payment status pushes and pulls any
 * unacknowledged payment notifications from the Zapper API. Both paths turn each incoming payment
 * into a LocalPaymentNotification in the Received state and add it to the shared
 * _localPaymentNotifications map, keyed by PaymentId. Payments whose receipt belongs to another
 * register are skipped outside debug builds. When a payment is already in the map and marked
 * Processed, its acknowledgement is sent again instead of being added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using StandardDataDb.Api;
using static StandardDataDb.Api.ApiZapper;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
        /// <summary>
        /// Sends "Subscribe" with the register id and the main site id; the continuation runs
        /// whether the call succeeded or not.
        /// </summary>
        private static void SubscribeToPayments()
        {
            // Subscribe to notifications
            _hubProxy.Invoke<object>("Subscribe", DbVars.CRID.ToString(), AppSetts.ZapperMainSiteId.ToString())
                .ContinueWith(subscribeTask =>
                {
                    // The push handler is only registered after a successful subscribe, so
                    // _isSubscribed and the handler stay in step.
                    if (!subscribeTask.IsFaulted)
                    {
                        _isSubscribed = true;
                        // Each push carries a dynamic payload whose Statuses collection may hold
                        // several payment updates.
                        _hubProxy.On<dynamic>("notifyStatusUpdate", async paymentData =>
                        {
                            try
                            {
                                // If any field fails to convert, for example a non-numeric
                                // PaymentId, the exception leaves the loop and the remaining
                                // statuses in this payload are dropped.
                                foreach (var status in paymentData.Statuses)
                                {
                                    LocalPaymentNotification localPaymentNotification = new LocalPaymentNotification();
                                    localPaymentNotification.Notification = new PaymentNotification();
                                    localPaymentNotification.Notification.PaymentId = Convert.ToInt32(status.PaymentId);
                                    localPaymentNotification.Notification.MerchantOrderId = Convert.ToString(status.MerchantOrderId);
                                    localPaymentNotification.Notification.PaymentStatus = Convert.ToString(status.PaymentStatus);
                                    localPaymentNotification.Notification.PaymentStatusId = (ReceiptStatus)Convert.ToInt32(status.PaymentStatusId);
                                    localPaymentNotification.Notification.PosReference = Convert.ToString(status.PosReference);
                                    localPaymentNotification.Notification.SlipData = Convert.ToString(status.SlipData);
                                    // Every new entry starts fresh: Received, zero attempts,
                                    // nothing printed or closed, timed from the current SQL UTC
                                    // clock.
                                    localPaymentNotification.State = LocalPaymentNotificationState.Received;
                                    localPaymentNotification.CurrentStateStart = ClockHelper.ClockSqlUTC;
                                    localPaymentNotification.ProcessingAttempts = 0;
                                    localPaymentNotification.NotificationPrinted = false;
                                    localPaymentNotification.CloseReceiptRequested = false;

                                    // The receipt is looked up by the notification's ReceiptId,
                                    // and the notification is kept as JSON in OriginalRequest.
                                    localPaymentNotification.Receipt = Receipts.Get(null, localPaymentNotification.Notification.ReceiptId);
                                    localPaymentNotification.OriginalRequest = JsonV1Helper.SerializeToJsonNone(localPaymentNotification.Notification);
                                    // A receipt that exists but carries another register's crnr is
                                    // not this register's to process, unless running in debug.
                                    if (localPaymentNotification.Receipt != null &&
                                        localPaymentNotification.Receipt.crnr != DbVars.CRNR &&
                                        !DebugHelper.IsDebug)
                                        continue;

                                    // The first notification for a PaymentId wins; later
                                    // duplicates are never merged into the stored entry.
                                    if (!_localPaymentNotifications.TryAdd(
                                            localPaymentNotification.Notification.PaymentId, localPaymentNotification))
                                    {
                                        _localPaymentNotifications.TryGetValue(
                                            localPaymentNotification.Notification.PaymentId,
                                            out var receivedNotification);
                                        // A duplicate for an already Processed payment means the
                                        // server did not see the acknowledgement, so it is sent
                                        // again. The null check covers an entry that is gone by
                                        // lookup time.
                                        if (receivedNotification != null &&
                                            receivedNotification.State == LocalPaymentNotificationState.Processed)
                                        {
                                            await AcknowledgePaymentNotification(receivedNotification);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex2)
                            {
                                // Errors are only traced so that a bad payload never breaks the
                                // hub connection's callback.
                                TraceHelper.Ex(ex2);
                            }
                        });
                    }
                    else
                    {
                        // On failure the register stays unsubscribed and the aggregate exception
                        // is logged.
                        _isSubscribed = false;
                        TraceHelper.Ex(subscribeTask.Exception);
                    }
                });
        }

        /// <summary>
        /// Returns true once the server's list has been walked, even if every entry was skipped;
        /// returns false on an API error, an empty Tag or any exception.
        /// </summary>
        private static async Task<bool> CheckForMissedPayments()
        {
            try
            {
                var apiResult = await ApiZapper.GetUnacknowledgedPaymentNotificationsAsync();
                // A failed API call is logged with a connectivity hint rather than thrown.
                if (apiResult.IsError)
                {
                    TraceHelper.Ex("Could not get the notifications for unacknowledged payments from the Zapper server. Please check your internet access.", shouldLog: true);
                    return false;
                }
                else
                {
                    if (apiResult.Tag == null)
                        return false;

                    // A single result could be returned
                    var notifications = apiResult.Tag as List<PaymentNotification>;
                    // When Tag is a single PaymentNotification it is wrapped in a one-item list;
                    // any other type makes the cast throw, and the catch returns false.
                    if (notifications == null)
                    {
                        notifications = new List<PaymentNotification>();
                        notifications.Add((PaymentNotification)apiResult.Tag);
                    }

                    foreach (var unacknowledgedNotification in notifications)
                    {
                        var localPaymentNotification = new LocalPaymentNotification
                        {
                            Notification = unacknowledgedNotification,
                            State = LocalPaymentNotificationState.Received,
                            CurrentStateStart = ClockHelper.ClockSqlUTC,
                            ProcessingAttempts = 0,
                            NotificationPrinted = false,
                            CloseReceiptRequested = false
                        };

                        localPaymentNotification.Receipt = Receipts.Get(null, localPaymentNotification.Notification.ReceiptId);
                        localPaymentNotification.OriginalRequest = JsonV1Helper.SerializeToJsonNone(localPaymentNotification.Notification);
                        // Applies the same register filter as the push handler, so pulled and
                        // pushed notifications are treated alike.
                        if (localPaymentNotification.Receipt != null &&
                            localPaymentNotification.Receipt.crnr != DbVars.CRNR &&
                            !DebugHelper.IsDebug)
                            continue;

                        // A missed payment that arrived by push in the meantime is not added
                        // twice.
                        if (!_localPaymentNotifications.TryAdd(
                                localPaymentNotification.Notification.PaymentId, localPaymentNotification))
                        {
                            _localPaymentNotifications.TryGetValue(localPaymentNotification.Notification.PaymentId,
                                out var receivedNotification);
                            if (receivedNotification != null &&
                                receivedNotification.State == LocalPaymentNotificationState.Processed)
                            {
                                await AcknowledgePaymentNotification(receivedNotification);
                            }
                        }
                    }

                    // True means the check ran, not that anything new was queued.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including conversion or cast failures, are traced and reported as a
                // failed check.
                TraceHelper.Ex(ex);
                return false;
            }
        }
    }
}
