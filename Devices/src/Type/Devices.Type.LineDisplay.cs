/*
 * Drives a customer line display of 20 columns through either a serial port or an OPOS
 * (Microsoft.PointOfService) device, picking the path on every call from devdrivertypeEnum. The
 * public Open, Close, CheckHealth and WriteText methods hand off to private Serial or OPOS
 * helpers, and CheckHealth and WriteText call Open first, which does work only while IsOpen is
 * false. Opened OPOS devices live in a static dictionary keyed by devname, while serial ports come
 * from DeviceManager. WriteReceipt builds a total line and at most one detail line. The static
 * PrintReceipt can also start a shared timer whose ticks switch between the configured blink text
 * and the last receipt.
 */
using System;
using System.IO.Ports;
using Microsoft.PointOfService;
using Devices.Driver;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Collections.Generic;
using System.Text;

namespace Devices.Type
{
    public class LineDisplay : StandardDataDb.Entities.DevConfs
    {
        /// <summary>
        /// Width used for the WriteReceipt layouts. Halving gives a 10 + 10 split, and the
        /// two-thirds split gives 12 + 8, because 20 / 3 is 6 in integer math and 6 * 2 is 12.
        /// </summary>
        public const int ColumnsQty = 20;
        public const int RowsQty = 2;

        /// <summary>
        /// Gets the port with the create flag set. A port that is already open returns true without
        /// resending the start-up strings. A fresh port is opened and sent those strings, including
        /// the code-page command from settings.
        /// </summary>
        private bool OpenSerial()
        {
            try
            {
                SerialPort serialPort = DeviceManager.MySerialPortGetOrCreate(this, true);
                if (serialPort == null)
                {
                    return false;
                }
                else if (serialPort.IsOpen)
                {
                    return true;
                }
                serialPort.Open();
                serialPort.Write("\u001B@");
                serialPort.Write(AppSetts.ReceiptPrinterCodePageEscCmd);
                serialPort.Write("\u000C");

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including Open or Write throwing, is logged and the port is closed,
                // so a half-opened port is not left behind.
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                CloseSerial();
                return false;
            }
        }
        /// <summary>
        /// Passes false to MySerialPortGetOrCreate, so closing does not create a port just to close
        /// it. Returns false when no port is known.
        /// </summary>
        private bool CloseSerial()
        {
            try
            {
                SerialPort serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (serialPort != null)
                {
                    DeviceManager.MySerialPortClose(serialPort);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }
        /// <summary>
        /// Does not open the port itself and depends on Open having succeeded. A null port returns
        /// false.
        /// </summary>
        private bool WriteTextSerial(string text)
        {
            try
            {
                SerialPort serialPort = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (serialPort == null)
                {
                    return false;
                }

                // Sent before every write, so null or empty text sends only this control string.
                serialPort.Write("\u000C");
                if (!string.IsNullOrEmpty(text))
                {
                    // Text is encoded with the code page number from
                    // AppSetts.ReceiptPrinterCodePage, the same setting whose escape command
                    // OpenSerial sent. No line breaks are added, and the string is sent exactly as
                    // given.
                    var bytes = Encoding.GetEncoding((int)AppSetts.ReceiptPrinterCodePage).GetBytes(text);
                    serialPort.Write(bytes, 0, bytes.Length);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }
        private bool CheckHealthSerial()
        {
            try
            {
                // The health text is the short app name and the clock time, for example the name
                // followed by " 14:05:09". Health means only that the write succeeded.
                string value = string.Format("{0} {1:HH:mm:ss}", AppHelper.APPNAME_SHORT, ClockHelper.Clock);
                bool ok = WriteTextSerial(value);
                return ok;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }

        /// <summary>
        /// Returns null for a name that is not cached. Dictionary.TryGetValue throws on a null key,
        /// and the callers' catch blocks handle that.
        /// </summary>
        private static Microsoft.PointOfService.LineDisplay GetMyOposLineDisplay(string devname)
        {
            Microsoft.PointOfService.LineDisplay oposLineDisplay;
            if (!MyOposLineDisplays.TryGetValue(devname, out oposLineDisplay))
            {
                return null;
            }
            return oposLineDisplay;
        }
        /// <summary>
        /// Reuses a cached device under devname if there is one. Otherwise it creates one from the
        /// OPOS device info, then opens it, claims it with a 1000 ms timeout, enables it, clears
        /// it, and caches it.
        /// </summary>
        private bool OpenOPOS()
        {
            bool ok;
            Microsoft.PointOfService.LineDisplay oposLineDisplay = null;
            try
            {
                // With no OPOS explorer available, nothing can be created, so this reports
                // failure.
                if (OPOSDriver.Explorer == null)
                {
                    return false;
                }

                oposLineDisplay = GetMyOposLineDisplay(devname);
                if (oposLineDisplay != null)
                {
                    return true;
                }

                var deviceInfo = OPOSDriver.GetDeviceInfo("LineDisplay", devname);
                if (deviceInfo == null)
                {
                    return false;
                }

                oposLineDisplay = (Microsoft.PointOfService.LineDisplay)OPOSDriver.Explorer.CreateInstance(deviceInfo);
                oposLineDisplay.Open();
                oposLineDisplay.Claim(1000);
                // Power notification is optional, and its exceptions are swallowed, so a device
                // that rejects it still opens.
                try
                {
                    if (oposLineDisplay.CapPowerReporting != PowerReporting.None)
                    {
                        oposLineDisplay.PowerNotify = PowerNotification.Enabled;
                    }
                }
                catch
                {
                }
                oposLineDisplay.DeviceEnabled = true;
                oposLineDisplay.ClearText();
                // The device is cached only after every step has succeeded, so the cache holds
                // only fully enabled devices.
                MyOposLineDisplays[devname] = oposLineDisplay;

                ok = true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                // An instance created here but not yet cached is shut down step by step. Each step
                // ignores its own exception, so one failing step does not skip the others.
                if (oposLineDisplay != null && GetMyOposLineDisplay(devname) != oposLineDisplay)
                {
                    try { oposLineDisplay.DeviceEnabled = false; } catch { }
                    try { oposLineDisplay.Release(); } catch { }
                    try { oposLineDisplay.Close(); } catch { }
                }
                // Then any device cached under devname is closed and its entry removed.
                CloseOPOS();
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Shuts down in the reverse order of OpenOPOS: clear, disable, release, close. Returns
        /// false when nothing is cached.
        /// </summary>
        private bool CloseOPOS()
        {
            bool ok;
            try
            {
                var oposLineDisplay = GetMyOposLineDisplay(devname);
                if (oposLineDisplay != null)
                {
                    oposLineDisplay.ClearText();
                    oposLineDisplay.DeviceEnabled = false;
                    oposLineDisplay.Release();
                    oposLineDisplay.Close();
                    ok = true;
                }
                else
                {
                    ok = false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                ok = false;
            }
            finally
            {
                // The entry is removed even when shutdown throws, so the next OpenOPOS creates a
                // new instance instead of reusing a broken one.
                MyOposLineDisplays.Remove(devname);
            }
            return ok;
        }
        /// <summary>
        /// Clears the display first, so null or empty text leaves it blank. Returns false when no
        /// device is cached under devname.
        /// </summary>
        private bool WriteTextOPOS(string text)
        {
            bool ok;
            try
            {
                var oposLineDisplay = GetMyOposLineDisplay(devname);
                if (oposLineDisplay != null)
                {
                    oposLineDisplay.ClearText();
                    if (!string.IsNullOrEmpty(text))
                    {
                        oposLineDisplay.DisplayText(text);
                    }
                    ok = true;
                }
                else
                {
                    ok = false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                ok = false;
            }
            return ok;
        }
        private bool CheckHealthOPOS()
        {
            try
            {
                string value = string.Format("{0} {1:HH:mm:ss}", AppHelper.APPNAME_SHORT, ClockHelper.Clock);
                bool ok = WriteTextOPOS(value);
                return ok;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }


        /// <summary>
        /// Sets only the device type. Other configuration fields keep their defaults.
        /// </summary>
        public LineDisplay()
        {
            devtype = (int)DevType.LineDisplay;
        }
        /// <summary>
        /// Builds from an existing configuration record, tagged as a line display.
        /// </summary>
        public LineDisplay(StandardDataDb.Entities.DevConfs dev)
            : base(dev, DevType.LineDisplay)
        {
        }
        /// <summary>
        /// IsOpen caches the result, so later calls skip the driver. A driver type other than
        /// Serial or OPOS leaves IsOpen false.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (!IsOpen)
                {
                    switch (devdrivertypeEnum)
                    {
                        case DevDriverType.Serial: IsOpen = OpenSerial(); break;
                        case DevDriverType.OPOS: IsOpen = OpenOPOS(); break;
                    }
                }
                return IsOpen;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }
        /// <summary>
        /// IsOpen is reset in finally, even when closing fails or the driver type is unknown, so
        /// the next Open tries again.
        /// </summary>
        public override bool Close()
        {
            try
            {
                switch (devdrivertypeEnum)
                {
                    case DevDriverType.Serial: return CloseSerial();
                    case DevDriverType.OPOS: return CloseOPOS();
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
            finally
            {
                IsOpen = false;
            }
        }
        /// <summary>
        /// Opens the device on demand, then writes the clock-based health text through the matching
        /// driver.
        /// </summary>
        public override bool CheckHealth(string extraMsg = null)
        {
            bool ok;
            try
            {
                if (!Open())
                {
                    ok = false;
                }
                else
                {
                    switch (devdrivertypeEnum)
                    {
                        case DevDriverType.Serial: ok = CheckHealthSerial(); break;
                        case DevDriverType.OPOS: ok = CheckHealthOPOS(); break;
                        default: ok = false; break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Opens the device on demand, then replaces the displayed text. Returns false if opening
        /// fails or the driver type is unknown.
        /// </summary>
        public bool WriteText(string text)
        {
            bool ok;
            try
            {
                if (!Open())
                {
                    ok = false;
                }
                else
                {
                    switch (devdrivertypeEnum)
                    {
                        case DevDriverType.Serial: ok = WriteTextSerial(text); break;
                        case DevDriverType.OPOS: ok = WriteTextOPOS(text); break;
                        default: ok = false; break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// With no receipt, shows the welcome text. Otherwise it shows a total line followed by a
        /// detail line for the selected item or payment, or the change due.
        /// </summary>
        public bool WriteReceipt(StandardDataDb.Entities.Receipts receipt = null, object selectedObject = null)
        {
            bool ok;
            try
            {
                if (receipt == null)
                {
                    // CrLineDisplayWelcomeText wins whenever it is non-null, and "{CN}" becomes
                    // the company name. If both settings are null, the text is null and the
                    // display is only cleared.
                    string text = (AppSetts.CrLineDisplayWelcomeText ?? AppSetts.LineDisplayWelcomeText)?.Replace("{CN}", Env.E.CompanyName);
                    ok = WriteText(text);
                }
                else
                {
                    string totalTagName = (receipt.IsRefundType ? "REFUND" : "TOTAL");
                    // This expands to "{0,-10}{1,10:0.00}". For example, TOTAL with 12.5 gives
                    // "TOTAL:" padded to 10 characters, then "     12.50". .NET alignment widths
                    // are minimums, so a longer amount is not cut.
                    string totalLine = string.Format("{0,-" + ColumnsQty / 2 + "}{1," + ColumnsQty / 2 + ":0.00}", totalTagName + ":", receipt.total_due_brutto);
                    string detailLine = string.Empty;

                    RItems ritem = selectedObject as RItems;
                    if (ritem != null)
                    {
                        string articleName = null;
                        // Quantity items read like "2x name". Other items put the measure_type
                        // value right after the number, as in "1.25" followed by the measure type
                        // and name. The 0.### format drops trailing zeros.
                        if (MeasureHelper.IsQty(ritem.measure_type))
                        {
                            articleName = string.Format("{0:0.###}x {1}", ritem.total_measure, ritem.articlename);
                        }
                        else
                        {
                            articleName = string.Format("{0:0.###}{1} {2}", ritem.total_measure, ritem.measure_type, ritem.articlename);
                        }

                        // This expands to "{0,-12}{1,8:0.00}". The name is passed to Truncate with
                        // 12 and "..." before padding.
                        detailLine = string.Format("{0,-" + ColumnsQty / 3 * 2 + "}{1," + (ColumnsQty - ColumnsQty / 3 * 2) + ":0.00}",
                            articleName.Truncate(ColumnsQty / 3 * 2, false, "..."),
                            ritem.total_brutto);
                    }
                    else
                    {
                        RPayments rpayment = selectedObject as RPayments;
                        if (rpayment != null)
                        {
                            // Payments use the same 12 + 8 layout, with the payment name on the
                            // left.
                            detailLine = string.Format("{0,-" + ColumnsQty / 3 * 2 + "}{1," + (ColumnsQty - ColumnsQty / 3 * 2) + ":0.00}",
                                rpayment.PaymentName.Truncate(ColumnsQty / 3 * 2, false, "..."),
                                rpayment.total_brutto);
                        }
                        else
                        {
                            // With neither an item nor a payment selected, a negative
                            // total_rest_brutto is shown as change using its absolute value, so
                            // -3.5 shows 3.50. Otherwise the detail line stays empty and only the
                            // total is shown.
                            if (receipt.total_rest_brutto < 0)
                            {
                                decimal diff = Math.Abs(receipt.total_rest_brutto);
                                detailLine = string.Format("{0,-" + ColumnsQty / 2 + "}{1," + ColumnsQty / 2 + ":0.00}", Payments.ChangeName.ToUpper() + ":", diff);
                            }
                        }
                    }

                    // The two lines are joined with no separator, so their placement on the
                    // display depends only on their lengths.
                    ok = WriteText(totalLine + detailLine);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Shared by every LineDisplay instance and keyed by devname. It is filled by OpenOPOS and
        /// emptied by CloseOPOS.
        /// </summary>
        private static readonly Dictionary<string, Microsoft.PointOfService.LineDisplay> MyOposLineDisplays = new Dictionary<string, Microsoft.PointOfService.LineDisplay>();

        /// <summary>
        /// Blink state shared across all calls. The tick handler replays LastPrintReceipt and
        /// LastPrintSelectedObject.
        /// </summary>
        static System.Timers.Timer timerBlinkText = null;
        static int TimerBlinkTickIndex = 0;
        static StandardDataDb.Entities.Receipts LastPrintReceipt = null;
        static object LastPrintSelectedObject = null;
        /// <summary>
        /// Records the content first and stops any running cycle, so the next blink tick starts
        /// again at index 1. It returns true whenever a display exists, whatever WriteReceipt
        /// returned.
        /// </summary>
        public static bool PrintReceipt(StandardDataDb.Entities.Receipts receipt = null, object selectedObject = null)
        {
            try
            {
                LastPrintReceipt = receipt;
                LastPrintSelectedObject = selectedObject;
                timerBlinkText?.Stop();
                TimerBlinkTickIndex = 0;

                var lineDisplay = DeviceManager.MyLineDisplay;
                if (lineDisplay == null)
                {
                    return false;
                }

                lineDisplay.WriteReceipt(receipt, selectedObject);

                if (AppSetts.LineDisplayBlinkText_Enabled)
                {
                    // A setting of 0 seconds gives an interval of 0, which System.Timers.Timer
                    // rejects with an exception. That exception is caught and logged below, and
                    // the method returns false.
                    int intervalMs = AppSetts.LineDisplayBlinkText_IntervalSeconds * 1000;
                    // The timer is created and its handler attached only once, so repeated calls
                    // do not stack handlers. The interval is re-read from settings on every call.
                    if (timerBlinkText == null)
                    {
                        timerBlinkText = new System.Timers.Timer(intervalMs);
                        timerBlinkText.Elapsed += timerBlinkText_Tick;
                    }
                    timerBlinkText.Interval = intervalMs;
                    timerBlinkText.Start();
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return false;
            }
        }
        /// <summary>
        /// Stops the timer while it works so ticks do not overlap. Odd indexes show the blink text
        /// and even ones show the receipt again, so tick 1 shows the blink text and tick 2 shows
        /// the receipt.
        /// </summary>
        private static void timerBlinkText_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                timerBlinkText.Stop();

                TimerBlinkTickIndex++;

                // The interval is re-read on each tick, so a changed setting takes effect on the
                // next cycle.
                int intervalMs = AppSetts.LineDisplayBlinkText_IntervalSeconds * 1000;
                timerBlinkText.Interval = intervalMs;

                var lineDisplay = DeviceManager.MyLineDisplay;
                if (lineDisplay == null)
                {
                    // Returning here still runs finally, so the cycle continues even with no
                    // display.
                    return;
                }

                if (AppSetts.LineDisplayBlinkText_Enabled && (TimerBlinkTickIndex % 2 == 1))
                {
                    lineDisplay.WriteText(AppSetts.LineDisplayBlinkText);
                }
                else
                {
                    // Also reached when blinking has been switched off, so the last view shown is
                    // the receipt.
                    lineDisplay.WriteReceipt(LastPrintReceipt, LastPrintSelectedObject);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(LineDisplay), false, false);
                return;
            }
            finally
            {
                // The timer is restarted only while blinking stays enabled. Once it is disabled,
                // the cycle stops after this tick.
                if (AppSetts.LineDisplayBlinkText_Enabled)
                {
                    timerBlinkText.Start();
                }
            }
        }
    }
}
