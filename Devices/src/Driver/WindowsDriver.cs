/*
 * Lists the printers installed in Windows and sends byte buffers to one of them through winspool
 * functions declared by P/Invoke. PrintRaw keeps the spooler's order: open the printer, start the
 * document, start the page, write, end the page, end the document, close. Each end call runs only
 * when its matching start call succeeded, and the handle is always closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using StandardDataDb.Entities;
using StandardDataDb.Provider;

namespace Devices.Driver
{
    /// <summary>
    /// Printers installed in Windows, written to raw (ESC/POS bytes pass the driver untouched)
    /// through the spooler API.
    /// </summary>
    public static class WindowsDriver
    {
        /// <summary>
        /// Sequential layout with Unicode strings matches the level-1 document info that
        /// StartDocPrinter reads, so the field order must stay as it is.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            /// <summary>
            /// Left null, so the job goes to the printer's port rather than to a file.
            /// </summary>
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// The printers installed on this machine, as device configurations of the current cash
        /// register.
        /// </summary>
        public static IList<DevConfs> ListAllDevices()
        {
            var devices = new List<DevConfs>();
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                // Each name stored here is the one that PrintRaw later passes to OpenPrinter.
                devices.Add(new DevConfs(DbVars.cashregister, DevConfs.DevType.Printer, DevConfs.DevDriverType.Windows, printerName));
            }

            return devices;
        }

        /// <summary>
        /// Sends the bytes as one raw document to the printer queue; true when all of them were
        /// written.
        /// </summary>
        public static bool PrintRaw(string printerName, byte[] bytes)
        {
            // When the open fails there is no handle, so the method returns before the try whose
            // finally would close it.
            if (!OpenPrinter(printerName, out IntPtr hPrinter, IntPtr.Zero))
            {
                return false;
            }

            // written stays 0 when the document or page cannot start, so the result is false
            // unless bytes is empty; with zero bytes, 0 == 0 returns true.
            int written = 0;
            try
            {
                if (StartDocPrinter(hPrinter, 1, new DOCINFO { pDocName = "RAW document", pDataType = "RAW" }))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        // The return value is ignored, and written alone decides the result: 120
                        // of 200 bytes written returns false.
                        WritePrinter(hPrinter, bytes, bytes.Length, out written);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
            }
            finally
            {
                // Runs even when a step throws; for example, a null bytes throws at bytes.Length,
                // skipping the end calls, but the handle is still closed.
                ClosePrinter(hPrinter);
            }

            return written == bytes.Length;
        }
    }
}
