/*
 * Drives a receipt printer through one of three back ends (OPOS, raw printing through the Windows
 * driver, or a serial port), picked by the device's driver type. Open, Close and PrintOut each
 * switch on that type and call the matching private open, close or print method. PrintOut opens
 * the device on demand, so callers may print without calling Open first. The serial and Windows
 * paths build one escape-code string and encode it in the configured receipt code page. The OPOS
 * path keeps one claimed PosPrinter per device name in a static map that every instance shares,
 * and CheckHealth builds a test page and sends it through PrintOut.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;

using Microsoft.PointOfService;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;

using StandardDataDb.Entities;

using Devices.Driver;

namespace Devices.Type
{
    public class Printer : DevConfs
    {
        #region Printer Drivers
        #region Serial (SerialDriver)
        /// <summary>
        /// Returns true when the port is already open, so the reset and code-page commands go out
        /// only when this call opens the port itself. It passes true to MySerialPortGetOrCreate,
        /// while close and print pass false.
        /// </summary>
        private bool OpenSerial()
        {
            try
            {
                SerialPort sp = DeviceManager.MySerialPortGetOrCreate(this, true);
                if (sp == null) { return false; }
                if (sp.IsOpen) { return true; }
                sp.Open();

                // The reset must come before the code-page command, so the code page chosen after
                // it stays in force for the text that follows.
                sp.Write("\x1B@"); //reset printer
                sp.Write(AppSetts.ReceiptPrinterCodePageEscCmd);

                return true;

            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); CloseSerial(); return false; }

        }
        /// <summary>
        /// Returns false when no port is registered for this device. Closing it is left to
        /// DeviceManager, which keeps the port object.
        /// </summary>
        private bool CloseSerial()
        {
            try
            {
                SerialPort sp = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (sp != null)
                {
                    DeviceManager.MySerialPortClose(sp);
                    return true;
                }
                return false;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        /// <summary>
        /// Sends no reset or code-page prefix, because OpenSerial already sent them when it opened
        /// the port. A missing port returns false instead of opening one, and PrintOut calls Open
        /// first so one exists.
        /// </summary>
        private bool PrintOutSerial(string data, bool printLogo)
        {
            try
            {
                SerialPort sp = DeviceManager.MySerialPortGetOrCreate(this, false);
                if (sp == null) { return false; }

                StringBuilder sb = new StringBuilder();
                // The logo command and its newline go ahead of the receipt text, so the logo
                // prints above it.
                if (printLogo)
                {
                    sb.Append("\x1B" + "a1" + LogoCmd1 + "\n");
                }
                sb.Append(data);
                // This trailing sequence is appended after the caller's data so it runs last, once
                // all text has been sent.
                sb.Append("\x1D" + "VB" + "\0");
                // Encoding.GetEncoding throws for a code page number the runtime does not know,
                // and the catch below turns that into a false result. Characters the code page
                // lacks are replaced by the encoder rather than sent as they are.
                byte[] msg = Encoding.GetEncoding((int)AppSetts.ReceiptPrinterCodePage).GetBytes(sb.ToString());

                // The whole receipt goes out in one Write of the encoded bytes.
                sp.Write(msg, 0, msg.Length);

                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        #endregion

        #region Windows (WindowsDriver)
        /// <summary>
        /// Windows printing keeps no connection state, so open and close have nothing to do and
        /// always succeed. Each print job carries its own setup instead.
        /// </summary>
        private bool OpenWindows()
        {
            return true;
        }
        private bool CloseWindows()
        {
            return true;
        }
        /// <summary>
        /// Unlike the serial path, the reset and code-page commands are put at the front of every
        /// job, because OpenWindows sends nothing to the printer.
        /// </summary>
        private bool PrintOutWindows(string data, bool printLogo)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\x1B" + "@");
                sb.Append(AppSetts.ReceiptPrinterCodePageEscCmd);
                if (printLogo)
                {
                    sb.Append("\x1B" + "a1" + LogoCmd1 + "\n");
                }
                sb.Append(data);
                sb.Append("\x1D" + "VB" + "\0");
                // The text is encoded with the same code page as the serial path, and the raw
                // bytes go to the printer named by devname.
                byte[] msg = Encoding.GetEncoding((int)AppSetts.ReceiptPrinterCodePage).GetBytes(sb.ToString());

                //Windows Driver
                return WindowsDriver.PrintRaw(devname, msg);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        #endregion
        #endregion

        #region Custom Send methods
        /// <summary>
        /// Sets only the device type; the other settings keep their defaults until they are filled
        /// in.
        /// </summary>
        public Printer()
        {
            this.devtype = (int)DevType.Printer;
        }

        /// <summary>
        /// Copies the given device settings through the base constructor and marks the copy as a
        /// printer.
        /// </summary>
        public Printer(DevConfs dev) : base(dev, DevType.Printer)
        {
        }

        /// <summary>
        /// IsOpen caches success, so later calls skip the driver. A driver type outside the three
        /// handled here leaves IsOpen false, and the call returns false.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (!this.IsOpen)
                {
                    switch (this.devdrivertypeEnum)
                    {
                        case DevDriverType.OPOS:
                            this.IsOpen = this.OpenOPOS();
                            break;
                        case DevDriverType.Windows:
                            this.IsOpen = this.OpenWindows();
                            break;
                        case DevDriverType.Serial:
                            this.IsOpen = this.OpenSerial();
                            break;
                    }
                }
                return this.IsOpen;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        /// <summary>
        /// The finally block clears IsOpen even when closing throws or the driver type is unknown.
        /// The next Open then goes back to the driver instead of trusting a stale flag.
        /// </summary>
        public override bool Close()
        {
            try
            {
                switch (this.devdrivertypeEnum)
                {
                    case DevDriverType.OPOS:
                        return this.CloseOPOS();
                    case DevDriverType.Windows:
                        return this.CloseWindows();
                    case DevDriverType.Serial:
                        return this.CloseSerial();
                    default:
                        return false;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
            finally { this.IsOpen = false; }
        }

        /// <summary>
        /// Opens the device first and gives up at once if that fails. For OPOS this also makes sure
        /// the PosPrinter exists before the QR code section below needs it.
        /// </summary>
        public override bool CheckHealth(string extraMsg = null)
        {
            try
            {
                if (!this.Open())
                {
                    return false;
                }

                StringBuilder data = new StringBuilder();

                // Each GenText call turns one line of text into markup for SupportedLType. Its
                // last three flags are bold, italic and underline, in that order, as the labels of
                // the style lines below show.
                data.Append(Print2String.GenText(
                        "\n\n* PRINTER CHECK *\n\n", this.SupportedLType,
                        LAlign.center, LFontSize.width_height_x2, false, false, false
                    )
                );

                // The caller's extra message is added only when it is not null or empty, centred
                // under the title.
                if (StrHelper.IsNotNOE(extraMsg))
                {
                    data.Append(Print2String.GenText(
                            extraMsg + "\n", this.SupportedLType,
                            LAlign.center, LFontSize.normal, false, false, false
                        )
                    );
                }

                data.Append(Print2String.GenText(
                        string.Format("* Generated: {0:G}\n", ClockHelper.Clock), this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "* Printer: " + this.FullNameDisplay + "\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        string.Format("* Printer ID: {0}\n", this.id), this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "* " + AppHelper.APPNAME + " " + VersionHelper.AppVersionStringV + "\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        string.Format("* POS #{0}\n", StandardDataDb.Provider.DbVars.CRNR), this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                // The null-conditional leaves the hostname, and the IP below, blank when no cash
                // register record is loaded, instead of throwing.
                data.Append(Print2String.GenText(
                        "* POS Hostname: " + StandardDataDb.Provider.DbVars.cashregister?.hostname + "\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "* POS IP: " + StandardDataDb.Provider.DbVars.cashregister?.hostip + "\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "* Site: " + Env.E.CompanyName + "\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );

                data.Append("\n");
                data.Append(Print2String.GenText(
                        "* STYLE:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "normal\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "bold\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "italic\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, true, false
                    )
                );
                data.Append(Print2String.GenText(
                        "underline\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, true
                    )
                );

                data.Append("\n" + "\n");
                data.Append(Print2String.GenText(
                        "* ALIGN:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "left\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "center\n", this.SupportedLType,
                        LAlign.center, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "right\n", this.SupportedLType,
                        LAlign.right, LFontSize.normal, false, false, false
                    )
                );

                data.Append("\n" + "\n");
                data.Append(Print2String.GenText(
                        "* FONT:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "normal\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "width x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_x2, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "height x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.height_x2, false, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "width&height x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_height_x2, false, false, false
                    )
                );

                data.Append("\n" + "\n");
                data.Append(Print2String.GenText(
                        "* CUSTOM:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "bold-italic\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, true, false
                    )
                );
                data.Append(Print2String.GenText(
                        "bold-underline\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, true
                    )
                );
                data.Append(Print2String.GenText(
                        "italic-underline\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, false, true, true
                    )
                );
                data.Append(Print2String.GenText(
                        "bold w x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_x2, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "italic w x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_x2, false, true, false
                    )
                );
                data.Append(Print2String.GenText(
                        "underline w x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_x2, false, false, true
                    )
                );
                data.Append(Print2String.GenText(
                        "bold height x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.height_x2, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "italic height x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.height_x2, false, true, false
                    )
                );
                data.Append(Print2String.GenText(
                        "underline height x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.height_x2, false, false, true
                    )
                );
                data.Append(Print2String.GenText(
                        "bold w&h x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_height_x2, true, false, false
                    )
                );
                data.Append(Print2String.GenText(
                        "italic w&h x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_height_x2, false, true, false
                    )
                );
                data.Append(Print2String.GenText(
                        "underline w&h x2\n", this.SupportedLType,
                        LAlign.left, LFontSize.width_height_x2, false, false, true
                    )
                );

                data.Append("\n" + "\n");
                data.Append(Print2String.GenText(
                        "* LOGOTYPE:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                // The logo sample sequences are appended as they are, without GenText, so the
                // printer acts on them and the lines above each one only label them. Which samples
                // are added depends on the markup type.
                if (this.SupportedLType == LType.ESC)
                {
                    data.Append("GS logo1: 48, 48 ('0', '0')\n");
                    data.Append("1D, 28, 4C, 06, 00, 30, 45, 30, 30, 01, 01\n");
                    data.Append("");

                    data.Append("GS logo2: 48, 49 ('0', '1')\n");
                    data.Append("1D, 28, 4C, 06, 00, 30, 45, 30, 31, 01, 01\n");
                    data.Append("");
                    data.Append("FS logo1: 1C, 70, 01, 00\n");
                    data.Append("\x1C" + "p" + "\x01" + "\0" + "\n");
                    data.Append("FS logo2: 1C, 70, 02, 00\n");
                    data.Append("\x1C" + "p" + "\x02" + "\0" + "\n");
                    data.Append("\n");
                }
                else if(this.SupportedLType == LType.OPOS)
                {
                    // In OPOS markup each label is followed by a bitmap-print escape and a
                    // reset-to-normal escape, the same form PrintOutOPOS uses for its logo.
                    data.Append("logo1: (|1B)\n");
                    data.Append("\x1B" + "|1B" + "\x1B" + "|N" + "\n");
                    data.Append("logo2: (|2B)\n");
                    data.Append("\x1B" + "|2B" + "\x1B" + "|N" + "\n");
                }

                data.Append(Print2String.GenText(
                        "* QR CODE:\n", this.SupportedLType,
                        LAlign.left, LFontSize.normal, true, false, false
                    )
                );
                // For ESC printers the QR code is built as inline escape data inside the text
                // buffer, so it prints in place within the page.
                if (this.SupportedLType == LType.ESC)
                {
                    data.Append(Print2String.GenText(
                            Print2String.String2QRCodeEsc(AppHelper.APPNAME + " " + VersionHelper.AppVersionStringV + " testing QR Code") + "\n", this.SupportedLType,
                            LAlign.center, LFontSize.normal, false, false, false
                        )
                    );
                    data.Append(Print2String.GenText(
                            "^ SCAN HERE ^\n", this.SupportedLType,
                            LAlign.center, LFontSize.width_height_x2, true, false, false
                        )
                    );
                    data.Append("\n");
                }
                else if(this.SupportedLType == LType.OPOS)
                {
                    // For OPOS the barcode is sent straight to the PosPrinter here, before
                    // PrintOut sends the text buffer, so it comes out ahead of the rest of the
                    // page, which this line says in the printed text.
                    data.Append("QR Code should be printed at the top" + "\n");
                    PosPrinter myOposPrinter = GetMyOposPrinter(this.devname);
                    // A device with no registered PosPrinter skips the barcode and still prints
                    // the text page.
                    if(myOposPrinter != null)
                    {
                        // Height and width are taken from the printer's receipt line height and
                        // line width.
                        myOposPrinter.PrintBarCode(
                            PrinterStation.Receipt,
                            AppHelper.APPNAME + " v" + VersionHelper.AppVersionString + " testing QR Code",
                            BarCodeSymbology.Qrcode,
                            myOposPrinter.RecLineHeight,
                            myOposPrinter.RecLineWidth,
                            PosPrinter.PrinterBarCodeCenter,
                            BarCodeTextPosition.None
                        );
                    }
                }
                // Always asks for the logo, so the test page also shows whether the configured
                // logo prints.
                return PrintOut(data.ToString(), true);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        /// <summary>
        /// Returns false when the device cannot be opened or its driver type is not one of the
        /// three handled. Otherwise it returns what the chosen driver's print method returns.
        /// </summary>
        public bool PrintOut(string data, bool printLogo)
        {
            try
            {
                if (!this.Open())
                {
                    return false;
                }

                switch (this.devdrivertypeEnum)
                {
                    case DevDriverType.OPOS:
                        return this.PrintOutOPOS(data, printLogo);
                    case DevDriverType.Windows:
                        return this.PrintOutWindows(data, printLogo);
                    case DevDriverType.Serial:
                        return this.PrintOutSerial(data, printLogo);
                    default:
                        return false;
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        #endregion

        #region OPOS (OPOSDriver)
        /// <summary>
        /// Static, keyed by device name, and shared by every Printer instance. Two instances with
        /// the same devname therefore use one claimed PosPrinter, and closing either one removes it
        /// for both.
        /// </summary>
        private static readonly Dictionary<string, PosPrinter> MyOposPrinters = new Dictionary<string, PosPrinter>();
        /// <summary>
        /// Returns null when the name is not registered. Dictionary lookups throw on a null key,
        /// and callers' catch blocks turn that into a false result.
        /// </summary>
        private static PosPrinter GetMyOposPrinter(string devname)
        {
            return MyOposPrinters.TryGetValue(devname, out PosPrinter p) ? p : null;
        }

        /// <summary>
        /// Set while OpenOPOS sets up the logo. It tells PrintOutOPOS whether bitmap 1 was stored
        /// and may be printed.
        /// </summary>
        private bool use_logotype1;
        /// <summary>
        /// Returns true at once when the device name is already registered. In that case this
        /// instance's use_logotype1 is not touched and keeps its current value.
        /// </summary>
        private bool OpenOPOS()
        {
            try
            {
                if (OPOSDriver.Explorer == null) { return false; }

                PosPrinter posPrinter = GetMyOposPrinter(this.devname);
                if (posPrinter != null)
                {
                    return true;
                }

                DeviceInfo dinfo = OPOSDriver.GetDeviceInfo("PosPrinter", this.devname);
                if (dinfo == null) { return false; }

                // The instance comes from the OPOS explorer's device info for the named
                // PosPrinter. It must be opened, claimed and enabled, in that order, before it can
                // print.
                posPrinter = (PosPrinter)OPOSDriver.Explorer.CreateInstance(dinfo);

                posPrinter.Open();
                try
                {
                    // The claim waits up to 1000 milliseconds for exclusive access. If the claim
                    // or enabling fails, the device is closed and the exception rethrown to the
                    // outer catch.
                    posPrinter.Claim(1000);
                    posPrinter.DeviceEnabled = true;
                }
                catch
                {
                    try { posPrinter.Close(); } catch { }
                    throw;
                }

                try
                {
                    // Letter quality is set on a best-effort basis; a printer that rejects the
                    // property is still used.
                    posPrinter.RecLetterQuality = true;
                }
                catch
                {
                }

                #region Initial Set Logo

                try
                {
                    // A logo is stored only when a logotype is enabled for guest checks or sales
                    // receipts, the file path is set and exists, and the printer reports receipt
                    // bitmap support. In every other case the flag is cleared.
                    if (AppSetts.GuestCheck_Logotype_Enabled || AppSetts.SalesReceipt_Logotype_Enabled)
                    {
                        if (StrHelper.IsNotNOE(LogotypeHelper.OposLogotype1FilePath)
                            && File.Exists(LogotypeHelper.OposLogotype1FilePath)
                            && posPrinter.CapRecBitmap)
                        {
                            // Up to five tries. A failure whose message says the device is not
                            // initialized sleeps 1000 ms before the next try, so up to five
                            // seconds are spent waiting. Any other PosControlException moves on at
                            // once. If all five tries fail, use_logotype1 keeps the value it had
                            // before.
                            for (int i = 0; i < 5; i++)
                            {
                                try
                                {
                                    //Logo1 printed on the TOP
                                    posPrinter.SetBitmap(1, PrinterStation.Receipt, LogotypeHelper.OposLogotype1FilePath, PosPrinter.PrinterBitmapAsIs, PosPrinter.PrinterBitmapCenter);
                                    this.use_logotype1 = true;
                                    break;
                                }
                                catch (PosControlException ex)
                                {
                                    if (ex.ErrorCode == ErrorCode.Failure && ex.ErrorCodeExtended == 0 && ex.Message == "It is not initialized.")
                                    {
                                        // Wait for printer be ready
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.use_logotype1 = false;
                        }
                    }
                    else
                    {
                        this.use_logotype1 = false;
                    }
                }
                catch (Exception ex)
                {
                    this.use_logotype1 = false;
                    TraceHelper.Ex(ex, typeof(Printer));
                }

                #endregion

                // The printer is registered only after it is fully set up, so GetMyOposPrinter
                // never hands out a half-opened device.
                MyOposPrinters[this.devname] = posPrinter;

                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); CloseOPOS(); return false; }
        }
        /// <summary>
        /// Releases in the reverse order of OpenOPOS: disable, release the claim, then close.
        /// Returns false when nothing is registered under this device name.
        /// </summary>
        private bool CloseOPOS()
        {
            try
            {
                PosPrinter posPrinter = GetMyOposPrinter(this.devname);
                if (posPrinter != null)
                {
                    posPrinter.DeviceEnabled = false;
                    posPrinter.Release();
                    posPrinter.Close();
                    return true;
                }
                return false;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
            finally { MyOposPrinters.Remove(this.devname); }
        }
        /// <summary>
        /// Returns false when no PosPrinter is registered. PrintOut opens the device first, so this
        /// happens only after a failed or cleared open.
        /// </summary>
        private bool PrintOutOPOS(string data, bool printLogo)
        {
            try
            {
                PosPrinter posPrinter = GetMyOposPrinter(this.devname);
                if (posPrinter == null) { return false; }

                if (!this.IsSimulatorExe)
                {
                    #region Main printout

                    // Transaction mode holds the logo, text and cut until TransactionPrint is
                    // called with Normal, which then prints them together as one job.
                    posPrinter.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Transaction);

                    // Print the Logo first
                    if (printLogo && this.use_logotype1)
                    {
                        //prints the SetBitmap call's logo1 file
                        posPrinter.PrintNormal(PrinterStation.Receipt, "\x1B" + "|" + "1B" + "\x1B" + "|" + "N" + "\n");
                    }

                    // The text is passed as it is; any OPOS escape markup in it is interpreted by
                    // the service object.
                    posPrinter.PrintNormal(PrinterStation.Receipt, data);

                    // Then the cut paper command
                    posPrinter.PrintNormal(PrinterStation.Receipt, "\x1B" + "|" + "fP");//cut

                    // Ends the transaction and releases the held output to the printer. If an
                    // earlier call throws, this is not reached, and the catch returns false.
                    posPrinter.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Normal);

                    #endregion
                }
                else
                {
                    // The simulator path skips the transaction, the logo and the cut. It only
                    // changes the newlines with StrHelper.FullNewLine and prints the text.
                    data = StrHelper.FullNewLine(data);
                    posPrinter.PrintNormal(PrinterStation.Receipt, data);
                }

                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(Printer)); return false; }
        }
        #endregion
    }
}
