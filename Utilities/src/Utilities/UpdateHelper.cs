using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using StandardPure;
using StandardUtilities;

namespace Utilities
{
  public static class UpdateHelper
  {
    public const string msiexec = "msiexec";
    public const string UPDATE_DIRNAME = "update";
    public const string POS_UPDATE_DIRNAME = "pos";

    public static string UPDATE_DIRPATH => Path.Combine(AppHelper.GetExistingAppDataFolder(), UPDATE_DIRNAME);

    public static string POS_UPDATE_DIRPATH => Path.Combine(UPDATE_DIRPATH, POS_UPDATE_DIRNAME);

    public const string LATEST_FILENAME = "LATEST";
    public const string DONE_Prefix = "DONE_";
    public static string SERVICE_LATEST_FILEPATH => Path.Combine(UPDATE_DIRPATH, LATEST_FILENAME);
    public static string POS_LATEST_FILEPATH => Path.Combine(POS_UPDATE_DIRPATH, LATEST_FILENAME);

    public static string GetRemoteLatestFileName(string? groupName = null)
    {
      // Whitespace runs become '_' after upper-casing, e.g. group "Store A" gives
      // "LATEST_STORE_A".
      return Regex.Replace(StrHelper.JoinNotNOE("_", LATEST_FILENAME, groupName).ToUpper(), @"\s+", "_");
    }

    #region Installation

    /// <summary>
    ///   Parse latest file content string to Version, taken between the last '_' and the last '.'.
    /// </summary>
    public static Version? Latest2Version(string? latestContent)
    {
      try
      {
        if (latestContent.IsNotNOE())
        {
          var index_ = latestContent.LastIndexOf("_", StringComparison.Ordinal);
          var index_dot = latestContent.LastIndexOf(".", StringComparison.Ordinal);
          // Example: "App_1.2.3.msi" gives "1.2.3". If the last '.' comes before the last '_',
          // Substring throws, and the catch returns null.
          if (index_ >= 0 && index_dot >= 0 && Version.TryParse(latestContent.Substring(index_ + 1, index_dot - index_ - 1), out Version? version))
            return version;
        }

        return null;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(UpdateHelper));
        return null;
      }
    }

    /// <summary>
    ///   Check local files.
    /// </summary>
    /// <param name="isServiceApp"> pos folder or not </param>
    /// <param name="updateReadyToInstall">
    ///   If file exists and version is greater than current app version.
    ///   If set to true, means that the new installation is valid.
    /// </param>
    /// <returns> Returns null if no completed download is found. </returns>
    public static Version? GetDownloadedVersion(bool isServiceApp, out string? completeLocalFilePath, out bool updateReadyToInstall)
    {
      completeLocalFilePath = null;
      updateReadyToInstall = false;
      try
      {
        var dirInfoPath = isServiceApp ? UPDATE_DIRPATH : POS_UPDATE_DIRPATH;
        var latestFilePath = isServiceApp ? SERVICE_LATEST_FILEPATH : POS_LATEST_FILEPATH;
        if (!File.Exists(latestFilePath))
          return null;
        string? latest = File.ReadAllText(latestFilePath);
        if (latest.IsNOE())
        {
          // An empty LATEST file is removed so later checks don't keep reading it.
          File.Delete(latestFilePath);
          return null;
        }

        // LATEST names the installer file; a download counts as complete only once the
        // DONE_-prefixed file exists.
        completeLocalFilePath = Path.Combine(dirInfoPath, DONE_Prefix + latest);
        if (!File.Exists(completeLocalFilePath))
          return null;
        Version? version = Latest2Version(latest);
        if (version is null)
          return null;
        // Equal or older versions are still returned but never flagged as ready to install.
        updateReadyToInstall = version.CompareTo(VersionHelper.AppVersion) > 0;
        return version;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(UpdateHelper));
        return null;
      }
    }

    /// <summary> Shut down other instances and run the update script that also restarts the app when update is completed </summary>
    public static void RunUpdateCmd(string completeLocalFilePath)
    {
      try
      {
        // Read and close the pipe curPipeNames of other running instances of the app
        var otherAppsArgs = PipeHelper.ExtractAppsArgsFromPipeNames(PipeHelper.CallShutdownPipes(AppHelper.APPNAME_SHORT, true));
        string? restartInvocationInline = otherAppsArgs.IsNotNOE()
          // after msiexec command is executed, ensure other instances are started, if they were running before msiexec executed
          ? StrHelper.JoinNotNOE(" & ", otherAppsArgs!.Select(s => $"start \"\" \"{AppHelper.EXE_FILEPATH}\" {EscapeCmdArgs(s)}").ToArray())
          : null;
        // Order matters. The pause lets signalled instances exit before msiexec replaces files.
        // Then this instance restarts with its own args, followed by every previously running
        // instance with theirs.
        string? script = StrHelper.JoinNotNOE(" & ",
          "@ECHO OFF", // do not print command codes to log file
          "timeout /t 5 > nul", // wait all pipes to be closed and apps to stop
          $@"msiexec /i ""{completeLocalFilePath}"" REINSTALLMODE=amus /qb",
          // REINSTALLMODE=amus ensures MSI replaces everything, letting us to downgrade with ease https://stackoverflow.com/a/17070488/3068287
          $@"start """" ""{AppHelper.EXE_FILEPATH}"" {ArgsHelper.ApplicationArgsInline}",
          restartInvocationInline, // it seems that there is no problem we call start multiple times (is there any risk of app is started at the same time multiple times?)
          "exit");
        ProcessHelper.StartWaitHidden("cmd", $"/c \"{script}\"", false, null, out _);
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(UpdateHelper));
      }
    }

    /// <summary> Caret-escapes cmd special characters so the text is passed on literally as arguments </summary>
    private static string EscapeCmdArgs(string args)
    {
      // Double the length covers the worst case, where every character gets a caret.
      var sb = new StringBuilder(args.Length * 2);
      foreach (char c in args)
      {
        // Example: "a&b" becomes "a^&b", so cmd keeps '&' as text instead of a command separator.
        if ("^&|<>()\"%!".IndexOf(c) >= 0)
          sb.Append('^');
        sb.Append(c);
      }

      return sb.ToString();
    }

    #endregion
  }
}
