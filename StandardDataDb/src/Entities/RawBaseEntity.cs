/*
 * Base class that holds the columns every entity shares: name, the version counter vid, display
 * weight, the modified and created timestamps, the soft-delete flag and idx. Members are virtual,
 * as NHibernate needs in order to proxy them for lazy loading. A SQL fragment helper builds the
 * update that raises vid by one and sets modified from a :utc parameter. An empty field-truncation
 * hook lets subclasses shorten values before they are saved.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Entities
{
    public class RawBaseEntity : IdEntity
    {
        public RawBaseEntity() { }
        
        #region Properties
        public virtual String name { get; set; }
        public virtual int vid { get; set; }
        public virtual int displayweight { get; set; }
        public virtual DateTime modified { get; set; }
        public virtual DateTime created { get; set; }
        public virtual bool isdeleted { get; set; }
        public virtual int idx { get; set; }

        /// <summary>
        /// UI-only state, kept out of DataContract, Json.NET and System.Text.Json output.
        /// </summary>
        [IgnoreDataMember]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsGuiSelected { get; set; }
        
        /// <summary>
        /// ToLocalTime treats a DateTime of Unspecified kind as UTC and returns a Local one
        /// unchanged.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime modifiedLocal => modified.ToLocalTime();
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime createdLocal => created.ToLocalTime();
        #endregion // Properties

        public class RawProperties
        {
            public const string id = "id";
            public const string idx = "idx";
            // ReSharper disable once StringLiteralTypo
            public const string name = "name";
            // ReSharper disable once StringLiteralTypo
            public const string vid = "vid";
            public const string displayweight = "displayweight";
            public const string modified = "modified";
            public const string created = "created";
            public const string isdeleted = "isdeleted";
            public const string IsGuiSelected = "IsGuiSelected";
        }

        /// <summary>
        /// For example, alias "a" gives "a.vid = (a.vid + 1), a.modified = :utc", and a null or
        /// empty alias gives the unprefixed form. The caller must bind :utc.
        /// </summary>
        public static string SQL_ForVidAdd1ModifiedUTC(string alias = null)
        {
            return alias.IsNOE() ?
                        "vid = (vid + 1), modified = :utc" :
                        $"{alias}.vid = ({alias}.vid + 1), " +
                        $"{alias}.modified = :utc";
        }
        
        /// <summary>
        /// Does nothing here; subclasses such as Banknotes overwrite fields[idx] to shorten the
        /// value being saved.
        /// </summary>
        public virtual void TruncateSaveOrUpdate(string propertyName,
                                                object[] fields, int idx)
        {
        }
    }
}
