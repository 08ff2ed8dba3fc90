/*
 * Parses the process arguments by position into static mode state. InitializeArgs reads the mode
 * from the first argument, an extra flag from the second and a config profile name from the third.
 * The IsMode_* and IsModeExtra_* properties compare against the stored values. The fields start as
 * restaurant and notset, and these hold if InitializeArgs is never called.
 */
using StandardPure;
using System.Linq;

namespace StandardUtilities
{
    public static class ArgsHelper
    {
        public static AppMode ApplicationMode = AppMode.restaurant;
        public static AppModeExtra ApplicationModeExtra = AppModeExtra.notset;

        public static string ApplicationConfigProfileName;
        public static string[] ApplicationArgs;


        /// <summary>
        /// Arguments are matched against these member names via ToString, not against the numeric
        /// values, so "10" does not select kds.
        /// </summary>
        public enum AppMode
        {
            restaurant = 0,
            kds = 10,
            ods = 20,
            admin = 50,
            config = 60,
            service = 70,
        }
        public enum AppModeExtra
        {
            notset,
            startup,
            activate,
            nomutex,
        }

        /// <summary>
        /// Terminal covers both the restaurant and kds modes.
        /// </summary>
        public static bool IsMode_Terminal => IsMode_Restaurant || IsMode_Kds;
        public static bool IsMode_Restaurant =>        AppMode.restaurant == ApplicationMode;
        public static bool IsMode_Kds =>               AppMode.kds        == ApplicationMode;
        public static bool IsMode_Ods =>               AppMode.ods        == ApplicationMode;
        public static bool IsMode_BackOffice =>        AppMode.admin      == ApplicationMode;
        public static bool IsMode_Config =>            AppMode.config     == ApplicationMode;
        public static bool IsMode_Service =>           AppMode.service    == ApplicationMode;

        public static bool IsModeExtra_Notset =>   AppModeExtra.notset   == ApplicationModeExtra;
        public static bool IsModeExtra_Startup =>  AppModeExtra.startup  == ApplicationModeExtra;
        public static bool IsModeExtra_Activate => AppModeExtra.activate == ApplicationModeExtra;
        public static bool IsModeExtra_NoMutex =>  AppModeExtra.nomutex  == ApplicationModeExtra;

        /// <summary>
        /// Wraps each argument in double quotes and joins them with spaces, e.g. {kds, startup}
        /// gives "kds" "startup".
        /// </summary>
        public static string ApplicationArgsInline => ApplicationArgs.IsNotNOE() ? string.Join(" ", ApplicationArgs.Select(a => $@"""{a}""")) : null;


        public static void InitializeArgs(string[] args, AppMode defaultAppMode)
        {
            ApplicationArgs = args;
            // The mode is reset to the default on every call, so an unrecognized first argument
            // falls back to it. ApplicationModeExtra and ApplicationConfigProfileName are not
            // reset and keep earlier values when their argument is missing or unrecognized.
            ApplicationMode = defaultAppMode;

            if (args != null && args.Length > 0)
            {
                // Lowercasing makes the match case-insensitive: "Admin" selects admin.
                string appModeArg = args[0].ToLower();
                if      (appModeArg == AppMode.restaurant.ToString())   ApplicationMode = AppMode.restaurant;
                else if (appModeArg == AppMode.kds.ToString())          ApplicationMode = AppMode.kds;
                else if (appModeArg == AppMode.ods.ToString())          ApplicationMode = AppMode.ods;
                else if (appModeArg == AppMode.admin.ToString())        ApplicationMode = AppMode.admin;
                else if (appModeArg == AppMode.config.ToString())       ApplicationMode = AppMode.config;
                else if (appModeArg == AppMode.service.ToString())      ApplicationMode = AppMode.service;

                if (args.Length > 1)
                {
                    string appModeExtraArg = args[1].ToLower();
                    if      (appModeExtraArg == AppModeExtra.startup.ToString())   ApplicationModeExtra = AppModeExtra.startup;
                    else if (appModeExtraArg == AppModeExtra.activate.ToString())  ApplicationModeExtra = AppModeExtra.activate;
                    else if (appModeExtraArg == AppModeExtra.nomutex.ToString())   ApplicationModeExtra = AppModeExtra.nomutex;

                    // Positions count even when earlier values were not recognized. {"foo", "bar",
                    // "Main"} leaves the mode at the default and the extra unchanged, but still
                    // sets the profile name to "Main", kept in its original case.
                    if (args.Length > 2)
                    {
                        ApplicationConfigProfileName = args[2];
                    }
                }
            }
        }

    }
}
