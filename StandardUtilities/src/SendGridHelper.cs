/*
 * Sends one mail to several recipients through the SendGrid API and reports the outcome as an RR,
 * where null means SendGrid accepted it. Settings are checked first, then the message is built
 * with the application's short name as sender name, attachments from file paths and from bytes are
 * added as Base64, and the send is awaited. A failing status or any exception becomes an error RR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SendGrid;
using SendGrid.Helpers.Mail;
using StandardPure;

namespace StandardUtilities
{
    /// <summary>
    /// E-mail through the SendGrid API, the counterpart of EmailHelper.SendEmail (SMTP).
    /// </summary>
    public static class SendGridHelper
    {
        /// <summary>
        /// Returns null when SendGrid accepted the mail, else an error RR. Attachments: file name
        /// to file path (attDictFiles) or to the bytes (attDictBytes).
        /// </summary>
        public static async Task<RR> SendEmail(string apiKey, string emailFrom, IEnumerable<string> emailTos, string subject,
            string plainTextContent, string htmlContent, Dictionary<string, string> attDictFiles = null, Dictionary<string, byte[]> attDictBytes = null)
        {
            try
            {
                if (apiKey.IsNOE() || emailFrom.IsNOE() || emailTos.IsNOE() || subject.IsNOE())
                {
                    return new RR("Email not configured!", true);
                }

                // Empty recipient entries are dropped here.
                var msg = MailHelper.CreateSingleEmailToMultipleRecipients(new EmailAddress(emailFrom, AppHelper.APPNAME_SHORT),
                    emailTos.Where(e => e.IsNotNOE()).Select(e => new EmailAddress(e)).ToList(), subject.ReplaceNewLine(" "), plainTextContent, htmlContent);

                if (attDictFiles != null)
                {
                    // Pairs with an empty name or value are skipped; a missing file makes
                    // File.ReadAllBytes throw into the catch below, so nothing is sent.
                    foreach (var item in attDictFiles.Where(p => p.Key.IsNotNOE() && p.Value.IsNotNOE()))
                    {
                        msg.AddAttachment(item.Key, Convert.ToBase64String(File.ReadAllBytes(item.Value)));
                    }
                }
                if (attDictBytes != null)
                {
                    foreach (var item in attDictBytes.Where(p => p.Key.IsNotNOE() && p.Value.IsNotNOE()))
                    {
                        msg.AddAttachment(item.Key, Convert.ToBase64String(item.Value));
                    }
                }

                var response = await new SendGridClient(apiKey).SendEmailAsync(msg);
                // Any 2xx status counts as accepted, e.g. 202.
                if (response.IsSuccessStatusCode) { return null; }
                // The status code and response body form the error text, e.g. "SendGrid: 401 "
                // followed by the body.
                return new RR($"SendGrid: {(int)response.StatusCode} {await response.Body.ReadAsStringAsync()}", true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SendGridHelper), false);
                // RR(Exception) passes skipLog, so the trace just above is the only record of the
                // exception.
                return new RR(ex);
            }
        }
    }
}
