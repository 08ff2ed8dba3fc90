using System;
using System.IO;
using System.Linq;
using Devices.Driver;
using Devices.Type;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 005 Devices on the OPOS stand-ins (stubs/PointOfService), which write to files in
    /// POS_STANDIN_DIR, and on a serial port that does not exist.
    /// </summary>
    public class DevicesTests
    {
        /// <summary>
        /// One fixed directory under the system temp path, shared by all the tests in this class.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "pos-standin-tests");

        static DevicesTests()
        {
            Environment.SetEnvironmentVariable("POS_STANDIN_DIR", Dir);
            OPOSDriver.Inititalize(null, false);
        }

        /// <summary>
        /// Returns null when the device wrote nothing, and deletes the file so the next check sees
        /// only new output.
        /// </summary>
        static string ReadAndClear(string device)
        {
            string path = Path.Combine(Dir, device + ".txt");
            string text = File.Exists(path) ? File.ReadAllText(path) : null;
            File.Delete(path);
            return text;
        }

        [Fact]
        public void A_receipt_sent_to_the_OPOS_printer_comes_out_with_its_lines_and_the_cut()
        {
            var printer = new Printer(new DevConfs(null, DevConfs.DevType.Printer, DevConfs.DevDriverType.OPOS, "PosPrinter stand-in"));
            // Clears output left by an earlier run, so the comparison below sees only this
            // receipt.
            ReadAndClear(printer.devname);
            string receipt = Print2String.GenText("RECEIPT #42\n", printer.SupportedLType, LAlign.center, LFontSize.width_height_x2, true)
                + Print2String.GenText("2x Coffee        5.00\n", printer.SupportedLType)
                + Print2String.GenText("TOTAL           5.00\n", printer.SupportedLType, LAlign.right);

            Assert.True(printer.PrintOut(receipt, false));
            Assert.Equal(receipt + "\x1B|fP", ReadAndClear(printer.devname));
            Assert.True(printer.Close());
        }

        [Fact]
        public void The_cash_drawer_opens_on_each_kick_and_a_drawer_without_a_port_does_not()
        {
            var drawer = new CashDrawer(new DevConfs(null, DevConfs.DevType.CashDrawer, DevConfs.DevDriverType.OPOS, "CashDrawer stand-in"));
            ReadAndClear(drawer.devname);
            Assert.True(drawer.KickOut());
            Assert.True(drawer.KickOut());
            // Each KickOut adds one "drawer opened" line, so two kicks must give exactly 2.
            Assert.Equal(2, ReadAndClear(drawer.devname).Split('\n').Count(l => l.StartsWith("drawer opened")));
            drawer.Close();

            // The port does not exist, so KickOut has to report failure rather than throw.
            var serialDrawer = new CashDrawer(new DevConfs(null, DevConfs.DevType.CashDrawer, DevConfs.DevDriverType.Serial, "drawer") { portname = "/dev/ttyNONE0" });
            Assert.False(serialDrawer.KickOut());
        }

        [Fact]
        public void The_line_display_shows_the_text_it_is_given()
        {
            var display = new LineDisplay(new DevConfs(null, DevConfs.DevType.LineDisplay, DevConfs.DevDriverType.OPOS, "LineDisplay stand-in"));
            Assert.True(display.WriteText("TOTAL:         12.50"));
            Assert.Equal("TOTAL:         12.50", ReadAndClear(display.devname));
            display.Close();
        }
    }
}
