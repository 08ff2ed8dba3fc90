using System;
using Microsoft.Win32.TaskScheduler;
using StandardPure;
using StandardUtilities;
using static StandardUtilities.AppHelper;
using static StandardUtilities.ArgsHelper;
using static StandardUtilities.ClockHelper;
using static StandardUtilities.VersionHelper;

namespace Utilities
{
  public static class TaskSchedulerHelper
  {
    public static bool SetServiceApp_KeepAlive(bool enable, string? serviceAppName = null, string? exeFilePath = null, string? appVersion = null)
    {
      return SetKeepAlive(enable, serviceAppName ?? APPNAME_LONG, exeFilePath ?? EXE_FILEPATH, appVersion ?? AppVersionString, TimeSpan.FromHours(1));
    }

    /// <param name="enable"> True: Create the task, False: Delete the task </param>
    /// <param name="appName"> Long App Name </param>
    /// <param name="exeFilePath"> Executable's file path </param>
    /// <param name="appVersion"> When the task exists, task will be deleted if stored appVersion is out of date </param>
    /// <param name="recreateAfter"> Add some time limit for reinstalling after last installation. </param>
    public static bool SetKeepAlive(bool enable, string appName, string exeFilePath, string appVersion, TimeSpan recreateAfter)
    {
      try
      {
        var taskName = appName + " keepalive";
        // Without Windows (Mono) TaskService cannot be made, and the half-made one then kills the finalizer thread: fail here as the catch would
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
          return false;
        using TaskService ts = new TaskService();
        Task? task = ts.GetTask(taskName);
        if (enable) // create-update-nothing
        {
          if (task is not null) // task already exists
          {
            if (task.Enabled && task.Definition.RegistrationInfo.Documentation == appVersion && task.Definition.RegistrationInfo.Date.Add(recreateAfter) > Clock)
              return true;
            ts.RootFolder.DeleteTask(taskName, false);
          }

          TaskDefinition td = ts.NewTask();
          td.RegistrationInfo.Description = appName + " v" + appVersion + " keep alive task";
          td.RegistrationInfo.Documentation = appVersion;
          td.Triggers.Add(new DailyTrigger((short)1) { Repetition = new RepetitionPattern(TimeSpan.FromMinutes(1), TimeSpan.FromDays(1)) });
          td.Actions.Add(new ExecAction(exeFilePath, $"{AppMode.service} {AppModeExtra.startup}"));
          td.Settings.ExecutionTimeLimit = TimeSpan.FromDays(180);
          task = ts.RootFolder.RegisterTaskDefinition(taskName, td);
        }
        else // delete-nothing
        {
          if (task is null)
            return true;
          ts.RootFolder.DeleteTask(taskName, false);
        }
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(TaskSchedulerHelper));
        return false;
      }

      return true;
    }
  }
}
