using System;
using System.IO;
using StandardUtilities;

namespace StandardPure
{
    /// <summary>
    /// Where the trace files lie: one error and one info file for the POS and for the service
    /// mode, in the "trace" folder of the application data folder.
    /// </summary>
    public static class Log4NetHelper
    {
        public const string TRACE_DIRNAME = "trace";

        // (middle part of the current trace file names) (e.g. pos.error.last.txt)
        public const string LAST_TRACE_MIDDLE = "last";

        public static string TRACE_DIRPATH => Path.Combine(AppHelper.GetExistingAppDataFolder(), TRACE_DIRNAME);

        public static string POS_ERROR_TRACE_FILEPATH => Path.Combine(TRACE_DIRPATH, "pos.error." + LAST_TRACE_MIDDLE + ".txt");
        public static string POS_INFO_TRACE_FILEPATH => Path.Combine(TRACE_DIRPATH, "pos.info." + LAST_TRACE_MIDDLE + ".txt");
        public static string SERVICE_ERROR_TRACE_FILEPATH => Path.Combine(TRACE_DIRPATH, "service.error." + LAST_TRACE_MIDDLE + ".txt");
        public static string SERVICE_INFO_TRACE_FILEPATH => Path.Combine(TRACE_DIRPATH, "service.info." + LAST_TRACE_MIDDLE + ".txt");

        // (the files of the running mode)
        public static string CURRENT_ERROR_TRACE_FILEPATH => ArgsHelper.IsMode_Service ? SERVICE_ERROR_TRACE_FILEPATH : POS_ERROR_TRACE_FILEPATH;
        public static string CURRENT_INFO_TRACE_FILEPATH => ArgsHelper.IsMode_Service ? SERVICE_INFO_TRACE_FILEPATH : POS_INFO_TRACE_FILEPATH;
    }
}
