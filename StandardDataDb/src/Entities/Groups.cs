/*
 * Defines the article group entity, of item or label type, with its flags, its optional number and
 * its optional limit to a single receipt type. Validation needs a non-empty, unique name and a
 * unique number, which must be present when the app setting requires it; sync conflicts on the
 * number are settled by sync priority. Deleting a group runs in one transaction that first moves
 * its articles to a replacement group or soft-deletes them and only then deletes the group. Saving
 * or deleting a label group recomputes the app setting that says whether any label group shows a
 * popup. SearchOptions filters groups in memory by text and type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using S = StandardPure.StrHelper;
using StandardUtilities;
using StandardPure;
using Encoding = System.Text.Encoding;
using NHibernate;
using NHibernate.Criterion;

namespace StandardDataDb.Entities {
    public class Groups : BaseEntity<Groups> {

        public static Guid KitchenNoteId = new Guid("fbd633ba-7e43-467b-98d9-5dd9ab742834");
        public static Guid SurchargeId = new Guid("488BBD81-0BBD-414D-8442-06C6511E0133");
        public static Guid DeliveryFeeId = new Guid("E7377401-31BD-41AB-B3D4-19309A734994");
        public static int KitchenNoteDisplayWeight = int.MaxValue;
        public static string TableName = "groups";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = "Groups";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Groups;
        public static bool SoftDelete = true;
        public static bool DataSync = true;

        /// <summary>
        /// Copies this entity's settings into the generic base's static fields, including DataSync,
        /// before Groups is first used.
        /// </summary>
        static Groups() {
            BaseEntity<Groups>.Ent = new Groups();
            BaseEntity<Groups>.TableName = TableName;
            BaseEntity<Groups>.VidTableNames = VidTableNames;
            BaseEntity<Groups>.ClassName = ClassName;
            BaseEntity<Groups>.EntityType = EntityType;
            BaseEntity<Groups>.SoftDelete = SoftDelete;
            BaseEntity<Groups>.DataSync = DataSync;
        }

        /// <summary>
        /// New groups default to item type, consolidated, printed in the kitchen and on the
        /// display, with every label flag off.
        /// </summary>
        public Groups() : base() {
            typeEnum = GroupType.Item;
            isconsolidate = true;
            blockdiscount = false;
            isalcohol = false;
            isprint = false;
            iskitchenprint = true;
            isdisplayprint = true;
            islabelreport = false;
            islabelpopup = false;
            islabelrequired = false;
            isdeleted = false;
        }

        /// <summary>
        /// With setMaxDisplayWeight the group is placed after all existing ones: a current maximum
        /// weight of 7 gives 8.
        /// </summary>
        public Groups(DbScope dbScope, GroupType groupType = GroupType.Item, bool setMaxDisplayWeight = false) : this() {
            typeEnum = groupType;
            if (setMaxDisplayWeight)
                displayweight = GetMaxDisplayweight(dbScope) + 1;
        }

        public virtual int type { get; set; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual GroupType typeEnum { get { return (GroupType)type; } set { type = (int)value; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsItemType { get => typeEnum == GroupType.Item; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsLabelType { get => typeEnum == GroupType.Label; }
        public virtual int? nr { get; set; }
        public virtual bool islabelreport { get; set; }
        public virtual bool islabelpopup { get; set; }
        public virtual bool islabelrequired { get; set; }
        public virtual bool isconsolidate { get; set; }
        public virtual string loyaltycode { get; set; }
        public virtual string descr { get; set; }
        public virtual bool isalcohol { get; set; }
        public virtual bool blockdiscount { get; set; }
        public virtual int? onlyreceipttype { get; set; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Receipts.ReceiptType? onlyreceipttypeEnum { get { return (Receipts.ReceiptType?)onlyreceipttype; } set { onlyreceipttype = (int?)value; } }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OnlyReceiptTypeDisplay => onlyreceipttypeEnum.ToString().SpaceULcase();
        public virtual bool isprint { get; set; }
        public virtual bool iskitchenprint { get; set; }
        public virtual bool isdisplayprint { get; set; }


        /// <summary>
        /// Caps name, descr and loyaltycode at 128 characters as they are written; every other
        /// property goes to the base.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.descr) fields[idx] = descr?.Truncate(128);
            else if (propertyName == Properties.loyaltycode) fields[idx] = loyaltycode?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Each filter entry is null when it is not requested. List(db, GroupType.Label, true)
        /// gives only label groups with islabelpopup set, ordered by displayweight.
        /// </summary>
        public static IList<Groups> List(DbScope dbScope, GroupType? groupType = null, bool isPopupOnly = false) {
            return ListWhereX(dbScope, false, null, new List<Expression<Func<Groups, bool>>>() {
                groupType == null ? null : (Expression<Func<Groups, bool>>)((g)=>g.type==(int)groupType.Value),
                isPopupOnly ? (Expression<Func<Groups, bool>>)((c)=>c.islabelpopup) : null,
            }, (g) => g.displayweight, null);
        }

        /// <summary>
        /// A null propertyName validates every rule, otherwise only those for the named property.
        /// The group's own id is excluded from the uniqueness checks so a group can be saved again
        /// unchanged.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            if (propertyName == null || propertyName == Properties.name) {
                string name = (formattedValue == null ? this.name : formattedValue as string);
                if (string.IsNullOrEmpty(name))
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                if (!IsNameUnique(dbScope, name, id))
                    return new DbRR(this, "Name '" + name + "' already exists!", DbRR.DbResult.ERROR_INVALID);
            }

            if (propertyName == null || propertyName == Properties.nr) {
                // A missing number fails only when AppSetts.GroupNrMandatory is set; a present
                // number must not belong to another group.
                int? nr = formattedValue == null ? this.nr : formattedValue.Object2Int();
                if ((!nr.HasValue) && (AppSetts.GroupNrMandatory))
                    return new DbRR(this, "Number must be set!", DbRR.DbResult.ERROR_INVALID);
                if (nr.HasValue && (!IsNrUnique(dbScope, nr.Value, id)))
                    return new DbRR(this, string.Format("Number '{0}' already exists!", nr), DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        /// <summary>
        /// Passing the group itself as replacement is rejected before any database work.
        /// </summary>
        public virtual DbRR Delete(DbScope dbScope, Groups newGroup) {
            if (newGroup != null && newGroup.id == this.id)
                return new DbRR(this, "New entity must be different than the old one", DbRR.DbResult.ERROR_INVALID);

            dbScope = new DbScope(dbScope, false);
            // Both steps run in one transaction, so articles are never moved or soft-deleted
            // without the group also being deleted. Each changed article row also gets the version
            // and modified-time update, stamped with the scope's CreatedUTC bound to :utc.
            return dbScope.RunBodyTransaction(dbs => {
                if (newGroup != null) {
                    dbs.CreateSQLQuery("update " + Articles.TableName + " set groupid = :gnew, " + SQL_ForVidAdd1ModifiedUTC() + " where groupid = :gold")
                        .SetParameter("gnew", newGroup.id).SetParameter("gold", id).SetParameter("utc", dbs.CreatedUTC).ExecuteUpdate();
                } else {
                    // Without a replacement, the group's articles are soft-deleted instead of left
                    // without a valid group.
                    dbs.CreateSQLQuery("update " + Articles.TableName + " set isdeleted = :del, " + SQL_ForVidAdd1ModifiedUTC() + " where groupid = :gold")
                        .SetParameter("del", true).SetParameter("gold", id).SetParameter("utc", dbs.CreatedUTC).ExecuteUpdate();
                }

                return base.Delete(dbs);
            }, typeof(Groups), false, null, ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB));
        }

        /// <summary>
        /// The label popup setting is true when this label group has the popup or any other label
        /// group does; item groups leave it unchanged.
        /// </summary>
        public override void PostSaveOrUpdate(DbScope dbScope) {
            if (this.IsLabelType) {
                bool hasLabelWithPopup = islabelpopup || IsAnyWhere(dbScope, g => g.type == (int)GroupType.Label && g.islabelpopup && g.id != id);
                AppSetts.SetBool(dbScope, "label_popup_enabled", hasLabelWithPopup);
            }

            base.PostSaveOrUpdate(dbScope);
        }

        /// <summary>
        /// Only other label groups are counted, because this one is being deleted.
        /// </summary>
        public override void PostDelete(DbScope dbScope) {
            if (this.IsLabelType) {
                bool hasLabelWithPopup = IsAnyWhere(dbScope, g => g.type == (int)GroupType.Label && g.islabelpopup && g.id != id);
                AppSetts.SetBool(dbScope, "label_popup_enabled", hasLabelWithPopup);
            }
            base.PostDelete(dbScope);
        }

        /// <summary>
        /// True when no article references the group.
        /// </summary>
        public static bool IsEmpty(DbScope dbScope, Groups gr) => Articles.RowCountWhere(dbScope, a => a.group == gr) == 0;
        public static bool IsNrUnique(DbScope dbScope, int nr, Guid omitId) => IsUniqueWhere(dbScope, g => g.nr == nr && g.id != omitId);
        public static bool IsNameUnique(DbScope dbScope, string name, Guid omitId) => IsUniqueWhere(dbScope, g => g.name == name && g.id != omitId);
        public static int GetMaxNr(DbScope dbScope) => GetMaxProperty<int>(dbScope, Properties.nr, true);

        /// <summary>
        /// When an incoming synced group's number is already used, a higher-priority sync wins: the
        /// number is cleared on every non-deleted row holding it, with version and time bumped.
        /// Otherwise the incoming group drops its number. For example, an incoming nr 5 that
        /// clashes locally either strips 5 from the local row or arrives with nr null.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync) {
            if (nr.HasValue && !IsNrUnique(dbScope, nr.Value, id)) {
                if (sync.HasHigherPriority()) {
                    dbScope.CreateSQLQuery("UPDATE " + TableName + " SET nr = null, " + SQL_ForVidAdd1ModifiedUTC() + " WHERE nr = :gnr AND isdeleted = :del")
                        .SetParameter("gnr", nr).SetParameter("del", false).SetParameter("utc", dbScope.CreatedUTC).ExecuteUpdate();
                } else {
                    nr = null;
                }
            }
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// Property names used in the truncation and validation hooks and in GetMaxNr.
        /// </summary>
        public class Properties {
            public const string id = "id";
            public const string name = "name";
            public const string nr = "nr";
            public const string type = "type";
            public const string isconsolidate = "isconsolidate";
            public const string isprint = "isprint";
            public const string iskitchenprint = "iskitchenprint";
            public const string isdisplayprint = "isdisplayprint";
            public const string loyaltycode = "loyaltycode";
            public const string descr = "descr";
            public const string onlyreceipttype = "onlyreceipttype";
            public const string blockdiscount = "blockdiscount";
            public const string isalcohol = "isalcohol";
            public const string islabelreport = "isreport";
            public const string islabelpopup = "islabelpopup";
            public const string islabelrequired = "islabelrequired";
            public const string displayweight = "displayweight";
        }

        public class SearchOptions : BaseSearchOptions {
            public string simpleInput;
            public GroupType? groupType;

            /// <summary>
            /// True when neither text nor type is set.
            /// </summary>
            public bool IsEmpty() => string.IsNullOrEmpty(simpleInput) && !groupType.HasValue;

            /// <summary>
            /// The text matches through Like on name or descr, or exactly on the number as a
            /// string; an empty text matches every group. A matching group must also have the
            /// requested type, if one is set. Errors are reported through Ex and keep the group,
            /// returning true.
            /// </summary>
            public bool DoFilter(Groups g) {
                try {
                    if (
                        (S.IsNOE(simpleInput) || S.Like(g.name, simpleInput) || S.Like(g.descr, simpleInput)
                        || (g.nr != null && S.Is(g.nr.Value.ToString(), simpleInput)))) {
                        if (groupType == null || g.typeEnum == groupType) return true;
                    }

                    return false;
                } catch (Exception ex) { ex.Ex(typeof(SearchOptions)); return true; }
            }
        }

        /// <summary>
        /// Stored as the int in the type column.
        /// </summary>
        public enum GroupType {
            Item = 0,
            Label = 16,
        }
    }
}
