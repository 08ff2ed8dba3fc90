using System;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Npgsql;
using StandardPure;

namespace StandardUtilities
{
    /// <summary>
    /// Connection strings and scripts. The connection string picks the server: an Npgsql one
    /// (Host=/Port=/Username= keywords) is PostgreSQL, any other SQL Server.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// True when the connection string is a PostgreSQL (Npgsql) one, e.g.
        /// "Host=localhost;Port=5432;Database=epos;Username=postgres;Password=postgres".
        /// </summary>
        public static bool IsPostgreSql(string connectionString)
        {
            if (connectionString.IsNOE()) { return false; }
            try
            {
                var csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
                return csb.ContainsKey("Host") || csb.ContainsKey("Port") || csb.ContainsKey("Username");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// SQL Server: parsed, and the server certificate trusted unless the string says otherwise
        /// (Microsoft.Data.SqlClient encrypts by default). PostgreSQL strings are returned unchanged.
        /// </summary>
        public static string ValidateConnectionString(string connectionString)
        {
            if (IsPostgreSql(connectionString)) { return connectionString; }
            return CreateValidatedConnectionStringBuilder(connectionString).ConnectionString;
        }

        public static SqlConnectionStringBuilder CreateValidatedConnectionStringBuilder(string connectionString)
        {
            var csb = new SqlConnectionStringBuilder(connectionString);
            if (!Regex.IsMatch(connectionString ?? string.Empty, @"(^|;)\s*(TrustServerCertificate|Trust Server Certificate)\s*=", RegexOptions.IgnoreCase))
            {
                csb.TrustServerCertificate = true;
            }
            return csb;
        }

        public static SqlConnection CreateValidatedSqlConnection(string connectionString)
        {
            return new SqlConnection(CreateValidatedConnectionStringBuilder(connectionString).ConnectionString);
        }

        /// <summary>
        /// The database the connection string names, or null.
        /// </summary>
        public static string GetDatabaseName(string connectionString)
        {
            try
            {
                if (connectionString.IsNOE()) { return null; }
                if (IsPostgreSql(connectionString)) { return new NpgsqlConnectionStringBuilder(connectionString).Database; }
                return new SqlConnectionStringBuilder(connectionString).InitialCatalog;
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(SqlHelper), showPopup: false);
                return null;
            }
        }

        public static bool SqlConnDatabaseExists(string databaseName, SqlConnection conn)
        {
            using (var cmd = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", conn))
            {
                cmd.Parameters.AddWithValue("@name", databaseName);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        public static void SqlConnCreateDatabase(string databaseName, SqlConnection conn)
        {
            using (var cmd = new SqlCommand("CREATE DATABASE [" + databaseName.Replace("]", "]]") + "]", conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The guid of the instance's master database, which identifies the SQL Server
        /// installation; null when it cannot be read.
        /// </summary>
        public static Guid? GetSqlServerInstanceGuid(SqlConnection conn)
        {
            try
            {
                using (var cmd = new SqlCommand("SELECT database_guid FROM sys.database_recovery_status WHERE database_id = 1", conn))
                {
                    var value = cmd.ExecuteScalar();
                    return value is Guid g ? g : (Guid?)null;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(SqlHelper), showPopup: false);
                return null;
            }
        }

        /// <summary>
        /// Runs the whole script in one transaction; null when it went through, else the error text.
        /// SQL Server: the script is cut into batches at its GO lines. PostgreSQL: sent as it is.
        /// </summary>
        public static string SqlTransaction_BulkScript(string connectionString, string script)
        {
            try
            {
                if (IsPostgreSql(connectionString))
                {
                    using (var conn = new NpgsqlConnection(connectionString))
                    {
                        conn.Open();
                        using (var tran = conn.BeginTransaction())
                        using (var cmd = new NpgsqlCommand(script, conn, tran))
                        {
                            cmd.CommandTimeout = 0;
                            cmd.ExecuteNonQuery();
                            tran.Commit();
                        }
                    }
                    return null;
                }

                using (var conn = CreateValidatedSqlConnection(connectionString))
                {
                    conn.Open();
                    using (var tran = conn.BeginTransaction())
                    {
                        foreach (string batch in Regex.Split(script ?? string.Empty, @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                                                      .Where(b => !string.IsNullOrWhiteSpace(b)))
                        {
                            using (var cmd = new SqlCommand(batch, conn, tran) { CommandTimeout = 0 })
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(SqlHelper), showPopup: false);
                return ex.Message;
            }
        }
    }
}
