/*
 * Stores one device configuration per row, tied to a cash register: device type, driver, the roles
 * the device plays, its connection kind, serial port settings and printer or drawer command
 * strings. Values are kept in plain int and string columns mapped by NHibernate, and enum-typed
 * properties and display strings are computed on top of them and hidden from both JSON
 * serializers. The static constructor copies the table metadata into the generic BaseEntity
 * statics. The static List overloads build QueryOver criteria joined to the cash register and
 * sorted by register number, type, driver and name. SetDefault and SynchronizeToDB run inside
 * transactions, use List to find existing rows, and then update, delete or save them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using StandardPure;
using System.Data;
using System.Linq;
using StandardUtilities;
using System.IO.Ports;
using System.Runtime.Versioning;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Entity for one device configuration row. The shared base learns its table, class name and
    /// delete mode from the static constructor below, not from overrides.
    /// </summary>
    public class DevConfs : BaseEntity<DevConfs>
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so TableName and
        /// VidTableNames already hold their values when they are copied into the base.
        /// </summary>
        public static string TableName = "devconfs";
        public static string[] VidTableNames = new string[] { TableName };

        public static string ClassName = "DevConfs";
        /// <summary>
        /// Tags this entity for DbFactory. The static constructor copies it into the base together
        /// with the other metadata.
        /// </summary>
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.DevConfs;
        /// <summary>
        /// Copied into BaseEntity&lt;DevConfs&gt;.SoftDelete by the static constructor.
        /// </summary>
        public static bool SoftDelete = true;

        /// <summary>
        /// Device name that makes IsSimulatorExe true for an OPOS driver when issimulator is null.
        /// The comparison is an exact, case-sensitive string equality.
        /// </summary>
        public const string OPOS_MicrosoftPosPrinterSimulator = "Microsoft PosPrinter Simulator";

        /// <summary>
        /// Runs once, before the first use of any DevConfs static. It creates a prototype instance
        /// for the base and pushes the per-table metadata into the base's statics, which every
        /// static query and save in the base relies on.
        /// </summary>
        static DevConfs()
        {
            BaseEntity<DevConfs>.Ent = new DevConfs();
            BaseEntity<DevConfs>.TableName = DevConfs.TableName;
            BaseEntity<DevConfs>.VidTableNames = DevConfs.VidTableNames;
            BaseEntity<DevConfs>.ClassName = DevConfs.ClassName;
            BaseEntity<DevConfs>.EntityType = DevConfs.EntityType;
            BaseEntity<DevConfs>.SoftDelete = DevConfs.SoftDelete;
        }


        #region Properties
        /// <summary>
        /// String names that match the mapped property and column names below, for use where
        /// criteria or code refer to a column by text.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string devtype = "devtype";
            public const string devdrivertype = "devdrivertype";
            public const string devname = "devname";
            public const string conntype = "conntype";
            public const string apptarget1 = "apptarget1";
            public const string apptarget2 = "apptarget2";
            public const string portname = "portname";
            public const string baudrate = "baudrate";
            public const string databits = "databits";
            public const string parity = "parity";
            public const string stopbits = "stopbits";
            public const string logocmd1 = "logocmd1";
            public const string kickcmd1 = "kickcmd1";
            public const string cashregister = "cashregister";
        }

        /// <summary>
        /// Stored as its int value in devtype. The numbers are not contiguous (3, 7 and 8 have no
        /// name), so casting an arbitrary stored int gives an unnamed enum value rather than an
        /// error.
        /// </summary>
        public enum DevType
        {
            /// <summary>
            /// (MS-POS, OPOS)
            /// </summary>
            Printer = 0,
            LineDisplay = 1,
            CashDrawer = 2,
            Scale = 4,
            FingerprintReader = 5,
            SecondaryDisplay = 6,
            Eft = 9,
        }

        /// <summary>
        /// Stored in devdrivertype. SupportedLType maps Serial and Windows to LType.ESC, OPOS to
        /// LType.OPOS, and the remaining values to LType.NONE.
        /// </summary>
        public enum DevDriverType
        {
            Serial = 0,
            Windows = 1,
            OPOS = 2,
            PROTECH_PS3100 = 50,
            ONESCAN = 100,
        }

        /// <summary>
        /// Primary role a device fills, stored in apptarget1. SetDefault moves a role onto one
        /// device by setting the same role to None on the other devices it finds.
        /// </summary>
        public enum DevAppTarget1
        {
            None = 0,
            ReceiptPrinter = 1,
            LineDisplay = 10,
            SecondaryDisplay = 20,
            Scale = 30,
            FingerprintReader = 40,
            Eft = 50,
            InvoicePrinter = 80,
        }

        /// <summary>
        /// Drawer slot a device drives, stored in apptarget2. SetDefault casts these values by
        /// number to Clockins.DrawerOption, so CashDrawerA..D are read there as 1..4.
        /// </summary>
        public enum DevAppTarget2
        {
            None = 0,
            CashDrawerA = 1,
            CashDrawerB = 2,
            CashDrawerC = 3,
            CashDrawerD = 4,
        }

        /// <summary>
        /// Connection kind stored in conntype. SynchronizeToDB can save an API copy next to each
        /// Local row with the same devname.
        /// </summary>
        public enum ConnType
        {
            Local = 0,
            API = 1,
        }

        /// <summary>
        /// Each member's numeric value is the rate itself, so (int)BaudRate.Baud9600 stores 9600 in
        /// the baudrate column.
        /// </summary>
        public enum BaudRate
        {
            Baud4800 = 4800,
            Baud9600 = 9600,
            Baud19200 = 19200,
            Baud38400 = 38400,
            Baud57600 = 57600,
            Baud115200 = 115200,
            Baud230400 = 230400,
        }

        protected bool IsOpen = false;
        #endregion Properties

        #region Construct

        /// <summary>
        /// Defaults for a new row: printer, serial driver, no roles, local connection and 9600 baud
        /// with 8 data bits, no parity and one stop bit. With no port name, serialInfoDisplay then
        /// reads "COM? [9600;N;8;1]".
        /// </summary>
        public DevConfs() : base()
        {
            devtypeEnum = DevType.Printer;
            devdrivertypeEnum = DevDriverType.Serial;
            apptarget1Enum = DevAppTarget1.None;
            apptarget2Enum = DevAppTarget2.None;
            conntypeEnum = ConnType.Local;
            baudrate = (int)BaudRate.Baud9600;
            databits = 8;
            parityEnum = Parity.None;
            stopbitsEnum = StopBits.One;
            isdeleted = false;
        }

        /// <summary>
        /// Chains to the default constructor first, so the serial defaults stay in place and only
        /// register, type, driver and name are replaced.
        /// </summary>
        public DevConfs(CashRegisters cr, DevType devType, DevDriverType devDriverType = DevDriverType.Serial, string devName = null) : this()
        {
            cashregister = cr;
            devtypeEnum = devType;
            devdrivertypeEnum = devDriverType;
            devname = devName;
        }

        /// <summary>
        /// Creates a copy
        /// </summary>
        /// <param name="dev">Device to copy</param>
        public DevConfs(DevConfs dev, DevType? devType = null, ConnType? connType = null, bool cloneId = true) : this()
        {
            // With cloneId false the source id is not copied. SynchronizeToDB uses this to save an
            // API counterpart as a separate row next to the local one.
            if (cloneId)
            {
                this.id = dev.id;
            }

            this.modified = dev.modified;
            this.created = dev.created;
            this.isdeleted = dev.isdeleted;

            // A given devType or connType replaces the source value; every other copied value is
            // taken as-is from dev.
            this.devtypeEnum = devType ?? dev.devtypeEnum;
            this.devname = dev.devname;
            this.devdrivertype = dev.devdrivertype;
            this.apptarget1 = dev.apptarget1;
            this.apptarget2 = dev.apptarget2;
            this.conntypeEnum = connType ?? dev.conntypeEnum;

            // Copies the reference, so the copy and the source point to the same CashRegisters
            // instance.
            this.cashregister = dev.cashregister;
            this.portname = dev.portname;
            this.baudrate = dev.baudrate;
            this.databits = dev.databits;
            this.parity = dev.parity;
            this.stopbits = dev.stopbits;
            this.logocmd1 = dev.logocmd1;
            this.kickcmd1 = dev.kickcmd1;
        }
        #endregion Construct

        #region PropertiesComp
        /// <summary>
        /// The base's name resolves to devname, so it is null whenever devname is.
        /// </summary>
        public override string name
        {
            get { return this.devname; }
        }
        #endregion PropertiesComp

        #region PropertiesMapped

        /// <summary>
        /// Raw int columns. The *Enum properties further down cast to and from these columns
        /// without checking the range.
        /// </summary>
        public virtual int devtype { get; set; }
        public virtual int devdrivertype { get; set; }
        public virtual string devname { get; set; }
        public virtual int conntype { get; set; }
        /// <summary>
        /// Optional override. When null, SupportedLType derives the value from the simulator flag
        /// and the driver type.
        /// </summary>
        public virtual int? devsupportedltype { get; set; }
        /// <summary>
        /// Optional override for IsSimulatorExe. When null, the flag is derived from driver type
        /// and device name.
        /// </summary>
        public virtual bool? issimulator { get; set; }
        public virtual int apptarget1 { get; set; }
        public virtual int apptarget2 { get; set; }

        /// <summary>
        /// For EFT devices this column also carries the terminal serial number, which
        /// EftSerialNumber and FullNameDisplay read back.
        /// </summary>
        public virtual string portname { get; set; }
        public virtual int baudrate { get; set; }
        public virtual int databits { get; set; }
        public virtual int parity { get; set; }
        public virtual int stopbits { get; set; }
        public virtual string logocmd1 { get; set; }
        public virtual string kickcmd1 { get; set; }

        /// <summary>
        /// Not null
        /// </summary>
        public virtual CashRegisters cashregister { get; set; }

        #endregion PropertiesMapped

        #region PropertiesNotMapped

        /// <summary>
        /// Ignored by both Newtonsoft and System.Text.Json, so only the raw int devtype is
        /// serialized and no value is written twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DevType devtypeEnum
        {
            get { return (DevType)this.devtype; }
            set { this.devtype = (int)value; }
        }
        /// <summary>
        /// See also: this.devtypeDisplay
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevTypePrinter => (this.devtypeEnum == DevType.Printer);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevTypeCashDrawer => (this.devtypeEnum == DevType.CashDrawer);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevTypeEft => (this.devtypeEnum == DevType.Eft);

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DevDriverType devdrivertypeEnum
        {
            get { return (DevDriverType)this.devdrivertype; }
            set { this.devdrivertype = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ConnType conntypeEnum
        {
            get { return (ConnType)this.conntype; }
            set { this.conntype = (int)value; }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnTypeLocal => (this.conntypeEnum == ConnType.Local);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnTypeApi => (this.conntypeEnum == ConnType.API);

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual LType? devsupportedltypeEnum
        {
            get
            {
                // Keeps null as null instead of casting it, so SupportedLType can tell "not set"
                // apart from any LType value.
                return (this.devsupportedltype == null) ? (LType?)null : (LType)this.devsupportedltype;
            }
        }

        /// <summary>
        /// Resolved in three steps: the explicit column first, then a simulator check, then the
        /// driver type. Example: an OPOS driver named "Microsoft PosPrinter Simulator" with both
        /// override columns null gives LType.NONE, not LType.OPOS.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual LType SupportedLType
        {
            get
            {
                if (this.devsupportedltypeEnum != null)
                {
                    return (LType)this.devsupportedltypeEnum;
                }

                if (this.IsSimulatorExe)
                {
                    return LType.NONE;
                }

                switch (this.devdrivertypeEnum)
                {
                    case DevDriverType.Serial:
                    case DevDriverType.Windows:
                        return LType.ESC;
                    case DevDriverType.OPOS:
                        return LType.OPOS;
                    default:
                        return LType.NONE;
                }
            }
        }

        /// <summary>
        /// Whether the configured Item is a Simulator.exe of a printer, or not
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSimulatorExe
        {
            // An explicit issimulator value wins even when it contradicts the driver type or name.
            get
            {
                if (this.issimulator != null)
                {
                    return (bool)this.issimulator;
                }

                return this.IsDevDriverTypeOPOS
                    && this.devname == DevConfs.OPOS_MicrosoftPosPrinterSimulator;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevDriverTypeWindows => (this.devdrivertypeEnum == DevDriverType.Windows);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevDriverTypeSerial => (this.devdrivertypeEnum == DevDriverType.Serial);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevDriverTypeOPOS => (this.devdrivertypeEnum == DevDriverType.OPOS);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevDriverTypePROTECH_PS3100 => (this.devdrivertypeEnum == DevDriverType.PROTECH_PS3100);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDevDriverTypeONESCAN => (this.devdrivertypeEnum == DevDriverType.ONESCAN);

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DevAppTarget1 apptarget1Enum
        {
            get { return (DevAppTarget1)this.apptarget1; }
            set { this.apptarget1 = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DevAppTarget2 apptarget2Enum
        {
            get { return (DevAppTarget2)this.apptarget2; }
            set { this.apptarget2 = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAppTarget1None => (this.apptarget1Enum == DevAppTarget1.None);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAppTarget2None => (this.apptarget2Enum == DevAppTarget2.None);
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAppTarget1And2SetToNone => (this.IsAppTarget1None && this.IsAppTarget2None);

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Parity parityEnum
        {
            get { return (Parity)this.parity; }
            set { this.parity = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual StopBits stopbitsEnum
        {
            get { return (StopBits)this.stopbits; }
            set { this.stopbits = (int)value; }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string FullNameDisplay
        {
            get
            {
                // Builds "name (driver text)" and adds "[SN: portname]" only for EFT devices. For
                // example, serial printer "P1" on COM3 with default settings gives "P1 (Serial
                // COM3 [9600;N;8;1])" as its first part.
                return StrHelper.JoinNotNOE(" ",
                    this.devname + " (" + this.devdrivertypeDisplayFull + ")",
                    this.IsDevTypeEft ? ("[SN: " + this.portname + "]") : null
                    );
            }
        }


        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TypeAndFullNameDisplay
        {
            get
            {
                // Puts the spaced type name in front of FullNameDisplay, separated by one space.
                return this.devtypeDisplay + " " + this.FullNameDisplay;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string EftSerialNumber
        {
            get
            {
                // Returns null for every non-EFT type, even when portname holds a serial port
                // name.
                if (!this.IsDevTypeEft)
                {
                    return null;
                }

                return this.portname;
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string devtypeDisplay
        {
            get
            {
                return this.devtypeEnum.ToString().SpaceULcase();
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string devdrivertypeDisplay
        {
            get
            {
                return this.devdrivertypeEnum.ToString();
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string devdrivertypeDisplayFull
        {
            get
            {
                // Only the serial driver adds the port and line settings; other drivers show just
                // the enum name.
                if (!this.IsDevDriverTypeSerial)
                {
                    return this.devdrivertypeDisplay;
                }

                return this.devdrivertypeDisplay + " "
                    + this.serialInfoDisplay;
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string apptargetDisplay
        {
            get
            {
                // Lists only roles that are not None, with apptarget1 first and apptarget2 second.
                return StrHelper.JoinNotNOE(", ",
                    this.IsAppTarget1None == false ? this.apptarget1Enum.ToString().SpaceULcase() : null,
                    this.IsAppTarget2None == false ? this.apptarget2Enum.ToString().SpaceULcase() : null
                    );
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string serialInfoDisplay
        {
            get
            {
                // Port falls back to "COM?", followed by baud;parity letter;data bits;stop bits in
                // brackets.
                return $@"{StrHelper.DefaultWhenIsNOE(this.portname, "COM?")} [{this.baudrate};{this.parityDisplay};{this.databits};{this.stopbitsDisplay}]";
            }
        }


        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string parityDisplay
        {
            get
            {
                // Uses the first letter of the Parity name: None, Odd, Even, Mark and Space give
                // N, O, E, M and S, so no two of them collide.
                return this.parityEnum.ToString().Substring(0, 1);
            }
        }

        /// <summary>
        /// Not for UI binding, as it has a dynamic value
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string stopbitsDisplay
        {
            get
            {
                // StopBits.None, and any stored int with no StopBits name, falls through to "N".
                switch (this.stopbitsEnum)
                {
                    case StopBits.One:
                        return "1";
                    case StopBits.OnePointFive:
                        return "1.5";
                    case StopBits.Two:
                        return "2";
                    default: // StopBits.None
                        return "N";
                }
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid CrId
        {
            get
            {
                return EntityHelper.GetId(this.cashregister);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int CrNr
        {
            get
            {
                // Gives -1 instead of a register number when EntityHelper.IsInit reports the
                // register as not initialized.
                return EntityHelper.IsInit(this.cashregister) ? this.cashregister.nr : -1;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CrHostName
        {
            get
            {
                // Gives null in the same case as CrNr gives -1.
                return EntityHelper.IsInit(this.cashregister) ? this.cashregister.hostname : null;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string LogoCmd1
        {
            // When StrHelper.IsNOE holds for the column, the application-wide
            // AppSetts.ReceiptPrinterLogotype1Command is returned, so logocmd1 and LogoCmd1 can
            // differ.
            get { return StrHelper.IsNOE(this.logocmd1) == false ? this.logocmd1 : AppSetts.ReceiptPrinterLogotype1Command; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string KickCmd1
        {
            // Same fallback as LogoCmd1, using AppSetts.CashDrawerKick1Command.
            get { return StrHelper.IsNOE(this.kickcmd1) == false ? this.kickcmd1 : AppSetts.CashDrawerKick1Command; }
        }
        #endregion PropertiesNotMapped

        #region OpenCloseCheckHealth
        /// <returns>       
        ///     true: the Device is opened      
        ///     false: otherwise
        /// </returns>
        public virtual bool Open()
        {
            return false;
        }

        /// <returns>
        ///     true: the Device is closed      
        ///     false: otherwise
        /// </returns>
        public virtual bool Close()
        {
            return false;
        }

        /// <returns>
        ///     true: the Device is opened      
        ///     false: otherwise
        /// </returns>
        public virtual bool CheckHealth(string extraMsg = null)
        {
            return false;
        }
        #endregion OpenCloseCheckHealth

        #region TruncateTransform
        /// <summary>
        /// For each field being written, replaces the value in fields[idx] with a length-limited
        /// copy before the base handles it. Limits are devname 1024, portname 128, logocmd1 and
        /// kickcmd1 512 each, with "..." passed as the suffix. Null stays null.
        /// </summary>
        public override void TruncateSaveOrUpdate(
            string propertyName,
            object[] fields,
            int idx)
        {
            if(propertyName == "devname")
            {
                // devname can be a microsoft target name like <<Microsoft PosPrinter Simulator (POS for .NET)>?
                fields[idx] = this.devname == null ? null : StrHelper.Truncate(this.devname, 1024, false, "...");
            }
            else if(propertyName == "portname")
            {
                fields[idx] = this.portname == null ? null : StrHelper.Truncate(this.portname, 128, false, "...");
            }
            else if(propertyName == "logocmd1")
            {
                fields[idx] = this.logocmd1 == null ? null : StrHelper.Truncate(this.logocmd1, 512, false, "...");
            }
            else if(propertyName == "kickcmd1")
            {
                fields[idx] = this.kickcmd1 == null ? null : StrHelper.Truncate(this.kickcmd1, 512, false, "...");
            }
            // Called for every property, including those not truncated above, so the base still
            // handles the rest.
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        #endregion TruncateTransform

        #region EagerLoadRefresh
        public override bool EagerLoad(IQueryOver<DevConfs, DevConfs> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // When Egr.IsEagerProperty matches "@" in the requested list, the cash register is
            // fetched in the same query before the base applies its own eager rules.
            if (Egr.IsEagerProperty(eagerProperties, "@", null))
            {
                cri.Fetch(SelectMode.Fetch, d => d.cashregister);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }
        #endregion EagerLoadRefresh

        #region Lists
        /// <summary>
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="cr">Can be null</param>
        /// <param name="devType">Can be null</param> 
        /// <param name="devDriverType">Can be null</param> 
        /// <param name="appTarget1">Can be null</param> 
        /// <param name="appTarget2">Can be null</param> 
        /// <param name="omitDev">Can be null</param> 
        /// <param name="eagerProperties"></param>
        /// <returns></returns>
        public static IList<DevConfs> List(DbScope dbScope,
            CashRegisters cr, DevType? devType, DevDriverType? devDriverType,
            DevAppTarget1? appTarget1 = null, DevAppTarget2? appTarget2 = null,
            DevConfs omitDev = null,
            params string[] eagerProperties)
        {
            // Wraps the caller's scope in a new DbScope, so callers can pass either an outer scope
            // or the dbs of an enclosing body, as SetDefault and SynchronizeToDB do.
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody<IList<DevConfs>>(dbs =>
            {
                IQueryOver<DevConfs, DevConfs> cri = dbs.QueryOver<DevConfs>();

                CashRegisters As_cr = null;
                // JoinAlias without a join type is an inner join in NHibernate, so rows with no
                // cash register are left out of every result here, even when cr is null.
                cri.JoinAlias(d => d.cashregister, () => As_cr);

                // Each non-null filter adds one more AND condition; a null filter is simply
                // skipped, so calling with all filters null lists every device that has a
                // register.
                if(cr != null)
                {
                    cri.Where(d => As_cr.id == cr.id);
                }

                if(devType != null)
                {
                    cri.Where(d => d.devtype == (int)devType);
                }

                if(devDriverType != null)
                {
                    cri.Where(d => d.devdrivertype == (int)devDriverType);
                }

                if(appTarget1 != null)
                {
                    cri.Where(d => d.apptarget1 == (int)appTarget1);
                }

                if(appTarget2 != null)
                {
                    cri.Where(d => d.apptarget2 == (int)appTarget2);
                }

                // Excludes a single row by id. SetDefault passes the device being promoted so it
                // is not stripped of its new role.
                if(omitDev != null)
                {
                    cri.Where(d => d.id != omitDev.id);
                }

                // Sorted by register number first, so devices of the same register stay together.
                // Within a register the order is type, driver, then name.
                return cri.OrderBy(d => As_cr.nr).Asc
                    .OrderBy(d => d.devtype).Asc
                    .OrderBy(d => d.devdrivertype).Asc
                    .OrderBy(d => d.devname).Asc
                    .EagerLoad(eagerProperties).List();
            });
        }


        /// <summary>
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="criDetached"></param> 
        /// <param name="cr">Can be null</param>
        /// <param name="connType">Can be null</param>
        /// <param name="eagerProperties"></param>
        /// <returns></returns>
        public static IList<DevConfs> List(DbScope dbScope,
            QueryOver<DevConfs, DevConfs> criDetached,
            CashRegisters cr, ConnType? connType = null,
            params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody<IList<DevConfs>>(dbs =>
            {
                // The detached query is cloned before being bound to the session, so the join and
                // filters added here do not change the caller's QueryOver.
                IQueryOver<DevConfs, DevConfs> cri = criDetached != null ? criDetached.Clone().GetExecutableQueryOver(dbs.NhSession) : dbs.QueryOver<DevConfs>();

                CashRegisters As_cr = null;
                cri.JoinAlias(d => d.cashregister, () => As_cr);

                if(cr != null)
                {
                    cri.Where(d => As_cr.id == cr.id);
                }

                if(connType != null)
                {
                    cri.Where(d => d.conntype == (int)connType);
                }

                return cri.OrderBy(d => As_cr.nr).Asc
                    .OrderBy(d => d.devtype).Asc
                    .OrderBy(d => d.devdrivertype).Asc
                    .OrderBy(d => d.devname).Asc
                    .EagerLoad(eagerProperties).List();
            });
        }
        #endregion Lists

        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            // Deletes the group link rows that point to this device, with the id passed as a bound
            // parameter, so no DevConf2DevGroups rows are left pointing to it.
            return new List<IQuery>()
            {
                dbScope.CreateSQLQuery($"delete from {DevConf2DevGroups.TableName} where devconfid = :pold", null)
                    .SetParameter("pold", this.id),
            };
        }

        /// <summary>
        /// Lists the devices of one register that hold at least one role. With
        /// getFirstAvailableFingerprintReader true, fingerprint readers are included even when they
        /// have no role.
        /// </summary>
        public static IList<DevConfs> ListConfigured(DbScope dbScope, CashRegisters cr, bool getFirstAvailableFingerprintReader)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody<IList<DevConfs>>(dbs =>
            {
                // Compares the register entity directly instead of joining an alias, and orders
                // without the register number because only one register is queried.
                IQueryOver<DevConfs, DevConfs> cri = dbs.QueryOver<DevConfs>()
                    .Where(d => d.cashregister == cr);

                if(getFirstAvailableFingerprintReader)
                {
                    cri.Where(d => (d.apptarget1 != (int)DevAppTarget1.None || d.apptarget2 != (int)DevAppTarget2.None || d.devtype == (int)DevType.FingerprintReader));
                }
                else
                {
                    cri.Where(d => (d.apptarget1 != (int)DevAppTarget1.None || d.apptarget2 != (int)DevAppTarget2.None));
                }

                return cri.OrderBy(d => d.devtype).Asc
                    .OrderBy(d => d.devdrivertype).Asc
                    .OrderBy(d => d.devname).Asc
                    .List();
            });
        }


        /// <summary>
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="dev">Can be null</param>
        /// <param name="cr">Can be null</param>
        /// <param name="appTarget1">Can be null. Can be set only together with appTarget2</param>
        /// <param name="appTarget2">Can be null</param>
        /// <returns></returns>
        public static RR SetDefault(DbScope dbScope, DevConfs dev, CashRegisters cr,
            DevAppTarget1? appTarget1, DevAppTarget2? appTarget2)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR rr = null;

                // Given no device but a register and a drawer role, this call only clears that
                // role. Before doing so it checks that the drawer is not held by an active
                // clock-in.
                if(dev == null && cr != null && appTarget2 != null)
                {
                    // Checking occupancy
                    if(appTarget2 == DevAppTarget2.CashDrawerA
                        || appTarget2 == DevAppTarget2.CashDrawerB
                        || appTarget2 == DevAppTarget2.CashDrawerC
                        || appTarget2 == DevAppTarget2.CashDrawerD)
                    {
                        // Checking if occupied (drawer)
                        Clockins.DrawerOption drawerOption = (Clockins.DrawerOption)appTarget2;

                        // The "*" argument is passed through to Clockins.ListActiveForDrawer as
                        // given. Example: CashDrawerB has value 2 and is cast to the DrawerOption
                        // whose value is 2.
                        IList<Clockins> oClockins = Clockins.ListActiveForDrawer(dbs, drawerOption, cr, "*");

                        if(oClockins?.Count > 0)
                        {
                            // Sets an error result; the rr == null check below then skips every
                            // change, and the transaction body returns this message.
                            rr = new RR($"Cannot disable {drawerOption.ToString().SpaceULcase()}. The drawer is assigned to {oClockins.First().UserName}");
                        }
                    }
                }

                if(rr == null)
                {
                    // Finds the other devices that currently hold the requested roles. dev itself
                    // is left out through omitDev. When both roles are given, each is looked up on
                    // its own, so a device holding only one of them is found as well.
                    IList<DevConfs> oDevs = appTarget1 != null && appTarget2 != null
                        ? List(dbs, cr, null, null, appTarget1, null, dev).Union(List(dbs, cr, null, null, null, appTarget2, dev)).ToList()
                        : List(dbs, cr, null, null, appTarget1, appTarget2, dev);

                    if(oDevs != null)
                    {
                        // Only the requested roles are cleared on each found device; other roles
                        // stay. Example: device Y holds ReceiptPrinter and CashDrawerA, and a
                        // request for ReceiptPrinter alone leaves Y with CashDrawerA.
                        foreach(DevConfs d in oDevs)
                        {
                            if(appTarget1 != null && d.apptarget1Enum == appTarget1)
                            {
                                d.apptarget1Enum = DevAppTarget1.None;
                            }

                            if(appTarget2 != null && d.apptarget2Enum == appTarget2)
                            {
                                d.apptarget2Enum = DevAppTarget2.None;
                            }

                            // Updates every found device, even one where neither role matched.
                            d.Update(dbs);
                        }
                    }

                    // With dev null nothing is assigned, so the call only clears the roles from
                    // the devices found above.
                    if(dev != null)
                    {
                        if(appTarget1 != null)
                        {
                            dev.apptarget1Enum = appTarget1.Value;
                        }

                        if(appTarget2 != null)
                        {
                            dev.apptarget2Enum = appTarget2.Value;
                        }

                        dev.SaveOrUpdate(dbs);
                    }
                }

                // Null means success. An exception inside the transaction is turned into an RR by
                // exceptionBody instead of being thrown to the caller.
                return rr;
            }, exceptionBody: ex => new RR(ex));
        }

        #pragma warning disable CA1416 // Validate platform compatibility
        /// <summary>
        /// Reconciles the devices found locally for one driver type with the stored rows for that
        /// register, matching the two by exact devname. The removal pass runs before the save pass
        /// because it marks which local devices already exist in the database.
        /// </summary>
        public static bool SynchronizeToDB(DbScope dbScope,
            DevDriverType devDriverType, CashRegisters cr, IList<DevConfs> localDevs,
            bool createDuplicatedConnTypeApiDevConfs = false)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBodyTransaction<bool>(dbs =>
            {
                // Get dbDevConfs
                IList<DevConfs> dbDevs = List(dbs, cr, null, devDriverType);

                if(dbDevs != null)
                {
                    // Delete local devices that are no longer available
                    foreach(DevConfs dbDev in dbDevs)
                    {
                        // If localDevs holds the same name twice, only the first entry is matched.
                        DevConfs localDev = localDevs?.FirstOrDefault(l => l.devname == dbDev.devname);

                        // Changing the id is enough; because id=Guid.Empty => will be inserted during Save [where unique devname(=key) just lost its PK]
                        if(localDev != null)
                        {
                            // A fresh non-empty id also keeps this device out of the Guid.Empty
                            // save loop below and puts it into matchedLocalDevs.
                            localDev.id = Guid.NewGuid();
                        }
                        else if(dbDev.IsAppTarget1And2SetToNone && !IsInAnyDevGroup(dbs, dbDev))
                        {
                            dbDev.Delete(dbs);
                        }
                    }
                }

                // Save local devices that are not yet saved in DB
                if(localDevs != null)
                {
                    // Built before the save loop, so devices saved in that loop are not in this
                    // list even if Save gives them an id.
                    IList<DevConfs> matchedLocalDevs = localDevs.Where(l => l.id != Guid.Empty && l.IsConnTypeLocal).ToList();

                    foreach(DevConfs localDev in localDevs.Where(l => l.id == Guid.Empty))
                    {
                        localDev.Save(dbs);

                        // The API copy is built with cloneId false, so it becomes a row of its own
                        // with the same name and settings.
                        if(createDuplicatedConnTypeApiDevConfs)
                        {
                            // Save its api counterpart
                            new DevConfs(localDev, null, ConnType.API, false)
                                .Save(dbs);
                        }
                    }

                    if(createDuplicatedConnTypeApiDevConfs)
                    {
                        foreach(DevConfs localDev in matchedLocalDevs)
                        {
                            // Save its api counterpart if not already saved (other reasons)
                            if(dbDevs.FirstOrDefault(d => d.devname == localDev.devname && d.IsConnTypeApi) == null)
                            {
                                new DevConfs(localDev, null, ConnType.API, false)
                                    .Save(dbs);
                            }
                        }
                    }
                }

                return true;
            });
        }
        #pragma warning restore CA1416 // Validate platform compatibility

        /// <summary>
        /// Tells whether any DevConf2DevGroups row links to the device. SynchronizeToDB uses this
        /// to keep grouped devices from being deleted.
        /// </summary>
        private static bool IsInAnyDevGroup(DbScope dbScope, DevConfs dbDev)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody<bool>(dbs =>
            {
                // Reads at most one link id, because only its existence matters.
                var devgroupid = dbs.QueryOver<DevConf2DevGroups>()
                    .Where(d => d.devconf == dbDev)
                    .Select(d => d.id)
                    .Take(1)
                    .SingleOrDefault<Guid>();

                // SingleOrDefault gives Guid's default when no row matches, so a default value
                // means the device is in no group.
                return devgroupid != default;
            });
        }
    }
}
