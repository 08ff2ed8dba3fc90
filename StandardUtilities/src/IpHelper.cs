using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace StandardUtilities
{
    /// <summary>
    /// Name and addresses of this machine.
    /// </summary>
    public static class IpHelper
    {
        public static string GetHostName()
        {
            try
            {
                return Dns.GetHostName();
            }
            catch
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// The IPv4 addresses of the network interfaces that are up (loopback left out),
        /// separated by ", " or, with lineBreak, one per line; twoLines keeps the first two.
        /// </summary>
        public static string GetLocalIPsAsString(bool twoLines = false, bool lineBreak = false)
        {
            try
            {
                var ips = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address)
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
                    .Select(a => a.ToString())
                    .Distinct()
                    .ToList();
                if (twoLines) { ips = ips.Take(2).ToList(); }
                return string.Join(lineBreak ? Environment.NewLine : ", ", ips);
            }
            catch
            {
                return null;
            }
        }
    }
}
