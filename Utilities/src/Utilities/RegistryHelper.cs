/*
 * Adds or removes a value under the machine-wide Run key so the executable starts in service
 * startup mode. Both methods log failures and return false instead of throwing.
 */
using System;
using Microsoft.Win32;
using StandardPure;
using StandardUtilities;

namespace Utilities
{
  public static class RegistryHelper
  {
    /// <summary> Service apps do not run when a user is logged in, so they need to be registered to HKLM </summary>
    /// <see cref="https://support.microsoft.com/en-us/help/2823237/registry-locations-that-autorun-programs-through-a-run-key-or-a-runoncetype-key-when-you-log-on" />
    private const string StartupRegistryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

    public static bool SetServiceApp_Startup(string exeFilePath, string registryKeyName)
    {
      try
      {
        // The path is quoted so a path with spaces stays one token, followed by the service and
        // startup mode arguments.
        var command = $@"""{exeFilePath}"" {ArgsHelper.AppMode.service} {ArgsHelper.AppModeExtra.startup}";
        // CreateSubKey opens the key, or creates it if absent, for writing. Writing under HKLM
        // needs administrator rights; otherwise the exception is caught and false is returned.
        RegistryKey? key = Registry.LocalMachine.CreateSubKey(StartupRegistryPath, true);
        key.SetValue(registryKeyName, command);
        return true;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(RegistryHelper));
        return false;
      }
    }

    public static bool DeleteServiceApp_Startup(string registryKeyName)
    {
      try
      {
        RegistryKey? key = Registry.LocalMachine.OpenSubKey(StartupRegistryPath, true);
        // If the Run key is missing, nothing is deleted and true is still returned. A missing
        // value makes DeleteValue throw, which gives false.
        key?.DeleteValue(registryKeyName);
        return true;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(RegistryHelper));
        return false;
      }
    }
  }
}
