using System.Collections.Generic;
using System.Threading.Tasks;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb
{
    public static class DbUtils
    {
        /// <summary>
        /// Errors come back as an RR result rather than as exceptions, including exceptions thrown
        /// while sending.
        /// </summary>
        public static async Task<RR> SendEmailAsync(string toEmailAll, string emailSubject, string htmlBody, Dictionary<string, string> attDictFiles = null, Dictionary<string, byte[]> attDictBytes = null)
        {
            try
            {
                if (toEmailAll.IsNOE())
                    return new RR("Invalid email", true);

                if (!AppSetts.EmailSmtpEnabledAndConfigured && !AppSetts.SendGridEnabledAndConfigured)
                    return new RR("Email engine disabled or not configured", true);

                emailSubject = emailSubject.Truncate(512, true);

                List<string> emailList = EmailHelper.Emails2EmailList(toEmailAll);
                if (emailList.IsNOE())
                    return new RR("Invalid email", true);

                // When both engines are configured, SMTP wins and SendGrid is not used.
                if (AppSetts.EmailSmtpEnabledAndConfigured)
                    return await EmailHelper.SendEmail(emailList, emailSubject, htmlBody, attDictFiles, attDictBytes, AppSetts.EmailSmtpHost, AppSetts.EmailSmtpPort, AppSetts.EmailSmtpSsl, AppSetts.EmailSmtpUser, AppSetts.EmailSmtpPass);
                else if (AppSetts.SendGridEnabledAndConfigured)
                    return await SendGridHelper.SendEmail(AppSetts.SendGridApiKey, AppSetts.SendGridEmailFrom, emailList, emailSubject, null, htmlBody, attDictFiles, attDictBytes);

                // Cannot be reached with the checks above, but the method can still return null.
                return null;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbUtils));
                return new RR(ex);
            }
        }
    }
}
