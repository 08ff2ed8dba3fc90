using System;
using System.Collections.Generic;
using System.Linq;

namespace StandardPure
{
    /// <summary>
    /// Null-safe collection helpers. NOE = null or empty.
    /// </summary>
    public static class LinqHelper
    {
        public static bool IsNOE<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static bool IsNotNOE<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>
        /// Null counts as empty.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// Runs the action on each item; a null source does nothing.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) { return; }
            foreach (T item in source.ToList()) { action(item); }
        }

        /// <summary>
        /// True when the value is one of the values.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }

        public static IEnumerable<T> AsNotNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        public static T FirstOrDefaultNullSafe<T>(this IEnumerable<T> source)
        {
            return source == null ? default(T) : source.FirstOrDefault();
        }

        public static T FirstOrDefaultNullSafe<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source == null ? default(T) : source.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Adds the items (a null list of items adds nothing) and returns the list, so calls chain.
        /// </summary>
        public static List<T> SafeAddRange<T>(this List<T> list, IEnumerable<T> items)
        {
            if (list != null && items != null) { list.AddRange(items); }
            return list;
        }

        /// <summary>
        /// The value under the key, or the default when the dictionary is null, the key is null
        /// or not there.
        /// </summary>
        public static TValue TryGetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
        {
            if (dict == null || key == null) { return defaultValue; }
            return dict.TryGetValue(key, out TValue value) ? value : defaultValue;
        }

        /// <summary>
        /// Finds the first key whose value equals the given value.
        /// </summary>
        public static bool TryGetKey<TKey, TValue>(this IDictionary<TKey, TValue> dict, TValue value, out TKey key)
        {
            key = default(TKey);
            if (dict == null) { return false; }
            foreach (var kv in dict)
            {
                if (EqualityComparer<TValue>.Default.Equals(kv.Value, value)) { key = kv.Key; return true; }
            }
            return false;
        }
    }
}
