/*
 * Finds and signals other running instances of an app through Windows named pipes. Each instance
 * can create a shutdown pipe whose name holds the short app name, its argument string in brackets,
 * a fresh GUID and the "shutdown" suffix, and InitPipeName_Shutdown keeps that name in shared
 * static state. GetPipeNames lists the pipe directory through the Win32 find-file functions and
 * keeps names that start with the app name. CallShutdownPipes filters these to shutdown pipes, can
 * drop this instance's own, and connects a client to each so the server side runs its action.
 * ExtractAppsArgsFromPipeNames then recovers the bracketed argument strings.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using StandardPure;

namespace Utilities
{
  public static class PipeHelper
  {
    public const string PIPE_DIRPATH = @"\\.\pipe\";
    public const string shutdown_suffix = "shutdown";
    public static string? CURRENT_PIPENAME_SHUTDOWN;
    /// <summary>
    /// Until InitPipeName_Shutdown has run, the name is null and this yields only the directory
    /// prefix.
    /// </summary>
    public static string CURRENT_PIPEPATH_SHUTDOWN => PIPE_DIRPATH + CURRENT_PIPENAME_SHUTDOWN;

    // From https://social.msdn.microsoft.com/Forums/en-US/037c5ea5-4dcc-4853-8f8e-51d85103afbb/get-the-list-of-open-named-pipes-of-another-program?forum=csharpgeneral

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct WIN32_FIND_DATA
    {
      public uint dwFileAttributes;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
      public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
      public uint nFileSizeHigh;
      public uint nFileSizeLow;
      public uint dwReserved0;
      public uint dwReserved1;

      /// <summary>
      /// These fixed-size inline strings match the native structure's layout, so the marshaller
      /// copies exactly 260 and 14 characters.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string cFileName;

      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
      public string cAlternateFileName;
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

    [DllImport("kernel32.dll", SetLastError = true)]
    static extern bool FindClose(IntPtr hFindFile);

    public static string PreparePipeName(string appNameShort, string appArgs, Guid id, string suffix)
    {
      // Example: ("App", "service", id, "shutdown") gives "App [service] {id} shutdown"; the
      // doubled braces are escapes, so the GUID ends up wrapped in literal braces.
      return $"{appNameShort} [{appArgs}] {{{id}}} {suffix}";
    }

    public static string InitPipeName_Shutdown(string appNameShort, string appArgs)
    {
      // A new GUID on each call keeps the name unique even when two instances run with the same
      // arguments.
      CURRENT_PIPENAME_SHUTDOWN = PreparePipeName(appNameShort, appArgs, Guid.NewGuid(), shutdown_suffix);
      return CURRENT_PIPENAME_SHUTDOWN;
    }

    public static IList<string>? ExtractAppsArgsFromPipeNames(IList<string> pipeNames)
    {
      try
      {
        // For a list where IsNOE holds, null is returned rather than an empty list.
        if (pipeNames.IsNOE())
          return null;
        var toret = new List<string>();
        foreach (string pipeName in pipeNames)
        {
          // The pattern is greedy and runs from the first '[' to the last ']', so "App [a [b]]
          // {id} shutdown" yields "a [b]". Two groups means the whole match plus the captured
          // text. Names without brackets are skipped.
          Match match = Regex.Match(pipeName, @"\[(.+)\]");
          if (match.Success && match.Groups.Count == 2)
          {
            string group2 = match.Groups[1].Value;
            toret.Add(group2);
          }
        }

        return toret;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
        return null;
      }
    }

    public static IList<string>? GetPipeNames(string appNameShort)
    {
      try
      {
        var toret = new List<string>();
        // The first entry is filled by FindFirstFile itself, so it is checked before the
        // FindNextFile loop. The match is a prefix test on the pipe name only.
        IntPtr findHandle = FindFirstFile(PIPE_DIRPATH + "*", out WIN32_FIND_DATA data);
        if (data.cFileName.StartsWith(appNameShort))
          toret.Add(data.cFileName);
        while (FindNextFile(findHandle, out data))
          if (data.cFileName.StartsWith(appNameShort))
            toret.Add(data.cFileName);
        // The loop ends when FindNextFile returns false, and the search handle is then released.
        FindClose(findHandle);
        return toret;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
        return null;
      }
    }

    public static IList<string>? GetPipeNames_Shutdown(string appNameShort)
    {
      // The ! operator assumes a list; if GetPipeNames returned null, the exception that follows
      // is caught and null is returned.
      try
      {
        // Collect the named pipe names for any running app that ends with '*shutdown'
        return GetPipeNames(appNameShort)!.Where(s => s.EndsWith(shutdown_suffix)).ToList();
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
        return null;
      }
    }

    /// <returns> List of instance argument strings of the exes to be shut down </returns>
    public static IList<string>? CallShutdownPipes(string appNameShort, bool skipMe)
    {
      try
      {
        IList<string>? runningInstancesPipeNamesShutdown = GetPipeNames_Shutdown(appNameShort);
        if (runningInstancesPipeNamesShutdown.IsNotNOE())
        {
          // Removal is by exact name, so only this process's own pipe is dropped. Before
          // InitPipeName_Shutdown has run, nothing matches.
          if (skipMe)
            runningInstancesPipeNamesShutdown.Remove(CURRENT_PIPENAME_SHUTDOWN!);
          // Each client only connects; the connection itself is the signal and no data is sent.
          foreach (string str in runningInstancesPipeNamesShutdown)
            StartPipeClient(str);
        }

        // The list holds full pipe names, not argument strings, so callers pass it through
        // ExtractAppsArgsFromPipeNames.
        return runningInstancesPipeNamesShutdown;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
        return null;
      }
    }

    #region Pipe Server, Client (asynchro)

    // Window pipe names can be seen under [{local drive}\\\\.\\pipe\\] so don't forget to double \\ in path
    // Local drive must fully written, instead of C:
    // On full examples, prefer named pipe class instead of io
    // https://stackoverflow.com/questions/27255548/how-to-read-list-open-named-pipes-c-sharp
    // https://stackoverflow.com/questions/27520832/how-do-i-communicate-between-c-sharp-and-c-using-named-pipes

    public static void StartPipeServer(string pipeName, Action action)
    {
      // It is necessary to use Run instead Factory.StartNew because of "await"
      try
      {
        // The method returns at once. The server waits on a pool thread, runs the action once
        // after the first client connects, then disposes the pipe. The catch here covers only
        // starting the task, not exceptions inside it.
        Task.Run(async () =>
        {
          using var namedPipeServer = new NamedPipeServerStream(pipeName);
          await namedPipeServer.WaitForConnectionAsync();
          action();
        });
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
      }
    }

    public static void StartPipeClient(string pipeName)
    {
      // It is necessary to use Run instead Factory.StartNew because of "await"
      try
      {
        Task.Run(async () =>
        {
          // ConnectAsync without a timeout waits until a server with this name accepts. Disposing
          // right after connecting closes the pipe, and the connection alone triggers the server's
          // action.
          using var namedPipeClient = new NamedPipeClientStream(pipeName);
          await namedPipeClient.ConnectAsync();
        });
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(PipeHelper));
      }
    }

    #endregion
  }
}
