/*
 * Represents a message sent from one user to another, stored in the messages table through the
 * shared BaseEntity<Messages> machinery. The static constructor copies the table name, class name
 * and entity type into the generic base, so base helpers such as RowCountWhere query the right
 * table. Read-only projections of sender, recipient and display time are kept out of both JSON
 * serializers. List and GetUnreadCount query per user and check each side's deleted flag
 * separately, so a message hidden by its sender can still appear for its recipient.
 */
using NHibernate;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using StandardUtilities;
using Newtonsoft.Json;
using DbFactory = StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class Messages : BaseEntity<Messages>
    {
        public static string TableName = "messages";
        public static string[] VidTableNames = { TableName };
        public static string ClassName = "Messages";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Messages;
        public Messages() : base()
        { }
        /// <summary>
        /// Static fields of a generic base are separate for each closed type, so these assignments
        /// configure only BaseEntity&lt;Messages&gt;. Ent holds a shared instance of this entity.
        /// </summary>
        static Messages()
        {
            Ent = new Messages();
            BaseEntity<Messages>.TableName = TableName;
            BaseEntity<Messages>.VidTableNames = VidTableNames;
            BaseEntity<Messages>.ClassName = ClassName;
            BaseEntity<Messages>.EntityType = EntityType;
        }


        /// <summary>
        /// Column-name constants compared against propertyName in TruncateSaveOrUpdate.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string title = "title";
            public const string body = "body";
            public const string displayed = "displayed";
            public const string isfromdeleted = "isfromdeleted";
            public const string istodeleted = "istodeleted";
            public const string fromuser = "fromuser";
            public const string touser = "touser";
        }

        /// <summary>
        /// Base code that reads name gets the message title.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public override string name { get { return title; } }
        public virtual string title { get; set; }
        public virtual string body { get; set; }
        public virtual System.DateTime? displayed { get; set; }
        public virtual bool isfromdeleted { get; set; }
        public virtual bool istodeleted { get; set; }
        public virtual Users fromuser { get; set; }
        public virtual Users touser { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual System.DateTime? displayedLocal { get { return displayed.ToLocalTime(); } }
        /// <summary>
        /// True exactly while displayed has no value.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsReceived { get { return !displayed.HasValue; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string FromUserName { get { return fromuser.GetNameInit(); } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid FromUserId { get { return fromuser.GetId(); } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ToUserName { get { return touser.GetNameInit(); } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ToUserId { get { return touser.GetId(); } }

        /// <summary>
        /// The title is passed through Truncate(128) and the body through Truncate(2048), and the
        /// result is written into fields[idx] before the base runs; the ?. keeps a null title or
        /// body null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.title) fields[idx] = title?.Truncate(128);
            else if (propertyName == Properties.body) fields[idx] = body?.Truncate(2048);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override bool EagerLoad(IQueryOver<Messages, Messages> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // The "@" key fetches both user references in the same query.
            if (Egr.IsEagerProperty(eagerProperties, "@"))
                cri.Fetch(SelectMode.Fetch, m => m.fromuser)
                    .Fetch(SelectMode.Fetch, m => m.touser)
                    ;
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public static IList<Messages> List(DbScope dbScope, Users user, bool inbox, bool outbox)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<Messages>(null);
                // A null user applies no filter, so every message is returned.
                if (user != null)
                {
                    // && binds tighter than ||, so this reads (sent by user and not deleted by the
                    // sender) or (sent to user and not deleted by the recipient).
                    if (inbox && outbox) cri.Where(m => m.fromuser == user && m.isfromdeleted == false || m.touser == user && m.istodeleted == false);
                    else if (inbox) cri.Where(m => m.touser == user && m.istodeleted == false);
                    else if (outbox) cri.Where(m => m.fromuser == user && m.isfromdeleted == false);
                    //else ignore both inbox and outbox cases
                }
                // Results come newest first by created.
                return cri.EagerLoad("*").OrderBy(m => m.created).Desc.List();
            }, typeof(Messages), false);
        }

        public static int GetUnreadCount(DbScope dbScope, Users user)
        {
            // Unread means addressed to the user, displayed still null and not deleted by the
            // recipient; deletion by the sender does not remove it from the count.
            return Messages.RowCountWhere(dbScope, m => m.touser == user && m.displayed == null && m.istodeleted == false);
        }
    }
}
