/*
 * Links a device group to either a device config or a cash register. It gives the pair one set of
 * derived values for display and lookup. The static constructor passes this type's table, name and
 * entity type to the generic base before the base is used. Each derived property checks devconf
 * first and falls back to cashregister. It returns null, or -1 for the number, when neither is
 * initialised. Both JSON serializers skip these derived values, so only the three stored
 * references and the base fields are left for serialization.
 */
using NHibernate.Criterion;
using NHibernate.Linq;
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;
using System;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Links a device group to a device config or to a cash register. Each display property prefers
    /// devconf and falls back to cashregister.
    /// </summary>
    public class DevConf2DevGroups : BaseEntity<DevConf2DevGroups>
    {
        #region Consts and Statics
        public static string TableName = "devconf2devgroups";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = typeof(DevConf2DevGroups).Name;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.DevConf2DevGroups;
        #endregion

        #region Constructors
        public DevConf2DevGroups() : base()
        {
        }
        /// <summary>
        /// Stores the three references as given and checks none of them. A link may therefore hold
        /// both a devconf and a cash register, and in that case every derived value below follows
        /// devconf.
        /// </summary>
        public DevConf2DevGroups(DevGroups devGroup, DevConfs devConf, CashRegisters cr) : this()
        {
            this.devgroup = devGroup;
            this.devconf = devConf;
            this.cashregister = cr;
        }

        /// <summary>
        /// Only the table, name and entity type reach the base. Unlike the two entities above, no
        /// soft-delete or sync flag is set here.
        /// </summary>
        static DevConf2DevGroups()
        {
            BaseEntity<DevConf2DevGroups>.Ent = new DevConf2DevGroups();
            BaseEntity<DevConf2DevGroups>.TableName = TableName;
            BaseEntity<DevConf2DevGroups>.VidTableNames = VidTableNames;
            BaseEntity<DevConf2DevGroups>.ClassName = ClassName;
            BaseEntity<DevConf2DevGroups>.EntityType = EntityType;
        }

        #endregion

		#region Fields
		public virtual DevGroups devgroup { get; set; }
		public virtual DevConfs devconf { get; set; }
		public virtual CashRegisters cashregister { get; set; }
		
		
		#endregion

        #region Eager and Truncate
        public class Properties
        {
            public const string id = "id";
            public const string devconfid = "devconfid";
            public const string devgroup = "devgroup";
            public const string devconf = "devconf";
            public const string cashregister = "cashregister";
        }
        #endregion

        #region Utils
        /// <summary>
        /// Both the Newtonsoft and the System.Text.Json attribute are needed so that neither
        /// serializer writes these computed values.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid devconfId => EntityHelper.GetId(devconf);

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int devconfOrcashregisterCrNr
        {
            get
            {
                // The config's register number wins over the cash register's own number. For
                // example, with no initialised devconf and a cash register numbered 3, the result
                // is 3. With neither initialised, the result is -1.
                if (EntityHelper.IsInit(devconf)) { return devconf.CrNr; }
                else if (EntityHelper.IsInit(cashregister)) { return cashregister.nr; }
                return -1;
            }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid cashregisterId => EntityHelper.GetId(cashregister);
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string devconf_devtypeDisplay
        {
            get { return EntityHelper.IsInit(devconf) ? devconf.devtypeDisplay : null; }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string devconf_devdrivertypeDisplayFull
        {
            get { return EntityHelper.IsInit(devconf) ? devconf.devdrivertypeDisplayFull : null; }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string devconf_apptargetDisplay
        {
            get { return EntityHelper.IsInit(devconf) ? devconf.apptargetDisplay : null; }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string devconf_devname
        {
            get { return EntityHelper.IsInit(devconf) ? devconf.devname : null; }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string cashregisterNrAndTypeDisplay
        {
            // For a cash register numbered 2, this gives "POS #2 (" followed by its type display
            // and ")".
            get { return EntityHelper.IsInit(cashregister) ? $"POS #{cashregister.nr} ({cashregister.TypeDisplay})" : null; }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string devconfOrcashregisterDisplay
        {
            get
            {
                // Without an initialised devconf this shows the cash register text, which is null
                // when there is none either.
                if (!EntityHelper.IsInit(devconf)) { return cashregisterNrAndTypeDisplay; }
                // Once devconf is initialised, this returns its devname even when that is null. It
                // does not fall back to the cash register text.
                return devconf_devname;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string PrinterOrKdsDisplay
        {
            get
            {
                // Config shows as "name (driver: ...)". A cash register with no type display gives
                // an empty string, while having neither gives null.
                if (EntityHelper.IsInit(devconf)) { return $"{devconf_devname} (driver: {devconf_devdrivertypeDisplayFull})"; }
                // The null-coalescing keeps "has a cash register" apart from "has nothing". The
                // first gives at least an empty string, and only the second gives null.
                if (EntityHelper.IsInit(cashregister)) { return cashregister.TypeDisplay ?? ""; }
                return null;
            }
        }
        #endregion
    }
}
