using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using StandardUtilities;

namespace StandardPure
{
    /// <summary>
    /// Writes exceptions and messages to the trace files of the running mode
    /// (Log4NetHelper.CURRENT_*_TRACE_FILEPATH) and, when asked, shows them in a popup.
    /// </summary>
    public static class TraceHelper
    {
        private static readonly object lockerFile = new object();

        /// <summary>
        /// Logs an exception or a text (exOrText) under the type's name in the error trace file
        /// (alsoLogInTraceFile/shouldLog false leave the file out). It is shown in a popup only
        /// while all trace messages are to be shown (DebugHelper.ForceShowAllTraceMessages, the
        /// "Show DEBUG Messages" setting) and neither showPopup nor dontHideException is false;
        /// always shows it in any case.
        /// </summary>
        public static void Ex(this object exOrText, Type type = null, bool showPopup = true, bool dontHideException = true,
            bool alsoLogInTraceFile = true, bool always = false, bool shouldLog = true)
        {
            try
            {
                string text = (type != null ? type.FullName + ": " : null) + (exOrText?.ToString() ?? "(null)");
                Debug.WriteLine(text);

                if (alsoLogInTraceFile && shouldLog)
                {
                    WriteLine(Log4NetHelper.CURRENT_ERROR_TRACE_FILEPATH, "ERROR", text);
                }

                if (always || (showPopup && dontHideException && DebugHelper.ForceShowAllTraceMessages))
                {
                    ShowExceptionPopup(exOrText is Exception ex ? ex.Message : exOrText?.ToString(), true);
                }
            }
            catch
            {
                // tracing never throws
            }
        }

        /// <summary>
        /// Logs a text in the info trace file.
        /// </summary>
        public static void Info(this string text, Type type = null)
        {
            try
            {
                string line = (type != null ? type.FullName + ": " : null) + text;
                Debug.WriteLine(line);
                WriteLine(Log4NetHelper.CURRENT_INFO_TRACE_FILEPATH, "INFO", line);
            }
            catch
            {
                // tracing never throws
            }
        }

        /// <summary>
        /// Shows the text in a message box on a thread that runs a window loop (the UI thread);
        /// elsewhere (services, background threads, tests) it goes to the debug output only.
        /// </summary>
        public static void ShowExceptionPopup(string text, bool isError)
        {
            try
            {
                if (!Application.MessageLoop)
                {
                    Debug.WriteLine(text);
                    return;
                }
                MessageBox.Show(text, AppHelper.APPNAME_SHORT, MessageBoxButtons.OK, isError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            }
            catch
            {
                // no popup possible
            }
        }

        private static void WriteLine(string filePath, string level, string text)
        {
            lock (lockerFile)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.AppendAllText(filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {text}{Environment.NewLine}");
            }
        }
    }
}
