/*
 * Runs the configuration window ('config' mode) end to end against a local PostgreSQL server: it
 * drops the test database, adds a profile through the window's buttons, creates its database and
 * saves it. It then reads the profile back and connects to it. The files and static settings the
 * window changes are captured first and restored in a finally block, so the test leaves them as it
 * found them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ePOS;
using Npgsql;
using StandardDataDb;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>The configuration window (mode 'config') against the PostgreSQL on localhost (postgres/postgres).</summary>
    public class ConfigTests
    {
        const string Server = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
        const string Cs = Server + "epos_configtests";

        /// <summary>
        /// Reads a private instance field of FormConfig by reflection, so the test can reach the
        /// window's buttons, grid and label by their field names.
        /// </summary>
        static T Field<T>(Form form, string name) => (T)typeof(FormConfig).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void A_profile_added_gets_its_database_created_and_is_saved()
        {
            // Drops any database left by an earlier run, so the create step always starts from
            // nothing.
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS epos_configtests", conn).ExecuteNonQuery();
            }
            // The window reads and writes the config file's copy and config_profiles.xml in the app data folder
            // (~/.config/<entry assembly>, else the working directory): both are put back as they were.
            string[] files = { Path.Combine(AppHelper.GetExistingAppDataFolder(), Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)), ConfigHelper.APPCONFIG_PROFILES_FILEPATH };
            // A null entry marks a file that did not exist, so the restore step deletes that file
            // instead of writing an empty one.
            byte[][] kept = files.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            // The window changes these statics, so they are saved here and put back in the finally
            // block.
            var (mode, profile, cfgPath) = (ArgsHelper.ApplicationMode, AppHelper.CurrentCfgProfile, ConfigHelper.APPCONFIG_FILEPATH);
            try
            {
                using (var form = (FormConfig)Program.CreateMainWindow(new[] { "config" }))
                {
                    form.Show();
                    Field<Button>(form, "btnAdd").PerformClick();
                    // The row just added is the grid's current row, and its bound ConfigProfiles
                    // object is edited directly.
                    var added = (ConfigProfiles)Field<DataGridView>(form, "gridProfiles").CurrentRow.DataBoundItem;
                    (added.name, added.connstring, added.crnr) = ("configtest", Cs, 1);
                    Field<Button>(form, "btnCreateDb").PerformClick();
                    Field<Button>(form, "btnSave").PerformClick();
                    Assert.Equal("Saved", Field<Label>(form, "lInfo").Text);
                }
                // Reads the saved profiles again from outside the window, so this checks what was
                // written rather than what the window holds in memory.
                var saved = ConfigHelper.GetConfigProfiles().Single(c => c.name == "configtest");
                Assert.Equal((Cs, (int?)1), (saved.connstring, saved.crnr));
                var cfg = new CfgFactory(saved);
                // CheckConnection returns null on success, and a valid database version shows the
                // create step installed the schema.
                Assert.Null(cfg.CheckConnection());
                Assert.True(cfg.IsDbVersionValid);
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                    if (kept[i] == null) File.Delete(files[i]); else File.WriteAllBytes(files[i], kept[i]);
                (ArgsHelper.ApplicationMode, AppHelper.CurrentCfgProfile, ConfigHelper.APPCONFIG_FILEPATH) = (mode, profile, cfgPath);
            }
        }
    }
}
