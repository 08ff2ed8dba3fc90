using System;
using System.Globalization;

namespace StandardPure
{
    /// <summary>
    /// Converts a loosely typed value (a cell value, a text, a boxed number) to a number or a
    /// guid; null when it is null or does not convert.
    /// </summary>
    public static class ObjHelper
    {
        /// <summary>
        /// Numbers convert as they are; text is read in the current culture, or with
        /// currentCulture false in the invariant one.
        /// </summary>
        public static decimal? Object2Decimal(this object value, bool currentCulture = true)
        {
            if (value == null || value is DBNull) { return null; }
            if (value is decimal d) { return d; }
            if (value is IConvertible && !(value is string))
            {
                try { return Convert.ToDecimal(value, CultureInfo.InvariantCulture); } catch { return null; }
            }
            string s = value.ToString().Trim();
            var culture = currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            return decimal.TryParse(s, NumberStyles.Number, culture, out decimal r) ? r : (decimal?)null;
        }

        public static decimal? Object2DecimalInvariant(this object value)
        {
            return Object2Decimal(value, false);
        }

        public static int? Object2Int(this object value)
        {
            if (value == null || value is DBNull) { return null; }
            if (value is int i) { return i; }
            if (value is IConvertible && !(value is string))
            {
                try { return Convert.ToInt32(value, CultureInfo.InvariantCulture); } catch { return null; }
            }
            return int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out int r) ? r : (int?)null;
        }

        public static long? Object2Long(this object value)
        {
            if (value == null || value is DBNull) { return null; }
            if (value is long l) { return l; }
            if (value is IConvertible && !(value is string))
            {
                try { return Convert.ToInt64(value, CultureInfo.InvariantCulture); } catch { return null; }
            }
            return long.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out long r) ? r : (long?)null;
        }

        public static Guid? Object2Guid(this object value)
        {
            if (value == null || value is DBNull) { return null; }
            if (value is Guid g) { return g; }
            return Guid.TryParse(value.ToString(), out Guid r) ? r : (Guid?)null;
        }

        /// <summary>
        /// f applied to o, or null when o is null.
        /// </summary>
        public static TResult With<T, TResult>(this T o, Func<T, TResult> f) where T : class where TResult : class
        {
            return o == null ? null : f(o);
        }
    }
}
