using System;
using System.Diagnostics;

namespace StandardPure
{
    /// <summary>
    /// Starts a program and waits for it, collecting what it writes.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Runs the program and waits at most timeout_inMSec (null: until it ends). Without
        /// shell execute the standard output and error are read into output. Returns the exit
        /// code, or null when it did not end in time (it is then left running).
        /// </summary>
        public static int? StartWait(string exeFilePath, string arguments, bool useShellExecute, bool createWindow, int? timeout_inMSec, out string output)
        {
            output = null;
            var psi = new ProcessStartInfo(exeFilePath, arguments ?? string.Empty)
            {
                UseShellExecute = useShellExecute,
                CreateNoWindow = !createWindow,
                WindowStyle = createWindow ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden,
                RedirectStandardOutput = !useShellExecute,
                RedirectStandardError = !useShellExecute,
            };
            using (var process = Process.Start(psi))
            {
                if (process == null) { return null; }
                var stdout = !useShellExecute ? process.StandardOutput.ReadToEndAsync() : null;
                var stderr = !useShellExecute ? process.StandardError.ReadToEndAsync() : null;
                bool ended = timeout_inMSec.HasValue ? process.WaitForExit(timeout_inMSec.Value) : process.WaitForExit(int.MaxValue);
                if (stdout != null && ended)
                {
                    output = stdout.Result + stderr.Result;
                }
                return ended ? process.ExitCode : (int?)null;
            }
        }

        /// <summary>
        /// StartWait with no window; readOutput false starts it through the shell.
        /// </summary>
        public static int? StartWaitHidden(string exeFilePath, string arguments, bool readOutput, int? timeout_inMSec, out string output)
        {
            return StartWait(exeFilePath, arguments, !readOutput, false, timeout_inMSec, out output);
        }
    }
}
