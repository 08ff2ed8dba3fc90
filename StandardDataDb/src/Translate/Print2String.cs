/*
 * Builds printer-ready text for receipts, guest checks, invoices, kitchen tickets, void and change
 * slips, and several standalone slips (balance, clock in/out, cashup, payment, loyalty, QR
 * payment). Every styled line goes through GenText, which wraps the text in OPOS or ESC escape
 * sequences for the given LType. Which receipt fields appear, and in what style, comes from XML
 * settings deserialized into ReceiptHeaderLine lists and looked up by key through
 * ReceiptHeaderLine.Get. Receipt2String and KitchenReceipt2String put the sections together in a
 * fixed order, and can first merge identical items through the Consolidate helpers. Most methods
 * log exceptions and return null, and appending a null string to a StringBuilder adds nothing, so
 * a failing section is simply left out.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.EntitiesExt;
using StandardUtilities;
using StandardDataDb.Api;
using DevGroups = StandardDataDb.Entities.DevGroups;
using StandardDataDb.LoyaltyBoxService;

namespace StandardDataDb.Translate
{
    /// <summary>
    /// Only static members; the sole fields are the separator and placeholder constants at the end.
    /// Most two-column rows add up to 42 columns (2+18+22, 2+22+18, 2+26+14). For the tall styles
    /// height_x2 and width_height_x2 they add up to 21 (1+9+11 or 10+11).
    /// </summary>
    public class Print2String
    {
        /// <summary>
        /// Applies the alignment, size and emphasis flags of a configured header line to the text.
        /// A null line falls back to GenTextB, which gives plain left-aligned normal text. Callers
        /// pass the result of ReceiptHeaderLine.Get, so the styling follows the settings XML.
        /// </summary>
        public static String GenText(String text, LType ltype, ReceiptHeaderLine dbLine)
        {
            return dbLine != null
                ? GenText(text, ltype, dbLine.alignEnum, dbLine.styleEnum, dbLine.bold, dbLine.italic, dbLine.underline, dbLine.red)
                : GenTextB(text, ltype);
        }

        /// <summary>
        /// Left-aligned, normal-size text with optional bold and no other emphasis. Separators and
        /// most fixed labels are printed through this.
        /// </summary>
        public static String GenTextB(String text, LType ltype, bool bold = false)
        {
            return GenText(text, ltype, LAlign.left, LFontSize.normal, bold, false, false, false);
        }

        /// <summary>
        /// Left-aligned, normal-size text with free choice of emphasis flags. It is used for the
        /// indented discount name and comment lines.
        /// </summary>
        public static String GenTextLN(String text, LType ltype, bool bold = false, bool italic = false, bool underline = false, bool red = false)
        {
            return GenText(text, ltype, LAlign.left, LFontSize.normal, bold, italic, underline, red);
        }

        /// <summary>
        /// Builds a start sequence stA and an end sequence stZ for the printer type and returns stA
        /// + text + stZ. For OPOS, stZ is always the single reset sequence, and red has no effect.
        /// For ESC, each flag adds its own opening sequence to stA and its closing sequence to stZ.
        /// Any other LType returns the text unchanged. A null text still yields the escape
        /// sequences around nothing.
        /// </summary>
        public static String GenText(String text, LType ltype, LAlign aligment = LAlign.left, LFontSize fontsize = LFontSize.normal, bool bold = false, bool italic = false, bool underline = false, bool red = false)
        {
            var stA = String.Empty; var stZ = String.Empty;
            if (ltype == LType.OPOS)
            {
                switch (aligment)
                {
                    // The OPOS sequence for left alignment is the same one used as the closing
                    // reset at the end of this branch.
                    case LAlign.left: stA += "\u001B|N"; break;
                    case LAlign.center: stA += "\u001B|cA"; break;
                    case LAlign.right: stA += "\u001B|rA"; break;
                }
                // For OPOS, a normal size adds nothing. The closing reset appended below is added
                // whatever size was chosen.
                switch (fontsize)
                {
                    case LFontSize.height_x2: stA += "\u001B|2C"; break;
                    case LFontSize.width_x2: stA += "\u001B|3C"; break;
                    case LFontSize.width_height_x2: stA += "\u001B|4C"; break;
                    case LFontSize.normal: break;
                }
                if (bold)
                {
                    stA += "\u001B|bC";
                }
                if (italic)
                {
                    stA += "\u001B|iC";
                }
                if (underline)
                {
                    stA += "\u001B|2uC";
                }
                stZ += "\u001B|N"; //Reset to Default
            }
            else if (ltype == LType.ESC)
            {
                // ESC alignment is written only as a prefix; nothing in stZ undoes it. Every later
                // GenText call writes its own alignment prefix first.
                switch (aligment)
                {
                    case LAlign.left: stA += "\u001Ba0"; break;
                    case LAlign.center: stA += "\u001Ba1"; break;
                    case LAlign.right: stA += "\u001Ba2"; break;
                }
                // For ESC, normal writes the zero value as a prefix and no suffix. The larger
                // sizes write their value and close with the zero value. The width_height_x2 value
                // 0x30 equals 0x20 | 0x10, which are the values the height_x2 and width_x2 cases
                // use.
                switch (fontsize)
                {
                    case LFontSize.normal:
                        stA += "\u001B!" + (char)0;
                        break;
                    case LFontSize.height_x2:
                        stA += "\u001B!" + (char)0x20 + ""; stZ += "\u001B!" + (char)0 + "";
                        break;
                    case LFontSize.width_x2:
                        stA += "\u001B!" + (char)0x10 + ""; stZ += "\u001B!" + (char)0 + "";
                        break;
                    case LFontSize.width_height_x2:
                        stA += "\u001B!" + (char)0x30 + ""; stZ += "\u001B!" + (char)0 + "";
                        break;
                }
                // Each emphasis flag appends its "on" sequence to stA and its "off" sequence to
                // stZ. The closing sequences therefore come in the same order as the opening ones:
                // bold, italic, underline, red.
                if (bold)
                {
                    stA += "\u001BG" + (char)1;
                    stZ += "\u001BG" + (char)0;
                }
                if (italic)
                {
                    stA += "\u001B" + (char)0x34;
                    stZ += "\u001B" + (char)0x35;
                }
                if (underline)
                {
                    stA += "\u001B-2";
                    stZ += "\u001B-0";
                }
                // Red is only written in the ESC branch.
                if (red)
                {
                    stA += "\u001Br" + (char)1;
                    stZ += "\u001Br" + (char)0;
                }
            }
            return stA + text + stZ;
        }

        /// <summary>
        /// Reads the cached XML setting named appsettName as a list of ReceiptHeaderLine and
        /// renders each entry as one styled output line. It returns null when the list is null or
        /// empty, or when anything throws. Callers append the result directly, so a missing header
        /// or footer just leaves nothing.
        /// </summary>
        public static String GetHeaderFooter(Receipts receipt, String appsettName, LType ltype)
        {
            try
            {
                var lines = XmlHelper.DeserializeFromXml<List<ReceiptHeaderLine>>(AppSetts.GetCachedStr(appsettName));
                if (lines.IsNOE())
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder();
                foreach (var dbLine in lines)
                {
                    // A line whose text is null or empty still goes through GenText below, so it
                    // prints as a styled empty line.
                    var receiptLine = dbLine.text;
                    if (receiptLine.IsNotNOE())
                    {
                        // Every {CN} placeholder in the line is replaced by the company name from
                        // Env.E.
                        receiptLine = receiptLine.Replace(CompanyNameSymbol, Env.E.CompanyName);
                    }
                    //For QR Codes
                    if (receiptLine.IsNotNOE() && ltype != LType.OPOS)
                    {
                        //ex. abcd [[[QRCODE_or_ZAPPER_TEXT]]] xyzd  
                        var idx = receiptLine.IndexOf("[[[");
                        // Only the first [[[ and the last ]]] are used. So "a [[[x]]] b [[[y]]] c"
                        // becomes one QR code for "x]]] b [[[y", placed between "a " and " c". If
                        // ]]] is missing or comes before [[[, the line stays plain text. OPOS
                        // output skips this step and prints the markers as they are.
                        if (idx != -1)
                        {
                            var idx2 = receiptLine.LastIndexOf("]]]");
                            if (idx2 != -1 && idx2 > idx)
                            {
                                // The index ranges are 0..idx for the text before [[[, idx+3..idx2
                                // for the payload (3 is the marker length), and idx2+3..end for
                                // the text after ]]].
                                var first = receiptLine.SubstringIdx(0, idx);
                                var last = receiptLine.SubstringIdx(idx2 + 3, receiptLine.Length);
                                var qrtext = String2QRCodeEsc(receiptLine.SubstringIdx(idx + 3, idx2));
                                receiptLine = first + qrtext + last;
                            }
                        }
                    }
                    // Red is always passed as false for header and footer lines. Each entry ends
                    // with a newline, so one list entry becomes one printed line.
                    sb.Append(GenText(receiptLine, ltype, dbLine.alignEnum, dbLine.styleEnum, dbLine.bold, dbLine.italic, dbLine.underline, false) + "\n");
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Bad XML or any other failure is logged and gives null, so the receipt still
                // prints without this block.
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Standalone customer balance slip. The title, separators and company name always print.
        /// Name, number, balances, address, phone and extra info print only when
        /// EntityHelper.IsInit(customer) holds. The triple newlines pad the output before and
        /// after.
        /// </summary>
        public static String Receipt2String_CustomerBalance(Customers customer, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\n\n\n");
                sb.Append(GenText("* BALANCE *\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));
                if (EntityHelper.IsInit(customer))
                {
                    sb.Append(GenTextB(customer.name + "\n", ltype, bold: true));
                    // The number line appears only when the customer has a nr value. It is shown
                    // as "#" followed by the number.
                    if (customer.nr.HasValue)
                    {
                        sb.Append(GenText($"#{customer.nr}\n", ltype));
                    }
                    // Balances are nullable. A null value interpolates as an empty string, giving
                    // "Current Balance:  Due". Otherwise the 0.00 format applies, so 12.5 prints
                    // as 12.50.
                    sb.Append(GenTextB($"Current Balance: {customer.BalanceSumBrutto:0.00} Due\n", ltype, bold: true));
                    sb.Append(GenTextB($"Daily Balance: {customer.BalanceDailySumBrutto:0.00} Due\n", ltype, bold: false));
                    sb.Append("\n");
                    var customerAdress = customer.DeliveryAddress;
                    // Address, phone and extra info are each left out when empty. The phone line
                    // gets the "Tel " prefix.
                    if (customerAdress.IsNotNOE())
                        sb.Append(GenText(customerAdress + "\n", ltype));
                    var customerTel = customer.TelWithAreaCode;
                    if (customerTel.IsNotNOE())
                        sb.Append(GenText("Tel " + customerTel + "\n", ltype));
                    var customerInfo = customer.extrainfo;
                    if (customerInfo.IsNotNOE())
                        sb.Append(GenText(customerInfo + "\n", ltype));
                }
                sb.Append("\n\n\n");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Slip for one Clockins record. withBlankSpace adds three newlines before and after, for
        /// use as a standalone print. A null clockin throws inside the try and gives null.
        /// </summary>
        public static String ClockInOut2String(bool isClockOut, Clockins clockin, bool withBlankSpace, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                if (withBlankSpace)
                {
                    sb.Append("\n\n\n");
                }

                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));

                var clockInOut = isClockOut ? "CLOCK OUT" : "CLOCK IN";
                // The title names the user and uses bold, centered width_x2 text. The job line
                // under it is bold, centered and normal size.
                sb.Append(GenText($"{clockInOut} SLIP for {clockin.UserName}\n\n", ltype, LAlign.center, LFontSize.width_x2, true));
                sb.Append(GenText($"Job: {clockin.UserJobName}\n", ltype, LAlign.center, LFontSize.normal, true));
                sb.Append(GenText($"Clock In: {clockin.startedLocal:g}\n", ltype));

                // Clock-out time and duration print for an explicit clock-out. They also print
                // when the record already has an end time, so reprinting a finished shift shows
                // them too.
                if (isClockOut || clockin.ended.HasValue)
                {
                    sb.Append(GenText($"Clock Out: {clockin.endedLocal:g}\n\n", ltype));
                    sb.Append(GenText($"Duration: {clockin.DurationHmmDisplay}\n", ltype, LAlign.center, LFontSize.normal, true));
                }

                if (withBlankSpace)
                {
                    sb.Append("\n\n\n");
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Slip for an OutPayments record. It shows the type banner, amounts, linked receipt number
        /// and site, then the SnapScan details stored on the record, then the service and POS link
        /// times.
        /// </summary>
        public static String OutPayment2String(OutPayments outPayment, bool withBlankSpace, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                if (withBlankSpace)
                {
                    sb.Append("\n\n\n");
                }

                sb.Append(GenText($"** {outPayment.typeEnum} ***\n\n", ltype, LAlign.center, LFontSize.width_x2, true));
                sb.Append(GenText($"Total: {outPayment.total_brutto:N2}\n", ltype, LAlign.center, LFontSize.normal, true));
                sb.Append(GenText($"Tip: {outPayment.tip_brutto:N2}\n", ltype, LAlign.center, LFontSize.normal, true));
                sb.Append(GenText($"Receipt: {outPayment.ReceiptNumber}\n", ltype, LAlign.center, LFontSize.normal, true));
                sb.Append(GenText($"Site: {Env.E.CompanyName}\n\n", ltype, LAlign.center, LFontSize.normal, true));

                // SnapScan_Deserialize may give null. The ?. accesses then print empty values, so
                // the ID, Status, Auth and Date labels still appear.
                var snapPayment = outPayment.SnapScan_Deserialize();
                sb.Append(GenText($"ID: {snapPayment?.id}\n", ltype));
                sb.Append(GenText($"Status: {snapPayment?.status}\n", ltype));
                sb.Append(GenText($"Auth: {snapPayment?.authCode}\n", ltype));
                sb.Append(GenText($"Date: {snapPayment?.dateLocal:G}\n\n", ltype));
                sb.Append(GenText($"Received by Service: {outPayment.createdLocal:G}\n", ltype));
                sb.Append(GenText($"Linked by POS: {outPayment.rplinkedLocal:G}\n", ltype));

                if (withBlankSpace)
                {
                    sb.Append("\n\n\n");
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes a loyalty response typed as object and handles SaleResponse and
        /// LineItemRedemptionResponse. Null or any other type returns null. Each "castResp?.x ??
        /// castResp2?.x" takes the field from the sale response when that cast matched and the
        /// field is non-null, and otherwise from the redemption response.
        /// </summary>
        public static String Receipt2String_LoyaltyBoxCustomer(Object lbResp, LType ltype)
        {
            try
            {
                if (lbResp == null)
                {
                    return null;
                }

                var castResp = lbResp as SaleResponse;
                var castResp2 = lbResp as LineItemRedemptionResponse;
                if (castResp == null && castResp2 == null)
                {
                    return null;
                }

                StringBuilder sb = new StringBuilder();

                // A missing identification leaves transactionId empty, so the title line shows
                // "(TID )".
                var identification = castResp?.identification ?? castResp2?.identification;
                var termTransIdString = $"(TID {identification?.transactionId})";
                // Title row: "Loyalty Box" left-aligned in 18 columns and the TID text
                // right-aligned in 24, 42 columns in all.
                sb.Append(GenTextB($"{"Loyalty Box",-18}{termTransIdString,24}\n", ltype));

                var hostMessage = castResp?.hostMessage ?? castResp2?.hostMessage;
                if (hostMessage.IsNotNOE())
                {
                    sb.Append(GenTextB($"  {hostMessage}\n", ltype));
                }

                var printCodes = castResp?.printCodes ?? castResp2?.printCodes;
                if (printCodes.IsNotNOE())
                {
                    // Host message and print codes are each indented two spaces, one print code
                    // per line in list order.
                    foreach (var printCode in printCodes)
                    {
                        sb.Append(GenTextB($"  {printCode}\n", ltype));
                    }
                }

                var customerInfo = castResp?.customerInfo ?? castResp2?.customerInfo;
                if (customerInfo != null)
                {
                    sb.Append(GenTextB($"  {LoyaltyBoxHelper.GetFullName(customerInfo)}\n", ltype, bold: true));
                }

                var balance = castResp?.balances ?? castResp2?.balances;
                if (balance.IsNotNOE())
                {
                    foreach (var balanceEntry in balance)
                    {
                        // Each balance row has two spaces, the value code left-aligned in 26
                        // columns and the amount from BalanceAmountToDecimal right-aligned in 14,
                        // 42 columns in all.
                        sb.Append(GenTextB($"  {balanceEntry.valueCode,-26}{LoyaltyBoxHelper.BalanceAmountToDecimal(balanceEntry),14}\n", ltype));
                    }
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Puts a title, separators and company name around the loyalty customer block. If that
        /// block returns null, Append adds nothing and the slip still prints its framing.
        /// </summary>
        public static String Receipt2String_LoyaltyBoxBalance(SaleResponse lbSaleResp, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\n\n\n");
                sb.Append(GenText("* LOYALTY BOX BALANCE *\n", ltype, LAlign.center, LFontSize.width_x2, true));
                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));
                sb.Append(Receipt2String_LoyaltyBoxCustomer(lbSaleResp, ltype));
                sb.Append("\n\n\n");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Slip for one cashup log entry, titled with its TypeName. It shows a reprint banner when
        /// asked, creation time and employee, the drawer and cashup number when linked, the amount
        /// in large print, the optional comment and a signature line.
        /// </summary>
        public static String Receipt2String_PaidInOutFloat(CashupLogs cashupLog, LType ltype, bool isRePrint = false)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("\n\n\n");
                if (isRePrint)
                {
                    sb.Append(GenText("** Reprint **\n\n", ltype, LAlign.center, LFontSize.width_x2, true));
                }

                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));

                sb.Append(GenTextB($"Created: {cashupLog.createdLocal}\n", ltype));
                sb.Append(GenTextB($"Employee: {cashupLog.CreateSessionUserName}\n", ltype));
                sb.Append(GenTextB(separatorSingle, ltype));
                // Drawer and cashup number print only when the log's cashup is initialized. The
                // drawer line is bold.
                if (EntityHelper.IsInit(cashupLog.cashup))
                {
                    sb.Append(GenTextB(cashupLog.cashup.DrawerPOSDisplay + "\n", ltype, bold: true));
                    sb.Append(GenTextB($"Cashup #{cashupLog.cashup.nr}\n", ltype));
                }
                sb.Append("\n");

                // The TypeName banner is centered at width_height_x2. The amount below is centered
                // at width_x2 and formatted N2, so 150 prints as 150.00 with group separators from
                // the current culture.
                sb.Append(GenText("* " + cashupLog.TypeName + " *\n", ltype, LAlign.center, LFontSize.width_height_x2, true));

                sb.Append(GenText($"{cashupLog.total_brutto:N2}\n", ltype, LAlign.center, LFontSize.width_x2, true));
                if (!cashupLog.comment.IsNOE())
                {
                    sb.Append(GenTextB("Comment: " + cashupLog.comment + "\n", ltype));
                }
                sb.Append("\n");

                sb.Append(GenTextB(separatorDouble, ltype));
                sb.Append("\n");
                sb.Append(GenText("Signature:\n", ltype, LAlign.left, LFontSize.width_height_x2, true));
                // Thirty-two dots, centered at width_height_x2, form the line to sign on.
                sb.Append(GenText(new String('.', 32) + "\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append("\n");
                sb.Append("\n\n\n");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds one kitchen ticket for the given subset of a receipt's items. The
        /// "kitchenreceipt_info" setting gives each field's visibility and style by key; header and
        /// footer come from their own settings. Sections are added in this order: header, copy
        /// number, void or change banner, online-origin lines, receipt fields, item list, closing
        /// separator, footer.
        /// </summary>
        public static String KitchenReceipt2String(Receipts receipt, IList<RItems> kitchenRItems, KTickets.KTicketType slipType, DevGroups devGroup, DateTime printedUTC, int currentCopyNumber, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                var lines = XmlHelper.DeserializeFromXml<List<ReceiptHeaderLine>>(AppSetts.GetCachedStr("kitchenreceipt_info"));
                // Keys are each line's text. ToDictionary throws on a repeated text, and the outer
                // catch then makes the whole ticket null. A null list gives a null dictionary.
                Dictionary<String, ReceiptHeaderLine> dbFields = lines?.ToDictionary(x => x.text, x => x);

                sb.Append(GetHeaderFooter(receipt, "kitchenreceipt_header", ltype));
                // The copy number prints only when the device group is set to print more than one
                // copy. It is centered and italic.
                if (devGroup != null && devGroup.printqty > 1)
                {
                    sb.Append(GenText($"* COPY # {currentCopyNumber} *\n", ltype, LAlign.center, LFontSize.normal, italic: true));
                }

                // Sent and ReSent tickets get no banner. Void and Change get a large, bold, red,
                // centered banner followed by a blank line.
                if (slipType == KTickets.KTicketType.Void)
                {
                    sb.Append(GenText("*** VOID ***\n\n", ltype, LAlign.center, LFontSize.width_height_x2, true, red: true));
                }
                else if (slipType == KTickets.KTicketType.Change)
                {
                    sb.Append(GenText("*** CHANGE ***\n\n", ltype, LAlign.center, LFontSize.width_height_x2, true, red: true));
                }

                // For online orders, the origin and scheduled-time lines print when their settings
                // are visible. showNL records whether either printed, so the spacer line is added
                // only after real content.
                if (receipt.IsAnyOnlineOrginType)
                {
                    bool showNL = false;
                    var orginType = ReceiptHeaderLine.Get("ORGINTYPE", dbFields);
                    if (orginType.visible)
                    {
                        sb.Append(GenText("\n@ " + receipt.OrginTypeDisplay + " @\n", ltype, orginType));
                        showNL = true;
                    }
                    if (receipt.preordered.HasValue)
                    {
                        var to = ReceiptHeaderLine.Get("SCHEDULED", dbFields);
                        if (to.visible)
                        {
                            sb.Append(GenText($"Scheduled: {receipt.preorderedLocal:g}\n", ltype, to));
                            showNL = true;
                        }
                    }
                    if (showNL)
                    {
                        sb.Append(GenText("\n", ltype, LAlign.left, LFontSize.width_x2));
                    }
                }
                
                // The price level name prints only when the receipt's level is initialized and
                // flagged for kitchen printing.
                if (EntityHelper.IsInit(receipt.pricelvl) && receipt.pricelvl.isprintkitchen)
                {
                    var plv = ReceiptHeaderLine.Get("PRICELEVEL", dbFields);
                    if (plv.visible)
                    {
                        sb.Append(GenText("* " + receipt.PriceLevelName + " *\n", ltype, plv));
                    }
                }
                if (devGroup != null)
                {
                    var dev = ReceiptHeaderLine.Get("DEVGROUP", dbFields);
                    if (dev.visible)
                    {
                        sb.Append(GenText("// " + devGroup.name + "\n", ltype, dev));
                    }
                }
                if (receipt.nr.HasValue)
                {
                    var extraNo = ReceiptHeaderLine.Get("EXTRANO", dbFields);
                    if (extraNo.visible)
                    {
                        sb.Append(GenText($"Order #{receipt.nr.Value}\n\n", ltype, extraNo));
                    }
                }
                var dat = ReceiptHeaderLine.Get("DATE", dbFields);
                if (dat.visible)
                {
                    sb.Append(GenText($"Printed: {printedUTC.ToLocalTime()}\n", ltype, dat));
                }
                var crName = receipt.CashRegisterKitchenName;
                if (crName.IsNotNOE())
                {
                    var posName = ReceiptHeaderLine.Get("POSNAME", dbFields);
                    if (posName.visible)
                    {
                        sb.Append(GenText("POS: " + crName + "\n", ltype, posName));
                    }
                }
                var num = ReceiptHeaderLine.Get("NUMBER", dbFields);
                if (num.visible)
                {
                    sb.Append(GenText("Receipt #" + receipt.Number + "\n", ltype, num));
                }
                var user = ReceiptHeaderLine.Get("USER", dbFields);
                if (user.visible)
                {
                    sb.Append(GenText("Employee: " + receipt.UserName + "\n", ltype, user));
                    // When the receipt's user differs from the clock-in user, an "Owned By" line
                    // follows in the same style.
                    if (receipt.UserId != receipt.ClockinUserId)
                    {
                        sb.Append(GenText("Owned By: " + receipt.ClockinUserName + "\n", ltype, user));
                    }
                }
                if (receipt.desk != null)
                {
                    var desk = ReceiptHeaderLine.Get("TABLE", dbFields);
                    if (desk.visible)
                    {
                        sb.Append(GenText("Table: " + receipt.DeskAndSeatName + "\n", ltype, desk));
                    }
                }
                // The guest count prints for any receipt with a table. Without a table it prints
                // only when there is more than one guest.
                if (receipt.desk != null || receipt.guestsqty > 1)
                {
                    var guest = ReceiptHeaderLine.Get("GUESTQTY", dbFields);
                    if (guest.visible)
                    {
                        sb.Append(GenText($"No. of guests: {receipt.guestsqty}\n", ltype, guest));
                    }
                }
                var deliveryAddress = receipt.DeliveryAddress;
                if (deliveryAddress.IsNotNOE())
                {
                    var da = ReceiptHeaderLine.Get("DELIVERY", dbFields);
                    if (da.visible)
                    {
                        sb.Append(GenText("Delivery Address: " + deliveryAddress + "\n", ltype, da));
                    }
                }
                var deliveryInstructions = receipt.DeliveryInstructions;
                if (deliveryInstructions.IsNotNOE())
                {
                    var din = ReceiptHeaderLine.Get("DELIVERY_INSTR", dbFields);
                    if (din.visible)
                    {
                        sb.Append(GenText("Delivery Ins: " + deliveryInstructions + "\n", ltype, din));
                    }
                }
                var deliveryCustomer = receipt.DeliveryCustomerName;
                if (deliveryCustomer.IsNotNOE())
                {
                    var cu = ReceiptHeaderLine.Get("CUSTOMER", dbFields);
                    if (cu.visible)
                    {
                        sb.Append(GenText("Customer: " + deliveryCustomer + "\n", ltype, cu));
                    }
                }
                if (!string.IsNullOrEmpty(receipt.descr))
                {
                    var tag = ReceiptHeaderLine.Get("TAG", dbFields);
                    if (tag.visible)
                    {
                        sb.Append(GenText("Tag: " + receipt.descr + "\n", ltype, tag));
                    }
                }

                // The item section starts with the centered kitchen separator, even when there are
                // no items.
                sb.Append(GenText(separatorKitchenSingle, ltype, LAlign.center, LFontSize.normal));
                // With no items, the ticket holds only the header fields, both separators and the
                // footer.
                if (kitchenRItems.IsNotNOE())
                {
                    var dbItem = ReceiptHeaderLine.Get("ITEMS", dbFields);
                    var dbItemTag = ReceiptHeaderLine.Get("ITEM_TAG", dbFields);
                    var dbItemDel = ReceiptHeaderLine.Get("ITEM_DEL", dbFields);
                    var dbItemChild = ReceiptHeaderLine.Get("CHILDITEMS", dbFields);

                    var groupByMode = AppSetts.Receipt_GroupByMode;
                    var groupBy = AppSetts.KitchenReceipt_GroupBy;
                    var addNL = AppSetts.KitchenReceipt_ItemSpace;

                    // Items are listed flat when kitchen grouping is off or the mode is
                    // Consolidate. Otherwise they are grouped under their kitchen note and
                    // group-by headings.
                    if (!groupBy || groupByMode == AppSetts.ReceiptGroupByMode.Consolidate)
                    {
                        if (AppSetts.KitchenReceipt_Consolidate)
                        {
                            // Consolidation runs before sorting because it returns a new list that
                            // may hold copies. The OrderBy on displayweight then restores the
                            // display order.
                            kitchenRItems = ConsolidateForKitchen(kitchenRItems);
                        }
                        foreach (var ar in kitchenRItems.OrderBy(r => r.displayweight))
                        {
                            sb.Append(KitchenReceipt2String_RItem(ar, slipType, dbItem, dbItemTag, dbItemDel, dbItemChild, ltype));
                            // With the item-space setting on, a blank line follows each item.
                            if (addNL)
                            {
                                sb.Append("\n");
                            }
                        }
                    }
                    else
                    {
                        var dbItemKN = ReceiptHeaderLine.Get("KN", dbFields);
                        var dbItemGroupBy = ReceiptHeaderLine.Get("GROUPBY", dbFields);
                        var dbItemGroupBySeparator = ReceiptHeaderLine.Get("GROUPBY_SEPARATOR", dbFields);
                        // Outer grouping: items are sorted by displayweight and grouped by the id
                        // of their upper kitchen note, so each note heads the items under it.
                        // GroupBy keeps groups in the order their first members appear.
                        foreach (var rcHash in kitchenRItems.OrderBy(i => i.displayweight).GroupBy(i => i.GetUpperKitchenNoteRItem(kitchenRItems).GetIdNullable()))
                        {
                            IList<RItems> rcList = rcHash.ToList();
                            var upkn = rcHash.First().GetUpperKitchenNoteRItem(kitchenRItems);
                            // The kitchen note heading is taken from the first member, since every
                            // member shares that note id. It is printed only when a note exists.
                            if (upkn != null)
                            {
                                sb.Append(GenText(upkn.KitchenName + "\n", ltype, dbItemKN));
                            }
                            // Consolidation here works on each note's group separately, so items
                            // under different notes are never merged.
                            if (AppSetts.KitchenReceipt_Consolidate)
                            {
                                rcList = ConsolidateForKitchen(rcList);
                            }
                            var firstIt = true;
                            // Kitchen-note items are left out of the item lines here because they
                            // already print as headings. The rest are ordered by groupbydw and
                            // grouped by groupbyid.
                            var enumByUg = rcList
                                .Where(i => !i.IsKitchenNoteType)
                                .OrderBy(i => i.groupbydw)
                                .GroupBy(i => i.groupbyid)
                                .ToList();
                            foreach (var ugHash in enumByUg)
                            {
                                var toAppend = ugHash.First().groupbyname;
                                // Group headings are upper-cased, and an empty name prints as
                                // UNKNOWN. The heading ends with a colon.
                                toAppend =  toAppend.IsNOE() ? "UNKNOWN" : toAppend.ToUpper();
                                // A spacer newline goes before every heading except the first. It
                                // is sent at the group-by heading's font size.
                                if (!firstIt)
                                    sb.Append(GenText("\n", ltype, aligment: LAlign.left, fontsize: dbItemGroupBy.styleEnum));
                                sb.Append(GenText(toAppend + ":\n", ltype, dbItemGroupBy));

                                // Items are ordered by displayweight, then grouped by article and
                                // flattened, so items of the same article sit together in the
                                // order they first appear. For example, weights A1, B2, A3 print
                                // as A1, A3, B2.
                                var enumByArId = ugHash.OrderBy(i => i.displayweight).GroupBy(i => i.ArticleId).SelectMany(x => x);
                                foreach (var ar in enumByArId)
                                {
                                    sb.Append(KitchenReceipt2String_RItem(ar, slipType, dbItem, dbItemTag, dbItemDel, dbItemChild, ltype));
                                    if (addNL)
                                    {
                                        sb.Append("\n");
                                    }
                                }
                                // The ********** separator goes between groups, not after the last
                                // one. The Last() check compares grouping objects, and each group
                                // is its own object.
                                if (dbItemGroupBySeparator.visible && enumByUg.Last() != ugHash)
                                {
                                    sb.Append(GenText("**********\n", ltype, dbItemGroupBySeparator));
                                }
                                firstIt = false;
                            }
                        }
                    }
                }
                // The closing double separator is appended without GenText styling, before the
                // footer.
                sb.Append(separatorKitchenDouble);
                sb.Append(GetHeaderFooter(receipt, "kitchenreceipt_footer", ltype));

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Renders one kitchen item: a name line with quantity and price-level prefix and suffix,
        /// an optional measure line, the children that pass the slip-type filter, the tag and the
        /// delete code. Each part uses its own settings line for style.
        /// </summary>
        private static String KitchenReceipt2String_RItem(RItems ritem, KTickets.KTicketType slipType, ReceiptHeaderLine dbItem, ReceiptHeaderLine dbItemTag, ReceiptHeaderLine dbItemDel, ReceiptHeaderLine dbItemChild, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Void tickets show the quantity negated: total_qty 2 prints as "-2" before the
                // kitchen name. A quantity of 1 becomes -1 and is therefore always shown.
                var ToDetect_IntText = slipType == KTickets.KTicketType.Void ? -ritem.total_qty : ritem.total_qty;
                // Quantity is shown for item and modifier types, or whenever it is not 1; other
                // types at quantity 1 print just the kitchen name. JoinNotNOE with an empty
                // separator joins prefix, text and suffix. The suffix is left out here when it
                // belongs on its own line.
                var toPrint = StrHelper.JoinNotNOE("", ritem.PriceLevelKitchenPrefix, ritem.IsItemOrModifierType || ToDetect_IntText != 1 ? $"{ToDetect_IntText} {ritem.KitchenName}" : ritem.KitchenName
                    , !ritem.PriceLevelKitchenSuffixNL ? ritem.PriceLevelKitchenSuffix : null);
                // Kitchen notes and labels always print red, and so does any item when the ITEMS
                // line is set red. The remaining style comes from dbItem.
                sb.Append(GenText(toPrint + "\n", ltype, dbItem.alignEnum, dbItem.styleEnum, dbItem.bold, dbItem.italic, dbItem.underline, ritem.IsKitchenNoteOrLabelType || dbItem.red));
                if (ritem.PriceLevelKitchenSuffixNL && ritem.PriceLevelKitchenSuffix.IsNotNOE())
                {
                    sb.Append(GenText(ritem.PriceLevelKitchenSuffix + "\n", ltype, dbItem));
                }

                //Add Weight and qty *
                String toPrint2 = null;
                // Scale items always show weight with three decimals and "kg", so 0.5 prints as
                // "0.500 kg". Other items show a measure only when it differs from 1, with up to
                // three decimals, so 1.25 prints as "1.25". The measure line is indented three
                // spaces.
                if (ritem.isscale)
                {
                    toPrint2 = ritem.one_measure.ToString("0.000") + " " + "kg";
                }
                else if (ritem.one_measure != 1)
                {
                    toPrint2 = ritem.one_measure.ToString("0.###");
                }
                if (!string.IsNullOrEmpty(toPrint2))
                {
                    sb.Append(GenText("   " + toPrint2 + "\n", ltype, dbItem));
                }

                //Add Childs
                if (ritem.HasChilds)
                {
                    // Children must be flagged iskitchenprint and then pass the rule for the slip
                    // type. Sent and ReSent take active children. Void takes voided children that
                    // already have a kitchenprinted time. Change takes active children plus those
                    // in the voided-printed-but-not-void-printed state.
                    foreach (var child in ritem.childritems.Where(c =>
                    {
                        if (c.iskitchenprint)
                        {
                            if (slipType == KTickets.KTicketType.Sent
                                && c.IsActiveStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.ReSent
                                && c.IsActiveStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.Void
                                && c.IsVoidedStatus
                                && c.kitchenprinted.HasValue)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.Change
                                && (c.IsActiveStatus || c.IsVoidedStatus_KitchenPrinted_NotVoidKitchenPrinted)) //Runs in Both, the PrintedQty will sort out whatLastTime
                            {
                                return true;
                            }
                        }
                        return false;
                    }))
                    {
                        // The quantity prefix is left out for 1 and for 0; the measure prefix only
                        // for 1. A child with qty 2 and measure 1 prints "2 * name". One with qty
                        // 1 and measure 0.5 prints "0.5 * name". The description follows in
                        // brackets when the article is set to print it.
                        var inclQtyFromMulti = child.total_qty != 1 && child.total_qty != 0;
                        var inclWeight = child.one_measure != decimal.One;
                        var inclDescrPrint = child.ArticleIsDescrKitchenPrint && child.descr.IsNotNOE();

                        var toPrintChildren = StrHelper.JoinNotNOE(" "
                            , inclQtyFromMulti ? $"{child.total_qty} *" : null
                            , inclWeight ? $"{child.one_measure:0.###} *" : null
                            , child.KitchenName
                            , inclDescrPrint ? "[" + child.descr + "]" : null);
                        // On Change tickets the prefix shows what changed: "+++" for active
                        // children not yet sent to the kitchen, "---" for voided ones, and three
                        // spaces otherwise. All other tickets use three spaces, which keeps the
                        // indent.
                        toPrintChildren = (slipType == KTickets.KTicketType.Change ? (child.IsActiveStatus_NotKitchenPrinted ? "+++" : (child.IsVoidedStatus ? "---" : "   ")) : "   ") + toPrintChildren;
                        sb.Append(GenText(toPrintChildren + "\n", ltype, dbItemChild));
                    }
                }

                //Add description and Void Comment
                if (ritem.ArticleIsDescrKitchenPrint && ritem.descr.IsNotNOE())
                {
                    // The item tag prints only when the article is set to print its description to
                    // the kitchen. The text is trimmed and indented.
                    sb.Append(GenText("   Tag: " + ritem.descr.Trim() + "\n", ltype, dbItemTag));
                }
                // The delete code prints when it is set and flagged for kitchen printing. The void
                // comment is added only when the code is set to print comments. The name is
                // wrapped in asterisks.
                if (ritem.deletecode.IsInit() && ritem.deletecode.iskitchenprint)
                {
                    var toPrintVoid = StrHelper.JoinNotNOE(" ", "*" + ritem.DeleteCodeName + "*", ritem.deletecode.isprintcomment ? ritem.voidedcomment : null);
                    sb.Append(GenText("   " + toPrintVoid + "\n", ltype, dbItemDel));
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Merges kitchen items that AreTheSameForKitchen judges identical into one entry carrying
        /// the summed quantity. The first item met in displayweight order becomes the dictionary
        /// key, and later matches add their total_qty to its count. Children and items without an
        /// article skip the search, so each is added under its own key.
        /// </summary>
        private static IList<RItems> ConsolidateForKitchen(IList<RItems> kitchenRItems)
        {
            try
            {
                var hashConsol = new Dictionary<RItems, Int32>();

                var enumByIsNot_KN_CH = kitchenRItems.OrderBy(i => i.displayweight);
                foreach (var r1 in enumByIsNot_KN_CH)
                {
                    RItems found = null;
                    if (r1.IsChild == false && r1.HasArticle)
                    {
                        // Existing keys are scanned in turn, and the first match takes the item.
                        foreach (var itKey in hashConsol.Keys)
                        {
                            if (AreTheSameForKitchen(r1, itKey, kitchenRItems, true))
                            {
                                found = itKey;
                                break;
                            }
                        }
                    }

                    if (found == null)
                    {
                        hashConsol.Add(r1, r1.total_qty);
                    }
                    else
                    {
                        hashConsol[found] += r1.total_qty;
                    }
                }

                var finalList = new List<RItems>();
                foreach (var found in hashConsol.Keys)
                {
                    var change = hashConsol[found];
                    // A key whose count equals its own quantity had nothing merged into it and is
                    // returned as it is. Otherwise a ShallowCopy is made, and its child measures
                    // and totals are recalculated for the summed count. Example: identical items
                    // with qty 1 and 2 give a key counted 3, returned as a copy with totals for 3.
                    if (found.total_qty == change)
                    {
                        finalList.Add(found);
                        continue;
                    }
                    var newCheck = (RItems)found.ShallowCopy(false, true, true);
                    var newTotMeasureC = newCheck.one_measure * change;
                    // Child measures are rescaled from the key's total_measure to one_measure ×
                    // summed count; CalculateTotals then applies the new quantity. For one_measure
                    // 1 and count 3, the new total measure is 3.
                    RItems.ChangeChildsTotalMeasure(null, found.total_measure, newTotMeasureC, newCheck);
                    newCheck.CalculateTotals(change);
                    finalList.Add(newCheck);
                }
                return finalList;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                // On failure the list passed in is returned unmerged, so the ticket still lists
                // every item.
                return kitchenRItems;
            }
        }

        /// <summary>
        /// Both items must allow consolidation, and neither may be a kitchen note or label. Status,
        /// types, article, names, measure, price level, print and hold flags, delete code,
        /// description and upper kitchen note id must then all match. Prices are not compared.
        /// </summary>
        private static bool AreTheSameForKitchen(RItems r1, RItems r2, IList<RItems> kitchenRItems, bool checkChilds)
        {
            try
            {
                if (!r1.isconsolidate || !r2.isconsolidate)
                {
                    return false;
                }
                if (r1.IsKitchenNoteOrLabelType || r2.IsKitchenNoteOrLabelType)
                {
                    return false;
                }
                if (r1.status == r2.status && r1.type == r2.type && r1.extype == r2.extype &&
                    r1.ArticleId == r2.ArticleId && r1.articlename == r2.articlename &&
                    r1.kitchenname == r2.kitchenname &&
                    r1.measure_type == r2.measure_type && r1.one_measure == r2.one_measure &&
                    r1.PriceLevelId == r2.PriceLevelId &&
                    r1.isprintaddcost == r2.isprintaddcost && r1.isscale == r2.isscale && r1.IsFoc == r2.IsFoc &&
                    r1.modifitemactid == r2.modifitemactid && r1.groupbyid == r2.groupbyid &&
                    r1.isprint == r2.isprint && r1.iskitchenprint == r2.iskitchenprint && r1.IsKitchenHold == r2.IsKitchenHold &&
                    r1.DeleteCodeId == r2.DeleteCodeId && r1.descr == r2.descr &&
                    r1.GetUpperKitchenNoteRItem(kitchenRItems).GetIdNullable() == r2.GetUpperKitchenNoteRItem(kitchenRItems).GetIdNullable())
                {
                    // Children are compared as a multiset. Counts must match, and each child of r1
                    // must match a different child of r2, which is removed once used. For children
                    // [A, A] against [A, B], the first A takes r2's A and the second finds
                    // nothing, so the result is false. Nested calls pass checkChilds false, so
                    // grandchildren are not compared.
                    if (checkChilds)
                    {
                        if (r1.ChildsCount != r2.ChildsCount)
                        {
                            return false;
                        }
                        var c2 = new List<RItems>(r2.childritems);
                        foreach (var c1 in r1.childritems)
                        {
                            int i = 0, count = c2.Count;
                            for (; i < count; i++)
                            {
                                if (AreTheSameForKitchen(c1, c2[i], kitchenRItems, false))
                                {
                                    break;
                                }
                            }
                            // i reaching count means the inner loop found no matching child in c2.
                            if (i >= count)
                            {
                                return false;
                            }
                            c2.RemoveAt(i);
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception counts as "not the same", so those items stay separate.
                TraceHelper.Ex(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the QR code escape sequence using the configured receipt printer code page, cast
        /// to ESC.SupportedCodePages.
        /// </summary>
        public static String String2QRCodeEsc(String qrText)
        {
            return ESC.GenerateQRCode(qrText, (ESC.SupportedCodePages)AppSetts.ReceiptPrinterCodePage);
        }

        /// <summary>
        /// Appends the Zapper pay-by-QR block. A new POS reference is written to
        /// receipt.externalreference before the QR string is built, so printing changes the receipt
        /// object. OPOS output gets only the captions.
        /// </summary>
        public static String Receipt2String_Zapper(Receipts receipt, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("\n");
                receipt.externalreference = ApiZapper.CreateNewPosReference();
                // The QR image is left out for OPOS, in the same way GetHeaderFooter skips [[[ ]]]
                // markers for OPOS.
                if (ltype != LType.OPOS)
                {
                    var qrString = ApiZapper.CreateReceiptQrCodeString(receipt, false);
                    sb.Append(GenText(String2QRCodeEsc(qrString) + "\n", ltype, LAlign.center));
                }
                sb.Append(GenText("^ SCAN HERE ^\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append(GenText("& PAY THIS BILL WITH Zapper\n", ltype, LAlign.center, bold: true));
                sb.Append(GenText("Terms & Conditions apply\n", ltype, LAlign.center));
                sb.Append(GenText("(www.zapper.com/restaurants/t&c.html)\n", ltype, LAlign.center));

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Prints a Zapper payment notification from raw slip text whose lines carry {key:value}
        /// formatting codes. The empty-input check sits outside the try, so the
        /// ArgumentNullException reaches the caller instead of turning into a null result.
        /// </summary>
        public static String ZapperPaymentNotificationSlip2String(Receipts receipt, String slipData, LType ltype)
        {
            if (slipData.IsNOE())
                throw new ArgumentNullException(nameof(slipData));

            try
            {
                var sb = new StringBuilder();
                sb.Append(GenText("Zapper Payment Notification\n\n", ltype, LAlign.center, bold: true));
                sb.Append(GenText(separatorSingle, ltype, LAlign.center, bold: true));

                // Receipt number, item count and creating user print only when a receipt is given.
                if (receipt != null)
                {
                    sb.Append("\n");
                    sb.Append(GenText($"Receipt Number: {receipt.Number}\n", ltype, LAlign.center, bold: true));
                    sb.Append(GenText($"Total Items: {receipt.ri_total_qty}\n", ltype, LAlign.center, bold: true));
                    sb.Append(GenText($"User: {receipt.CreatedUserName}\n", ltype, LAlign.center, bold: true));
                    sb.Append("\n");
                }

                // Splitting on both \n and \r with empty entries removed turns a CRLF pair into
                // one break and drops blank lines.
                var split = slipData.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in split)
                {
                    var linePrint = ParseLine2Print(s);
                    // ParseLine2Print returns null for lines whose text starts with "Total:", and
                    // those lines are skipped. Each kept line already ends with a newline.
                    if (linePrint != null)
                    {
                        sb.Append(GenText(linePrint.PrintText, ltype, linePrint.Align, linePrint.FontSize, linePrint.Bold, linePrint.Italic, linePrint.Underline));
                    }
                }

                sb.Append(GenText(separatorSingle, ltype, LAlign.center, bold: true));
                sb.Append("\n");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Formatting parsed from one notification line: the text to print plus alignment, size and
        /// emphasis. ParseLine2Print starts it at left, normal size, with no emphasis.
        /// </summary>
        private class ZapperPaymentNotificationPrintLine
        {
            public String PrintText { get; set; }
            public LAlign Align { get; set; }
            public LFontSize FontSize { get; set; }
            public bool Bold { get; set; }
            public bool Italic { get; set; }
            public bool Underline { get; set; }
        }

        #region Private

        /// <summary>
        /// Splits a line into its leading {key:value} codes and the text after them, then turns the
        /// codes into a ZapperPaymentNotificationPrintLine.
        /// </summary>
        private static ZapperPaymentNotificationPrintLine ParseLine2Print(String lineData)
        {
            // The regex finds the first run of non-'}' characters that is not followed by the rest
            // of a {...} code, which is the text after the codes. For
            // "{align:center}{bold:on}Hello" it matches "Hello" at index 23. A line made only of
            // codes gives an empty match.
            var matchNewLine = System.Text.RegularExpressions.Regex.Match(lineData, "([^}])+(?![^{]*})");
            // Everything before the match holds the codes. With no match, the whole line is
            // treated as codes and PrintText becomes a bare newline.
            var line = matchNewLine.Length == 0 ? lineData : lineData.Substring(0, matchNewLine.Index);
            var zl = new ZapperPaymentNotificationPrintLine
            {
                PrintText = (matchNewLine.Length == 0 ? "\n" : matchNewLine.ToString() + "\n"),
                Align = LAlign.left,
                FontSize = LFontSize.normal,
                Bold = false,
                Italic = false,
                Underline = false
            };

            // Codes are applied left to right, each recognized case-insensitively by its prefix
            // and suffix. Unrecognized codes change nothing.
            var matchCodes = System.Text.RegularExpressions.Regex.Matches(line, "{([^}]*)}");
            foreach (var matchCode in matchCodes)
            {
                if (matchCode.ToString().StartsWith("{align:", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (matchCode.ToString().EndsWith("center}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        zl.Align = LAlign.center;
                    }
                    else if (matchCode.ToString().EndsWith("right}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        zl.Align = LAlign.right;
                    }
                }
                else if (matchCode.ToString().StartsWith("{height:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // {height:double} gives width_height_x2 when the size is already height_x2 or
                    // width_height_x2, and width_x2 otherwise. {height:single} gives height_x2
                    // from those two sizes, and normal otherwise.
                    if (matchCode.ToString().EndsWith("double}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (zl.FontSize == LFontSize.width_height_x2 || zl.FontSize == LFontSize.height_x2)
                        {
                            zl.FontSize = LFontSize.width_height_x2;
                        }
                        else
                        {
                            zl.FontSize = LFontSize.width_x2;
                        }
                    }
                    else if (matchCode.ToString().EndsWith("single}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (zl.FontSize == LFontSize.width_height_x2 || zl.FontSize == LFontSize.height_x2)
                        {
                            zl.FontSize = LFontSize.height_x2;
                        }
                        else
                        {
                            zl.FontSize = LFontSize.normal;
                        }
                    }
                }
                else if (matchCode.ToString().StartsWith("{width:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // {width:...} follows the same pattern with the two sizes swapped. double
                    // gives width_height_x2 from width_x2 or width_height_x2, and height_x2
                    // otherwise. single gives width_x2 from those, and normal otherwise. So
                    // "{height:double}{width:double}" ends at width_height_x2.
                    if (matchCode.ToString().EndsWith("double}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (zl.FontSize == LFontSize.width_height_x2 || zl.FontSize == LFontSize.width_x2)
                        {
                            zl.FontSize = LFontSize.width_height_x2;
                        }
                        else
                        {
                            zl.FontSize = LFontSize.height_x2;
                        }
                    }
                    else if (matchCode.ToString().EndsWith("single}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (zl.FontSize == LFontSize.width_height_x2 || zl.FontSize == LFontSize.width_x2)
                        {
                            zl.FontSize = LFontSize.width_x2;
                        }
                        else
                        {
                            zl.FontSize = LFontSize.normal;
                        }
                    }
                }
                else if (matchCode.ToString().StartsWith("{bold:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Only values ending in "on}" change emphasis. Since the defaults are off, an
                    // explicit off code has no effect.
                    if (matchCode.ToString().EndsWith("on}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        zl.Bold = true;
                    }
                }
                else if (matchCode.ToString().StartsWith("{italic:", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (matchCode.ToString().EndsWith("on}", StringComparison.InvariantCultureIgnoreCase))
                    {
                        zl.Italic = true;
                    }
                }
                else if (matchCode.ToString().StartsWith("{underline:", StringComparison.InvariantCultureIgnoreCase)
                    && matchCode.ToString().EndsWith("on}", StringComparison.InvariantCultureIgnoreCase))
                {
                    zl.Underline = true;
                }
            }

            // Lines starting with "Ref:" are forced to normal size and get a blank line before
            // them, whatever codes they carried.
            if (zl.PrintText.StartsWith("Ref:", StringComparison.InvariantCultureIgnoreCase))
            {
                zl.FontSize = LFontSize.normal;
                zl.PrintText = "\n" + zl.PrintText;
            }

            // Lines starting with "Total:" are dropped; the caller skips null results.
            if (zl.PrintText.StartsWith("Total:", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            return zl;
        }

        /// <summary>
        /// Appends the SnapScan QR block built from the payment URL. An empty URL returns null,
        /// which the caller's Append ignores. OPOS output gets only the captions.
        /// </summary>
        public static String Receipt2String_SnapScan(Receipts receipt, LType ltype)
        {
            try
            {
                var url = ApiSnapScan.GeneratePaymentUrl(AppSetts.SnapScanMerchantId, receipt, true);
                if (url.IsNOE())
                {
                    return null;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("\n");
                if (ltype != LType.OPOS)
                {
                    sb.Append(GenText(String2QRCodeEsc(url) + "\n", ltype, LAlign.center));
                }
                sb.Append(GenText("^ SCAN HERE ^\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append(GenText("& PAY THIS BILL WITH SnapScan\n", ltype, LAlign.center, bold: true));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Full customer receipt. Guest checks use the guestcheck_* settings and every other print
        /// type uses the salesreceipt_* ones. Sections are added in order: order number, header,
        /// top, middle, bottom, footer, then the QR payment blocks. Invoices drop the header,
        /// footer and order number; the NOHEADER and NOFOOTER mode strings drop each separately.
        /// </summary>
        public static String Receipt2String(Receipts receipt, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                String strH;
                String strF;
                String settName;

                if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck)
                {
                    strH = "guestcheck_header";
                    strF = "guestcheck_footer";
                    settName = "guestcheck_totals";
                }
                else
                {
                    strH = "salesreceipt_header";
                    strF = "salesreceipt_footer";
                    settName = "salesreceipt_totals";
                }

                var lines = XmlHelper.DeserializeFromXml<List<ReceiptHeaderLine>>(AppSetts.GetCachedStr(settName));
                // The totals setting is keyed by text in the same way as the kitchen info. A
                // repeated key throws, and the whole receipt becomes null.
                Dictionary<String, ReceiptHeaderLine> dbFields = lines?.ToDictionary(x => x.text, x => x);

                // The order number is appended before the header, so it prints above the
                // configured header lines.
                if (receipt.nr.HasValue && receipt.Ex_ReceiptPrintTypeEnum != Receipts.ReceiptPrintType.Invoice)
                {
                    ReceiptHeaderLine extraNo = ReceiptHeaderLine.Get("EXTRANO", dbFields);
                    if (extraNo.visible)
                    {
                        sb.Append(GenText($"Order #{receipt.nr.Value}\n\n", ltype, extraNo));
                    }
                }

                if (receipt.Ex_ReceiptPrintTypeEnum != Receipts.ReceiptPrintType.Invoice && !receipt.IsEx_ModeStr("NOHEADER"))
                {
                    sb.Append(GetHeaderFooter(receipt, strH, ltype));
                }
                // Each section catches its own errors and returns null, which Append skips, so one
                // failing section leaves the others in place.
                sb.Append(Receipt2String_Top(receipt, dbFields, ltype));
                sb.Append(Receipt2String_Middle(receipt, dbFields, ltype));
                sb.Append(Receipt2String_Bottom(receipt, ltype));
                if (receipt.Ex_ReceiptPrintTypeEnum != Receipts.ReceiptPrintType.Invoice && !receipt.IsEx_ModeStr("NOFOOTER"))
                {
                    sb.Append(GetHeaderFooter(receipt, strF, ltype));
                }

                // QR payment blocks appear only on guest checks and only when QR printing is not
                // disabled. Both providers print when both are enabled.
                if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck && !AppSetts.CrQRCodePrinting_Disabled)
                {
                    if (ApiZapper.IsZapperEnabledAndAuthenticatedAndInitialized)
                    {
                        sb.Append(Receipt2String_Zapper(receipt, ltype));
                    }

                    if (ApiSnapScan.IsEnabledAndConfigured)
                    {
                        sb.Append(Receipt2String_SnapScan(receipt, ltype));
                    }
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Receipt heading: status banners, reprint and payment-change details, a refund or
        /// balance-payment banner, online order lines, price level, invoice parties or delivery
        /// block, then date, number and people fields. Each field shows when its settings line is
        /// visible.
        /// </summary>
        private static String Receipt2String_Top(Receipts receipt, Dictionary<String, ReceiptHeaderLine> dbFields, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                ReceiptHeaderLine dbCopy = ReceiptHeaderLine.Get("COPY", dbFields);
                

                if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice)
                {
                    sb.Append(GenText("*** INVOICE ***\n", ltype, dbCopy));
                }

                // Preorder, voided and deleted exclude each other and are checked in that order.
                // The invoice banner above can appear together with any of them.
                if (receipt.IsPreOrderStatus)
                {
                    sb.Append(GenText("*** PREORDER ***\n", ltype, dbCopy));
                }
                else if (receipt.IsVoidedStatus)
                {
                    sb.Append(GenText("*** VOIDED ***\n", ltype, dbCopy));
                }
                else if (receipt.IsDeletedStatus)
                {
                    sb.Append(GenText("*** DELETED ***\n", ltype, dbCopy));
                }
                // Reprint details appear only on a guest check that has been printed before. First
                // Reprint falls back to the current print time when no reprint time is stored.
                if (receipt.printed != null && receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck)
                {
                    sb.Append(GenText($"** REPRINT #{receipt.printed_qty} **\n", ltype, dbCopy));
                    sb.Append(GenText($"Created: {receipt.createdLocal:G}\n", ltype));
                    sb.Append(GenText($"First Print: {receipt.printed_firstLocal:G}\n", ltype));
                    sb.Append(GenText($"First Reprint: {receipt.reprinted_firstLocal ?? receipt.Ex_PrintedLocal:G}\n", ltype));
                }
                if (receipt.iscopy || receipt.Ex_IsCopy)
                {
                    sb.Append(GenText("*** COPY ***\n", ltype, dbCopy));
                }
                // Payment-change details print for changed receipts, except invoices. Closed and
                // First Change fall back to the current print time when their stored values are
                // missing.
                if (receipt.IsRpChanged && receipt.Ex_ReceiptPrintTypeEnum != Receipts.ReceiptPrintType.Invoice)
                {
                    sb.Append(GenText($"** PAYMENT CHANGE #{receipt.rp_changed_qty} **\n", ltype, dbCopy));
                    sb.Append(GenText($"Created: {receipt.createdLocal:G}\n", ltype));
                    sb.Append(GenText($"Closed: {receipt.finalizedLocal ?? receipt.Ex_PrintedLocal:G}\n", ltype));
                    sb.Append(GenText($"First Change: {receipt.rp_changed_firstLocal ?? receipt.Ex_PrintedLocal:G}\n", ltype));
                }

                if (receipt.IsRefundType)
                {
                    sb.Append(GenText("* REFUND *\n", ltype, dbCopy));
                }
                else if (receipt.IsBalancePaymentType)
                {
                    sb.Append(GenText("* BALANCE PAYMENT *\n", ltype, dbCopy));
                }

                //Print New Order Header
                if (receipt.IsAnyOnlineOrginType)
                {
                    bool showNL = false;
                    var isNew = ReceiptHeaderLine.Get("ISNEW", dbFields);
                    // The NEW banner shows only while lastopen is null and its setting is visible.
                    if (receipt.lastopen == null)
                    {
                        if (isNew.visible)
                        {
                            sb.Append(GenText("\n@@@ NEW @@@\n", ltype, isNew));
                            showNL = true;
                        }
                    }

                    var orginType = ReceiptHeaderLine.Get("ORGINTYPE", dbFields);
                    if (orginType.visible)
                    {
                        sb.Append(GenText("\n@ " + receipt.OrginTypeDisplay + " @\n", ltype, orginType));
                        showNL = true;
                    }

                    var isPaid = ReceiptHeaderLine.Get("ISPAID", dbFields);
                    if (isPaid.visible)
                    {
                        // Paid status is "fully" when the base amount equals the check total,
                        // "partially" when anything has been received, and "not paid" otherwise.
                        if (receipt.IsBaseAmountEqCheckTotal)
                        {
                            sb.Append(GenText("$$ FULLY Paid $$\n", ltype, isPaid));
                        }
                        else if (receipt.ReceivedTotalBrutto > 0)
                        {
                            sb.Append(GenText("$? PARTIALLY Paid ?$\n", ltype, isPaid));
                        }
                        else
                        {
                            sb.Append(GenText("$! NOT Paid !$\n", ltype, isPaid));
                        }
                        showNL = true;
                    }

                    // The width_x2 spacer follows only when at least one of the NEW, origin or
                    // paid lines printed.
                    if (showNL)
                    {
                        sb.Append(GenText("\n", ltype, LAlign.left, LFontSize.width_x2));
                    }
                }

                sb.Append(GenTextB(separatorSingle, ltype));

                // FOC receipts get a line in the banner style from the COPY setting.
                if (receipt.isfoc)
                    sb.Append(GenText("*FOC*\n", ltype, dbCopy));

                if (EntityHelper.IsInit(receipt.pricelvl))
                {
                    // The price level prints on guest checks when flagged for guest checks, and on
                    // sales receipts and invoices when flagged for sales receipts. Other print
                    // types never show it.
                    if ((receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck && receipt.pricelvl.isprintguestcheck) || ((receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.SalesReceipt || receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice) && receipt.pricelvl.isprintsalesreceipt))
                    {
                        var plv = ReceiptHeaderLine.Get("PRICELEVEL", dbFields);
                        if (plv.visible)
                        {
                            sb.Append(GenText("* " + receipt.PriceLevelName + " *\n", ltype, plv));
                        }
                    }
                }
                // Online order details print for every online origin without any settings check.
                // Each optional field appears only when it has a value.
                if (receipt.IsAnyOnlineOrginType)
                {
                    sb.Append(GenTextB("\n", ltype));
                    sb.Append(GenTextB(receipt.OrginTypeDisplay + " order #" + receipt.OrginDisplayId + "\n", ltype, bold: true));
                    if (receipt.orginordered.HasValue)
                    {
                        sb.Append(GenTextB($"   Ordered: {receipt.orginorderedLocal:G}\n", ltype));
                    }
                    if (receipt.IsGloriaFoodOrginType)
                    {
                        sb.Append(GenText("   Payment: " + receipt.gf_payment + "\n", ltype));
                    }
                    if (receipt.promised.HasValue)
                    {
                        sb.Append(GenTextB($"   Promised: {receipt.promisedLocal:G}\n", ltype));
                    }
                    if (receipt.preordermsg.IsNotNOE())
                    {
                        sb.Append(GenText("   Type: " + receipt.preordermsg + "\n", ltype));
                    }
                    if (receipt.preordered.HasValue)
                    {
                        sb.Append(GenTextB($"   Scheduled: {receipt.preorderedLocal:G}\n", ltype));
                    }
                    if (receipt.customer.IsInit() && receipt.customer.orginid.HasValue)
                    {
                        sb.Append(GenText($"   Customer ID: {receipt.customer.orginid.Value}\n", ltype));
                    }
                    sb.Append(GenText("\n", ltype));
                }
                if (receipt.loop_orderid.IsNotNOE())
                {
                    sb.Append(GenText("Loop ID: " + receipt.loop_orderid + "\n", ltype));
                    sb.Append(GenText("Loop Status: " + receipt.loop_status + "\n", ltype));
                    sb.Append(GenText("\n", ltype));
                }
                // Invoices show seller and buyer addresses when a customer is set, and nothing
                // here otherwise. Other receipts show the delivery and customer block instead.
                if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice)
                {
                    if (EntityHelper.IsInit(receipt.customer))
                    {
                        sb.Append(GenTextB("Seller:\n", ltype, bold: true));
                        sb.Append(GenTextB(Env.E.CompanyAdressInvoice + "\n\n", ltype));
                        sb.Append(GenTextB("Buyer:\n", ltype, bold: true));
                        sb.Append(GenTextB(receipt.customer.AddressInvoice + "\n\n", ltype));
                    }
                }
                else
                {
                    // Delivery address, delivery customer name and "Tel." phone are joined with
                    // newlines, with empty parts skipped. An address plus a phone gives two lines.
                    var deliveryStr = StrHelper.JoinNotNOE("\n", receipt.DeliveryAddress, receipt.DeliveryCustomerName, receipt.DeliveryMobileNo.IsNotNOE() ? "Tel. " + receipt.DeliveryMobileNo : null);
                    var diStr = receipt.DeliveryInstructions;

                    if (receipt.customer.IsInit() || deliveryStr.IsNotNOE() || diStr.IsNotNOE())
                    {
                        var deliveryAddress = ReceiptHeaderLine.Get("DELIVERY", dbFields);
                        if (deliveryStr.IsNotNOE() && deliveryAddress.visible)
                        {
                            sb.Append(GenText(deliveryStr + "\n", ltype, deliveryAddress));
                            sb.Append("\n");
                        }

                        var deliveryInstructions = ReceiptHeaderLine.Get("DELIVERY_INSTR", dbFields);
                        if (diStr.IsNotNOE() && deliveryInstructions.visible)
                        {
                            sb.Append(GenText(diStr + "\n", ltype, deliveryInstructions));
                            sb.Append("\n");
                        }

                        var customer = ReceiptHeaderLine.Get("CUSTOMER", dbFields);
                        if (receipt.customer.IsInit() && customer.visible)
                        {
                            // The customer name is repeated only when the delivery block would not
                            // already show it the same way: it differs from the delivery name, the
                            // customer has a number or balance, or the delivery line is hidden.
                            if (receipt.customer.name != receipt.DeliveryCustomerName || receipt.customer.nr.HasValue || receipt.customer.BalanceSumBrutto.HasValue || !deliveryAddress.visible)
                            {
                                sb.Append(GenText(receipt.customer.name + "\n", ltype, customer));
                                if (receipt.customer.nr.HasValue)
                                {
                                    sb.Append(GenTextB($"#{receipt.customer.nr}\n", ltype));
                                }

                                var custCurB = ReceiptHeaderLine.Get("CURR BALANCE", dbFields);
                                if (custCurB.visible && receipt.customer.BalanceSumBrutto.HasValue)
                                {
                                    sb.Append(GenText($"Current Balance: {receipt.customer.BalanceSumBrutto:0.00} Due\n", ltype, custCurB));
                                }
                                var custCurDB = ReceiptHeaderLine.Get("CURRDAILY BALANCE", dbFields);
                                if (custCurDB.visible && receipt.customer.BalanceDailySumBrutto.HasValue)
                                {
                                    sb.Append(GenText($"Daily Balance: {receipt.customer.BalanceDailySumBrutto:0.00} Due\n", ltype, custCurDB));
                                }
                            }
                        }
                        sb.Append(GenTextB(separatorSingle, ltype));
                    }
                }

                var date = ReceiptHeaderLine.Get("DATE", dbFields);
                if (date.visible)
                {
                    // The printed time is the print's own UTC stamp, or ClockSqlUTC when that
                    // stamp is missing; it is shown in local time.
                    var recPrinted = receipt.Ex_PrintedUTC ?? ClockHelper.ClockSqlUTC;
                    sb.Append(GenText($"Printed: {recPrinted.ToLocalTime():G}\n", ltype, date));
                }
                var created = ReceiptHeaderLine.Get("CREATED", dbFields);
                if (created.visible)
                {
                    sb.Append(GenText($"Created: {receipt.createdLocal:G}\n", ltype, created));
                }
                var closed = ReceiptHeaderLine.Get("CLOSED", dbFields);
                if (closed.visible)
                {
                    // Closed uses finalized. Unfinalized sales receipts and invoices use the print
                    // time instead, and unfinalized guest checks print no Closed line.
                    var recClosed = receipt.finalized ??
                                    ((receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.SalesReceipt || receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice)
                                        ? receipt.Ex_PrintedUTC
                                        : null);
                    if (recClosed.HasValue)
                    {
                        sb.Append(GenText($"Closed: {recClosed.ToLocalTime():G}\n", ltype, closed));
                    }
                }
                var oDur = ReceiptHeaderLine.Get("OPENDURATION", dbFields);
                if (oDur.visible)
                {
                    sb.Append(GenText("Open Duration: " + receipt.OpenDurationHmmssDisplay + "\n", ltype, oDur));
                }
                var crName = receipt.CashRegisterReceiptName;
                if (crName.IsNotNOE())
                {
                    var posName = ReceiptHeaderLine.Get("POSNAME", dbFields);
                    if (posName.visible)
                    {
                        sb.Append(GenText("POS: " + crName + "\n", ltype, posName));
                    }
                }
                var num = ReceiptHeaderLine.Get("NUMBER", dbFields);
                if (num.visible)
                {
                    sb.Append(GenText("Receipt #" + receipt.Number + "\n", ltype, num));
                }
                var user = ReceiptHeaderLine.Get("USER", dbFields);
                if (user.visible)
                {
                    sb.Append(GenText("Employee: " + receipt.UserName + "\n", ltype, user));
                    if (receipt.UserId != receipt.ClockinUserId)
                    {
                        sb.Append(GenText("Owned By: " + receipt.ClockinUserName + "\n", ltype, user));
                    }
                }
                if (receipt.desk != null)
                {
                    var desk = ReceiptHeaderLine.Get("TABLE", dbFields);
                    if (desk.visible)
                    {
                        sb.Append(GenText("Table: " + receipt.DeskAndSeatName + "\n", ltype, desk));
                    }
                }
                if (receipt.desk != null || receipt.guestsqty > 1)
                {
                    var guest = ReceiptHeaderLine.Get("GUESTQTY", dbFields);
                    if (guest.visible)
                    {
                        sb.Append(GenText($"No. of guests: {receipt.guestsqty}\n", ltype, guest));
                    }
                }
                if (!receipt.descr.IsNOE())
                {
                    var tag = ReceiptHeaderLine.Get("TAG", dbFields);
                    if (tag.visible)
                    {
                        sb.Append(GenText("Tag: " + receipt.descr + "\n", ltype, tag));
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Items, department totals, totals, payments, suggested tips, employee tip, change,
        /// cashback and balance. Only printable, active parent items are listed; their children
        /// print under them through Receipt2String_RItem. The NOPRICES mode returns right after the
        /// department totals.
        /// </summary>
        private static String Receipt2String_Middle(Receipts receipt, Dictionary<String, ReceiptHeaderLine> dbFields, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(separatorSingle);

                // withPrices controls the item price column and discount lines, and whether
                // anything after the department totals is printed.
                bool withPrices = !receipt.IsEx_ModeStr("NOPRICES");
                var groupByMode = AppSetts.Receipt_GroupByMode;

                bool groupBy;


                // A HashSet is used so ConsolidateForReceipt can take and return the same
                // collection type. Printing restores display order with OrderBy.
                ISet<RItems> enumToCalculate = new HashSet<RItems>(receipt.ritems.Where(r => r.isprint && r.IsActiveStatus && r.IsParent));
                if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck)
                {
                    if (AppSetts.GuestCheck_Consolidate)
                    {
                        enumToCalculate = ConsolidateForReceipt(enumToCalculate);
                    }
                    groupBy = AppSetts.GuestCheck_GroupBy;
                }
                else
                {
                    if (AppSetts.SalesReceipt_Consolidate)
                    {
                        enumToCalculate = ConsolidateForReceipt(enumToCalculate);
                    }
                    groupBy = AppSetts.SalesReceipt_GroupBy;
                }

                //Items
                var dbItem = ReceiptHeaderLineHelper.WidthX2_To_HeightX2(ReceiptHeaderLine.Get("ITEMS", dbFields));
                if (!groupBy || groupByMode == AppSetts.ReceiptGroupByMode.Consolidate)
                {
                    foreach (var item in enumToCalculate.OrderBy(r => r.displayweight))
                    {
                        var printPrice = withPrices && item.IsItemOrModifierType;
                        // Price, discount and child EA prices follow printPrice. Name, measure,
                        // price-level text and children are on; children not flagged isprint,
                        // voided children, forced tags and delete codes are off; FOC is marked and
                        // Sent rules apply. trimEnd is false, so each item keeps its closing
                        // newline and items don't run together.
                        sb.Append(Receipt2String_RItem(item, dbItem, ltype, LOutput.Printer, true, null, printPrice
                            , true, printPrice, true, true, printPrice
                            , false, false, false, false, true, KTickets.KTicketType.Sent, false));
                    }
                }
                else
                {
                    var dbItemGroupBy = ReceiptHeaderLine.Get("GROUPBY", dbFields);
                    var dbItemGroupBySeparator = ReceiptHeaderLine.Get("GROUPBY_SEPARATOR", dbFields);
                    var firstIt = true;
                    var enumByUg = enumToCalculate
                        .OrderBy(i => i.groupbydw)
                        .GroupBy(i => i.groupbyid)
                        .ToList();
                    foreach (var ugHash in enumByUg)
                    {
                        var toAppend = ugHash.First().groupbyname;
                        toAppend = toAppend.IsNOE() ? "UNKNOWN" : toAppend.ToUpper();
                        if (!firstIt)
                            sb.Append(GenText("\n", ltype, aligment: LAlign.left, fontsize: dbItemGroupBy.styleEnum));
                        sb.Append(GenText(toAppend + ":\n", ltype, dbItemGroupBy));

                        // Same article ordering as on kitchen tickets: same-article items sit
                        // together in order of first appearance.
                        var enumByArId = ugHash.OrderBy(i => i.displayweight).GroupBy(i => i.ArticleId).SelectMany(x => x);
                        foreach (var ar in enumByArId)
                        {
                            var printPrice = withPrices && ar.IsItemOrModifierType;
                            sb.Append(Receipt2String_RItem(ar, dbItem, ltype, LOutput.Printer, true, null, printPrice
                            , true, printPrice, true, true, printPrice
                            , false, false, false, false, true, KTickets.KTicketType.Sent, false));
                        }
                        if (dbItemGroupBySeparator.visible && enumByUg.Last() != ugHash)
                        {
                            sb.Append(GenText("**********\n", ltype, dbItemGroupBySeparator));
                        }
                        firstIt = false;
                    }
                }


                sb.Append(GenTextB(separatorDouble, ltype));

                //Costs per Dept
                var dept = ReceiptHeaderLine.Get("TOTAL DEPARTMENT", dbFields);
                if (dept.visible && receipt.Ex_ReceiptPrintTypeEnum != Receipts.ReceiptPrintType.Invoice)
                {
                    // Department rows use 10+11 columns for tall styles and 2+22+18 otherwise.
                    // Each department's items are summed by total_brutto, and a missing name
                    // prints as "?".
                    var p = (dept.styleEnum == LFontSize.height_x2 || dept.styleEnum == LFontSize.width_height_x2) ? "{0,-10}{1,11:N2}\n" : "  {0,-22}{1,18:N2}\n";
                    foreach (var gd in enumToCalculate.Where(i => i.isprint && i.IsActiveStatusItemTypeParent).GroupBy(i => i.ArticleDepartmentId))
                    {
                        var f = (gd.First().ArticleDepartmentName ?? "?") + ":";
                        var b = gd.Sum(i => i.total_brutto);
                        sb.Append(GenText(String.Format(p, f, b), ltype, dept));
                    }
                    sb.Append(GenTextB(separatorSingle, ltype));
                }

                //Totals
                if (!withPrices)
                {
                    // Receipts printed without prices end here, with no totals or payments.
                    return sb.ToString();
                }

                // Totals print for purchases and refunds, when anything is due, or when the
                // receipt has any items.
                if (receipt.IsPurchaseOrRefundType || receipt.total_due_brutto != 0 || !receipt.ritems.IsEmpty())
                {
                    var total = ReceiptHeaderLine.Get("TOTAL", dbFields);
                    if (total.visible)
                    {
                        // TOTAL uses 1+9+11 columns for tall styles and 2+18+22 otherwise,
                        // formatted N2.
                        var pTotal = (total.styleEnum == LFontSize.height_x2 || total.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(pTotal, "TOTAL:", receipt.ri_total_brutto), ltype, total));
                    }

                    if (receipt.discount_brutto != 0 || receipt.loyalty_discount_brutto != 0)
                    {
                        var discount = ReceiptHeaderLine.Get("DISCOUNT", dbFields);
                        if (discount.visible)
                        {
                            // Discount amounts arrive as ready-made display strings, so these
                            // patterns have no numeric format.
                            var p = (discount.styleEnum == LFontSize.height_x2 || discount.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11}\n" : "  {0,-18}{1,22}\n";
                            if (receipt.discount_brutto != 0)
                            {
                                sb.Append(GenText(String.Format(p, "DISCOUNT:", receipt.DiscountRateBruttoDisplay), ltype, discount));
                                if (receipt.discount.IsInit())
                                {
                                    if (receipt.discount.isprintname && receipt.DiscountReceiptName.IsNotNOE())
                                    {
                                        // Discount name and comment print indented below the
                                        // DISCOUNT line with default styling, each only when the
                                        // discount is set to print it.
                                        sb.Append(GenTextLN("   " + receipt.DiscountReceiptName + "\n", ltype));
                                    }
                                    if (receipt.discount.isprintcomment && receipt.discountcomment.IsNotNOE())
                                    {
                                        sb.Append(GenTextLN("   [" + receipt.discountcomment + "]\n", ltype, italic: true));
                                    }
                                }
                            }
                            if (receipt.loyalty_discount_brutto != 0)
                            {
                                var loyaltyDiscount = receipt.loyalty_discount_brutto.ToString("N2");
                                sb.Append(GenText(String.Format(p, "DISC. LOYALTY:", loyaltyDiscount), ltype, discount));
                            }
                        }
                    }

                    if (receipt.tip_brutto != 0)
                    {
                        var tip = ReceiptHeaderLine.Get("TIP", dbFields);
                        if (tip.visible)
                        {
                            var pTip = (tip.styleEnum == LFontSize.height_x2 || tip.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11}\n" : "  {0,-18}{1,22}\n";
                            sb.Append(GenText(String.Format(pTip, receipt.PriceLevelTipText.ToUpper() + ":", receipt.TipRateBruttoDisplay), ltype, tip));
                        }
                    }

                    if (receipt.charge_brutto != 0)
                    {
                        var ch = ReceiptHeaderLine.Get("SERVICE", dbFields);
                        if (ch.visible)
                        {
                            var pCh = (ch.styleEnum == LFontSize.height_x2 || ch.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11}\n" : "  {0,-18}{1,22}\n";
                            sb.Append(GenText(String.Format(pCh, receipt.PriceLevelChargeText.ToUpper() + ":", receipt.ChargeRateBruttoDisplay), ltype, ch));
                        }
                    }
                    if (receipt.total_round_brutto != 0)
                    {
                        var round = ReceiptHeaderLine.Get("ROUNDING", dbFields);
                        if (round.visible)
                        {
                            var p = (round.styleEnum == LFontSize.height_x2 || round.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                            sb.Append(GenText(String.Format(p, "ROUNDING:", receipt.total_round_brutto), ltype, round));
                        }
                    }

                    // A dash rule, right-aligned in the 22-column amount field, separates the
                    // adjustments from the subtotals.
                    sb.Append(GenTextB(String.Format("  {0,-18}{1,22}\n", "", "----------------"), ltype));

                    // The ex-discount subtotal and ex-VAT discount appear only when there is a net
                    // discount. They use 2+26+14 columns because their labels are longer.
                    if (receipt.discount_netto != 0)
                    {
                        var sub = ReceiptHeaderLine.Get("SUBTOTAL_EX_DISCOUNT", dbFields);
                        if (sub.visible)
                        {
                            var p = (sub.styleEnum == LFontSize.height_x2 || sub.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-26}{1,14:N2}\n";
                            sb.Append(GenText(String.Format(p, "SUBTOTAL excl discount:", receipt.ri_total_netto), ltype, sub));
                        }
                        var disc = ReceiptHeaderLine.Get("DISCOUNT_EX_TAX", dbFields);
                        if (disc.visible)
                        {
                            var p = (disc.styleEnum == LFontSize.height_x2 || disc.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11}\n" : "  {0,-26}{1,14}\n";
                            sb.Append(GenText(String.Format(p, "DISCOUNT excl VAT:", MathHelper.RateAndBruttoToString(receipt.discount_rate, receipt.discount_netto)), ltype, disc));
                        }
                    }

                    var subttl = ReceiptHeaderLine.Get("SUBTOTAL", dbFields);
                    // Invoices always show subtotal and VAT, whatever the settings say; the style
                    // still comes from the settings lines.
                    if (subttl.visible || receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice)
                    {
                        var p = (subttl.styleEnum == LFontSize.height_x2 || subttl.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(p, "SUBTOTAL:", receipt.total_netto), ltype, subttl));
                    }

                    var vatTtl = ReceiptHeaderLine.Get("TAX", dbFields);
                    if (vatTtl.visible || receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice)
                    {
                        var p = (vatTtl.styleEnum == LFontSize.height_x2 || vatTtl.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(p, "VAT:", receipt.total_taxamount), ltype, vatTtl));
                    }

                    // The second rule prints only when both the subtotal and VAT lines are visible
                    // by setting.
                    if (vatTtl.visible && subttl.visible)
                    {
                        sb.Append(GenTextB(String.Format("  {0,-18}{1,22}\n", "", "----------------"), ltype));
                    }

                    var totTtl = ReceiptHeaderLine.Get("TOTAL DUE", dbFields);
                    if (totTtl.visible)
                    {
                        var pTtl = (totTtl.styleEnum == LFontSize.height_x2 || totTtl.styleEnum == LFontSize.width_height_x2) ? "{0,-10}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(pTtl, "TOTAL DUE:", receipt.total_due_brutto), ltype, totTtl));
                    }

                    // Guest checks add the due total in each non-default currency marked for extra
                    // printing. The rate passes through Return1When0 before dividing, and the
                    // result is rounded to two places: due 100.00 at rate 20 gives 5.00.
                    if (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.GuestCheck && Currencies.CachedList != null)
                    {
                        foreach (var cfg in Currencies.CachedList.Where(c => !c.IsDefault && c.isprintextra))
                        {
                            var companyRate = "TOTAL DUE (" + cfg.code + "):";
                            var priceConv = Math.Round(receipt.total_due_brutto / cfg.rate.Return1When0(), 2);
                            sb.Append(GenText(String.Format("  {0,-18}{1,22:N2}\n", companyRate, priceConv), ltype));
                        }
                    }
                    sb.Append("\n");
                }

                var rps = ReceiptHeaderLine.Get("PAYMENTS", dbFields);
                // Active payments are listed in display order. The payment line follows the
                // PAYMENTS setting, but PayFast and customer details print regardless of it.
                foreach (var rp in receipt.rpayments.Where(p => p.IsActiveStatus).OrderBy(r => r.displayweight))
                {
                    if (rps.visible)
                    {
                        String row;
                        int widthToTruncate;

                        // The payment name is truncated to the label width, 9 or 22, so the amount
                        // column stays in place.
                        if (rps.styleEnum == LFontSize.height_x2 || rps.styleEnum == LFontSize.width_height_x2)
                        {
                            row = " {0,-9}{1,11:N2}\n";
                            widthToTruncate = 9;
                        }
                        else
                        {
                            row = "  {0,-22}{1,18:N2}\n";
                            widthToTruncate = 22;
                        }

                        var payName = rp.PaymentName;
                        if (rp.IsPaymentTypeZapper)
                        {
                            if (receipt.IsRefundType && rp.externalint.HasValue && rp.externalrefundsuccess == true)
                            {
                                payName += "(online refund)";
                            }
                        }
                        else if (rp.IsPaymentTypeHMS_Micros && rp.hms_account_id.IsNotNOE())
                        {
                            payName += " (" + rp.hms_account_id + ")";
                        }
                        sb.Append(GenText(String.Format(row, StrHelper.Truncate(payName, widthToTruncate), rp.total_currency_brutto), ltype, rps));

                        // Foreign-currency payments add the rate and the default-currency amount
                        // at normal size; {1:C} uses the current culture's currency format.
                        if (!rp.IsDefaultCurrency)
                        {
                            sb.Append(GenText(String.Format("    (Rate = {0:0.########}, {1:C})\n", rp.currency_rate, rp.total_brutto), ltype, rps.alignEnum, fontsize: LFontSize.normal, italic: rps.italic));
                        }
                    }

                    if (rp.IsIntegrationTypePayFast)
                    {
                        sb.Append(GenText($"   {rp.integrationtypeEnum} {rp.PayFastInvoiceId_Short}\n", ltype));
                    }

                    if (EntityHelper.IsInit(rp.customer))
                    {
                        var cusName = ReceiptHeaderLine.Get("CUSTOMER NAME", dbFields);
                        // The customer name line prints whenever the payment has an initialized
                        // customer, styled by the CUSTOMER NAME setting without a visibility
                        // check.
                        sb.Append(GenText("   " + rp.CustomerName + "\n", ltype, cusName));
                        var cusNo = ReceiptHeaderLine.Get("CUSTOMER NUMBER", dbFields);
                        if (cusNo.visible && rp.CustomerNr.HasValue)
                        {
                            sb.Append(GenText($"   #{rp.CustomerNr}\n", ltype, cusNo));
                        }
                        var cusVat = ReceiptHeaderLine.Get("CUSTOMER VAT", dbFields);
                        if (cusVat.visible && rp.CustomerVatId.IsNotNOE())
                        {
                            sb.Append(GenText("   VAT " + rp.CustomerVatId + "\n", ltype, cusVat));
                        }
                        var cusCompanyName = ReceiptHeaderLine.Get("CUSTOMER COMPANY NAME", dbFields);
                        if (cusCompanyName.visible && rp.CompanyId.HasValue)
                        {
                            sb.Append(GenText("   " + rp.CompanyName + "\n", ltype, cusCompanyName));
                        }
                        var cusAddress = ReceiptHeaderLine.Get("CUSTOMER ADDRESS", dbFields);
                        var addressFormat = StrHelper.ReplaceNewLine(rp.CustomerDeliveryAddress, " ");
                        if (cusAddress.visible && addressFormat.IsNotNOE())
                        {
                            sb.Append(GenText("   " + addressFormat + "\n", ltype, cusAddress));
                        }
                        var cusTel = ReceiptHeaderLine.Get("CUSTOMER TEL", dbFields);
                        var telFormat = rp.CustomerTelWithAreaCode;
                        if (cusTel.visible && telFormat.IsNotNOE())
                        {
                            sb.Append(GenText("   Tel " + telFormat + "\n", ltype, cusTel));
                        }
                        // While the receipt is not finalized, this customer's active payments on
                        // it are added to the stored balance, negated for balance payments. Once
                        // finalized, nothing is added. A stored balance of 50 plus an open payment
                        // of 20 prints "70.00 Due".
                        var paidPayments = receipt.finalized == null ? receipt.rpayments.Where(xrp => xrp.IsActiveStatus && rp.CustomerId == xrp.CustomerId).Sum(xrp => receipt.IsBalancePaymentType ? -xrp.ReceivedBrutto : xrp.ReceivedBrutto) : 0;
                        var cusBal = ReceiptHeaderLine.Get("CURR BALANCE", dbFields);
                        if (cusBal.visible)
                        {
                            var sumBal = paidPayments + rp.customer.BalanceSumBrutto.GetValueOrDefault();
                            sb.Append(GenText($"   Current Balance: {sumBal:0.00} Due\n", ltype, cusBal));
                        }
                        var cusBalD = ReceiptHeaderLine.Get("CURRDAILY BALANCE", dbFields);
                        if (cusBalD.visible)
                        {
                            var sumBalDaily = paidPayments + rp.customer.BalanceDailySumBrutto.GetValueOrDefault();
                            sb.Append(GenText($"   Current Daily Balance: {sumBalDaily:0.00} Due\n", ltype, cusBalD));
                        }
                    }
                }
                sb.Append("\n");

                // Show suggested tip for purchases still open
                if (receipt.IsPurchaseType && !receipt.IsBaseAmountEqCheckTotal)
                {
                    var t = ReceiptHeaderLine.Get("SUGGESTED TIP", dbFields);
                    if (t.visible)
                    {
                        // Takes active gratuities marked for suggestion and computes each one's
                        // amount for this receipt. Zero amounts are dropped, and the block is
                        // skipped when none remain.
                        var yy = Gratuities.CachedList.Where(g => g.isactive && g.isprintsuggested).Select(g => new { ent = g, suggBrutto = g.CalculateSuggestedBrutto(receipt) }).Where(x => x.suggBrutto != 0).ToList();
                        if (yy.IsNotNOE())
                        {
                            // Suggested tips use 1+11+9 columns for tall styles, giving a wider
                            // label than the other tall rows.
                            var p = (t.styleEnum == LFontSize.height_x2 || t.styleEnum == LFontSize.width_height_x2) ? " {0,-11}{1,9:N2}\n" : "  {0,-22}{1,18:N2}\n";
                            foreach (var tip in yy)
                            {
                                sb.Append(GenText(String.Format(p, tip.ent.ReceiptName + ":", tip.suggBrutto), ltype, t));
                            }
                            sb.Append("\n");
                        }
                    }
                }


                //EMPLTIP
                if (receipt.rp_tip_brutto != 0)
                {
                    var tip = ReceiptHeaderLine.Get("EMPL TIP", dbFields);
                    if (tip.visible)
                    {
                        var p = (tip.styleEnum == LFontSize.height_x2 || tip.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(p, "EMPL TIP:", receipt.rp_tip_brutto), ltype, tip));
                    }
                }

                //CHANGE
                if (receipt.total_change_brutto != 0)
                {
                    var csh = ReceiptHeaderLine.Get("CHANGE", dbFields);
                    if (csh.visible)
                    {
                        var p = (csh.styleEnum == LFontSize.height_x2 || csh.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(p, "CHANGE:", receipt.total_change_brutto), ltype, csh));
                    }
                }

                //CASHBACK
                if (receipt.total_cashback_brutto != decimal.Zero)
                {
                    var cashback = ReceiptHeaderLine.Get("CASHBACK", dbFields);
                    if (cashback.visible)
                    {
                        var p = (cashback.styleEnum == LFontSize.height_x2 || cashback.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        sb.Append(GenText(String.Format(p, "CASHBACK:", receipt.total_cashback_brutto), ltype, cashback));
                    }
                }

                //BALANCE/RECIVED
                if (receipt.IsBalancePaymentType || (receipt.rpayments.Any(p => p.IsActiveStatus) && receipt.total_due_brutto > receipt.ReceivedTotalBrutto))
                {
                    // Balance payments print RECEIVED with the received total. Otherwise BALANCE
                    // with the remaining amount prints when active payments don't cover the due
                    // total.
                    sb.Append("\n");
                    var csh = ReceiptHeaderLine.Get("BALANCE", dbFields);
                    if (csh.visible)
                    {
                        var p = (csh.styleEnum == LFontSize.height_x2 || csh.styleEnum == LFontSize.width_height_x2) ? " {0,-9}{1,11:N2}\n" : "  {0,-18}{1,22:N2}\n";
                        var text = receipt.IsBalancePaymentType ? "RECEIVED:" : "BALANCE:";
                        var totalToPrint = receipt.IsBalancePaymentType ? receipt.ReceivedTotalBrutto : receipt.BalanceTotalBrutto;
                        sb.Append(GenText(String.Format(p, text, totalToPrint), ltype, csh));
                    }
                }

                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append("\n");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Refund receipts get customer and cashier signature lines. The latest loyalty response is
        /// then added through Receipt2String_LoyaltyBoxCustomer, which returns null when there is
        /// none.
        /// </summary>
        private static String Receipt2String_Bottom(Receipts receipt, LType ltype)
        {
            try
            {
                var sb = new StringBuilder();

                if (receipt.IsRefundType)
                {
                    sb.Append(GenTextB($"\n..........................................\n..........................................\nCustomer signature\n\n..........................................\n..........................................\nCashier signature\n\n", ltype));
                }

                // Both out values are discarded; only the response object is used.
                sb.Append(Receipt2String_LoyaltyBoxCustomer(receipt.GetLatestLbResponse(out _, out _), ltype));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Formats one item: an optional name or price line, a measure line, a discount line, the
        /// filtered children, the tag and the delete code. Only the name-with-price line uses
        /// dbItem's style; the other lines are plain. lOutput chooses which child flags count:
        /// Printer checks isprint, Display checks isdisplayprint.
        /// </summary>
        public static String Receipt2String_RItem(RItems ritem, ReceiptHeaderLine dbItem, LType ltype, LOutput lOutput, bool printName, String ritemName, bool printPrice,
            bool printMeasure, bool printDiscount, bool printPriceLevelPrefixSuffix, bool printChilds = true, bool printChildsEAPrice = true,
            bool printNonPrintableChilds = true, bool printVoidedChilds = false, bool printTagForce = false, bool printDeleteCode = false,
            bool printFOC = false, KTickets.KTicketType slipType = KTickets.KTicketType.Sent, bool trimEnd = true)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                if (printName)
                {
                    // Name pieces: "FOC: " when both FOC flags hold, the price-level prefix and
                    // same-line suffix when requested, and ritemName in place of articlename when
                    // given.
                    var strPrint = (ritem.IsFoc & printFOC ? "FOC: " : null) + (printPriceLevelPrefixSuffix ? ritem.PriceLevelPrefix : null)
                        + (ritemName ?? ritem.articlename) + (printPriceLevelPrefixSuffix && !ritem.PriceLevelSuffixNL ? ritem.PriceLevelSuffix : null);

                    if (printPrice)
                    {
                        // The name is padded to 30 columns and the price is inserted at column 30
                        // in 12 columns. A 35-character name becomes its first 30 characters, the
                        // price, a newline, and its last 5 characters on the next line. TrimEnd
                        // plus "\n" leaves exactly one trailing newline in both cases.
                        sb.Append(GenText((strPrint.PadRight(30)).Insert(30, $"{ritem.total_brutto,12:0.00}\n").TrimEnd('\n') + "\n", ltype, dbItem));
                    }
                    else
                    {
                        // Without a price, the name is appended raw, with no GenText styling.
                        sb.Append(strPrint + "\n");
                    }
                    if (printPriceLevelPrefixSuffix && ritem.PriceLevelSuffixNL && ritem.PriceLevelSuffix.IsNotNOE())
                    {
                        sb.Append(ritem.PriceLevelSuffix + "\n");
                    }
                }

                if (printMeasure)
                {
                    String strPrint = null;
                    // Example scale item with one_measure 0.5, one_brutto 12 and qty 2, printed
                    // with prices: "2 * (0.500 kg * 12.00 <symbol>/kg)". Without prices the text
                    // inside the brackets is "0.500 kg".
                    if (ritem.isscale) //Weighted Item
                    {
                        if (printPrice)
                        {
                            strPrint = $"{ritem.one_measure:0.000} kg * {ritem.one_brutto:0.00} {Currencies.DefaultSymbol}/kg";
                        }
                        else
                        {
                            strPrint = $"{ritem.one_measure:0.000} kg";
                        }
                        if (ritem.total_qty != 1)
                        {
                            strPrint = $"{ritem.total_qty} * ({strPrint})";
                        }
                    }
                    else if (ritem.one_measure != 1)
                    {
                        if (printPrice)
                        {
                            strPrint = $"{ritem.one_measure:0.###} * {ritem.one_brutto:0.00}";
                        }
                        else
                        {
                            strPrint = $"{ritem.one_measure:0.###}";
                        }
                        if (ritem.total_qty != 1)
                        {
                            strPrint = $"{ritem.total_qty} * ({strPrint})";
                        }
                    }
                    else if (ritem.total_qty != 1)
                    {
                        if (printPrice)
                        {
                            strPrint = $"{ritem.total_qty} * {ritem.one_brutto:0.00}";
                        }
                        else
                        {
                            strPrint = $"{ritem.total_qty}";
                        }
                    }

                    // Items with qty 1 and measure 1 produce no measure line.
                    if (strPrint.IsNotNOE())
                    {
                        sb.Append(GenTextB("   " + strPrint + "\n", ltype));
                    }
                }

                if (printDiscount && ritem.discount_brutto != 0)
                {
                    // The "%" format multiplies by 100, so rate 0.1 with amount 2.5 prints "10%
                    // (2.50)". With no rate, only the amount prints. The comment is added in
                    // brackets when the discount is set to print comments.
                    String pp = StrHelper.JoinNotNOE(" "
                        , ritem.discount_rate != 0 ? $"{ritem.discount_rate:0.###%} ({ritem.discount_brutto:N2})" : $"{ritem.discount_brutto:N2}"
                        , ritem.discountcomment.IsNotNOE() && ritem.discount.IsInit() && ritem.discount.isprintcomment ? "[" + ritem.discountcomment + "]" : null);
                    sb.Append(GenTextB("   " + pp + "\n", ltype));
                }

                //Childs
                if (printChilds && ritem.HasChilds)
                {
                    foreach (var child in ritem.childritems.Where(c =>
                    {
                        // Children first pass the output filter. Then voided children pass when
                        // voided children were asked for; otherwise the slip-type rule applies as
                        // on kitchen tickets, except that Void accepts any voided child.
                        if ((lOutput == LOutput.Printer && (printNonPrintableChilds || c.isprint))
                            || (lOutput == LOutput.Display && (printVoidedChilds || c.isdisplayprint)))
                        {
                            if (printVoidedChilds && c.IsVoidedStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.Sent
                                && c.IsActiveStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.ReSent
                                && c.IsActiveStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.Void
                                && c.IsVoidedStatus)
                            {
                                return true;
                            }
                            if (slipType == KTickets.KTicketType.Change
                                && (c.IsActiveStatus || c.IsVoidedStatus_KitchenPrinted_NotVoidKitchenPrinted)) //Runs in Both, the PrintedQty will sort out whatLastTime
                            {
                                return true;
                            }
                        }
                        return false;
                    }))
                    {
                        // Quantity and measure prefixes appear only when printMeasure is on and
                        // the value is not 1. EA prices need printChildsEAPrice, isprintaddcost
                        // and a nonzero total, so a 5 total prints "5EA".
                        var inclQtyFromMulti = printMeasure && child.total_qty != 1;
                        var inclWeight = printMeasure && child.one_measure != 1;
                        var inclDescrPrint = (printTagForce || child.ArticleIsDescrPrint) && child.descr.IsNotNOE();
                        var toPrintChildren = StrHelper.JoinNotNOE(" "
                            , inclQtyFromMulti ? $"{child.total_qty} *" : null
                            , inclWeight ? $"{child.one_measure:0.###} *" : null
                            , child.articlename
                            , inclDescrPrint ? "[" + child.descr + "]" : null
                            , printChildsEAPrice && child.isprintaddcost && child.total_brutto != 0 ? $"{child.total_brutto:0.##}EA" : null);
                        // The "+++" and "---" markers apply on Change slips, or when voided
                        // children are printed for an active parent. Every other case uses a
                        // three-space indent.
                        var prefix = (slipType == KTickets.KTicketType.Change || (printVoidedChilds && ritem.IsActiveStatus)) ? (child.IsActiveStatus_NotKitchenPrinted ? "+++" : (child.IsVoidedStatus ? "---" : "   ")) : "   ";
                        sb.Append(GenTextB(prefix + toPrintChildren + "\n", ltype));
                    }

                }

                //Print Description
                if ((printTagForce || ritem.ArticleIsDescrPrint) && ritem.descr.IsNotNOE())
                {
                    // The tag prints when forced or when the article is set to print its
                    // description.
                    sb.Append(GenTextB("   Tag: " + ritem.descr + "\n", ltype));
                }

                //Print Del Code
                if (printDeleteCode && ritem.deletecode.IsInit())
                {
                    var toPrintDelCode = StrHelper.JoinNotNOE(" ", "*" + ritem.DeleteCodeName + "*", ritem.deletecode.isprintcomment ? ritem.voidedcomment : null);
                    sb.Append(GenText("   " + toPrintDelCode + "\n", ltype));
                }

                // With trimEnd, trailing CR and LF are removed so the caller can place the item on
                // a single line. The callers shown here pass false, keeping the newline.
                return trimEnd ? sb.ToString().TrimEnd('\r', '\n') : sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Same merging as ConsolidateForKitchen, but over a set and using the guest-check
        /// equality. If it fails, the set passed in is returned unmerged.
        /// </summary>
        public static ISet<RItems> ConsolidateForReceipt(ISet<RItems> checkRItems)
        {
            try
            {
                var hashConsol = new Dictionary<RItems, Int32>();

                var enumByIsNot_KN_CH = checkRItems.OrderBy(r => r.displayweight);
                foreach (var r1 in enumByIsNot_KN_CH)
                {
                    RItems found = null;
                    // Children and items without an article never look for a match, so each keeps
                    // its own entry.
                    if (r1.IsChild == false && r1.HasArticle)
                    {
                        foreach (var itKey in hashConsol.Keys)
                        {
                            if (AreTheSameForGuestCheck(r1, itKey, true))
                            {
                                found = itKey;
                                break;
                            }
                        }
                    }

                    if (found == null)
                    {
                        hashConsol.Add(r1, r1.total_qty);
                    }
                    else
                    {
                        hashConsol[found] += r1.total_qty;
                    }
                }

                ISet<RItems> finalList = new HashSet<RItems>();
                foreach (var found in hashConsol.Keys)
                {
                    var change = hashConsol[found];
                    // An unmerged key is kept as it is. A merged one is replaced by a copy
                    // retotalled for the summed quantity; for example, qty 2 and 1 give a copy for
                    // 3.
                    if (found.total_qty == change)
                    {
                        finalList.Add(found);
                        continue;
                    }
                    var newCheck = (RItems)found.ShallowCopy(false, true, true);
                    var newTotMeasureC = newCheck.one_measure * change;
                    RItems.ChangeChildsTotalMeasure(null, found.total_measure, newTotMeasureC, newCheck);
                    newCheck.CalculateTotals(change);
                    finalList.Add(newCheck);
                }
                return finalList;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return checkRItems;
            }
        }

        /// <summary>
        /// Receipt-side equality: both items must allow consolidation, and the compared fields
        /// include unit price, tax rate, barcode price, child totals, cost and discount, so lines
        /// that would print different amounts stay separate. Kitchen notes are not excluded, and
        /// kitchen name, delete code and upper note are not compared.
        /// </summary>
        private static bool AreTheSameForGuestCheck(RItems r1, RItems r2, bool checkChilds)
        {
            try
            {
                if (!r1.isconsolidate || !r2.isconsolidate)
                {
                    return false;
                }
                if (r1.status == r2.status && r1.type == r2.type && r1.extype == r2.extype &&
                    r1.ArticleId == r2.ArticleId && r1.articlename == r2.articlename
                    && r1.measure_type == r2.measure_type && r1.one_measure == r2.one_measure && r1.one_brutto == r2.one_brutto && r1.one_taxrate == r2.one_taxrate &&
                    r1.ringup_barcodeprice == r2.ringup_barcodeprice && r1.child_total_brutto == r2.child_total_brutto && r1.child_total_qty == r2.child_total_qty &&
                    r1.one_cost_brutto == r2.one_cost_brutto && r1.discount_brutto == r2.discount_brutto && r1.discount_rate == r2.discount_rate && r1.PriceLevelId == r2.PriceLevelId &&
                    r1.isprintaddcost == r2.isprintaddcost && r1.isscale == r2.isscale && r1.IsFoc == r2.IsFoc &&
                    r1.modifitemactid == r2.modifitemactid && r1.groupbyid == r2.groupbyid &&
                    r1.isprint == r2.isprint && r1.iskitchenprint == r2.iskitchenprint && r1.IsKitchenHold == r2.IsKitchenHold && r1.descr == r2.descr)
                {
                    // Children are matched as a multiset in the same way as in
                    // AreTheSameForKitchen, one level deep.
                    if (checkChilds)
                    {
                        if (r1.ChildsCount != r2.ChildsCount)
                        {
                            return false;
                        }
                        var c2 = new List<RItems>(r2.childritems);
                        foreach (var c1 in r1.childritems)
                        {
                            int i = 0, count = c2.Count;
                            for (; i < count; i++)
                            {
                                if (AreTheSameForGuestCheck(c1, c2[i], false))
                                {
                                    break;
                                }
                            }
                            if (i >= count)
                            {
                                return false;
                            }
                            c2.RemoveAt(i);
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }

        /// <summary>
        /// Void slip for the given items. It shows the title, company, receipt details and the
        /// person who voided, then each parent item with prices, children, tags, delete codes and
        /// FOC, then employee and manager signature lines.
        /// </summary>
        public static String Receipt2String_VoidSlip(Receipts receipt, List<RItems> ritemsToPrint, DateTime printedUTC, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("\n\n\n");
                sb.Append(GenText("* VOID SLIP *\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));
                if (receipt.nr.HasValue)
                {
                    sb.Append(GenTextB($"Order #{receipt.nr.Value}\n\n", ltype));
                }

                if (receipt.isfoc)
                    sb.Append(GenTextB("*FOC*\n", ltype));

                if (EntityHelper.IsInit(receipt.pricelvl))
                {
                    sb.Append(GenTextB("* " + receipt.PriceLevelName + " *\n", ltype));
                }

                sb.Append(GenTextB($"Printed: {printedUTC.ToLocalTime()}\n", ltype));
                sb.Append(GenTextB("Receipt #" + receipt.Number + "\n", ltype));
                sb.Append(GenTextB("Voided By: " + receipt.UserName + "\n", ltype));
                if (receipt.UserId != receipt.ClockinUserId)
                {
                    sb.Append(GenTextB("Owned By: " + receipt.ClockinUserName + "\n", ltype));
                }
                if (receipt.desk != null)
                {
                    sb.Append(GenTextB("Table: " + receipt.DeskAndSeatName + "\n", ltype));
                }
                if (receipt.desk != null || receipt.guestsqty > 1)
                {
                    sb.Append(GenTextB($"No. of guests: {receipt.guestsqty}\n", ltype));
                }
                if (!receipt.descr.IsNOE())
                {
                    sb.Append(GenTextB("Tag: " + receipt.descr + "\n", ltype));
                }
                sb.Append(GenTextB(separatorSingle, ltype));

                //Items
                foreach (var item in ritemsToPrint.Where(r => r.IsParent).OrderBy(r => r.displayweight))
                {
                    // Arguments: unstyled name with price, measure, discount, price-level text,
                    // children with EA prices (including non-printable ones but not voided ones),
                    // forced tags, delete codes, FOC, Void child rules, and no trimming.
                    sb.Append(Receipt2String_RItem(item, null, ltype, LOutput.Printer, true, null, true, true,
                        true, true, true, true, true, false, true, true, true, KTickets.KTicketType.Void, false));
                }

                sb.Append(GenTextB(separatorDouble, ltype));
                sb.Append(GenTextB("\n..........................................\n..........................................\nEmployee signature\n\n..........................................\n..........................................\nManager signature\n\n", ltype));
                sb.Append("\n\n\n");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Change slip for the given items; it is built like the void slip, but uses "Changed By"
        /// and Change child rules.
        /// </summary>
        public static String Receipt2String_ChangeSlip(Receipts receipt, List<RItems> ritemsToPrint, DateTime printedUTC, LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("\n\n\n");
                sb.Append(GenText("* CHANGE SLIP *\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append(GenTextB(separatorSingle, ltype));
                sb.Append(Env.E.CompanyName + "\n");
                sb.Append(GenTextB(separatorDouble, ltype));
                if (receipt.nr.HasValue)
                {
                    sb.Append(GenTextB($"Order #{receipt.nr.Value}\n\n", ltype));
                }

                if (receipt.isfoc)
                    sb.Append(GenTextB("*FOC*\n", ltype));

                if (EntityHelper.IsInit(receipt.pricelvl))
                {
                    sb.Append(GenTextB("* " + receipt.PriceLevelName + " *\n", ltype));
                }

                sb.Append(GenTextB($"Printed: {printedUTC.ToLocalTime()}\n", ltype));
                sb.Append(GenTextB("Receipt #" + receipt.Number + "\n", ltype));
                sb.Append(GenTextB("Changed By: " + receipt.UserName + "\n", ltype));
                if (receipt.UserId != receipt.ClockinUserId)
                {
                    sb.Append(GenTextB("Owned By: " + receipt.ClockinUserName + "\n", ltype));
                }
                if (receipt.desk != null)
                {
                    sb.Append(GenTextB("Table: " + receipt.DeskAndSeatName + "\n", ltype));
                }
                if (receipt.desk != null || receipt.guestsqty > 1)
                {
                    sb.Append(GenTextB($"No. of guests: {receipt.guestsqty}\n", ltype));
                }
                if (!receipt.descr.IsNOE())
                {
                    sb.Append(GenTextB("Tag: " + receipt.descr + "\n", ltype));
                }
                sb.Append(GenTextB(separatorSingle, ltype));

                //Items
                foreach (var item in ritemsToPrint.Where(r => r.IsParent).OrderBy(r => r.displayweight))
                {
                    // Same arguments as the void slip except the slip type. Change rules mark new
                    // children with +++ and voided ones with ---.
                    sb.Append(Receipt2String_RItem(item, null, ltype, LOutput.Printer, true, null, true, true,
                        true, true, true, true, true, false, true, true, true, KTickets.KTicketType.Change, false));
                }

                sb.Append(GenTextB(separatorDouble, ltype));
                sb.Append(GenTextB("\n..........................................\n..........................................\nEmployee signature\n\n..........................................\n..........................................\nManager signature\n\n", ltype));
                sb.Append("\n\n\n");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        #endregion //Private

        #region Common

        /// <summary>
        /// The receipt separators are used with GenTextB or appended raw. The kitchen pair is the
        /// narrower one, used only on kitchen tickets.
        /// </summary>
        public const String separatorDouble = "==========================================\n";
        public const String separatorSingle = "------------------------------------------\n";
        public const String separatorKitchenSingle = "--------------------------------\n";
        public const String separatorKitchenDouble = "================================\n";
        /// <summary>
        /// Placeholder in header and footer text; GetHeaderFooter replaces each occurrence with the
        /// company name.
        /// </summary>
        public const String CompanyNameSymbol = "{CN}";

        #endregion //Common
    }
}
