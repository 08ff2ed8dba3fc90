using System.Runtime.InteropServices;

namespace Devices.Port
{
    /// <summary>
    /// Direct output to the data pins of the parallel port (LPT1) through the inpout32 driver, for
    /// devices wired to it instead of to a printer.
    /// </summary>
    public static class PortInOut
    {
        private const short LptDataPort = 0x378;

        [DllImport("inpout32.dll")]
        private static extern void Out32(short portAddress, short data);

        /// <summary>
        /// Writes value to the data pins; device only names the device that is driven.
        /// </summary>
        public static void Output(string device, int value)
        {
            Out32(LptDataPort, (short)value);
        }
    }
}
