/*
 * Bundles static helpers for a point-of-sale style program: culture and currency formatting,
 * SQL-safe date clamping and truncation, Unix time, printer command strings, e-mail sending and
 * address parsing, enum conversion, and one shared company-details object. Almost every helper
 * catches its own exceptions, logs them through TraceHelper.Ex and returns a fallback such as
 * false, null, a default value or the current number format, so callers must check results rather
 * than expect exceptions. The extension methods on GetRegionInfo, GetDescription and the
 * ToDictionary family are the exceptions, since they let errors propagate. State shared across
 * threads lives in the process-wide default cultures set by CultureHelper.Init, in the static
 * flags of DebugHelper, in ESC.CodePagesEscCmds and in Env.E.
 */
using StandardPure;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using System.Globalization;

namespace StandardUtilities{

    #region culture viz //CultureHelper.cs => mote jos v StandardPos
    public static class CultureHelper{
        /// <summary>
        /// Sets the assigned culture info for each thread
        /// </summary>
        public static bool Init(string cultureName, string currencySymbol){
            // Order matters: an empty name is replaced by the current culture's name first, then
            // existence is checked, so new CultureInfo never sees an unknown name; a null
            // currencySymbol keeps the culture's own symbol, while any other string, even empty,
            // replaces it on the new writable instance before it becomes the default for threads
            // without their own culture.
            try{
                if (StrHelper.IsNOE(cultureName)) { cultureName = CultureInfo.CurrentCulture.Name; }
                if(!IsCultureExist(cultureName)){ return false; } 
                CultureInfo ci = new CultureInfo(cultureName);
                if(currencySymbol != null){ ci.NumberFormat.CurrencySymbol = currencySymbol; }
                CultureInfo.DefaultThreadCurrentCulture = ci;     
                CultureInfo.DefaultThreadCurrentUICulture = ci;  
                return true;
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(CultureHelper));
                return false;
            }
        }


        public static bool IsCultureExist(string cultureName){
            try{
                // Null or empty names are rejected up front, which also keeps the invariant
                // culture (whose Name is empty) from matching; the comparison ignores case, so
                // "EN-us" is accepted, and the full culture list is enumerated on every call.
                return StrHelper.IsNotNOE(cultureName) && CultureInfo.GetCultures(CultureTypes.AllCultures)
                                                   .Any(culture => String.Equals(culture.Name, cultureName,StringComparison.CurrentCultureIgnoreCase));
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(CultureHelper));
                return false;
            }
        }


        public static List<CultureInfo> ListCultures(){
            try{
                // The invariant culture is dropped by the empty-name filter, and ordering by
                // DisplayName means the order follows the current UI language; null comes back
                // only on an exception.
                return CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !string.IsNullOrEmpty(c.Name)).OrderBy(c => c.DisplayName).ToList();
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(CultureHelper));
                return null;
            }
        }


        public static NumberFormatInfo GetCurrencyFormatProviderSymbolDecimals(string currencyCode){
            try{
                // A null, empty or blank code returns the current culture's format unchanged,
                // without a lookup.
                if (StrHelper.IsNullOrWhiteSpace(currencyCode)) { return NumberFormatInfo.CurrentInfo; }

                // Takes the number format of the first specific culture whose region uses the ISO
                // code, e.g. "JPY" finds a Japanese culture with zero currency decimals; if no
                // region matches, First throws, and the catch returns the current format.
                NumberFormatInfo numberFormatInfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                            .Select(culture => new {culture, region = new RegionInfo(culture.Name)})
                            .Where(a => string.Equals(a.region.ISOCurrencySymbol, currencyCode, StringComparison.InvariantCultureIgnoreCase))
                            .Select(a => a.culture.NumberFormat).First();

                // We need to clone before modifying the CurrencySymbol
                NumberFormatInfo cultureNumberFormat = (NumberFormatInfo)NumberFormatInfo.GetInstance(CultureInfo.CurrentCulture).Clone();

                // Only the digit count and the symbol are copied over, so group and decimal
                // separators and the currency patterns stay those of the current culture, e.g. an
                // amount in "JPY" keeps local separators but shows no decimals.
                cultureNumberFormat.CurrencyDecimalDigits = numberFormatInfo.CurrencyDecimalDigits;
                cultureNumberFormat.CurrencySymbol = numberFormatInfo.CurrencySymbol;
                return cultureNumberFormat;
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(CultureHelper));
                return NumberFormatInfo.CurrentInfo;
            }
        }



        /// <summary>
        /// Returns System Default Culture
        /// </summary>
        /// <returns></returns>
        public static CultureInfo GetSystemDefaultCulture(){
  // Builds a new instance from the name of the culture the operating system was installed with,
  // separate from CultureInfo.InstalledUICulture itself and independent of any thread culture set
  // by Init.
  return new CultureInfo(CultureInfo.InstalledUICulture.Name);
 }

        public static String CultureName2TwoLetterISORegionName(string cultureName){
            try{
                // With an empty name the current UI culture is used; region lookup goes through
                // the LCID, so "sl-SI" yields "SI", while a neutral culture such as "sl" makes
                // RegionInfo throw and the method logs it and returns null.
                return new RegionInfo((StrHelper.IsNotNOE(cultureName) ? new CultureInfo(cultureName) : CultureInfo.CurrentUICulture).LCID).TwoLetterISORegionName;
            } catch (Exception ex){
                TraceHelper.Ex(ex, typeof(CultureHelper));
                return null;
            }
        }

        public static RegionInfo GetRegionInfo(this CultureInfo culture){
            // No try/catch here, unlike its neighbours: a neutral culture makes RegionInfo throw
            // to the caller.
            return new RegionInfo(culture.LCID);
        }
    }
    #endregion

    #region datum viz //DateUtilities.cs => mote jos v StandardPos
    public static class DateHelper{
        public static DateTime ValidateSqlMinMax(this DateTime dt){
            // Clamps at both ends in turn; a date inside the SQL range passes through unchanged.
            return ValidateSqlMax(ValidateSqlMin(dt));
        }


        public static DateTime ValidateSqlMin(this DateTime dt){
            // Only the year is compared, so any date in 1753 or earlier, even 1753-06-15, is
            // replaced by SqlDateTime.MinValue (1753-01-01).
            return IsSqlMinY(dt) ? System.Data.SqlTypes.SqlDateTime.MinValue.Value : dt;
        }


        public static DateTime ValidateSqlMax(this DateTime dt){
            // Likewise by year only: any date in year 9999 becomes SqlDateTime.MaxValue, the last
            // representable SQL instant of that year.
            return IsSqlMaxY(dt) ? System.Data.SqlTypes.SqlDateTime.MaxValue.Value : dt;
        }

        public static bool IsSqlMaxY(this DateTime dt){
            return dt.Year >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value.Year;
        }

        public static bool IsSqlMinY(this DateTime dt){
            return dt.Year <= System.Data.SqlTypes.SqlDateTime.MinValue.Value.Year;
        }

        /// <summary>
        /// Pretvori v SQL DateTime prezicizijo z upostevanjem kind.
        /// </summary>
        public static DateTime ToSqlDateTimePrecision(this DateTime value, bool validateMinMax = true){
            // Clamping first keeps the SqlDateTime constructor from throwing on out-of-range
            // dates; with validateMinMax false such a date throws to the caller.
            if (validateMinMax) { value = value.ValidateSqlMinMax(); }
            // SqlDateTime rounds to its 1/300-second resolution, so 12:00:00.001 becomes
            // 12:00:00.000; its Value has Kind Unspecified, hence the original Kind is reattached
            // below.
            var dtSql = new System.Data.SqlTypes.SqlDateTime(value).Value;
            var kind = value.Kind;
            return DateTime.SpecifyKind(dtSql, kind);
        }


        #region unix time

        /// <summary>
        /// Retrieves a ULong number that represents 
        /// the number of seconds that have elapsed since 
        /// 1 Jan 1970 (i.e. Unix time).
        /// </summary>
        public static ulong UtcToUnixTime(this DateTime dateUTC){
            // The epoch has Kind Unspecified and DateTime subtraction ignores Kind, so the
            // argument must already be UTC and at or after the epoch; 1970-01-02 00:00:00 gives
            // 86400.
            DateTime UnixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan totalSeconds = dateUTC - UnixStartTime;
            // The cast drops fractional seconds, so 86400.9 seconds becomes 86400.
            return (ulong)totalSeconds.TotalSeconds;
        }

        /// <summary>
        /// Retrieves a ULong number that represents 
        /// the number of seconds that have elapsed since 
        /// 1 Jan 1970 (i.e. Unix time).
        /// </summary>
        public static ulong LocalToUnixTime(this DateTime date){
            // Converts to UTC first; a value whose Kind is already Utc is not shifted by
            // ToUniversalTime, while Unspecified is treated as local.
            return date.ToUniversalTime().UtcToUnixTime();
        }

        /// <summary>
        /// Retrieves a nullable ULong number that represents 
        /// the number of seconds that have elapsed since 
        /// 1 Jan 1970 (i.e. Unix time).
        /// </summary>
        public static ulong? UtcToUnixTime(this DateTime? dateUTC){
            // A null date maps to null instead of throwing, and likewise in the other nullable
            // overloads below.
            if (!dateUTC.HasValue){ return null; }
            return dateUTC.Value.UtcToUnixTime();
        }

        /// <summary>
        /// Retrieves a nullable ULong number that represents 
        /// the number of seconds that have elapsed since 
        /// 1 Jan 1970 (i.e. Unix time).
        /// </summary>
        public static ulong? LocalToUnixTime(this DateTime? date){
            if (!date.HasValue){ return null; }
            return date.Value.LocalToUnixTime();
        }

        #endregion //unix time


        #region local time

        public static DateTime? ToUniversalTime(this DateTime? date){
            if (!date.HasValue){ return null; }
            return date.Value.ToUniversalTime();
        }

        public static DateTime? ToLocalTime(this DateTime? date){
            if (!date.HasValue){ return null; }
            return date.Value.ToLocalTime();
        }

        #endregion //local time

        #region vreme trunc

        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan){
            // Subtracts the remainder of the ticks modulo the span, so 12:34:56.789 truncated to
            // one second gives 12:34:56.000; the span must be non-zero or the modulo throws
            // DivideByZeroException, and Kind is preserved by AddTicks.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }


        public static DateTime TruncateToMilliseconds(this DateTime dateTime){
            return dateTime.Truncate(TimeSpan.FromMilliseconds(1));
        }


        public static DateTime TruncateToSeconds(this DateTime dateTime){
            return dateTime.Truncate(TimeSpan.FromSeconds(1));
        }


        public static DateTime TruncateToMinutes(this DateTime dateTime){
            return dateTime.Truncate(TimeSpan.FromMinutes(1));
        }

        #endregion //vreme trunc



        public static bool IsValidDate(int year, int month, int day){
            // Year and month are checked before DaysInMonth because that call throws for values
            // out of range; the final check rejects e.g. 2023-02-29, as February 2023 has 28 days.
            if (year < DateTime.MinValue.Year || year > DateTime.MaxValue.Year) { return false; }
            if (month < 1 || month > 12) { return false; }
            if (day < 1) { return false; }
            if (day > DateTime.DaysInMonth(year, month)) { return false; }
            return true;
        }
    }

    #endregion

    #region debug viz //DebugHelper.cs => mote jos v StandardPos
    public class DebugHelper{
        /// <summary>
        /// Being static readonly, IsDebug is fixed when the type initializes, and
        /// ForceShowAllTraceMessages copies its value at that moment; later changes to the copy do
        /// not affect IsDebug.
        /// </summary>
        public static readonly bool IsDebug = false;
        public static bool IsJalbeVio = false;
        public static bool IsDemusData = false;
        public static bool ForceShowAllTraceMessages = IsDebug;


        /// <summary>
        /// Odpre MSVS debugger.
        /// </summary>
        public static void AttachDebug(){
            // The debugger launch prompt is requested only when IsDebug is true; otherwise the
            // call does nothing.
            if (IsDebug){ System.Diagnostics.Debugger.Launch(); }
        }

    }//cls
    #endregion


    #region <---------------------------------ESC.cs, OPOSPrinter.cs, QrEsc.cs, etc
    public class OPOS{
        // Gererate the following string
        // For the transmission format please see the OPOS SPEC.
        //
        //  ESC|N <= called Reset Sequence.
        //  ESC|...C <= called Paper Format Sequence
        //  ESC|...B <= called Logo Sequence
        //  ESC|...P <= called Cut/Feed Sequence
        //  Please see the OPOS SPEC for more detail

        public const string cmdESC = "\u001B"; //esc in esc pos
        /// <summary>
        /// Each command is cmdESC followed by "|" and a short code, so these strings are embedded
        /// in text sent to an OPOS printer rather than sent as raw bytes.
        /// </summary>
        public const string cmdReset = cmdESC + "|N";
        public const string cmdJustifyCenter = cmdESC + "|cA";
        public const string cmdJustifyRight = cmdESC + "|rA";
        public const string cmdJustifyLeft = cmdESC + "|lA";
        public const string cmdFontNormal = cmdESC + "|lC";
        public const string cmdDoubleWidth = cmdESC + "|2C";
        public const string cmdDoubleHeight = cmdESC + "|3C";
        public const string cmdDoubleHeightAndWidth = cmdESC + "|4C";
        public const string cmdBold = cmdESC + "|bC";
        public const string cmdItalic = cmdESC + "|iC";
        public const string cmdUnderline = cmdESC + "|2uC";
        public const string cmdLogotype1 = cmdESC + "|1B";
        public const string cmdLogotype2 = cmdESC + "|2B";
        public const string cmdFeedAndPrint = cmdESC + "|fP";
    }//cls


    /// <summary>
    /// Helper class for returning strings with ESC/POS commands for printing.
    /// </summary>
    public class ESC{
        // ASCII control codes
        public const string cmdESC = "\u001B";
        /// <summary>
        /// FS and GS are the other two control characters used as prefixes by the ESC/POS commands
        /// below.
        /// </summary>
        public const string cmdFS = "\u001C";
        public const string cmdGS = "\u001D";

        // A list with ESC/POS-printer commands and strings
        public const string cmdInitialize = cmdESC + "@";

        /// <summary>
        /// Maps each supported code page to the same selection command as the matching
        /// cmdCODEPAGE_* constant below; the two must be kept in sync, and the dictionary is a
        /// mutable static shared by all callers.
        /// </summary>
        public static Dictionary<SupportedCodePages, string> CodePagesEscCmds = new Dictionary<SupportedCodePages, string>{
            {SupportedCodePages.PC437, cmdESC + "t\0"},
            {SupportedCodePages.PC858, cmdESC + "t\x0013"},
            {SupportedCodePages.WPC1252, cmdESC + "t\x0010"},
            {SupportedCodePages.PC864, cmdESC + "t%"},
            {SupportedCodePages.WPC1256, cmdESC + "t2"},
        };

        /// <summary>
        /// Fixed string forms of the code page selection commands; the dictionary above holds the
        /// same values keyed by enum.
        /// </summary>
        public const string cmdCODEPAGE_437 = cmdESC + "t\0";
        public const string cmdCODEPAGE_858 = cmdESC + "t\x0013";
        public const string cmdCODEPAGE_1252 = cmdESC + "t\x0010";
        public const string cmdCODEPAGE_864 = cmdESC + "t%";
        public const string cmdCODEPAGE_1256 = cmdESC + "t2";

        /// <summary>
        /// Alignment, font, style, color, logo, cut and drawer commands are complete fixed
        /// sequences to concatenate into the print text; their trailing characters are command
        /// parameters and should not be altered.
        /// </summary>
        public const string cmdJustifyCenter = cmdESC + "a1";
        public const string cmdJustifyRight = cmdESC + "a2";
        public const string cmdJustifyLeft = cmdESC + "a0";
        public const string cmdFontNormal = cmdESC + "!\0";
        public const string cmdDoubleWidth = cmdESC + "! ";
        public const string cmdDoubleHeight = cmdESC + "!\x0010";
        public const string cmdDoubleHeightAndWidth = cmdESC + "!0";
        public const string cmdBoldOn = cmdESC + "G\x0001";
        public const string cmdBoldOff = cmdESC + "G\0";
        public const string cmdItalicOn = cmdESC + "4";
        public const string cmdItalicOff = cmdESC + "5";
        public const string cmdUnderlineOn = cmdESC + "-2";
        public const string cmdUnderlineOff = cmdESC + "-0";
        public const string cmdColor1 = cmdESC + "r\0";
        public const string cmdColor2 = cmdESC + "r\x0001";
        public const string cmdPrintLogo1 = cmdFS + "p\x0001\0";
        public const string cmdPrintLogo2 = cmdFS + "p\x0002\0";
        public const string cmdPrintLogoGS1 = "";
        public const string cmdPrintLogoGS2 = "";
        public const string cmdPaperCut = cmdGS + "VB\0";
        public const string cmdKickDrawer = cmdESC + "p\0<x";
        /// <summary>
        /// The barcode commands end where their parameters begin, so the caller appends height or
        /// barcode data after them.
        /// </summary>
        public const string cmdBarcodeHeight = cmdGS + "h";
        public const string cmdBarcodeEan13 = cmdGS + "k2";
        public const string cmdBarcodeEan8 = cmdGS + "k3";
        public const string cmdCLR = "\u000C";

        /// <summary>
        /// Each member's value equals the Windows code page number, which lets GenerateQRCode pass
        /// (int)codePage straight to Encoding.GetEncoding.
        /// </summary>
        public enum SupportedCodePages{
            PC437 = 437,
            PC858 = 858,
            WPC1252 = 1252,
            PC864 = 864,
            WPC1256 = 1256
        }

        #region QR

        /// <summary>
        /// Generate a QR code using ESC commands for EPSON printers
        /// </summary>
        /// <param name="qrData">Text to add in QR code</param>
        /// <param name="codePage">Code page used for encoding</param>
        /// <returns>ESC command in ASCII</returns>
        public static string GenerateQRCode(string qrData, SupportedCodePages codePage){
            try{
                if (StrHelper.IsNOE(qrData)) { return null; }
                // On .NET Core these code pages are available only once a
                // CodePagesEncodingProvider is registered; if not, GetEncoding throws and the
                // catch returns null.
                Encoding ENC = Encoding.GetEncoding((int)codePage);

                // The stored length is the data length plus 3, split into a low and high byte: 300
                // characters give 303, so the low byte is 47 and the high byte 1.
                var qrCodeLength = qrData.Length + 3;
                byte qrCodeLengthByteLength_lowByte = (Byte)(qrCodeLength % 256);
                byte qrCodeLengthByteLength_hiByte = (Byte)(qrCodeLength / 256);

                // Byte blocks are turned into text with the chosen single-byte encoding so they
                // can be concatenated with qrData; only the first block carries the computed
                // length, the following fixed blocks come after the data in this order, and the
                // result goes to the printer as one string.
                return
                    ENC.GetString(new byte[] { 0x1d, 0x28, 0x6b, qrCodeLengthByteLength_lowByte, qrCodeLengthByteLength_hiByte, 0x31, 0x50, 0x30 }) +
                    qrData +
                    ENC.GetString(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x30 }) +
                    ENC.GetString(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 0x05 }) +
                    ENC.GetString(new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 }) + // Option 2
                    ENC.GetString(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 }); // Print QR code
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(ESC));
                return null;
            }
        }

        #endregion //QR
    }//cls
    #endregion  //ESC.cs, OPOSPrinter.cs, QrEsc.cs, etc--------------------------------->


    #region email viz //EmailHelper.cs => mote jos v StandardPos
    public static class EmailHelper{
        /// <summary>
        /// Default for the smtpPort parameter of SendEmail.
        /// </summary>
        public const int DefaultSmtpPort = 587;

        /// <summary>
        /// Returns null or RR instance with msg.
        /// Emails are sent with default / init this class!
        /// If attwDict != null. it adds attachments in attDict.key = att file name, val= att file path
        /// </summary>
        public static async Task<RR> SendEmail(IEnumerable<string> emailTos, string subject, string htmlContent,
                Dictionary<string, string> attDictFiles = null, Dictionary<string, byte[]> attDictBytes = null,
                string smtpHost = "mail.vendor.example", int smtpPort = DefaultSmtpPort, bool smtpEnableSsl = true, string smtpUser = "sender@mail.vendor.example", string smtpPassword = null){
            // Returns null on success; an RR describes the failure, built either from a message
            // when settings are missing or from the caught exception.
            try{
                // Host, user, password, at least one recipient and a subject are required;
                // htmlContent may be null.
                if (StrHelper.IsNOE(smtpHost) ||
                    StrHelper.IsNOE(smtpUser) || StrHelper.IsNOE(smtpPassword) ||
                    LinqHelper.IsNOE(emailTos) ||
                    StrHelper.IsNOE(subject)){
                    return new RR("Email not configured!", true);
                }

                // The client and message are disposed by the using blocks once the await finishes
                // or an exception leaves them.
                using (SmtpClient smtpClient = new SmtpClient(smtpHost, smtpPort)){
                    smtpClient.Credentials = new NetworkCredential(smtpUser, smtpPassword);
                    smtpClient.EnableSsl = smtpEnableSsl;

                    using (MailMessage mail = new MailMessage()){
                        // The SMTP user doubles as the sender address, with
                        // AppHelper.APPNAME_SHORT as display name.
                        mail.From = new MailAddress(smtpUser, AppHelper.APPNAME_SHORT);
                        // Line breaks are replaced with spaces because MailMessage rejects a
                        // subject containing CR or LF.
                        mail.Subject = subject.ReplaceNewLine(" ");
                        mail.Body = htmlContent;
                        mail.IsBodyHtml = true;
                        // Recipients are joined with commas into one string, which
                        // MailAddressCollection.Add parses back into separate addresses; one
                        // malformed address makes Add throw, so no mail is sent.
                        string emailsStr = StrHelper.JoinNotNOE(",", emailTos);
                        mail.To.Add(emailsStr);

                        // Key is the attachment name, value the file path; entries with an empty
                        // key or path are skipped, and a missing file makes OpenRead throw, ending
                        // in RR(ex) without sending.
                        if (attDictFiles != null){
                            foreach (var item in (from p in attDictFiles where p.Key.IsNotNOE() && p.Value.IsNotNOE() select p)){
                                var stream = File.OpenRead(item.Value);
                                var att = new Attachment(stream, item.Key);
                                mail.Attachments.Add(att);
                            }
                        }

                        // Byte attachments are wrapped in memory streams under the key as name;
                        // empty keys or byte arrays are skipped.
                        if (attDictBytes != null){
                            foreach (var item in (from p in attDictBytes where p.Key.IsNotNOE() && p.Value.IsNotNOE() select p)){
                                var att = new Attachment(new MemoryStream(item.Value), item.Key);
                                mail.Attachments.Add(att);
                            }
                        }

                        // dispose resources when completed
                        smtpClient.SendCompleted += (s, e) => {
                            smtpClient.Dispose();
                            mail.Dispose();
                        };


                        await smtpClient.SendMailAsync(mail);
                        return null;
                    }//mail
                }//smptpclient
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(EmailHelper));
                return new RR(ex);
            }
        }

        public static bool IsValidEmail(this string email){
            // Null or empty input is false before any parsing.
            if (StrHelper.IsNOE(email)) { return false; }
            var trimmedEmail = email.Trim();

            // A trailing dot is rejected explicitly before MailAddress parses the input.
            if (trimmedEmail.EndsWith(".")){ return false; }

            try{
                MailAddress addr = new MailAddress(email);
                return addr.Address == trimmedEmail;
            } catch{
                return false;
            }
        }

        public static List<string> Emails2EmailList(string emailAll, bool validateEmail = true){
            try{
                if (StrHelper.IsNOE(emailAll)) { return null; }
                string[] emailparts = emailAll.Trim().Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (LinqHelper.IsNOE(emailparts)) { return null; }

                return validateEmail ? (from e in emailparts where e.IsValidEmail() select e).ToList() : (from e in emailparts select e).ToList();
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(StrHelper)); return null;
            }
        }

        public static string EmailsWithValidate2Emails(string emailAll, string separator = ", "){
            try{
                var list = Emails2EmailList(emailAll);
                return StrHelper.JoinNotNOE(separator, list);
            }catch (Exception ex){
                TraceHelper.Ex(ex, typeof(StrHelper)); return null;
            }            
        }
    }
    #endregion

    #region enum viz //EnumHelper.cs => mote jos v StandardPos
    public static class EnumHelper{
        public static TEnum? ToEnumNullable<TEnum>(this string strEnumValue, TEnum? defaultValue, bool ignoreCase = false) where TEnum : struct{
            try{
                // Enum.TryParse also accepts numeric strings and comma-separated names, so "5"
                // parses even when no member has value 5; only an unparsable string falls back to
                // defaultValue.
                if (StrHelper.IsNOE(strEnumValue)) { return defaultValue; }
                TEnum value;
                return Enum.TryParse(strEnumValue, ignoreCase, out value) ? value : defaultValue;
            }catch (Exception ex){ TraceHelper.Ex(ex, typeof(EnumHelper), false, false); return defaultValue; }
        }

        public static TEnum ToEnum<TEnum>(this int intEnumValue, TEnum defaultValue) where TEnum : struct{
            try{
                // IsDefined accepts only exact member values, so with members 1 and 2 a value of 3
                // returns defaultValue even for a flags enum; if the enum's underlying type is not
                // int, IsDefined throws and the catch also returns defaultValue.
                if (!Enum.IsDefined(typeof(TEnum), intEnumValue)) { return defaultValue; }
                return (TEnum)Enum.ToObject(typeof(TEnum), intEnumValue);
            }catch (Exception ex){ TraceHelper.Ex(ex, typeof(EnumHelper), false, false); return defaultValue; }
        }

        public static TEnum? ToEnumNullable<TEnum>(this int? intEnumValueNullable, TEnum? defaultValue = null) where TEnum : struct{
            try{
                // A null input returns defaultValue, which itself defaults to null.
                if (!intEnumValueNullable.HasValue) { return defaultValue; }
                int intEnumValue = intEnumValueNullable.Value;
                if (!Enum.IsDefined(typeof(TEnum), intEnumValue)) { return defaultValue; }
                return (TEnum)Enum.ToObject(typeof(TEnum), intEnumValue);
            }catch (Exception ex){ TraceHelper.Ex(ex, typeof(EnumHelper), false, false); return defaultValue; }
        }


        /// <summary>
        /// There is no enum constraint, so a non-enum TEnum makes GetValues throw and the method
        /// returns null.
        /// </summary>
        public static List<string> GetNamesExt<TEnum>(bool spaceULcase, params TEnum[] omitValues){
            try{
                var values = Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
                // Except works as a set operation, so when omitValues is given, members sharing
                // one value appear once; without omitValues every value from GetValues is kept.
                return (omitValues.IsNOE() ? values : values.Except(omitValues)).Select(v => spaceULcase ? StrHelper.SpaceULcase(v.ToString()) : v.ToString()).ToList();
            }catch (Exception ex){ TraceHelper.Ex(ex, typeof(EnumHelper), false, false); return null; }                
        }
        /// <summary>
        /// Same filtering as GetNamesExt but returns the values themselves.
        /// </summary>
        public static List<TEnum> GetValuesExt<TEnum>(params TEnum[] omitValues){
            try{
                var values = Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
                return (omitValues.IsNOE() ? values : values.Except(omitValues)).ToList();
            } catch (Exception ex){ TraceHelper.Ex(ex, typeof(EnumHelper), false, false); return null; }
        }


        /// <summary>
        /// Returns a kvp for an enum. For example, pass in typeof(Snack).
        /// </summary>
        public static Dictionary<int, string> ToDictionary<TEnum>(bool spaceULcase) where TEnum : struct{
            Type type = typeof(TEnum);
            if (!type.IsEnum) { throw new ArgumentException("Enumeration type is expected."); }
            var dictionary = new Dictionary<int, string>();
            // Unboxing each value to int requires an int-backed enum, otherwise an
            // InvalidCastException escapes; two members with the same value make Add throw on the
            // duplicate key.
            foreach (int value in Enum.GetValues(type)){
                var name = Enum.GetName(type, value);
                if (spaceULcase){ name = StrHelper.SpaceULcase(name); }
                dictionary.Add(value, name); 
            }
            return dictionary;
        }

        /// <summary>
        /// Returns a kvp for an enum. For example, pass in typeof(Snack).
        /// </summary>
        public static List<KeyValuePair<int, string>> ToKeyValueList<TEnum>(bool spaceULcase, params int[] ignoreEnumsList) where TEnum : struct{
            // Unlike ToDictionary, a list keeps duplicate values, and any value in ignoreEnumsList
            // is skipped.
            Type type = typeof(TEnum);
            if (!type.IsEnum) { throw new ArgumentException("Enumeration type is expected."); }
            var dictionary = new List<KeyValuePair<int, string>>();
            foreach (int value in Enum.GetValues(type)){
                var name = Enum.GetName(type, value);
                if (string.IsNullOrEmpty(name)){ continue; }
                if (ignoreEnumsList.IsNotNOE() && ignoreEnumsList.Contains(value)){ continue; }
                if (spaceULcase) { name = StrHelper.SpaceULcase(name); }
                dictionary.Add(new KeyValuePair<int, string>(value, name));
            }
            return dictionary;
        }
        public static List<KeyValuePair<int, string>> ToKeyValueListWithAttibute<TEnum>(Type attribType, bool spaceULcase) where TEnum : struct{
            Type type = typeof(TEnum);
            if (!type.IsEnum) { throw new ArgumentException("Enumeration type is expected."); }
            var dictionary = new List<KeyValuePair<int, string>>();
            // Looks up attribType on each member's field but reads it only as a
            // DescriptionAttribute; if the attribute is missing, of another type or the lookup
            // throws, the enum name is kept, and SpaceULcase is applied to a description as well.
            foreach (int value in Enum.GetValues(type)){
                var name = Enum.GetName(type, value);
                try{
                    var dd = (Attribute.GetCustomAttribute(type.GetField(name), attribType) as System.ComponentModel.DescriptionAttribute)?.Description;
                    if (dd.IsNotNOE()) { name = dd; }
                }catch (Exception){}
                if (string.IsNullOrEmpty(name)){ continue; }
                if (spaceULcase) { name = StrHelper.SpaceULcase(name); }
                dictionary.Add(new KeyValuePair<int, string>(value, name));
            }
            return dictionary;
        }

        /// <summary>
        /// Falls back to ToString() when the member has no DescriptionAttribute; the value must
        /// name a single field for GetField to find it.
        /// </summary>
        public static string GetDescription(this Enum value){
            return ((System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()),
                typeof(System.ComponentModel.DescriptionAttribute)))?.Description?? value.ToString();
        }
    }
    #endregion



    #region global environment v StandardPos to daj prostranstvo

    public static class Env{
        /// <summary>
        /// One shared, mutable instance read and written by any code through Env.E.
        /// </summary>
        public static EnvEntity E= new EnvEntity();  
    }

    public class EnvEntity{
        public string CompanyName{ get; set; }
        public string CompanyCountry{ get; set; }
        public string CompanyCity{ get; set; }
        public string CompanyZip{ get; set; }
        public string CompanyStreet{ get; set; }
        public string CompanyStreetnumber{ get; set; }
        public string CompanyTaxID{ get; set; }
        public string CompanyTel{ get; set; }
        public string CompanyFax{ get; set; }
        public string CompanyWWW{ get; set; }
        public string CompanyEmail{ get; set; }
        public string CompanyBankNr{ get; set; }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public string CompanyAdressInfo => StrHelper.JoinNotNOE(", ", StrHelper.JoinNotNOE(" ", CompanyStreet, CompanyStreetnumber), StrHelper.JoinNotNOE(" ", CompanyZip, CompanyCity));

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public string CompanyAdressInvoice => StrHelper.JoinNotNOE(Environment.NewLine, StrHelper.JoinNotNOE(" ", CompanyStreet, CompanyStreetnumber),
                                                                                      StrHelper.JoinNotNOE(" ", CompanyZip, CompanyCity), CompanyCountry,
                                                                      (StrHelper.IsNotNOE(CompanyTel) ? "Tel " + CompanyTel : null),
                                                                      (StrHelper.IsNotNOE(CompanyFax) ? "Fax " + CompanyFax : null),
                                                                      (StrHelper.IsNotNOE(CompanyEmail) ? "E-mail " + CompanyEmail : null),
                                                                      CompanyWWW,
                                                                      (StrHelper.IsNotNOE(CompanyTaxID) ? "VAT Number " + CompanyTaxID : null),
                                                                      (StrHelper.IsNotNOE(CompanyBankNr) ? "Bank " + CompanyBankNr : null));

        /// <summary>
        /// Although settable, the logo is ignored by both JSON serializers, so it is not saved or
        /// restored with the rest of the company data.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public string CompanyInvoiceLogo{ get; set; }
    }
    #endregion
}//ns
