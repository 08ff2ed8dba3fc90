using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.PointOfService;
using StandardDataDb.Entities;
using StandardDataDb.Provider;

namespace Devices.Driver
{
    /// <summary>
    /// The POS for .NET (OPOS) layer: one explorer for the till, through which the OPOS printers,
    /// cash drawers and line displays are found and created.
    /// </summary>
    public static class OPOSDriver
    {
        /// <summary>
        /// Null until Inititalize runs; the device types then treat OPOS as unavailable.
        /// </summary>
        public static PosExplorer Explorer = null;

        /// <summary>
        /// The OPOS device categories the till drives, with the device type each is stored as.
        /// </summary>
        private static readonly Dictionary<string, DevConfs.DevType> DeviceTypes = new Dictionary<string, DevConfs.DevType>
        {
            { "PosPrinter", DevConfs.DevType.Printer },
            { "CashDrawer", DevConfs.DevType.CashDrawer },
            { "LineDisplay", DevConfs.DevType.LineDisplay },
        };

        /// <summary>
        /// Creates the explorer, whose events are raised on synObj's thread; an existing explorer is
        /// kept unless forceNew is set.
        /// </summary>
        public static void Inititalize(ISynchronizeInvoke synObj, bool forceNew)
        {
            if (Explorer == null || forceNew)
            {
                Explorer = synObj == null ? new PosExplorer() : new PosExplorer(synObj);
            }
        }

        /// <summary>
        /// The OPOS devices found on this machine, as device configurations of the current cash
        /// register; empty when the explorer is not initialised.
        /// </summary>
        public static IList<DevConfs> ListAllDevices()
        {
            var devices = new List<DevConfs>();
            if (Explorer == null)
            {
                return devices;
            }

            foreach (var deviceType in DeviceTypes)
            {
                foreach (DeviceInfo deviceInfo in Explorer.GetDevices(deviceType.Key))
                {
                    devices.Add(new DevConfs(DbVars.cashregister, deviceType.Value, DevConfs.DevDriverType.OPOS, deviceInfo.ServiceObjectName));
                }
            }

            return devices;
        }

        /// <summary>
        /// The device of the given OPOS category whose service object name is devname, or null.
        /// </summary>
        public static DeviceInfo GetDeviceInfo(string type, string devname)
        {
            return Explorer?.GetDevices(type).Cast<DeviceInfo>().FirstOrDefault(d => d.ServiceObjectName == devname);
        }
    }
}
