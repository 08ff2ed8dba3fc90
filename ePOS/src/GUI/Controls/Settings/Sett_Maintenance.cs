/*
 * Lists store-wide backup, database check, auto close and auto update settings.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Database backup, checks and updates.
    /// </summary>
    internal class Sett_Maintenance : SettingsPage
    {
        public Sett_Maintenance() : base("Maintenance",
            B("backup_eod_enabled", "Back up at end of day"),
            B("backup_truncatelog", "Truncate log on backup"),
            B("backup_rebuildindexes_enabled", "Rebuild indexes on backup"),
            B("backup_dbcccheckdb_enabled", "Check database on backup"),
            I("dbcccheckdb_maxlevel", "Check: highest level"),
            I("dbcccheckdb_maxstate", "Check: highest state"),
            S("dbcccheckdb_notificationemails", "Check: notification emails"),
            B("database_autoclose_off", "Database auto close off"),
            B("autoupdateenabled", "Auto update"),
            S("autoupdategroupname", "Auto update group"),
            S("autoupdatedirurl", "Auto update address"))
        {
        }
    }
}
