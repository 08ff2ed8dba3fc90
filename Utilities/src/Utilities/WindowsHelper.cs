/*
 * Checks administrator membership and turns off Windows error dialogs for crashes and critical
 * errors. FixAppHasStoppedWorking goes through SetErrorModeWrapper, which picks the per-thread API
 * or the process-wide one by OS version.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using StandardPure;

namespace Utilities
{
  public class WindowsHelper
  {
    // https://stackoverflow.com/a/44523593
    private static readonly Version ThreadErrorModeMinOsVersion = new Version(6, 1, 7600);

    [DllImport("Kernel32.dll")]
    private static extern uint SetErrorMode(
      uint mode);

    [DllImport("Kernel32.dll", SetLastError = true)]
    private static extern bool SetThreadErrorMode(
      uint newMode,
      out uint oldMode);

    public static bool IsUserAdministrator()
    {
      try
      {
        // Tests the current process identity against the built-in Administrators role. Under UAC
        // an unelevated process reports false even for an administrator account.
        return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
      catch (Exception)
      {
        return false;
      }
    }

    public static bool FixAppHasStoppedWorking()
    {
      try
      {
        // The combined flags (0x0003) suppress the critical-error and crash dialogs. The previous
        // mode is discarded.
        SetErrorModeWrapper(ErrorModes.SEM_FAILCRITICALERRORS | ErrorModes.SEM_NOGPFAULTERRORBOX, out _);
        return true;
      }
      catch (Exception ex)
      {
        TraceHelper.Ex(ex, typeof(WindowsHelper));
        return false;
      }
    }

    private static void SetErrorModeWrapper(ErrorModes mode, out uint oldMode)
    {
      // On this path a false return turns the last Win32 error into a Win32Exception, which the
      // caller catches. SetErrorMode returns the previous mode directly.
      if (Environment.OSVersion.Version >= ThreadErrorModeMinOsVersion)
      {
        if (!SetThreadErrorMode((uint)mode, out oldMode))
          throw new Win32Exception();
      }
      else
      {
        oldMode = SetErrorMode((uint)mode);
      }
    }

    [Flags]
    private enum ErrorModes : uint
    {
      SYSTEM_DEFAULT = 0x0,
      SEM_FAILCRITICALERRORS = 0x0001,
      /// <summary>
      ///   From MSDN: Enables the calling process to handle alignment faults on architectures with such a facility.
      ///   On architectures where unaligned memory access is not supported it should not be used.
      /// </summary>
      SEM_NOALIGNMENTFAULTEXCEPT = 0x0004,
      SEM_NOGPFAULTERRORBOX = 0x0002,
      SEM_NOOPENFILEERRORBOX = 0x8000
    }
  }
}
