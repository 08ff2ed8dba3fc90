using StandardPure;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace StandardUtilities
{
    /// <summary>
    /// Application identity and folder paths derived from the entry assembly and the start-up
    /// config profile.
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// Assigned at start-up. The CRNR and connection-string properties below read it without a
        /// null check.
        /// </summary>
        public static ConfigProfiles CurrentCfgProfile = null;// associated with app start

        public const string TMP_DIRNAME = "tmp";
        public const string PROGRAMFILES_SUPPORT_DIRNAME = "support";
        public const string TeamViewerQS_EXE_FILENAME = "TeamViewerQS.exe";



        // (crnr)
        public static int? CurrentConfigProfile_CRNR => CurrentCfgProfile.crnr;

        // (connection string)
        public static string CurrentConfigProfile_ConnString => CurrentCfgProfile.connstring;

        // (full name)
        public static string CurrentConfigProfile_APPNAME => (CurrentCfgProfile != null && !CurrentCfgProfile.IsDefault) ? CurrentCfgProfile.name : APPNAME;

        // (application form name + config profile name)
        public static string APPNAME_FORMTEXT => StrHelper.JoinNotNOE(" ", CurrentConfigProfile_APPNAME, StrHelper.FirstCharToUpper(ArgsHelper.ApplicationMode.ToString()), DebugHelper.IsDebug ? "(DEBUG!)" : null);

        // (assembly name)
        public static string APPNAME => Assembly.GetEntryAssembly().GetName().Name;

        // (first word of application name) (e.g. VCPOS.Desktop.Pos)
        public static string APPNAME_SHORT => APPNAME.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).First();

        // (application name + ' ' + application mode) (e.g. 'VCPOSCE Pos')
        public static string APPNAME_LONG => APPNAME + " " + StrHelper.FirstCharToUpper(ArgsHelper.ApplicationMode.ToString());

        // (application executable file name) (e.g. VCPOS.Desktop.Pos.exe)
        public static string EXE_FILENAME => AppDomain.CurrentDomain.FriendlyName;

        // (application executable file directory path) (e.g. C:\Program Files (x86)\VCPOS.Desktop.Pos)
        public static string EXE_DIRPATH => AppDomain.CurrentDomain.BaseDirectory;

        // (application executable file path) (e.g. C:\Program Files (x86)\VCPOS.Desktop.Pos\VCPOS.Desktop.Pos.exe)
        public static string EXE_FILEPATH => Path.Combine(EXE_DIRPATH, EXE_FILENAME);


        // (tmp directory path within appdata directory path)
        public static string TMP_DIRPATH => Path.Combine(GetExistingAppDataFolder(), TMP_DIRNAME);

        // (support directory path within program files) (e.g. C:\Program Files (x86)\VCPOS.Desktop.Pos\support)
        public static string PROGRAMFILES_SUPPORT_DIRPATH => Path.Combine(EXE_DIRPATH, PROGRAMFILES_SUPPORT_DIRNAME);

        // (TeamViewerQS.exe support executable file path within support directory) (e.g. C:\Program Files (x86)\VCPOS.Desktop.Pos\support\TeamViewerQS.exe)
        public static string TeamViewerQS_EXE_FILEPATH => Path.Combine(PROGRAMFILES_SUPPORT_DIRPATH, TeamViewerQS_EXE_FILENAME);


        
        // (application appdata folder üzerinde existense check)
        // if does not exist returns current environment folder
        // if exception returns current environment folder
        public static string GetExistingAppDataFolder()
        {
            // A missing folder or any failure falls back to the working directory, so tmp and
            // backup paths may land there.
            try // if does not have read-write access current environment folder will be used...
            {
                string appDataFolder_Roaming_AppName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppHelper.APPNAME);
                return Directory.Exists(appDataFolder_Roaming_AppName) ? appDataFolder_Roaming_AppName : Environment.CurrentDirectory;
            }
            catch
            {
                return Environment.CurrentDirectory;
            }
        }







        

        /// <summary>
        /// The short name plus "_New", used as the database name at start-up.
        /// </summary>
        public static string GetStartupDatabaseName()
        {
            return AppHelper.APPNAME_SHORT + "_New";
        }

    }
}
