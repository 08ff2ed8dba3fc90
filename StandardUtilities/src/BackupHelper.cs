using System.IO;

namespace StandardUtilities
{
    /// <summary>
    /// Backup paths. Service mode uses the backup root; every other mode uses its pos subfolder.
    /// </summary>
    public static class BackupHelper
    {
        public const string BACKUP_DIRNAME = "backup";
        public const string POS_BACKUP_DIRNAME = "pos";
        public const string DONE_Prefix = "DONE_";
        public const string LATEST_FILENAME = "LATEST";
        /// <summary>
        /// Day comes first. Parsing must use this exact format, not the culture default.
        /// </summary>
        public const string LATEST_DATE_FORMAT = "dd.MM.yyyy HH:mm:ss";

        // (backup directory path under appdata directory)
        public static string BACKUP_DIRPATH => Path.Combine(AppHelper.GetExistingAppDataFolder(), BACKUP_DIRNAME);

        // (pos backup directory path under backup directory)
        public static string POS_BACKUP_DIRPATH => Path.Combine(BACKUP_DIRPATH, POS_BACKUP_DIRNAME);

        // (service mode's latest backup file path under backup directory)
        public static string SERVICE_LATEST_FILEPATH => Path.Combine(BACKUP_DIRPATH, LATEST_FILENAME);

        // (pos mode's latest backup file path under pos backup directory)
        public static string POS_LATEST_FILEPATH => Path.Combine(POS_BACKUP_DIRPATH, LATEST_FILENAME);

        // (current application's latest backup file path)
        public static string CURRENT_LATEST_FILEPATH => ArgsHelper.IsMode_Service ? SERVICE_LATEST_FILEPATH : POS_LATEST_FILEPATH;

        // (backup file path in the application's backup directory)
        public static string GetBakFilePath(string bakFileName)
        {
            // The same mode switch as CURRENT_LATEST_FILEPATH, so backups and the LATEST marker
            // sit together.
            return Path.Combine(ArgsHelper.IsMode_Service ? BACKUP_DIRPATH : POS_BACKUP_DIRPATH, bakFileName);
        }

        // (zipped backup file path in the application's backup directory)
        public static string GetZipBakFilePath(string bakFileName)
        {
            return Path.Combine(ArgsHelper.IsMode_Service ? BACKUP_DIRPATH : POS_BACKUP_DIRPATH, GetZipBakFileName(bakFileName));
        }

        // (zipped backup file name) (e.g. DONE_PosData_20022019120400.bak.zip)
        public static string GetZipBakFileName(string bakFileName)
        {
            // Only appends ".zip"; the .bak extension is kept.
            return bakFileName + ".zip";
        }
    }
}
