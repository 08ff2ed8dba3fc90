using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Criterion;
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

        /// <summary>
        /// The PostgreSQL form of the SQL Server-only statements the jobs run: "SET
        /// DEADLOCK_PRIORITY ..." has no counterpart and becomes a no-op; "UPDATE ... OUTPUT
        /// INSERTED.a, INSERTED.b ... WHERE ..." returns its values with "RETURNING a, b" at the
        /// end; and "UPDATE r SET r.x = ... FROM t AS r [INNER JOIN u AS s ON c] WHERE w" becomes
        /// "UPDATE t AS r SET x = ... [FROM u AS s] WHERE [c AND] w". Any other statement is
        /// returned as it is.
        /// </summary>
        public static string ToPostgreSql(string sql)
        {
            if (sql == null)
                return null;

            if (Regex.IsMatch(sql, @"^\s*SET\s+DEADLOCK_PRIORITY\b", RegexOptions.IgnoreCase))
                return "SELECT 1";

            if (!Regex.IsMatch(sql, @"^\s*UPDATE\b", RegexOptions.IgnoreCase))
                return sql;

            string returning = null;
            Match output = Regex.Match(sql, @"\s+OUTPUT\s+(INSERTED\.\w+(?:\s*,\s*INSERTED\.\w+)*)\s*", RegexOptions.IgnoreCase);
            if (output.Success)
            {
                returning = Regex.Replace(output.Groups[1].Value, @"INSERTED\.", "", RegexOptions.IgnoreCase);
                sql = sql.Remove(output.Index, output.Length).Insert(output.Index, " ");
            }

            // UPDATE alias SET ... FROM table AS alias [INNER JOIN other AS o ON cond] WHERE ...
            Match aliased = Regex.Match(sql, @"^\s*UPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+AS\s+\1\b(?:\s+INNER\s+JOIN\s+(\w+\s+AS\s+\w+)\s+ON\s+(.*?))?\s+WHERE\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (aliased.Success)
            {
                string alias = aliased.Groups[1].Value;
                string set = Regex.Replace(aliased.Groups[2].Value, @"(^|,\s*)" + alias + @"\.(\w+)\s*=", "$1$2 =");
                sql = $"UPDATE {aliased.Groups[3].Value} AS {alias} SET {set}"
                    + (aliased.Groups[4].Success ? $" FROM {aliased.Groups[4].Value} WHERE ({aliased.Groups[5].Value}) AND {aliased.Groups[6].Value}" : $" WHERE {aliased.Groups[6].Value}");
                if (returning != null)
                    returning = Regex.Replace(returning, @"(\w+)", alias + ".$1");
            }

            return returning == null ? sql : sql.TrimEnd() + " RETURNING " + returning;
        }

        /// <summary>
        /// Sorts the query by "property [ASC|DESC]" (DbScope.Find's order step); an empty text
        /// leaves it as it is.
        /// </summary>
        public static IQueryOver<T, T> OrderBy<T>(this IQueryOver<T, T> query, string orderBy)
        {
            if (string.IsNullOrWhiteSpace(orderBy))
                return query;
            string[] parts = orderBy.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
            query.UnderlyingCriteria.AddOrder(desc ? Order.Desc(parts[0]) : Order.Asc(parts[0]));
            return query;
        }
    }
}
