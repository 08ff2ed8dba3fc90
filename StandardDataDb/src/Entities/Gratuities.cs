/*
 * Defines the gratuity (tip) entity: its stored fields, how its type code is grouped into
 * percentage or amount and manual or fixed kinds, and string views that format and parse its
 * values. A two-stage static cache is filled from List and then swapped into the observable
 * CachedList, with version stamps deciding when each stage must be refreshed. Persistence hooks
 * truncate long text, check that the name is set, and optionally eager-load the security profile.
 * CalculateSuggestedBrutto turns a fixed gratuity into a signed amount for a receipt.
 */
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using S = StandardPure.StrHelper;
using Encoding = System.Text.Encoding;
using NHibernate;
using NHibernate.Criterion;

namespace StandardDataDb.Entities {
    public class Gratuities : BaseEntity<Gratuities> {

        public static string TableName = "gratuities";
        public static string[] VidTableNames = new string[] { TableName, SecProfiles.TableName };
        public static string ClassName = "Gratuities";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Gratuities;
        public static bool SoftDelete = true;

        public static ObservableRangeCollection<Gratuities> CachedList = new ObservableRangeCollection<Gratuities>();
        public static CacheVid CachedListVid = new CacheVid(-65535L, Guid.Empty);
        private static IList<Gratuities> PreCachedList = null;
        public static CacheVid PreCachedListVid = new CacheVid(-65535L, Guid.Empty);

        /// <summary>
        /// Copies this entity's table, class, version-table and soft-delete settings into the
        /// generic base's static fields, so base helpers such as ListWhere and GetMaxDisplayweight
        /// work on the gratuities table; runs once, before the first use of Gratuities.
        /// </summary>
        static Gratuities() {
            BaseEntity<Gratuities>.Ent = new Gratuities();
            BaseEntity<Gratuities>.TableName = TableName;
            BaseEntity<Gratuities>.VidTableNames = VidTableNames;
            BaseEntity<Gratuities>.ClassName = ClassName;
            BaseEntity<Gratuities>.EntityType = EntityType;
            BaseEntity<Gratuities>.SoftDelete = SoftDelete;
        }

        /// <summary>
        /// New gratuities default to a manual percentage, active and not deleted.
        /// </summary>
        public Gratuities() : base() {
            typeEnum = GratuityType.ManualPercentage;
            isprintsuggested = false;
            isactive = true;
            isdeleted = false;
        }

        /// <summary>
        /// With setMaxDisplayWeight the new row is placed after all existing ones: a current
        /// maximum weight of 7 gives 8.
        /// </summary>
        public Gratuities(DbScope dbScope, bool setMaxDisplayWeight) : this() {
            if (setMaxDisplayWeight) {
                displayweight = GetMaxDisplayweight(dbScope) + 1;
            }
        }

        public virtual string descr { get; set; }
        public virtual int type { get; set; }
        public virtual decimal? value { get; set; }
        public virtual decimal? minvalue { get; set; }
        public virtual decimal? maxvalue { get; set; }
        public virtual bool isprintsuggested { get; set; }
        public virtual string receiptname { get; set; }
        public virtual bool isactive { get; set; }
        public virtual SecProfiles secprofile { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual GratuityType typeEnum { get => (GratuityType)type; set { type = (int)value; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPercentageType {
            get => typeEnum == GratuityType.ManualPercentage || typeEnum == GratuityType.FixedPercentage;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsAmountType {
            get => typeEnum == GratuityType.ManualAmount || typeEnum == GratuityType.FixedAmount;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsManualType {
            get => typeEnum == GratuityType.ManualPercentage || typeEnum == GratuityType.ManualAmount;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFixedType {
            get => typeEnum == GratuityType.FixedPercentage || typeEnum == GratuityType.FixedAmount;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFixedTypeWithZeroValue {
            // A null value counts as neither zero nor non-zero, so both this and
            // IsFixedTypeWithNonZeroValue are false for it.
            get => IsFixedType && value.HasValue && value.Value == 0;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFixedTypeWithNonZeroValue {
            get => IsFixedType && value.HasValue && value.Value != 0;
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string typeDisplay { get => typeEnum.ToString().SpaceULcase(); }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptName { get => !string.IsNullOrEmpty(receiptname) ? receiptname : name; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SecProfileName { get => EntityHelper.GetNameInit(secprofile); }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ValueTextFormat { get => IsPercentageType ? "0.###\\%" : "N2"; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ValueDisplay {
            // A null value gives a null display string; format errors are reported through Ex and
            // also give null.
            get {
                try {
                    return value?.ToString(ValueTextFormat);
                } catch (Exception ex) {
                    ex.Ex(typeof(Gratuities)); return null;
                }
            }

            // Strips trailing percent signs before parsing, so "12.5%" stores 12.5; an empty or
            // unparseable string clears the value to null rather than keeping the old one.
            set {
                try {
                    if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal d)) {
                        this.value = d;
                    }
                    else {
                        this.value = null;
                    }
                } catch (Exception ex) { ex.Ex(typeof(Gratuities)); this.value = null; }
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string MinValueDisplay {
            get {
                try {
                    return minvalue?.ToString(ValueTextFormat);
                } catch (Exception ex) {
                    ex.Ex(typeof(Gratuities)); return null;
                }
            }

            // Same parsing rules as ValueDisplay, applied to minvalue.
            set {
                try {
                    if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal d)) {
                        minvalue = d;
                    }
                    else {
                        minvalue = null;
                    }
                } catch (Exception ex) { ex.Ex(typeof(Gratuities)); minvalue = null; }
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string MaxValueDisplay {
            get {
                try {
                    return maxvalue?.ToString(ValueTextFormat);
                } catch (Exception ex) {
                    ex.Ex(typeof(Gratuities)); return null;
                }
            }

            // Same parsing rules as ValueDisplay, applied to maxvalue.
            set {
                try {
                    if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out decimal d)) {
                        maxvalue = d;
                    }
                    else {
                        maxvalue = null;
                    }
                } catch (Exception ex) { ex.Ex(typeof(Gratuities)); maxvalue = null; }
            }
        }

        /// <summary>
        /// A null remoteVid forces a reload from the database and first fetches the current remote
        /// version. Stage one reloads PreCachedList with every row and all eager properties
        /// whenever forced or its stamp differs from remoteVid. Stage two runs only with
        /// applyPreCache: if staged data exists and its stamp differs from CachedList's, it is
        /// pushed into CachedList and the staging list is dropped. A call with applyPreCache false
        /// can therefore load data that a later call publishes. Returns false only when an
        /// exception was reported.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache) {
            try {
                bool forceReload = remoteVid == null;
                if (remoteVid == null)
                    remoteVid = RefreshLastRemoteVid(dbScope);

                if (forceReload || PreCachedListVid.NotEq(remoteVid)) {
                    PreCachedList = List(dbScope, false, "*");
                    PreCachedListVid.Update(remoteVid);
                }

                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid)) {
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);

                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);
                }
            } catch (Exception ex) {
                ex.Ex(typeof(Gratuities));
                return false;
            }
            return true;
        }

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            // Replaces the outgoing column value with at most 128 characters for the three text
            // columns; every other property goes straight to the base.
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.receiptname) fields[idx] = receiptname?.Truncate(128);
            else if (propertyName == Properties.descr) fields[idx] = descr?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override bool EagerLoad(IQueryOver<Gratuities, Gratuities> cri, bool isTransformToRoot, params string[] eagerProperties) {
            // The secprofile join is fetched only when the caller's eager list asks for it;
            // ReloadCache passes "*".
            if (eagerProperties.IsEagerProperty("@", Properties.secprofile))
                cri.Fetch(SelectMode.Fetch, d => d.secprofile);

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// With onlyActive false no filter is applied, so inactive rows are included; results are
        /// ordered by displayweight.
        /// </summary>
        public static IList<Gratuities> List(DbScope dbScope, bool onlyActive, params string[] eagerProperties) {
            Expression<Func<Gratuities, bool>> activeExp = (d) => d.isactive;

            Expression<Func<Gratuities, object>> orderExp = (d) => d.displayweight;

            Expression<Func<Gratuities, bool>> whExp = onlyActive ? activeExp : null;

            return ListWhere(dbScope, whExp, orderExp, null, true, null, null, false, eagerProperties);
        }

        /// <summary>
        /// A null propertyName means the whole entity is being checked. A supplied formattedValue
        /// takes the place of the current name, and a non-string value becomes null through the as
        /// cast and is rejected as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            if (propertyName == null || propertyName == Properties.name) {
                string name = (formattedValue == null ? this.name : formattedValue as string);
                if (string.IsNullOrEmpty(name))
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        /// <summary>
        /// Only fixed gratuities with a set, non-zero value give a result; all others return zero.
        /// A percentage takes that share of the receipt's gross total: 12.5 on 80.00 gives 10.00.
        /// Math.Round rounds halves to even, so an amount of 2.345 gives 2.34. Refund receipts get
        /// the negative of the absolute value and all others the positive, whatever the stored
        /// sign.
        /// </summary>
        public virtual decimal CalculateSuggestedBrutto(Receipts receipt) {
            try {
                if (!IsFixedTypeWithNonZeroValue) return decimal.Zero;

                decimal value = IsPercentageType ? Math.Round(receipt.ri_total_brutto * (this.value.Value / 100), 2) : Math.Round(this.value.Value, 2);

                if (receipt.IsRefundType) value = -Math.Abs(value);
                else value = Math.Abs(value);

                return value;
            } catch (Exception ex) { ex.Ex(typeof(Gratuities)); return 0; }
        }

        /// <summary>
        /// Stored as the int in the type column.
        /// </summary>
        public enum GratuityType {
            ManualPercentage = 0,
            ManualAmount = 1,
            FixedPercentage = 10,
            FixedAmount = 11,
        }

        /// <summary>
        /// Json.NET calls ShouldSerialize methods named after a property, so secprofile is written
        /// only when EntityHelper.IsInit accepts it.
        /// </summary>
        public virtual bool ShouldSerializesecprofile() { return EntityHelper.IsInit(secprofile); }

        /// <summary>
        /// Clears an uninitialised secprofile on the entity itself before the base serialization
        /// step runs.
        /// </summary>
        public override void OnSerializing() {
            if (!ShouldSerializesecprofile()) {
                secprofile = null;
            }
            base.OnSerializing();
        }

        /// <summary>
        /// Property names compared against propertyName in the save, truncation and eager-load
        /// hooks.
        /// </summary>
        public class Properties {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string type = "type";
            public const string value = "value";
            public const string minvalue = "minvalue";
            public const string maxvalue = "maxvalue";
            public const string isprintsuggested = "isprintsuggested";
            public const string receiptname = "receiptname";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
            public const string secprofile = "secprofile";
        }
    }
}
