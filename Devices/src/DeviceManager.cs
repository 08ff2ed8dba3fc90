/*
 * Keeps one process-wide set of point-of-sale devices, built from the stored device configurations
 * of the current cash register. Inititalize hooks logotype reloads, starts the OPOS driver and
 * calls ReloadDevices. ReloadDevices can first write the OPOS and Windows device lists into the
 * database. It then compares a version value of the device tables with the one last applied, and
 * when they differ or an update is forced it closes every held device and recreates them through
 * SetMainDevices. Group printers reuse the receipt and invoice printer objects through
 * GetExistingPrinter, and serial ports are pooled by port name. Failures are traced and reported
 * as a message string or false instead of being thrown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Devices.Type;
using System.IO.Ports;

namespace Devices {
  /// <summary>
  /// All members are static, so the held devices and the pools are shared by the whole process and
  /// are replaced in place by reload and close.
  /// </summary>
  public class DeviceManager {
    #region Static Fields
    /// <summary>
    /// Null means that no device is configured for that role or that the devices are closed;
    /// SetMainDevices assigns these and CloseMainDevices closes and nulls each one.
    /// </summary>
    public static Printer MyReceiptPrinter = null;
    public static CashDrawer MyCashDrawerA = null;
    public static CashDrawer MyCashDrawerB = null;
    public static CashDrawer MyCashDrawerC = null;
    public static CashDrawer MyCashDrawerD = null;
    public static LineDisplay MyLineDisplay = null;
    public static Eft MyEft = null;
    public static Scale MyScale = null;
    public static FingerprintReader MyFingerprintReader = null;
    public static SecondaryDisplay MySecondaryDisplay = null;
    public static Printer MyInvoicePrinter = null;

    /// <summary>
    /// Printers per device group. A group's list can hold the very object stored in
    /// MyReceiptPrinter or MyInvoicePrinter, because SetMainDevices looks those up first.
    /// </summary>
    public static readonly Dictionary<DevGroups, List<Printer>> MyDevGroups = new Dictionary<DevGroups, List<Printer>>();
    /// <summary>
    /// Pooled SerialPort objects keyed by port name. MySerialPortGetOrCreate fills it,
    /// MySerialPortClose removes single entries and CloseMainDevices empties it.
    /// </summary>
    static readonly Dictionary<string, SerialPort> MySerialPorts = new Dictionary<string, SerialPort>();
    #endregion //Static Fields

    #region Static Properties
    /// <summary>
    /// Table names whose version is read to detect device changes; Union drops names present in
    /// both lists.
    /// </summary>
    public static string[] VidTableNamesDev = DevConfs.VidTableNames.Union(DevGroups.VidTableNames).ToArray();
    /// <summary>
    /// LastDevRemoteVid holds the newest version read from the database, and LastSetMainDevicesVid
    /// holds the version the held devices were built from; ReloadDevices rebuilds only when these
    /// differ or a rebuild is forced.
    /// </summary>
    public static CacheVid LastDevRemoteVid = new CacheVid(-255);
    static CacheVid LastSetMainDevicesVid = new CacheVid(-65535);
    #endregion //Static Properties

    #region Static Methods
    /// <summary>
    /// Reads the current version of the device tables, updates LastDevRemoteVid with it and the
    /// current configuration id, and returns what Update gives back.
    /// </summary>
    public static CacheVid RefreshDevRemoteVid(DbScope dbScope) => LastDevRemoteVid.Update(DbFactory.GetTableVid(dbScope, VidTableNamesDev), DbVars.CurrentCfgId);

    /// <summary>
    /// Checks the receipt printer, then the invoice printer, then every group list in dictionary
    /// order, and returns the first Printer with this configuration id, or null if none matches.
    /// </summary>
    public static Printer GetExistingPrinter(System.Guid devConfId) {
      if(MyReceiptPrinter      != null
      && MyReceiptPrinter.id   == devConfId) return MyReceiptPrinter;
      if(MyInvoicePrinter      != null
      && MyInvoicePrinter.id   == devConfId) return MyInvoicePrinter;

      return DeviceManager.MyDevGroups.Keys.SelectMany(g => DeviceManager.MyDevGroups[g])
      .FirstOrDefault(p => p.id == devConfId);
    }

    /// <summary>
    /// For printers with getExistingPrinter true, asking for the receipt printer's id returns
    /// MyReceiptPrinter itself instead of a second object for the same device. A type without a
    /// case gives null.
    /// </summary>
    public static DevConfs CreateDeviceByType(DevConfs.DevType deviceType, DevConfs ent, bool getExistingPrinter = true) {
      DevConfs result = null;

      switch (deviceType) {
        case DevConfs.DevType.Printer:
          result = getExistingPrinter
          ? DeviceManager.GetExistingPrinter(ent.id) ?? new Printer(ent)
          : new Printer(ent)
          ;
          break;
        case DevConfs.DevType.LineDisplay: result = new LineDisplay(ent); break;
        case DevConfs.DevType.CashDrawer: result = new CashDrawer(ent); break;
        case DevConfs.DevType.Scale: result = new Scale(ent); break;
        case DevConfs.DevType.FingerprintReader: result = new FingerprintReader(ent); break;
        case DevConfs.DevType.Eft: result = new Eft(ent); break;
        case DevConfs.DevType.SecondaryDisplay: result = new SecondaryDisplay(ent); break;
      }

      return result;
    }

    /// <summary>
    /// The event is subscribed first so that later settings changes reload the logotypes.
    /// ReloadDevices runs with syncLocalToDb true, so local devices are written to the database and
    /// the rebuild is forced. Returns false after tracing if any step throws.
    /// </summary>
    public static bool Inititalize(ISynchronizeInvoke synObj) {
      try {
        StandardDataDb.Entities.AppSetts.OnAfterApplyPreCacheEvent += LogotypeHelper.ReloadLogotypes;
        Driver.OPOSDriver.Inititalize(synObj, false);
        ReloadDevices(null, true, null);
        LogotypeHelper.ReloadLogotypes();
        return true;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return false;
      }
    }

    /// <summary>
    /// Returns null on success or when no cash register is set, and an error message otherwise.
    /// With remoteVid null the version is read here and the rebuild is forced; a supplied version
    /// causes a rebuild only when it differs from LastSetMainDevicesVid.
    /// </summary>
    public static string ReloadDevices(DbScope dbScope, bool syncLocalToDb, CacheVid remoteVid) {
      try {
        if (DbVars.cashregister == null) {
          return null;
        }

        if (syncLocalToDb) {
          var msg = SyncLocalToDatabase(dbScope);
          if (msg != null) return msg;

          remoteVid = null;//Forcing update
        }

        var forcingUpdate = remoteVid == null;
        if (remoteVid == null) {
          remoteVid = RefreshDevRemoteVid(dbScope);//If no remote check is specified, checks for it now
        }
        // Example: two calls with the same non-null remoteVid rebuild only on the first call.
        // LastSetMainDevicesVid is updated only after SetMainDevices succeeds, so a failed rebuild
        // keeps the old version and the next call tries again.
        if (forcingUpdate || LastSetMainDevicesVid.NotEq(remoteVid)) {
          // Closing first empties MyDevGroups and the serial port pool, which SetMainDevices then
          // fills again from scratch.
          if (!CloseMainDevices()) return "Could not close the current devices.";

          var msg = SetMainDevices(dbScope);
          if (msg != null) return msg;

          LastSetMainDevicesVid.Update(remoteVid);
        }

        return null;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return exc.ToString();
      }
    }

    /// <summary>
    /// Passes the device lists reported by the OPOS and Windows drivers to DevConfs.SynchronizeToDB
    /// for the current cash register. Returns null on success or when no cash register is set, and
    /// the exception text otherwise.
    /// </summary>
    private static string SyncLocalToDatabase(DbScope dbScope) {
      try {
        var cashRegister = DbVars.cashregister;
        if (cashRegister == null) {
          return null;
        }

        var opos = Driver.OPOSDriver.ListAllDevices();
        var windowsPrinter = Driver.WindowsDriver.ListAllDevices();

        DevConfs.SynchronizeToDB(dbScope, DevConfs.DevDriverType.OPOS, cashRegister, opos);
        DevConfs.SynchronizeToDB(dbScope, DevConfs.DevDriverType.Windows, cashRegister, windowsPrinter);

      return null;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return exc.ToString();
      }
    }

    /// <summary>
    /// Takes the first configured entry for each role. The receipt printer, the fingerprint reader
    /// and the group printers load in every mode; the cash drawers, line display, EFT, scale,
    /// secondary display and invoice printer load only in terminal mode.
    /// </summary>
    private static string SetMainDevices(DbScope dbScope) {
      try {
        var devConfs = DevConfs.ListConfigured(dbScope, DbVars.cashregister, AppSetts.FingerprintReaderUseFirst);

        //Loads per application targetEnums
        if (devConfs != null) {
          var receiptPrinter = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.ReceiptPrinter);
          if (receiptPrinter != null) MyReceiptPrinter = new Printer(receiptPrinter);

          //Terminal only
          if (ArgsHelper.IsMode_Terminal) {
            var CashDrawerA = devConfs.FirstOrDefault(d => d.apptarget2Enum == DevConfs.DevAppTarget2.CashDrawerA);
            if (CashDrawerA != null) MyCashDrawerA = new CashDrawer(CashDrawerA);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var CashDrawerB = devConfs.FirstOrDefault(d => d.apptarget2Enum == DevConfs.DevAppTarget2.CashDrawerB);
            if (CashDrawerB != null) MyCashDrawerB = new CashDrawer(CashDrawerB);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var CashDrawerC = devConfs.FirstOrDefault(d => d.apptarget2Enum == DevConfs.DevAppTarget2.CashDrawerC);
            if (CashDrawerC != null) MyCashDrawerC = new CashDrawer(CashDrawerC);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var CashDrawerD = devConfs.FirstOrDefault(d => d.apptarget2Enum == DevConfs.DevAppTarget2.CashDrawerD);
            if (CashDrawerD != null) MyCashDrawerD = new CashDrawer(CashDrawerD);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var lineDisplay = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.LineDisplay);
            if (lineDisplay != null) MyLineDisplay = new LineDisplay(lineDisplay);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var eft = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.Eft);
            if (eft != null) MyEft = new Eft(eft);
          }
          if (ArgsHelper.IsMode_Terminal) {
            var scale = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.Scale);
            if (scale != null) MyScale = new Scale(scale);
          }
          {
            // The fingerprint reader is chosen by device type rather than by role, and its
            // fingerprint cache is reloaded only when one is found.
            var fingerprintReader = devConfs.FirstOrDefault(d => d.devtypeEnum == DevConfs.DevType.FingerprintReader);
            if (fingerprintReader != null){
              MyFingerprintReader = new FingerprintReader(fingerprintReader);
              DbFingerprint.ReloadFingerCache(dbScope, null, true);
            }
          }

          if (ArgsHelper.IsMode_Terminal) {
            var CrSecondDisplay = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.SecondaryDisplay);
            if (CrSecondDisplay != null) MySecondaryDisplay = new SecondaryDisplay(CrSecondDisplay);
          }
          if (ArgsHelper.IsMode_Terminal) {
            // Both single printers are set before the groups load below, so group entries with the
            // same id reuse these objects.
            var Invoice = devConfs.FirstOrDefault(d => d.apptarget1Enum == DevConfs.DevAppTarget1.InvoicePrinter);
            if (Invoice != null) MyInvoicePrinter = new Printer(Invoice);
          }
        }

        //Load DevConfGroups, with their printer links that CrDevConfs reads
        var devGroups = DevGroups.List(dbScope, Egr.All);
        // TryGetValue keeps one list per group key; during a reload CloseMainDevices has already
        // emptied the dictionary, so every list starts empty.
        if (devGroups != null) {
          foreach (var group in devGroups) {
            if (!DeviceManager.MyDevGroups.TryGetValue(group, out var printers)) {
              printers = new List<Printer>();
              DeviceManager.MyDevGroups.Add(group, printers);
            }

            foreach (var printerDevConf in group.CrDevConfs) {
              var printer = DeviceManager.GetExistingPrinter(printerDevConf.id) ?? new Printer(printerDevConf);//Prevents two printers with different driver for the same printer, like OPOS.Star SP742 and Printer library.SP742
              DeviceManager.MyDevGroups[group].Add(printer);
            }
          }
        }

        return null;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return exc.ToString();
      }
    }

    /// <summary>
    /// Closes and nulls each held device, then closes every group printer, then clears the group
    /// and serial port pools. If any Close throws, the devices after it stay as they are and false
    /// is returned.
    /// </summary>
    public static bool CloseMainDevices() {
      try {
        if (MyReceiptPrinter != null) {
          MyReceiptPrinter.Close();
          MyReceiptPrinter = null;
        }
        if (MyCashDrawerA != null) {
          MyCashDrawerA.Close();
          MyCashDrawerA = null;
        }
        if (MyCashDrawerB != null) {
          MyCashDrawerB.Close();
          MyCashDrawerB = null;
        }
        if (MyCashDrawerC != null) {
          MyCashDrawerC.Close();
          MyCashDrawerC = null;
        }
        if (MyCashDrawerD != null) {
          MyCashDrawerD.Close();
          MyCashDrawerD = null;
        }
        if (MyLineDisplay != null) {
          MyLineDisplay.Close();
          MyLineDisplay = null;
        }
        if (MyEft != null) {
          MyEft.Close();
          MyEft = null;
        }
        if (MyScale != null) {
          MyScale.Close();
          MyScale = null;
        }
        if (MyFingerprintReader != null) {
          MyFingerprintReader.Close();
          MyFingerprintReader = null;
        }
        if (MySecondaryDisplay != null) {
          MySecondaryDisplay.Close();
          MySecondaryDisplay = null;
        }
        if (MyInvoicePrinter != null) {
          MyInvoicePrinter.Close();
          MyInvoicePrinter = null;
        }

        //Close DevConfGroups
        if (MyDevGroups != null) {
          foreach (var printer in MyDevGroups.Values.SelectMany(ps => ps)) {
            printer.Close();
          }
          MyDevGroups.Clear();
        }

        // Clear only drops the pooled ports from the dictionary; closing them is done by device
        // Close methods such as CashDrawer's serial close.
        MySerialPorts.Clear();

        return true;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return false;
      }
    }

    /// <summary>
    /// Returns the pooled port for devConf.portname. With createPort true, a missing port is built
    /// from the configuration's baud rate, parity, data bits and stop bits and then stored; with
    /// false, a missing port yields null. The port is not opened here, and two configurations
    /// naming the same port get the same object whatever their other settings.
    /// </summary>
    public static SerialPort MySerialPortGetOrCreate(DevConfs devConf, bool createPort) {
      try {
        if (!MySerialPorts.TryGetValue(devConf.portname, out SerialPort serialPort) && createPort) {
          serialPort = new SerialPort(
          devConf.portname,
          devConf.baudrate,
          (Parity)devConf.parity,
          devConf.databits,
          (StopBits)devConf.stopbits
          );
          MySerialPorts[devConf.portname] = serialPort;
        }

        return serialPort;
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
        return null;
      }
    }

    /// <summary>
    /// Closes the port if it is open. The finally block removes it from the pool by PortName even
    /// when Close throws, so the next create builds a new port.
    /// </summary>
    public static void MySerialPortClose(SerialPort serialPort) {
      if (serialPort == null) return;

      try {
        if (serialPort.IsOpen) serialPort.Close();
      } catch (System.Exception exc) {
        TraceHelper.Ex(exc, typeof(DeviceManager));
      } finally {
        MySerialPorts.Remove(serialPort.PortName);
      }
    }
    #endregion //Static Methods
  }
}
