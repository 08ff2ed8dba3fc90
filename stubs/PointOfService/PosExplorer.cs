// Stand-in for Microsoft.PointOfService (POS for .NET): the explorer that lists the point-of-sale
// devices and creates them. It knows one device of each kind the till drives (a receipt printer, a
// cash drawer, a line display), all of them stand-ins that work on files in StandInDir.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Microsoft.PointOfService
{
  public class DeviceInfo
  {
    public string Type { get; }
    public string ServiceObjectName { get; }

    public DeviceInfo(string type, string serviceObjectName)
    {
      Type = type;
      ServiceObjectName = serviceObjectName;
    }
  }

  public class DeviceCollection : List<DeviceInfo>
  {
    public DeviceCollection(IEnumerable<DeviceInfo> devices) : base(devices) { }
  }

  public class PosExplorer
  {
    /// <summary> Folder of the devices' files: POS_STANDIN_DIR, else pos-standin in the temp folder. </summary>
    public static string StandInDir => Environment.GetEnvironmentVariable("POS_STANDIN_DIR") ?? Path.Combine(Path.GetTempPath(), "pos-standin");

    private static readonly DeviceInfo[] Known =
    {
      new DeviceInfo("PosPrinter", "PosPrinter stand-in"),
      new DeviceInfo("CashDrawer", "CashDrawer stand-in"),
      new DeviceInfo("LineDisplay", "LineDisplay stand-in"),
    };

    public ISynchronizeInvoke SynchronizingObject { get; }

    public PosExplorer() { }

    public PosExplorer(ISynchronizeInvoke synchronizingObject)
    {
      SynchronizingObject = synchronizingObject;
    }

    public DeviceCollection GetDevices() => new DeviceCollection(Known);

    public DeviceCollection GetDevices(string type) => new DeviceCollection(Known.Where(d => d.Type == type));

    public PosDevice CreateInstance(DeviceInfo device)
    {
      switch (device.Type)
      {
        case "PosPrinter": return new PosPrinter(device);
        case "CashDrawer": return new CashDrawer(device);
        case "LineDisplay": return new LineDisplay(device);
        default: throw new PosControlException("No service object for " + device.Type, ErrorCode.NoService);
      }
    }
  }
}
