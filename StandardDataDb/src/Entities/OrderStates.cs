/*
 * Defines the persisted order-state entity, with per-price-level display names, an integer API
 * value (valueint), an optional security profile and six fixed system state ids. The static
 * constructor copies this class's settings into the generic base's statics, which the inherited
 * list, validation and sync helpers then read. Validation requires a non-empty name and a valueint
 * that no other row holds. Before a sync save, a valueint clash is settled by setting one side to
 * -1. When serializing, an uninitialized security profile is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Transform;
using StandardUtilities;
using StandardPure;
using NHibernate.Criterion;
using StandardDataDb;
using Newtonsoft.Json;
using JalsaLix.ApiContracts;

namespace StandardDataDb.Entities
{
    public class OrderStates: BaseEntity<OrderStates>
    {
      public static string TableName = "orderstates";
      public static string[] VidTableNames = { TableName, SecProfiles.TableName };
      public static string ClassName = "OrderStates";
      public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.OrderStates;
      public static bool SoftDelete = true;
      public static bool DataSync = true; 

      /// <summary>
      /// These six ids mark the built-in states; IsSystemId compares against them, and
      /// ValidateDelete refuses to remove any of them.
      /// </summary>
      public static Guid RingingItemsUpId = new Guid("5FFB163E-B4F9-4546-9144-2ED4CA77D7EC");
      public static Guid PreparingId = new Guid("15A420F8-D789-48B4-A4AB-97ABCB737912");
      public static Guid BumpedId = new Guid("240FB02A-A800-4B77-9024-A5E1B6376FD5");
      public static Guid ReadyForCollectionId = new Guid("194E6E31-EB69-480E-8E52-FDD51D06336A");
      public static Guid InDeliveryId = new Guid("A89DC38E-CCAB-49A6-BF6F-C80BA4F6CE2B");
      public static Guid DeliveredId = new Guid("78CF7161-55FA-419F-82CF-20E9958C4103");

      public OrderStates()
        {
            isactive = true;
            isdeleted = false;
        }

      /// <summary>
      /// With setMaxDisplayWeight the new state sorts after every existing one; if the current
      /// maximum displayweight is 7, this one gets 8.
      /// </summary>
      public OrderStates(DbScope dbScope, bool setMaxDisplayWeight) : this()
      {
         if(setMaxDisplayWeight)
         {
            displayweight = GetMaxDisplayweight(dbScope) + 1;
         }
      }

        //default static ENT
        static OrderStates()
        {
            // Statics of a generic class are separate for each type argument, so
            // BaseEntity<OrderStates> only sees these settings once this constructor has copied
            // them over.
            Ent = new OrderStates();
            BaseEntity<OrderStates>.TableName = TableName;
            BaseEntity<OrderStates>.VidTableNames = VidTableNames;
            BaseEntity<OrderStates>.ClassName = ClassName;
            BaseEntity<OrderStates>.EntityType = EntityType;
            BaseEntity<OrderStates>.SoftDelete = SoftDelete;
            BaseEntity<OrderStates>.DataSync = DataSync;
        }

      #region Properties
      public virtual string name_eatin { get; set; }
      public virtual string name_takeaway { get; set; }
      public virtual string name_delivery { get; set; }
      public virtual int? backcolor { get; set; }
      public virtual int valueint { get; set; }
      public virtual bool isactive { get; set; }
      public virtual SecProfiles secprofile { get; set; }

      #endregion

      #region IDataSync Stuff
      [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
      public virtual bool IsSystemId => id == RingingItemsUpId || id == PreparingId || id == BumpedId || id == ReadyForCollectionId ||
               id == InDeliveryId || id == DeliveredId;

      #endregion

      [JsonIgnore][System.Text.Json.Serialization.JsonIgnore]
      public virtual string SecProfileName => secprofile.GetNameInit();

      #region String Truncation
      public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // The four name columns are cut to 128 characters in the outgoing field array, and
            // null stays null; every property, matched or not, still goes through the base
            // truncation afterwards.
            if (propertyName == Properties.name) fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.name_eatin) fields[idx] = name_eatin?.Truncate(128);
            else if (propertyName == Properties.name_takeaway) fields[idx] = name_takeaway?.Truncate(128);
            else if (propertyName == Properties.name_delivery) fields[idx] = name_delivery?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        #endregion
      
      #region Eager Loading
      public override bool EagerLoad(IQueryOver<OrderStates, OrderStates> cri, bool isTransformToRoot, params string[] eagerProperties)
      {
            // The secprofile join is only fetched when the caller asks for it, so plain lists
            // avoid the extra join.
            if (eagerProperties.IsEagerProperty("@", Properties.secprofile)) 
                cri.Fetch(SelectMode.Fetch, d => d.secprofile);
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
      }
      #endregion

      #region List
      public static IList<OrderStates> List(DbScope dbScope, bool onlyActive, params string[] eagerProperties)
        {
            // A null filter when onlyActive is false means inactive states are included; results
            // are ordered by displayweight.
            return ListWhere(dbScope, onlyActive ? d => d.isactive : null, d => d.displayweight, null, true, null, null, false, eagerProperties);
        }

        #endregion

      #region Validation
        public override DbRR ValidateDelete(DbScope dbScope)
        {
            if (IsSystemId)
                return new DbRR(this, "Cannot remove system order state", DbRR.DbResult.ERROR_INVALID);
            else
                return base.ValidateDelete(dbScope);
        }

        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            // A null propertyName means the whole entity is being validated, and a null
            // formattedValue means the current property value is checked instead of a pending one.
            if (propertyName == null || propertyName == Properties.name)
            {
                if ((formattedValue == null ? name : formattedValue as string).IsNOE())
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            if(propertyName == null || propertyName == Properties.valueint)
            {
                // When no formattedValue is given, vi comes from the non-nullable valueint and
                // always has a value; only a conversion by Object2Int can leave it empty.
                int? vi = formattedValue == null? valueint: formattedValue.Object2Int();
                if (!vi.HasValue)
                    return new DbRR(this, "API Value must be set!", DbRR.DbResult.ERROR_INVALID);
               
               // The current id is passed so that an existing row keeping its own valueint does
               // not count as a duplicate.
               if (!IsValueIntUnique(dbScope, vi.Value, id))
                    return new DbRR(this, $"API Value '{vi}' already exists!", DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

      public static bool IsValueIntUnique(DbScope dbScope, int valueInt, Guid omitId)
      {
            // Passing the row's own id excludes it, so the check only looks at other rows.
            return IsUniqueWhere(dbScope, d => d.valueint == valueInt && d.id != omitId);
      }
      #endregion

      /// <summary>
      /// An EatIn level with name_eatin "Table" returns "Table"; a Takeaway level with an empty
      /// name_takeaway, an uninitialized level or an unmatched type falls back to name.
      /// </summary>
      public virtual string GetNameByPriceLevel(PriceLevels pl)
      {
         if(pl.IsInit())
         {
            string str = null;
            switch (pl.typeEnum)
            {
               case PriceLevels.PriceLevelType.EatIn: str = name_eatin; break;
               case PriceLevels.PriceLevelType.Takeaway: str = name_takeaway; break;
               case PriceLevels.PriceLevelType.Delivery: str = name_delivery; break;
            }
            if (str.IsNotNOE()) return str;
         }
         return name;
      }

      public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
      {
         // If another row already holds this valueint, a higher-priority sync moves every
         // non-deleted local row with that value to -1 and stamps it as modified at the scope's
         // CreatedUTC via the utc parameter. Otherwise the incoming row itself takes -1, so that
         // the save does not fail the uniqueness check.
         if (!IsValueIntUnique(dbScope, valueint, id)) //pre-sync order state does not have the same value
         {
            if(sync.HasHigherPriority()) //unique compromise resolution if this data is leading (fix it to -1 in the (already updated) system)
                dbScope.CreateSQLQuery($"UPDATE {TableName} SET valueint = -1, {SQL_ForVidAdd1ModifiedUTC(null)} WHERE valueint = :gnr AND isdeleted = :del")
                                   .SetInt32("gnr", valueint).SetBoolean("del", false)
                                   .SetDateTime("utc", dbScope.CreatedUTC)
                                   .ExecuteUpdate();
            else //processs will fail in saving, so fix this before
                valueint = -1;
         }
         return base.PreSyncSaveOrUpdate(dbScope, sync);
      }

      #region Serialization
      /// <summary>
      /// Json.NET calls a ShouldSerialize method named after a member to decide whether to write
      /// it, so secprofile is only written when initialized.
      /// </summary>
      public virtual bool ShouldSerializesecprofile() => secprofile.IsInit();

      public override void OnSerializing()
      {
         // This nulls the reference on the entity itself, not just in the output, so any later use
         // of secprofile on this instance sees null.
         if (!ShouldSerializesecprofile()) secprofile = null; //Needed cause member's ShouldSerialize does not work here 
         base.OnSerializing();
      }
      #endregion

      public class Properties
        {
            /// <summary>
            /// These names are compared against the propertyName passed to truncation, validation
            /// and eager loading, so each must match its property's name exactly.
            /// </summary>
            public const string id = "id",
               name = "name",
               name_eatin = "name_eatin",
               name_takeaway = "name_takeaway",
               name_delivery = "name_delivery",
               backcolor = "backcolor",
               valueint = "valueint",
               displayweight = "displayweight",
               isactive = "isactive",
               isdeleted = "isdeleted",
               secprofile = "secprofile";
        }

   }
}
