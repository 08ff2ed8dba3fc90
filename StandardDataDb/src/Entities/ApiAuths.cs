/*
 * Stores and validates API connection records: how a connection is reached (local or remote, HTTP
 * or HTTPS, SOAP or REST), its endpoint path and its key and user credentials, plus a set of
 * linked app settings. Each enum-valued setting is kept as an int column, and a typed wrapper and
 * a display string are derived from it. Seven fixed Guids mark system records; these cannot be
 * deleted, and the two local ones have their connection settings forced on every save. The
 * BaseEntity hooks run in this order around a save: PreSaveOrUpdateActions, then
 * ValidateSaveOrUpdate, then TruncateSaveOrUpdate per column. Deletes pass ValidateDelete before
 * PreDeleteQueries removes linked AppSetts rows.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardUtilities;
using StandardPure;

#endregion

namespace StandardDataDb.Entities
{
public partial class ApiAuths : BaseEntity<ApiAuths>
    {

        #region Constructors

        /// <summary>
        /// Defaults for a new record: remote, HTTPS, REST, clear-text key value and password,
        /// allowed, POS origin, active, not deleted, and an empty app settings set. The set is
        /// empty, not null, so code can add to it right away.
        /// </summary>
        public ApiAuths()
        {
            conntypeEnum = ConnType.Remote;
            connmodeEnum = ConnMode.HTTPS;
            connprotocolEnum = ConnProtocol.REST;
            isconnsoapwsdl = false;
            keyvaluetypeEnum = KeyPassType.ClearText;
            keypasstypeEnum = KeyPassType.ClearText;
            isallow = true;
            orgintypeEnum = Receipts.ReceiptOrginType.POS;
            isactive = true;
            isdeleted = false;
            appsetts = new HashSet<AppSetts>();
        }

        /// <summary>
        /// Publishes this type's metadata to the generic base so shared BaseEntity&lt;ApiAuths&gt;
        /// code can reach it. C# runs static field initializers before the static constructor body,
        /// so TableName, VidTableNames and the rest already hold their values here. Ent is built
        /// with the instance constructor above, so it carries those defaults.
        /// </summary>
        static ApiAuths()
        {
            BaseEntity<ApiAuths>.Ent = new ApiAuths();
            BaseEntity<ApiAuths>.TableName = TableName;
            BaseEntity<ApiAuths>.VidTableNames = VidTableNames;
            BaseEntity<ApiAuths>.ClassName = ClassName;
            BaseEntity<ApiAuths>.EntityType = EntityType;
            BaseEntity<ApiAuths>.SoftDelete = SoftDelete;
        }

        #endregion Constructors

        #region Properties

        public virtual string descr { get; set; }
        /// <summary>
        /// Raw int behind conntypeEnum; holds the numeric value of a ConnType, for example 0 for
        /// Local and 1 for Remote.
        /// </summary>
        public virtual int conntype { get; set; }
        public virtual int connmode { get; set; }
        public virtual int connprotocol { get; set; }
        public virtual bool isconnsoapwsdl { get; set; }
        public virtual string azurenamespace { get; set; }
        public virtual string azuresharedkey { get; set; }
        public virtual string endppath { get; set; }
        public virtual string keyname { get; set; }
        /// <summary>
        /// Credential text; keyvaluetype records whether it is clear text or SHA256. The same
        /// pairing holds for keypass and keypasstype.
        /// </summary>
        public virtual string keyvalue { get; set; }
        public virtual int keyvaluetype { get; set; }
        public virtual string keyuser { get; set; }
        public virtual string keypass { get; set; }
        /// <summary>
        /// The menu served through this connection; empty when none is assigned.
        /// </summary>
        public virtual Guid menuid { get; set; }
        public virtual int keypasstype { get; set; }
        public virtual bool isallow { get; set; }
        /// <summary>
        /// Raw int behind orgintypeEnum, a Receipts.ReceiptOrginType value.
        /// </summary>
        public virtual int orgintype { get; set; }
        public virtual bool isactive { get; set; }
        
        /// <summary>
        /// Linked app settings. PreDeleteQueries deletes these before this record, EagerLoad
        /// fetches them only on the "*" wildcard, and OnSerializing drops them when empty or not
        /// loaded.
        /// </summary>
        public virtual ISet<AppSetts> appsetts { get; set; }


        #region Extensions

        /// <summary>
        /// Typed view of conntype that is left out of JSON, so only the int is serialized. The cast
        /// does not check its input: a stored 5 reads back as (ConnType)5, which matches neither
        /// IsConnTypeLocal nor IsConnTypeRemote.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ConnType conntypeEnum
        {
            get { return (ConnType)conntype; }
            set { conntype = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ConnMode connmodeEnum
        {
            get { return (ConnMode)connmode; }
            set { connmode = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ConnProtocol connprotocolEnum
        {
            get { return (ConnProtocol)connprotocol; }
            set { connprotocol = (int)value; }
        }

        /// <summary>
        /// Key value and key password share the KeyPassType enum, so both store 0 for ClearText and
        /// 1 for SHA256.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual KeyPassType keyvaluetypeEnum
        {
            get { return (KeyPassType)keyvaluetype; }
            set { keyvaluetype = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual KeyPassType keypasstypeEnum
        {
            get { return (KeyPassType)keypasstype; }
            set { keypasstype = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Receipts.ReceiptOrginType orgintypeEnum
        {
            get { return (Receipts.ReceiptOrginType)orgintype; }
            set { orgintype = (int)value; }
        }

        #endregion Extensions

        #region Presentation assistance

        /// <summary>
        /// Display text is computed from the enum name by calling SpaceULcase on the result of
        /// ToString.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ConnTypeDisplay => conntypeEnum.ToString().SpaceULcase();

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ConnModeDisplay => connmodeEnum.ToString().SpaceULcase();

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ConnProtocolDisplay => connprotocolEnum.ToString().SpaceULcase();

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string KeyValueTypeDisplay => keyvaluetypeEnum.ToString().SpaceULcase();

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string KeyPassTypeDisplay => keypasstypeEnum.ToString().SpaceULcase();

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrginTypeDisplay => orgintypeEnum.ToString().SpaceULcase();

        #endregion Presentation assistance

        #region Business logic

        /// <summary>
        /// Each Is… flag compares one typed wrapper with a single enum member. IsConnTypeLocal
        /// decides whether ValidateSaveOrUpdate checks the prefix of a local endpoint path.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnTypeLocal => conntypeEnum == ConnType.Local;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnTypeRemote => conntypeEnum == ConnType.Remote;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnModeHTTP => connmodeEnum == ConnMode.HTTP;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnModeHTTPS => connmodeEnum == ConnMode.HTTPS;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnProtocolSOAP => connprotocolEnum == ConnProtocol.SOAP;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsConnProtocolREST => connprotocolEnum == ConnProtocol.REST;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKeyValueTypeClearText => keyvaluetypeEnum == KeyPassType.ClearText;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKeyValueTypeSha256 => keyvaluetypeEnum == KeyPassType.SHA256;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKeyPassTypeClearText => keypasstypeEnum == KeyPassType.ClearText;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKeyPassTypeSha256 => keypasstypeEnum == KeyPassType.SHA256;

        /// <summary>Local Http Soap</summary>
        public static Guid LocalHttpSoapId = new Guid("91A4389C-9265-46F8-9450-E87012C30FD6");

        /// <summary>Local Http Rest</summary>
        public static Guid LocalHttpRestId = new Guid("CD7B24C1-0760-4582-B41E-7FCE45EE9EE8");

        /// <summary>Mobile Reports Https Rest</summary>
        public static Guid MobileReportsHttpsRestId = new Guid("D3808C8C-1042-4139-98DA-D2401BD75603");

        /// <summary>Online Order Https Rest</summary>
        public static Guid OnlineOrderHttpsRestId = new Guid("579F8AB1-1A7B-464B-B61F-C4E1E48A8EF7");

        /// <summary>WhatsApp Https Rest</summary>
        public static Guid WhatsappHttpsRestId = new Guid("5193B172-4A46-4F11-82DD-E5D8609E8FC9");

        /// <summary>Avo Https Rest</summary>
        public static Guid AvoHttpsRestId = new Guid("48D17E4B-AB05-4597-86A2-6CB6777BFC30");

        /// <summary>Mr Yum Https Rest</summary>
        public static Guid MrYumHttpsRestId = new Guid("6390DB29-035B-4C1D-9C85-F11091B19512");

        /// <summary>
        /// True when this record's id equals LocalHttpSoapId; the other IsSystem… flags match their
        /// own fixed Guid in the same way.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemLocalHttpSoap => id == LocalHttpSoapId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemLocalHttpRest => id == LocalHttpRestId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemMobileReportsHttpsRest => id == MobileReportsHttpsRestId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemOnlineOrderHttpsRest => id == OnlineOrderHttpsRestId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemWhatsappHttpsRest => id == WhatsappHttpsRestId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemAvoHttpsRest => id == AvoHttpsRestId;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemMrYumHttpsRest => id == MrYumHttpsRestId;

        /// <summary>
        /// True when id matches any of the seven fixed Guids. ValidateDelete refuses such records
        /// and PreSaveOrUpdateActions clears their isdeleted flag.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemId =>
        (
            IsSystemLocalHttpSoap ||
            IsSystemLocalHttpRest ||
            IsSystemMobileReportsHttpsRest ||
            IsSystemOnlineOrderHttpsRest ||
            IsSystemWhatsappHttpsRest ||
            IsSystemAvoHttpsRest ||
            IsSystemMrYumHttpsRest
        );

        #endregion Business logic

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Called per column before the write; propertyName selects the matching text property. Its
        /// value goes through Truncate(128) into fields[idx], and a null value stays null through
        /// ?.. Columns not listed keep the value already in fields. The base method always runs
        /// afterwards, whichever branch was taken.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == "name")
                fields[idx] = name?.Truncate(128);
            else if (propertyName == "descr")
                fields[idx] = descr?.Truncate(128);
            else if (propertyName == "endppath")
                fields[idx] = endppath?.Truncate(128);
            else if (propertyName == "azurenamespace")
                fields[idx] = azurenamespace?.Truncate(128);
            else if (propertyName == "azuresharedkey")
                fields[idx] = azuresharedkey?.Truncate(128);
            else if (propertyName == "keyname")
                fields[idx] = keyname?.Truncate(128);
            else if (propertyName == "keyvalue")
                fields[idx] = keyvalue?.Truncate(128);
            else if (propertyName == "keyuser")
                fields[idx] = keyuser?.Truncate(128);
            else if (propertyName == "keypass")
                fields[idx] = keypass?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override bool EagerLoad(IQueryOver<ApiAuths, ApiAuths> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // Only the "*" wildcard, as Egr.IsEagerProperty judges it, brings in appsetts; naming
            // other properties does not fetch the collection here.
            if (Egr.IsEagerProperty(eagerProperties, "*", null))
            {
                // The join fetch of a collection returns one row per linked setting, so the
                // transform-to-root flag is set for the base query.
                isTransformToRoot = true;
                // Initialize collections...
                _ = cri.Fetch(SelectMode.Fetch, t => t.appsetts);
            }
            // The flag, possibly changed above, and the original property list are forwarded so
            // the base can apply its own eager rules.
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// List ApiAuths. Empty IList if not found. Throw if error.
        /// </summary>                
        /// <param name="dbScope">Required</param>
        /// <param name="connType">Nullable</param>
        /// <param name="isActive">Nullable</param>
        /// <param name="eagerProperties">Optional</param>
        /// <returns></returns>
        public static IList<ApiAuths> List
        (
            DbScope dbScope,
            ConnType? connType,
            bool? isActive,
            params string[] eagerProperties
        )
        {
            // Each nullable argument yields either a predicate or a null entry. For example,
            // List(db, ConnType.Local, null) passes { a => a.conntype == 0, null }, so only the
            // connection type filters the rows. The enum is cast to int because the mapped column
            // is the int property. The name selector is passed right after the filters.
            return ListWhereX(dbScope, false, null, new List<Expression<Func<ApiAuths, bool>>>
            {
                connType == null ? null : (Expression<Func<ApiAuths, bool>>)(a => a.conntype == (int)connType.Value),
                isActive == null ? null : (Expression<Func<ApiAuths, bool>>)(a => a.isactive == isActive.Value),
            }, a => a.name, null, true, null, null, null, false, eagerProperties);
        }

        /// <summary>
        /// Get ApiAuths. Null if not found/error. Throw if error.
        /// </summary>                
        /// <param name="dbScope">Required</param>
        /// <param name="endpPath">Required</param>
        /// <param name="connType">Required</param>
        /// <param name="eagerProperties">Optional</param>
        /// <returns></returns>
        public static ApiAuths GetByEndpPath
        (
            DbScope dbScope,
            string endpPath,
            ConnType connType,
            params string[] eagerProperties
        )
        {
            // Matches both path and connection type, because IsKeyPathUnique allows the same path
            // once per ConnType. Looking up "apiv1httporders" as Local therefore never returns a
            // Remote record with that path.
            return GetOneWhere(dbScope, a => a.endppath == endpPath && a.conntype == (int)connType, null, true, null, true, false, eagerProperties);
        }

        /// <summary>
        /// A null propertyName validates every rule in turn; a given name runs only the matching
        /// block. It returns the first failure as an ERROR_INVALID DbRR, and the base validation
        /// runs only when all checks here pass.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            // Validate for specific property/properties or make sure undefined/null validates everything

            // Name unique
            if (propertyName == null || propertyName == Properties.name)
            {
                // A null formattedValue means "check the current property value". A value that is
                // not a string becomes null through as, then fails the empty check below.
                string name = formattedValue == null ? this.name : formattedValue as string;
                if (string.IsNullOrEmpty(name))
                {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
                // The record's own id is excluded, so saving an unchanged name on an existing
                // record does not count as a duplicate.
                if (!IsNameUnique(dbScope, name, this.id))
                {
                    return new DbRR(this, "Name '" + name + "' already exists!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            // Endp path unique
            if (propertyName == null || propertyName == Properties.endppath)
            {
                // The path follows the same rule as the name above: the current property when
                // formattedValue is null, otherwise the value cast as a string.
                string endpPath = formattedValue == null ? this.endppath : formattedValue as string;
                if (string.IsNullOrEmpty(endpPath))
                {
                    return new DbRR(this, "Endpoint Path cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
                // If local ensure valid
                if (IsConnTypeLocal)
                {
                    // Example: a Local HTTPS record needs a path beginning with "apiv1https", so
                    // "apiv1http/x" is rejected. For a Local HTTP record the required prefix is
                    // "apiv1http". Remote records skip this prefix check.
                    string startWith = IsConnModeHTTPS ? "apiv1https" : "apiv1http";
                    if (!endpPath.StartsWith(startWith))
                        return new DbRR(this, "Local Endpoint must start with '" + startWith + "'!", DbRR.DbResult.ERROR_INVALID);
                }
                // Not unique?
                if (!IsKeyPathUnique(dbScope, endpPath, conntypeEnum, this.id))
                {
                    // Uniqueness uses this record's current conntypeEnum. A Remote record may
                    // share a path with a Local one, and the message shows the type through
                    // ConnTypeDisplay.
                    return new DbRR(this, "Endpoint Path '" + endpPath + "' [" + ConnTypeDisplay + "] already exists!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            // Base
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            // HQL bulk delete of every AppSetts row whose apiauth refers to this entity; the
            // entity itself is bound as the :pold parameter. The table name comes from
            // AppSetts.ClassName.
            return new List<IQuery>
            {
                // Delete linked app settings
                dbScope.CreateQuery($"delete from {AppSetts.ClassName} m where m.apiauth = :pold")
                    .SetParameter("pold", this)
            };
        }
        public override DbRR ValidateDelete(DbScope dbScope)
        {
            // System records are rejected before the base checks run, so no fixed-Guid record gets
            // past this method.
            if (IsSystemId)
            {
                return new DbRR(this, "Cannot remove system endpoint", DbRR.DbResult.ERROR_INVALID);
            }
            // Flow
            return base.ValidateDelete(dbScope);
        }

        /// <summary>
        /// Runs before the base save actions. Because the connection fields are overwritten here,
        /// edits to a system local record's type, mode or protocol are discarded on save.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            // System record actions
            if (IsSystemId)
            {
                // System records are never deleted
                isdeleted = false;
            }

            // Local Http Soap
            if (IsSystemLocalHttpSoap)
            {
                // Forces Local + HTTP + SOAP. With HTTP, the local prefix rule in
                // ValidateSaveOrUpdate then expects "apiv1http".
                conntypeEnum = ConnType.Local;
                connmodeEnum = ConnMode.HTTP;
                connprotocolEnum = ConnProtocol.SOAP;
            }
            // Local Http Rest
            else if (IsSystemLocalHttpRest)
            {
                // Same as above but with REST, the only setting that separates the two local
                // system records.
                conntypeEnum = ConnType.Local;
                connmodeEnum = ConnMode.HTTP;
                connprotocolEnum = ConnProtocol.REST;
            }
            // Flow
            base.PreSaveOrUpdateActions(dbScope);
        }

        #endregion Overrides

        #region Helpers

        /// <summary>
        /// True when no record other than omitId has this exact name; IsUniqueWhere runs the query.
        /// </summary>
        public static bool IsNameUnique(DbScope dbScope, string name, Guid omitId)
        {
            return IsUniqueWhere(dbScope, a => a.name == name && a.id != omitId);
        }

        /// <summary>
        /// Despite the parameter name, this compares the endppath column; uniqueness is per
        /// (endppath, conntype) pair, excluding omitId.
        /// </summary>
        public static bool IsKeyPathUnique(DbScope dbScope, string keyPath, ConnType connType, Guid omitId)
        {
            return IsUniqueWhere(dbScope, a => a.endppath == keyPath && a.conntype == (int)connType && a.id != omitId);
        }

        #endregion Helpers

        #region Serialization

        /// <summary>
        /// Newtonsoft calls ShouldSerialize plus the property name to decide whether to write
        /// appsetts. Here that depends on EntityHelper.IsInitNotEmpty, which reports whether the
        /// set is loaded and has items.
        /// </summary>
        public virtual bool ShouldSerializeappsetts() { return EntityHelper.IsInitNotEmpty(appsetts); }

        /// <summary>
        /// Sets appsetts to null on the entity itself when the set is unloaded or empty, so the
        /// property is skipped; after serializing, code must not expect the empty set from the
        /// constructor to still be there.
        /// </summary>
        public override void OnSerializing()
        {
            // Remove non initialized or empty properties from serialization                
            if (!ShouldSerializeappsetts()) appsetts = null;
            // Base
            base.OnSerializing();
        }

        #endregion Serialization

        #region Static

        /// <summary>Table name: "apiauths"</summary>
        public static string TableName = "apiauths";
        /// <summary>Single item array contaning table name "apiauths"</summary>
        public static string[] VidTableNames = new string[] { TableName };
        /// <summary>"ApiAuths"</summary>
        public static string ClassName = "ApiAuths";
        /// <summary>ApiAuths</summary>
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.ApiAuths;

        /// <summary>
        /// Records can be soft deletable. T/F
        /// </summary>
        public new static bool SoftDelete = true;

        #region Properties

        #region StaticClass
        /// <summary>
        /// Property names as string constants; ValidateSaveOrUpdate compares its propertyName
        /// argument with these. Each value must match the spelling of its property, or the
        /// selective validation would never match.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string conntype = "conntype";
            public const string connmode = "connmode";
            public const string connprotocol = "connprotocol";
            public const string isrest = "isrest";
            public const string isconnsoapwsdl = "isconnsoapwsdl";
            public const string azurenamespace = "azurenamespace";
            public const string azuresharedkey = "azuresharedkey";
            public const string endppath = "endppath";
            public const string keyname = "keyname";
            public const string keyvalue = "keyvalue";
            public const string keyvaluetype = "keyvaluetype";
            public const string keyuser = "keyuser";
            public const string keypass = "keypass";
            public const string keypasstype = "keypasstype";
            public const string isallow = "isallow";
            public const string orgintype = "orgintype";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
            public const string appsetts = "appsetts";
        }
        #endregion StaticClass        

        /// <summary>Http</summary>
        public enum ConnMode
        {
            /// <summary>
            /// These numbers are stored in the connmode column, so renumbering would change how
            /// existing rows are read. The constructor default is HTTPS (1).
            /// </summary>
            HTTP = 0,
            HTTPS = 1,
        }

        /// <summary>Soap</summary>
        public enum ConnProtocol
        {
            /// <summary>
            /// Stored in connprotocol; REST (1) is the constructor default.
            /// </summary>
            SOAP = 0,
            REST = 1,
        }

        /// <summary>Local</summary>
        public enum ConnType
        {
            /// <summary>
            /// Stored in conntype; it takes part in both the endpoint path uniqueness check and
            /// GetByEndpPath. Remote (1) is the default.
            /// </summary>
            Local = 0,
            Remote = 1,
        }

        /// <summary>ClearText</summary>
        public enum KeyPassType
        {
            /// <summary>
            /// Used for both keyvaluetype and keypasstype; ClearText (0) is the default for both.
            /// </summary>
            ClearText = 0,
            SHA256 = 1,
        }

        #endregion Properties

        #endregion Static        

    }
}
