/*
 * Wraps one configuration profile's connection string and the server details stored with it, and
 * builds NHibernate session factories from that string on demand. CheckConnection opens a
 * connection, tests it, and writes the instance name, database name, server version details,
 * instance id and the db_version setting back into the profile's server entity. DbVersion and
 * IsDbVersionValid then read that stored version text. SQL Server and PostgreSQL strings are both
 * handled, told apart by SqlHelper.IsPostgreSql. The two session factories are cached in private
 * fields and created together on first use.
 */
using System;
using Microsoft.Data.SqlClient;
using NHibernate;
using Npgsql;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb {

   public class CfgFactory {

      /// <summary>
      /// Each instance gets a fresh random id. The profile is kept as given, and the Cp* members
      /// read it live rather than caching its values.
      /// </summary>
      public CfgFactory(ConfigProfiles cfgProfile) {
         CfgProfile = cfgProfile;
         id = Guid.NewGuid();
      }

      public readonly ConfigProfiles CfgProfile;
      public Guid id { get; set; }
      public string LastConnectionError { get; set; }
      /// <summary>
      /// Writes into the profile's own connstring. The cached session factories are not rebuilt
      /// after a change, because InitNHFactory only creates a factory while its field is null.
      /// </summary>
      public string CpConnectionString { get { return CfgProfile.connstring; } set { CfgProfile.connstring = value; } }
      public string CpName => CfgProfile.name;
      public bool CpIsDefault => CfgProfile.IsDefault;
      public SqlServerEntity CpSqlEnt => CfgProfile.SqlEntity;
      /// <summary>
      /// These accessors dereference SqlEntity with no null check, so they throw if the profile has
      /// no server entity.
      /// </summary>
      public string CpSqlDbName => CpSqlEnt.dbname;
      public string CpSqlInstanceName => CpSqlEnt.instancename;
      public Guid? CpSqlInstanceId => CpSqlEnt.instanceid;
      public string CpSqlDbVersion => CpSqlEnt.dbversion;
      /// <summary>
      /// Parsed again on every read from the stored text. It is null when the text fails IsNotNOE,
      /// and new Version throws for text such as a single number "3", which has no minor part.
      /// </summary>
      public Version DbVersion {
         get {
            if (!CpSqlEnt.dbversion.IsNotNOE())
               return null;
            var result = new Version(CpSqlEnt.dbversion);
            return result;
         }
      }
      /// <summary>
      /// Compares only Major and Minor with the running application. For example, a stored "2.5.7"
      /// matches application 2.5.1 but not 2.6.0, and a missing version gives false.
      /// </summary>
      public bool IsDbVersionValid {
         get {
            var dv = DbVersion;
            var result = dv != null && dv.Major == VersionHelper.AppVersion.Major && dv.Minor == VersionHelper.AppVersion.Minor;
            return result;
         }
      }
      public string DbVersionString => VersionHelper.Version2String(DbVersion);
      public string DbVersionStringV => VersionHelper.Version2String(DbVersion, false, true);
      public string DbVersionMajorMinorString => VersionHelper.Version2String(DbVersion, true);
      public string DbVersionMajorMinorStringV => VersionHelper.Version2String(DbVersion, true, true);
      /// <summary>
      /// Creates the normal factory and the no-cascade factory on first use and returns one of them
      /// from then on. CreateSessionFactory returns null on a HibernateException, and that null
      /// stays in the field, so the next call tries again. Any other exception is traced, and the
      /// normal factory field is returned, which may still be null.
      /// </summary>
      public ISessionFactory InitNHFactory(bool returnNoCascadeFactory = false) {
         try {
            if (NHFactory == null)
               NHFactory = DbFactory.CreateSessionFactory(CpConnectionString);
            if (NHFactoryNoCascade == null)
               NHFactoryNoCascade = DbFactory.CreateSessionFactory(CpConnectionString, true);
            var result = returnNoCascadeFactory ? NHFactoryNoCascade : NHFactory;
            return result;
         }
         catch (Exception ex) {
            TraceHelper.Ex(ex);
            return NHFactory;
         }
      }
      /// <summary>
      /// Returns null when the connection string fails IsNotNOE. Otherwise it returns a SQL Server
      /// builder, which for PostgreSQL only carries the host and database.
      /// </summary>
      public SqlConnectionStringBuilder GetSqlConnectionStringBuilder() {
         if (!CpConnectionString.IsNotNOE())
            return null;
         // A PostgreSQL string gives its server and database in the same two fields, for the
         // callers that show and check them.
         if (SqlHelper.IsPostgreSql(CpConnectionString)) {
            var pg = new NpgsqlConnectionStringBuilder(CpConnectionString);
            // For example, Host db1 and Port 5432 give DataSource "db1,5432".
            return new SqlConnectionStringBuilder { DataSource = pg.Host + "," + pg.Port, InitialCatalog = pg.Database };
         }
         var result = SqlHelper.CreateValidatedConnectionStringBuilder(CpConnectionString);
         return result;
      }
      /// <summary>
      /// Returns null if OK, else error string
      /// </summary>
      public string CheckConnection() {
         // Stores the outcome in LastConnectionError, which is null on success, and fills this
         // profile's own server entity as a side effect.
         LastConnectionError = CheckConnection(CpConnectionString, CpSqlEnt);
         return LastConnectionError;
      }

      /// <summary>
      /// Returns null if OK, else error string
      /// </summary>
      public static string CheckConnection(string connectionString, SqlServerEntity cfgToFill = null) {
         // Non-PostgreSQL strings go through a validated SQL Server connection, and server details
         // are queried only when cfgToFill is given. Every exception is caught and its message
         // becomes the return value, so callers get text rather than a throw.
         if (SqlHelper.IsPostgreSql(connectionString))
            return CheckPostgreSqlConnection(connectionString, cfgToFill);
         try {
            using (var sqlConn = SqlHelper.CreateValidatedSqlConnection(connectionString)) {
               sqlConn.Open();
               if (cfgToFill != null) {
                  // One row with five server properties. If no row comes back, nothing is filled
                  // and the method goes on to the version query.
                  using (var SqlCmd = new SqlCommand("SELECT SERVERPROPERTY('ServerName'), DB_NAME(), SERVERPROPERTY('productversion'), SERVERPROPERTY ('productlevel'), SERVERPROPERTY ('edition')", sqlConn)) {
                     using (var reader = SqlCmd.ExecuteReader()) {
                        if (reader.Read()) {
                           if (reader.FieldCount == 5) {
                              cfgToFill.instancename = reader.GetString(0);
                              cfgToFill.dbname = reader.GetString(1);
                              cfgToFill.serverversion = reader.GetString(2);
                              cfgToFill.serverlevel = reader.GetString(3);
                              cfgToFill.serveredition = reader.GetString(4);
                           }
                           else {
                              // Leaves before the db_version and instance id steps, so cfgToFill
                              // keeps its earlier values for those.
                              var stmpError = $"Error: SQL command returned unexpected number of fields '{reader.FieldCount}'";
                              return stmpError;
                           }
                        }
                     }
                  }

                  var sqlConnStr = SqlHelper.CreateValidatedConnectionStringBuilder(connectionString);
                  // The settings table is queried only when the string names a database other than
                  // "master", compared case-sensitively. If the table has no db_version row,
                  // dbversion keeps its previous value. If the table does not exist, the
                  // exception's message is returned.
                  if (!string.IsNullOrEmpty(sqlConnStr.InitialCatalog) && sqlConnStr.InitialCatalog != "master") {
                     using (var SqlCmd = new SqlCommand("SELECT TOP 1 valuestr FROM " + AppSetts.TableName + " WHERE name = 'db_version'", sqlConn)) {
                        using (var reader = SqlCmd.ExecuteReader()) {
                           if (reader.Read() && reader.FieldCount == 1) {
                              cfgToFill.dbversion = reader.GetString(0);
                           }
                        }
                     }

                  }
                  // Runs on the same open connection whether or not the version query ran.
                  cfgToFill.instanceid = SqlHelper.GetSqlServerInstanceGuid(sqlConn);
               }
            }
            return null;
         }
         catch (Exception ex) {
            return ex.Message;
         }
      }

      /// <summary>
      /// The PostgreSQL form of CheckConnection: returns null if OK, else error string, and fills
      /// the same details, the database version from the settings table.
      /// </summary>
      private static string CheckPostgreSqlConnection(string connectionString, SqlServerEntity cfgToFill) {
         try {
            using (var conn = new NpgsqlConnection(connectionString)) {
               conn.Open();
               if (cfgToFill != null) {
                  using (var cmd = new NpgsqlCommand("SELECT current_database(), current_setting('server_version'), version()", conn)) {
                     using (var reader = cmd.ExecuteReader()) {
                        if (reader.Read()) {
                           // The instance name comes from the connection's Host, not from the
                           // query. serverlevel is set empty, and serveredition takes the full
                           // version() text.
                           cfgToFill.instancename = conn.Host;
                           cfgToFill.dbname = reader.GetString(0);
                           cfgToFill.serverversion = reader.GetString(1);
                           cfgToFill.serverlevel = "";
                           cfgToFill.serveredition = reader.GetString(2);
                        }
                     }
                  }
                  // As on SQL Server, the server's own database (here postgres) has no settings table.
                  if (conn.Database != "postgres") {
                     using (var cmd = new NpgsqlCommand("SELECT valuestr FROM " + AppSetts.TableName + " WHERE name = 'db_version' LIMIT 1", conn)) {
                        // The pattern match leaves dbversion unchanged when there is no row, which
                        // gives null, or when the value is not a string.
                        if (cmd.ExecuteScalar() is string dbversion)
                           cfgToFill.dbversion = dbversion;
                     }
                  }
               }
            }
            return null;
         }
         catch (Exception ex) {
            return ex.Message;
         }
      }

      /// <summary>
      /// Filled only by InitNHFactory. The second field is built with disableCascade set to true.
      /// </summary>
      private ISessionFactory NHFactory;
      private ISessionFactory NHFactoryNoCascade;

   }
}
