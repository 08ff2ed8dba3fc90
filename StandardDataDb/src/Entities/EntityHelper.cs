/*
 * Extension helpers read NHibernate entities and collections without forcing lazy loads. They
 * return null, an empty list or Guid.Empty when a value is missing, unloaded or soft-deleted. The
 * EqVid and EqCount pairs compare two entities or sets by id, version and timestamp, or by count.
 * They report through out flags whether the inputs were loaded or were the same reference. The
 * JSON helpers stamp a sync root type onto each entity before serializing it or after
 * deserializing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.Entities.Syncs;

namespace StandardDataDb.Entities
{
    public static class EntityHelper
    {
        /// <summary>
        /// False both for null and for a proxy or collection that NHibernate has not yet loaded.
        /// </summary>
        public static bool IsInit(this RawBaseEntity ent)
        {
            return (ent != null && NHibernateUtil.IsInitialized(ent));
        }
        public static bool IsInit<T>(this ISet<T> collection)
                                                    where T : RawBaseEntity
        {
            return (collection != null && 
                    NHibernateUtil.IsInitialized(collection));
        }
        public static bool IsInit<T>(this ICollection<T> collection)
                                                    where T : RawBaseEntity
        {
            return (collection != null && 
                    NHibernateUtil.IsInitialized(collection));
        }
        
        public static bool IsInitNotEmpty<T>(this ISet<T> collection)
                                                    where T : RawBaseEntity
        {
            return (IsInit(collection) && collection.Count > 0);
        }
        public static bool IsInitNotEmpty<T>(this ICollection<T> collection)
                                                    where T : RawBaseEntity
        {
            return (IsInit(collection) && collection.Count > 0);
        }
        
        public static int? IsInitCount<T>(this ISet<T> collection)
                                                    where T : RawBaseEntity
        {
            return (IsInit(collection) ? collection.Count : (int?) null);
        }
        public static int? IsInitCount<T>(this ICollection<T> collection)
                                                    where T : RawBaseEntity
        {
            return (IsInit(collection) ? collection.Count : (int?) null);
        }
        
        /// <summary>
        /// A null entity gives Guid.Empty, while GetIdNullable gives null so that it differs from
        /// an entity whose id is set.
        /// </summary>
        public static Guid GetId(this RawBaseEntity ent)
        {
            return ent == null ? Guid.Empty : ent.id;
        }
        public static Guid? GetIdNullable(this RawBaseEntity ent)
        {
            return ent == null ? (Guid?) null : ent.id;
        }
        
        /// <summary>
        /// Null when the entity is null, not loaded, or marked isdeleted; only then is ent.id read.
        /// </summary>
        public static Guid? GetIdInitNullDeleted(this RawBaseEntity ent)
        {
            return !ent.IsNotDeletedInit() ? (Guid?) null : ent.id;
        }

        public static string GetNameInit(this RawBaseEntity ent)
        {
            return IsInit(ent) ? ent.name : null;
        }
        
        public static string GetNameInitNullDeleted(this RawBaseEntity ent)
        {
            return !ent.IsNotDeletedInit() ? null : ent.name;
        }
        
        public static bool IsNotDeletedInit(this RawBaseEntity ent)
        {
            return IsInit(ent) && !ent.isdeleted;
        }

        /// <summary>
        /// Returns the same instance when it is loaded, otherwise null.
        /// </summary>
        public static T GetEntityInit<T>(this T ent) where T : RawBaseEntity
        {
            return !IsInit(ent) ? default(T) : ent;
        }
        public static T GetEntityInitNullDeleted<T>(this T ent)
                                                    where T : RawBaseEntity
        {
            return !IsNotDeletedInit(ent) ? default(T) : ent;
        }

        /// <summary>
        /// To avoid any exceptions from lazy intialization throws
        /// </summary>
        public static ICollection<T> GetInitOrNull<T>(
                                    this ICollection<T> collection)
                                      where T : RawBaseEntity
        {
            return (!IsInit(collection) ? null : collection);
        }
        /// <summary>
        /// To avoid any exceptions from lazy intialization throws
        /// </summary>
        public static ICollection<T> GetInitOrEmpty<T>(
                                    this ICollection<T> collection)
                                      where T : RawBaseEntity
        {
            return GetInitOrNull(collection) ?? new List<T>();
        }

        // Extensions
        public static IQueryOver<T, T> EagerLoad<T>(this IQueryOver<T, T> cri,
                                        params string[] eagerProperties)
                                          where T : BaseEntity<T>
        {
            // A null or empty property list leaves the query untouched. Otherwise the work goes to
            // the per-type prototype Ent that each entity's static constructor sets.
            if (eagerProperties.IsNotNOE())
            {
                BaseEntity<T>.Ent.EagerLoad(cri, false, eagerProperties);
            }
            return cri;
        }
        
        /// <summary>
        /// Compares vid of two Entities. If they are both initialised, it
        /// also compares their "modified" (in best practices these two are
        /// expected to fullfil the same thing, but that's not a guarantee).
        /// If one is initialised and second not, returns false.
        /// (returns true only if both are initialised and has same vid/modified)
        /// </summary>
        public static bool EqVid(this RawBaseEntity ent1, RawBaseEntity ent2,
                                         out bool entsAreInit, out bool entsSameRef)
        {
            // Trace: the same reference, including two nulls, gives true, and entsAreInit tells
            // whether that object is loaded. If one is loaded and the other is not, or the ids
            // differ, the result is false. Two loaded entities must also match vid and modified;
            // for example, vid 3 and 3 with different modified gives false. Two unloaded proxies
            // with the same id give true, with entsAreInit false.
            if (ReferenceEquals(ent1, ent2))
            {
                entsSameRef = true;
                entsAreInit = IsInit(ent1);
                return true;
            }

            entsSameRef = false;
            entsAreInit = false;

            bool isInit1 = ent1.IsInit();
            bool isInit2 = ent2.IsInit();
            
            if (isInit1 != isInit2 || ent1.GetIdNullable() != ent2.GetIdNullable()) { return false; }

            if (isInit1)
            {
                entsAreInit = true;
                return ent1.vid == ent2.vid && ent1.modified == ent2.modified;
            }

            return true;
        }

        public static bool NotEqVid(this RawBaseEntity ent1, RawBaseEntity ent2,
                                         out bool entsAreInit, out bool entsSameRef)
        {
            return !ent1.EqVid(ent2, out entsAreInit, out entsSameRef);
        }

        /// <summary>
        /// Compares Count of two collections. If they are both initialised,
        /// it also tells if they are not been empty.
        /// If one is initialised and second not, returns false (and
        /// "entsAreInitNotEmpty" flag is set to false).
        /// (returns true only if both are initialised and has same Count)
        /// </summary>
        public static bool EqCount<TEnt>(this ISet<TEnt> entSet1, 
                                ISet<TEnt> entSet2, out bool entsAreInitNotEmpty,
                                out bool entsSameRef) where TEnt : RawBaseEntity
        {
            // Same reference gives true, with the flag set only when the set is loaded and holds
            // items.
            if (ReferenceEquals(entSet1, entSet2))
            {
                entsSameRef = true;
                entsAreInitNotEmpty = (entSet1.IsInitCount().GetValueOrDefault(0) > 0);
                return true;
            }

            entsSameRef = false;
            entsAreInitNotEmpty = false;
            
            int? ents1Count = entSet1.IsInitCount();
            int? ents2Count = entSet2.IsInitCount();
            // An unloaded or null set counts as -1. So two unloaded sets match and return true
            // with the flag false, while an empty loaded set against an unloaded one is 0 against
            // -1 and gives false. Counts of 2 and 2 give true with the flag true.
            if (ents1Count.GetValueOrDefault(-1) != 
                ents2Count.GetValueOrDefault(-1))
            {
                return false;
            }
            entsAreInitNotEmpty = ents1Count.GetValueOrDefault(0) > 0;
            return true;
        }

        public static bool NotEqCount<TEnt>(this ISet<TEnt> entSet1, 
                                ISet<TEnt> entSet2, out bool entsAreInitNotEmpty,
                                out bool entsSameRef) where TEnt : RawBaseEntity
        {
            return !entSet1.EqCount(entSet2, out entsAreInitNotEmpty,
                                    out entsSameRef);
        }
        
        public static string ToJsonV1<T>(this T ent,
                                        SyncRootType? rootType = null,
                                        Formatting formatting = Formatting.None, 
                                        PreserveReferencesHandling preserveReferences = 
                                        PreserveReferencesHandling.Objects)
                                        where T : BaseEntity<T>
        {
            // The root type stays set on the entity after this call. Null values are left out of
            // the JSON, and object references are preserved by default.
            if (ent != null) { ent.SerializationRootType = rootType; }
            return ent.SerializeToJson(formatting,
                preserveReferences, NullValueHandling.Ignore, false);
        }
        public static string ToJsonV1<T>(this ICollection<T> ents,
                                SyncRootType? rootType = null,
                                Formatting formatting = Formatting.None,
                                PreserveReferencesHandling preserveReferences =
                                                PreserveReferencesHandling.Objects)
                                                where T : BaseEntity<T>
        {
            // Every entity in the collection gets the same root type before the collection is
            // serialized.
            if (ents != null)
            {
                foreach (T ent in ents)
                {
                    ent.SerializationRootType = rootType;
                }
            }
            return ents.SerializeToJson(formatting,
                preserveReferences, NullValueHandling.Ignore, false);
        }
        public static List<T> FromJsonV1SingleOrList<T>(string json,
                                    SyncRootType? rootType = null)
                                    where T : BaseEntity<T>
        {
            // A null result from the deserializer is passed straight through; otherwise each
            // entity is stamped with rootType.
            List<T> ents = JsonV1Helper.DeserializeSingleOrList<T>(json);
            if (ents != null)
            {
                foreach (T ent in ents) { ent.SerializationRootType = rootType; }
            }
            return ents;
        }
    }
}
