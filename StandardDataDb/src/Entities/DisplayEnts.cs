/*
 * Holds one display rule of a display group: optional criteria on show mode, register number,
 * price level, user job, user, period, site name and site tag. IsAllowed checks every criterion
 * that is set against the context the caller passes in, and an unset criterion matches anything.
 * DisplayInfo turns the set criteria into a readable summary. Before serialization, OnSerializing
 * nulls each reference that is not initialized, then runs the base step.
 */
namespace StandardDataDb.Entities
{
    using System;

    using Newtonsoft.Json;

    using StandardPure;
    using StandardUtilities;

    public class DisplayEnts : BaseEntity<DisplayEnts>
    {
        /// <summary>
        /// Column-name constants; TruncateSaveOrUpdate compares its propertyName argument against
        /// these.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string showmode = "showmode";
            public const string crnr = "crnr";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string displaygroupid = "displaygroupid";
            public const string displaygroup = "displaygroup";
            public const string pricelvl = "pricelvl";
            public const string user = "user";
            public const string userjob = "userjob";
            public const string period = "period";
            public const string sitetag = "sitetag";
            public const string sitename = "sitename";
        }

        public enum ShowMode
        {
            Table_Service,
            Bar_Service
        }

        /// <summary>
        /// New rules start active.
        /// </summary>
        public DisplayEnts()
        {
            isactive = true;
        }

        /// <summary>
        /// Chains to the default constructor, so isactive is already true when the group is
        /// attached.
        /// </summary>
        public DisplayEnts(DisplayGroups displayGroup) : this()
        {
            displaygroup = displayGroup;
        }

        /// <summary>
        /// The class declares its own TableName, VidTableNames, ClassName and EntityType, which
        /// hide the inherited statics, so each value is also copied explicitly into
        /// BaseEntity&lt;DisplayEnts&gt;; Ent receives a prototype instance.
        /// </summary>
        static DisplayEnts()
        {
            TableName = "displayents";
            VidTableNames = new string[] { TableName };
            ClassName = "DisplayEnts";
            EntityType = DbFactory.EntityValueType.DisplayEnts;

            Ent = new DisplayEnts();
            BaseEntity<DisplayEnts>.TableName = TableName;
            BaseEntity<DisplayEnts>.VidTableNames = VidTableNames;
            BaseEntity<DisplayEnts>.ClassName = ClassName;
            BaseEntity<DisplayEnts>.EntityType = EntityType;
        }

        public static string TableName;

        public static string[] VidTableNames;

        public static string ClassName;

        public static DbFactory.EntityValueType EntityType;

        #region Properties

        /// <summary>
        /// Stored as a nullable int behind showmodeEnum (0 = Table_Service, 1 = Bar_Service); null
        /// puts no restriction on show mode in IsAllowed.
        /// </summary>
        public virtual int? showmode { get; set; }

        /// <summary>
        /// Register number that must equal the caller's crNr; null matches any register, and
        /// DisplayInfo shows 5 as "POS #5".
        /// </summary>
        public virtual int? crnr { get; set; }

        public virtual bool isactive { get; set; }

        public virtual DisplayGroups displaygroup { get; set; }

        public virtual PriceLevels pricelvl { get; set; }

        public virtual UserJobs userjob { get; set; }

        public virtual Users user { get; set; }

        public virtual Periods period { get; set; }

        public virtual string sitetag { get; set; }

        public virtual string sitename { get; set; }

        #endregion Properties

        #region Child Properties

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ShowMode? showmodeEnum
        { 
            get { return showmode != null ? (ShowMode)showmode : null as ShowMode?; }
            set { showmode = value != null ? (int)value : null as int?; }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ShowModeName
        {
            get { return showmodeEnum.ToString().SpaceULcase(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayGroupName
        {
            get { return displaygroup.GetNameInit(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PriceLevelName
        {
            get { return pricelvl.GetNameInit(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string UserJobName
        {
            get { return userjob.GetNameInit(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string UserName
        {
            get { return user.GetNameInit(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PeriodName
        {
            get { return period.GetNameInit(); }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayInfo
        {
            get { 
                // Each criterion that is unset yields null and is dropped by JoinNotNOE; the rest
                // are joined with ", ". For example, Bar_Service with crnr 3 and nothing else
                // gives the mode name followed by ", POS #3". The period part appends its
                // DayHourWeekDisplay in parentheses.
                return StrHelper.JoinNotNOE(", ", 
                    showmodeEnum != null ? ShowModeName : null,
                    crnr != null ? string.Format("POS #{0}", crnr) : null,
                    pricelvl.IsInit() ? "Price Level: " + PriceLevelName : null,
                    userjob.IsInit() ? "Job: " + UserJobName : null,
                    user.IsInit() ? "User: " + UserName : null,
                    period.IsInit() ? "Period: " + PeriodName + " (" + period.DayHourWeekDisplay + ")" : null,
                    sitename.IsNotNOE() ? "Site Name: " + sitename : null,
                    sitetag.IsNotNOE() ? "Site Tag: " + sitetag : null
                );
            }
        }

        #endregion Child Properties

        #region Static domain - related

        /// <summary>
        /// Before saving, sitetag is cut to 32 characters and sitename to 64, and both pass through
        /// TrimEmpty2Null; the base step then runs for every property, these two included.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.sitetag)
                fields[idx] = sitetag?.Truncate(32)?.TrimEmpty2Null();
            else if (propertyName == Properties.sitename)
                fields[idx] = sitename?.Truncate(64)?.TrimEmpty2Null();

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public static System.Collections.Generic.IList<DisplayEnts> List(DbScope dbScope, DisplayGroups displayGroup, params string[] eagerProperties)
        {
            // The cast gives the conditional a typed null branch; with no group, no filter is
            // applied and all rules are listed, ordered by displayweight.
            return BaseEntity<DisplayEnts>.ListWhere(dbScope,
                displayGroup != null ? (g => g.displaygroup == displayGroup) : null as System.Linq.Expressions.Expression<System.Func<DisplayEnts, bool>>,
                g => g.displayweight, null, true, null, null, false, eagerProperties);
        }

        /// <summary>
        /// All criteria set on this rule must match (AND); null or empty ones pass. A Table_Service
        /// rule needs a non-null desk, and a Bar_Service rule needs desk to be null. Example: with
        /// only crnr = 2 set, crNr 2 gives true, while crNr 3 or null gives false, because a lifted
        /// null == 2 is false. Period is tested with IsInit rather than a null check.
        /// </summary>
        public virtual bool IsAllowed(int? crNr, PriceLevels pl, UserJobs usrJob, Users usr, Desks desk, DateTime clock, string siteTag, string siteName)
        {
            try
            {
                if (((this.showmode == null) || (this.showmodeEnum == ShowMode.Table_Service ? desk != null : desk == null)) &&
                    ((this.crnr == null) || (this.crnr == crNr)) &&
                    ((this.pricelvl == null) || (this.pricelvl.GetId() == pl.GetId())) &&
                    ((this.userjob == null) || (this.userjob.GetId() == usrJob.GetId())) &&
                    ((this.user == null) || (this.user.GetId() == usr.GetId())) &&
                    ((!this.period.IsInit()) || (this.period.IsAllowed(clock))) &&
                    ((this.sitename.IsNOE()) || (this.sitename.Is(siteName))) &&
                    ((this.sitetag.IsNOE()) || (this.sitetag.Is(siteTag)))
                    ) return true;
                else return false;
            }
            catch (Exception excp)
            {
                // Any exception is logged and the rule counts as passing, so a failure never hides
                // the display.
                excp.Ex(typeof(DisplayEnts));
                return true;
            }
        }

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize{PropertyName} methods to decide whether to write
        /// that property; the ones below skip references that are not initialized.
        /// </summary>
        public virtual bool ShouldSerializedisplaygroup()
        {
            return displaygroup.IsInit();
        }

        public virtual bool ShouldSerializeuser()
        {
            return user.IsInit();
        }

        public virtual bool ShouldSerializeuserjob()
        {
            return userjob.IsInit();
        }

        public virtual bool ShouldSerializepricelvl()
        {
            return pricelvl.IsInit();
        }

        public virtual bool ShouldSerializeperiod()
        {
            return period.IsInit();
        }

        /// <summary>
        /// This changes the entity itself: after serialization, every reference that was not
        /// initialized stays null.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializedisplaygroup()) this.displaygroup = null;
            if (!ShouldSerializeuser()) this.user = null;
            if (!ShouldSerializeuserjob()) this.userjob = null;
            if (!ShouldSerializepricelvl()) this.pricelvl = null;
            if (!ShouldSerializeperiod()) this.period = null;

            base.OnSerializing();
        }
    }

    #endregion Static domain - related
}
