/*
 * Maps the addresses table as an NHibernate entity linked to a customer, and copies its table and
 * class names into the BaseEntity<Addresses> statics from the type initializer. Before a save,
 * PreSaveOrUpdateActions rebuilds tel_clean from tel through the phone helper.
 * TruncateSaveOrUpdate clips string columns to their size limits as the base class passes it each
 * field. EagerLoad can join the customer into a QueryOver query, and ListByTelClean searches on
 * the cleaned number. OnSerializing drops an uninitialized customer, so JSON output does not touch
 * it.
 */
using Newtonsoft.Json;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Type;
using NHibernate.Dialect;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq.Expressions;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class Addresses : BaseEntity<Addresses>
    {
        #region public static members

        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static EntityValueType EntityType;

        #endregion

        #region ctor

        public Addresses()
        {
            // isactive is the only field this constructor sets. The customer overload chains
            // through it, so both constructors produce active addresses.
            this.isactive = true;
        }

        public Addresses(Customers customer) : this()
        {
            this.customer = customer;
        }

        /// <summary>
        /// Runs once, before the first Addresses instance is created or any static member of
        /// Addresses is used.
        /// </summary>
        static Addresses()
        {
            TableName = "addresses";
            VidTableNames = new string[] { TableName };
            ClassName = "Addresses";
            EntityType = EntityValueType.Addresses;

            // Creating Ent here runs the instance constructor inside the type initializer. Each
            // closed generic BaseEntity type keeps its own statics, so these assignments affect
            // only this entity.
            BaseEntity<Addresses>.Ent = new Addresses();
            BaseEntity<Addresses>.TableName = TableName;
            BaseEntity<Addresses>.VidTableNames = VidTableNames;
            BaseEntity<Addresses>.ClassName = ClassName;
            BaseEntity<Addresses>.EntityType = EntityType;
        }

#nullable enable

        #endregion

        #region db columns

        /// <summary>
        /// TruncateSaveOrUpdate compares incoming property names against these constants, so each
        /// constant must equal the name the base class passes in.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string customerid = "customerid";
            public const string address1 = "address1";
            public const string address2 = "address2";
            public const string country = "country";
            public const string state = "state";
            public const string city = "city";
            public const string zip = "zip";
            public const string tel = "tel";
            public const string tel_clean = "tel_clean";
            public const string telareacode = "telareacode";
            public const string email = "email";
            public const string website = "website";
            public const string extrainfo = "extrainfo";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string customer = "customer";
        }

        public virtual string? country { get; set; }
        public virtual string? state { get; set; }
        public virtual string? city { get; set; }
        public virtual string? zip { get; set; }
        public virtual string? address1 { get; set; }
        public virtual string? address2 { get; set; }
        public virtual string? tel { get; set; }
        public virtual string? tel_clean { get; set; }
        public virtual string? telareacode { get; set; }
        public virtual string? email { get; set; }
        public virtual string? website { get; set; }
        public virtual string? extrainfo { get; set; }
        public virtual bool isactive { get; set; }

        public virtual Customers? customer { get; set; } = null!;

        /// <summary>
        /// Both JSON serializers skip this computed value. JoinNotNOE builds it from telareacode
        /// followed by tel, with a space as the separator.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string? TelWithAreaCode => StrHelper.JoinNotNOE(" " , telareacode, tel);

        /// <summary>
        /// Also ignored by both serializers. JoinNotNOE joins address1, address2 and city in that
        /// order with line breaks; country, state and zip are left out.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string? DeliveryAddressReceiptFormat => StrHelper.JoinNotNOE(Environment.NewLine ,
                                                                                   address1,
                                                                                   address2, 
                                                                                   city);

        #endregion

        #region TruncateSaveOrUpdate

        /// <summary>
        /// When propertyName names one of the listed string columns, fields[idx] is replaced with a
        /// clipped value; for example, a 20-character zip goes through Truncate(16). Null values
        /// stay null because of ?., and other properties such as isactive or displayweight are left
        /// unchanged. The base method is called afterwards in every case, so it sees the clipped
        /// value.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object?[] fields, int idx)
        {
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.zip) fields[idx] = zip?.Truncate(16);
            else if (propertyName == Properties.city) fields[idx] = city?.Truncate(64);
            else if (propertyName == Properties.country) fields[idx] = country?.Truncate(64);
            else if (propertyName == Properties.state) fields[idx] = state?.Truncate(128);
            else if (propertyName == Properties.address1) fields[idx] = address1?.Truncate(512);
            else if (propertyName == Properties.address2) fields[idx] = address2?.Truncate(512);
            else if (propertyName == Properties.tel) fields[idx] = tel?.Truncate(128);
            else if (propertyName == Properties.tel_clean) fields[idx] = tel_clean?.Truncate(64);
            else if (propertyName == Properties.email) fields[idx] = email?.Truncate(128);
            else if (propertyName == Properties.website) fields[idx] = website?.Truncate(128);
            else if (propertyName == Properties.extrainfo) fields[idx] = extrainfo?.Truncate(1024);
            else if (propertyName == Properties.telareacode) fields[idx] = telareacode?.Truncate(32);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        #endregion
        #region EagerLoad

        public override bool EagerLoad(IQueryOver<Addresses, Addresses> cri, bool isTransformToRoot, params string[]? eagerProperties)
        {
            // The customer is fetched in the same query only when Egr.IsEagerProperty accepts the
            // requested properties against "@". Base eager loading runs either way.
            if (Egr.IsEagerProperty(eagerProperties, "@", (string?) null))
            {
                cri.Fetch(SelectMode.Fetch, a => a.customer);
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        #endregion

        #region public static IList<Addresses> ListByTelClean

        /// <summary>
        /// Selects rows whose tel_clean exactly equals telClean and passes the name selector and
        /// eager properties to ListWhere. Stored values are in the form ConvertToTelClean produces,
        /// so a raw number written differently may not match.
        /// </summary>
        public static IList<Addresses> ListByTelClean(DbScope dbScope, string? telClean, params string?[]? eagerProperties)
        {
            return ListWhere(dbScope, c => c.tel_clean == telClean, c => c.name, null, true, null, null, false,
                             eagerProperties);
        }

        #endregion

        #region PreSaveOrUpdateActions

        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            // tel_clean is recomputed from tel before the base actions run, so any value assigned
            // to tel_clean directly is overwritten on save.
            tel_clean = ConvertToTelClean(tel);
            base.PreSaveOrUpdateActions(dbScope);
        }

        #region private static string? ConvertToTelClean

        private static string? ConvertToTelClean(string? telDirty)
        {
            try
            {
                // The region is derived from AppSetts.PhoneChangeCode as a two-letter region name,
                // and the number is rendered in that region's national form.
                string twoLetterISORegionName = CultureHelper.CultureName2TwoLetterISORegionName(AppSetts.PhoneChangeCode);
                return TelHelper.PhoneNumberToNational(telDirty , twoLetterISORegionName)?.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, whether in the region lookup or in number parsing, is traced, and
                // the unconverted input is returned and stored as tel_clean.
                TraceHelper.Ex(ex, typeof(Addresses), false, false);
                return telDirty;
            }
        }

        #endregion

        #endregion

        #region public void Serialize methods

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize followed by a property name to decide whether to
        /// write that property. Here, customer is written only when IsInit reports it as
        /// initialized.
        /// </summary>
        public virtual bool ShouldSerializecustomer() => customer.IsInit();

        #endregion

        #region OnSerializing

        public override void OnSerializing()
        {
            // This clears the reference on the entity itself, not only in the output, so the
            // customer stays gone from this object after serialization.
            if (!ShouldSerializecustomer())
            {
                customer = null!;
            }
            base.OnSerializing();
        }

        #endregion
    }
}
