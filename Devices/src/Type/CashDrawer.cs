/*
 * Drives a cash drawer through one of four paths chosen by the configured driver type: an OPOS
 * CashDrawer service, raw bytes sent through WindowsDriver.PrintRaw, a pooled serial port, or a
 * parallel port output. Open, Close, CheckHealth and KickOut switch on devdrivertypeEnum and
 * delegate to the matching private method. CheckHealth and KickOut open the device first, and each
 * health check works by kicking the drawer. OPOS services are kept in a static dictionary keyed by
 * device name and serial ports in DeviceManager's pool, so objects for the same name or port share
 * one handle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using StandardDataDb.Entities;
using StandardPure;
using Microsoft.PointOfService;
using System.Threading;
using Devices.Driver;
using Devices.Port;
using System.Data;
using System.Printing;
using Krypton.Toolkit;
using StandardUtilities;

namespace Devices.Type {
  public class CashDrawer : DevConfs {
    /// <summary>
    /// Opened OPOS services keyed by devname and shared by all CashDrawer objects. An entry exists
    /// only after open, claim and enable have succeeded.
    /// </summary>
    static readonly Dictionary<string, Microsoft.PointOfService.CashDrawer> MyOposCashDrawers = new Dictionary<string, Microsoft.PointOfService.CashDrawer>();

    public CashDrawer() {
      devtype = (int)DevType.CashDrawer;
    }

    public CashDrawer(DevConfs dev) : base(dev, DevType.CashDrawer) {
    }

    #region Methods
    /// <summary>
    /// IsOpen guards against reopening. A driver type without a case leaves IsOpen unchanged and
    /// returns it.
    /// </summary>
    public override bool Open() {
      try {
        if (!IsOpen) {
          switch (devdrivertypeEnum) {
            case DevConfs.DevDriverType.OPOS: IsOpen = OpenOPOS(); break;
            case DevConfs.DevDriverType.Windows: IsOpen = OpenWindows(); break;
            case DevConfs.DevDriverType.Serial: IsOpen = OpenSerial(); break;
            case DevConfs.DevDriverType.PROTECH_PS3100: IsOpen = OpenPROTECH_PS3100(); break;//--MARKER Cash Drawer Protech ps3100
          }
        }

        return IsOpen;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    /// <summary>
    /// IsOpen is reset in finally, so the object counts as closed even when the driver close fails
    /// or the type is unknown, and a later Open tries again.
    /// </summary>
    public override bool Close() {
      try {
        switch (devdrivertypeEnum) {
          case DevConfs.DevDriverType.OPOS: return CloseOPOS();
          case DevConfs.DevDriverType.Windows: return CloseWindows();
          case DevConfs.DevDriverType.Serial: return CloseSerial();
          case DevConfs.DevDriverType.PROTECH_PS3100: return ClosePROTECH_PS3100();//--MARKER Cash Drawer Protech ps3100
          default: return false;
        }
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      } finally {
        IsOpen = false;
      }
    }

    /// <summary>
    /// A health check physically kicks the drawer on every driver path; a failed open returns false
    /// before any command is sent.
    /// </summary>
    public override bool CheckHealth(string extraMsg = null) {
      try {
        if (!Open()) return false;
        switch (devdrivertypeEnum) {
          case DevConfs.DevDriverType.OPOS: return CheckHealthOPOS();
          case DevConfs.DevDriverType.Windows: return CheckHealthWindows();
          case DevConfs.DevDriverType.Serial: return CheckHealthSerial();
          case DevConfs.DevDriverType.PROTECH_PS3100: return CheckHealthPROTECH_PS3100();//--MARKER Cash Drawer Protech ps3100
        }
        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    /// <summary>
    /// Returns true when the kick was sent or, for OPOS, when the drawer was already open; returns
    /// false on a failed open, an unknown driver type or an error.
    /// </summary>
    public bool KickOut() {
      try {
        if (!Open()) return false;
        switch (devdrivertypeEnum) {
          case DevConfs.DevDriverType.OPOS: return KickOutOPOS();
          case DevConfs.DevDriverType.Windows: return KickOutWindows();
          case DevConfs.DevDriverType.Serial: return KickOutSerial();
          case DevConfs.DevDriverType.PROTECH_PS3100: return KickOutPROTECH_PS3100();//--MARKER Cash Drawer Protech ps3100
        }
        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }
    #endregion //Methods

    #region Serial
    /// <summary>
    /// Creates the pooled port if needed and opens it unless another object already opened it. On
    /// failure the port is closed and removed from the pool, so the next Open builds a fresh one.
    /// </summary>
    private bool OpenSerial() {
      try {
        var serialPort = DeviceManager.MySerialPortGetOrCreate(this, true);
        if (serialPort == null) {
          return false;
        }
        if (serialPort.IsOpen) {
          return true;
        }

        serialPort.Open();
        return true;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        this.CloseSerial();
        return false;
      }
    }

    private bool CloseSerial() {
      try {
        // Passes false so closing never creates a port; returns false when none is pooled.
        var serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
        if (serialPort != null) {
          DeviceManager.MySerialPortClose(serialPort);
          return true;
        }
        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    private bool KickOutSerial() {
      try {
        // Writes KickCmd1 as a string through the port's own encoding. With no pooled port nothing
        // is sent and false is returned.
        var serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
        if (serialPort != null) {
          serialPort.Write(KickCmd1);
          return true;
        }
        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    private bool CheckHealthSerial() {
      return KickOutSerial();
    }
    #endregion //Serial

    #region OPOS
    /// <summary>
    /// Null means this device name has no opened service.
    /// </summary>
    private static Microsoft.PointOfService.CashDrawer GetMyOposCashDrawer(string devname) {
      if (!MyOposCashDrawers.TryGetValue(devname, out var cashDrawer)) return null;
      return cashDrawer;
    }

    /// <summary>
    /// Returns true at once if a service already exists for this name. Otherwise the service is
    /// created, opened, claimed with a 1000 ms timeout and enabled, and only then stored. If claim
    /// or enable throws, the inner handler closes the service and rethrows, and the outer handler's
    /// CloseOPOS finds no entry and returns false.
    /// </summary>
    private bool OpenOPOS() {
      try {
        if (OPOSDriver.Explorer == null) {
          return false;
        }

        var cashDrawer = GetMyOposCashDrawer(devname);
        if (cashDrawer != null) return true;

        var devInfo = OPOSDriver.GetDeviceInfo("CashDrawer", devname);
        if (devInfo == null) {
          return false;
        }
        cashDrawer = (Microsoft.PointOfService.CashDrawer)OPOSDriver.Explorer.CreateInstance(devInfo);

        cashDrawer.Open();
        try {
          cashDrawer.Claim(1000);
          cashDrawer.DeviceEnabled = true;
        } catch {
          try { cashDrawer.Close(); } catch { }
          throw;
        }
        MyOposCashDrawers[devname] = cashDrawer;

        return true;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        this.CloseOPOS();
        return false;
      }
    }

    /// <summary>
    /// Disables, releases and closes in the reverse order of opening. The entry is removed in
    /// finally, so a failed close still lets the next OpenOPOS build a new service.
    /// </summary>
    private bool CloseOPOS() {
      try {
        var cashDrawer = GetMyOposCashDrawer(devname);
        if (cashDrawer != null) {
          cashDrawer.DeviceEnabled = false;
          cashDrawer.Release();
          cashDrawer.Close();

          return true;
        }

        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      } finally {
        MyOposCashDrawers.Remove(devname);
      }
    }

    private bool KickOutOPOS() {
      try {
        var cashDrawer = GetMyOposCashDrawer(devname);
        if (cashDrawer != null) {
          // If reading DrawerOpened throws, opened stays false and the drawer is kicked anyway.
          var opened = false;
          try {
            opened = cashDrawer.DrawerOpened;
          } catch { }
          if (!opened)                      //Only tries to kick out if the drawer is not currently opened
            cashDrawer.OpenDrawer();

          return true;
        }

        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    private bool CheckHealthOPOS() {
      try {
        var cashDrawer = GetMyOposCashDrawer(devname);
        if (cashDrawer != null) {
          return this.KickOutOPOS();
        }

        return false;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }
    #endregion //OPOS

    #region PROTECH_PS3100
    /// <summary>
    /// The parallel port path holds no connection, so open and close only report success.
    /// </summary>
    public bool OpenPROTECH_PS3100() {
      return true;
    }

    public bool ClosePROTECH_PS3100() {
      return true;
    }

    public bool KickOutPROTECH_PS3100() {
      // Blocks for about 300 ms: 200 ms after the first write and 100 ms after the second.
      try {
        //--MARKER Cash Drawer Protech ps3100    /* V2.78.25   -  2015-11-17  --START -- PROTECH PS3100 CASH DRAWER CONTROL VIA THE PARALELL PORT - EXTERNAL ADD-ON REQUIRED OUR SIDE ... */
        PortInOut.Output("PROTECH_PS3100", 0);//ZERO the port
        System.Threading.Thread.Sleep(200);
        PortInOut.Output("PROTECH_PS3100", 2);//kick the drawer out
        System.Threading.Thread.Sleep(100);
        //--MARKER Cash Drawer Protech ps3100    /* V2.78.25   -  2015-11-17  --END -- PROTECH PS3100 CASH DRAWER CONTROL VIA THE PARALELL PORT - EXTERNAL ADD-ON REQUIRED OUR SIDE ... */

        return true;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    private bool CheckHealthPROTECH_PS3100() {
      return this.KickOutPROTECH_PS3100();
    }
    #endregion //PROTECH_PS3100

    #region Windows
    /// <summary>
    /// No handle is held on the Windows path; each kick passes its bytes to WindowsDriver.PrintRaw
    /// with devname.
    /// </summary>
    private bool OpenWindows() {
      return true;
    }

    private bool CloseWindows() {
      return true;
    }

    private bool KickOutWindows() {
      try {
        // Encoding.Default depends on the runtime and system, unlike the serial path, which writes
        // the string through SerialPort's own Encoding.
        byte[] rawBuffer = System.Text.Encoding.Default.GetBytes(KickCmd1);

        return WindowsDriver.PrintRaw(devname, rawBuffer);
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(CashDrawer));
        return false;
      }
    }

    private bool CheckHealthWindows() {
      return this.KickOutWindows();
    }
    #endregion //Windows
  }
}
