using System;
using System.Linq;

namespace StandardPure
{
    /// <summary>
    /// Number helpers for amounts, rates and minor units.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// A zero divisor becomes 1.
        /// </summary>
        public static int Return1When0(this int value)
        {
            return value == 0 ? 1 : value;
        }

        public static decimal Return1When0(this decimal value)
        {
            return value == 0 ? 1 : value;
        }

        public static int Return1When0orNegative(this int value)
        {
            return value <= 0 ? 1 : value;
        }

        /// <summary>
        /// The value, 0 for null.
        /// </summary>
        public static int ToSafeInt(this int? value)
        {
            return value ?? 0;
        }

        /// <summary>
        /// -0.0 (and 0.0) give 0.0; any other value stays.
        /// </summary>
        public static double Return0WhenNegative0(double value)
        {
            return value == 0 ? 0d : value;
        }

        public static decimal ReturnReversed(decimal value, bool reversed)
        {
            return reversed ? -value : value;
        }

        public static decimal Abs(this decimal value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Rounded to the decimals, halves away from zero (RoundBankers rounds them to even).
        /// </summary>
        public static decimal Round(this decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        public static decimal Min(this decimal value, decimal max)
        {
            return Math.Min(value, max);
        }

        public static T MaxFromList<T>(params T[] values) where T : IComparable<T>
        {
            return values == null || values.Length == 0 ? default(T) : values.Max();
        }

        /// <summary>
        /// The largest value that is set; null when none is.
        /// </summary>
        public static T? MaxFromList<T>(params T?[] values) where T : struct, IComparable<T>
        {
            var set = values?.Where(v => v.HasValue).Select(v => v.Value).ToList();
            return set == null || set.Count == 0 ? (T?)null : set.Max();
        }

        /// <summary>
        /// Rounds to a multiple of roundValue (e.g. 0.05), halves to the even multiple; with
        /// roundDown always down to the multiple. A roundValue of 0 or less rounds to 2 decimals.
        /// </summary>
        public static decimal RoundBankers(decimal value, decimal roundValue, bool roundDown = false)
        {
            if (roundValue <= 0) { return Math.Round(value, 2, MidpointRounding.ToEven); }
            decimal steps = value / roundValue;
            steps = roundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.ToEven);
            return steps * roundValue;
        }

        /// <summary>
        /// 12.34 gives 1234 (whole minor units, rounded).
        /// </summary>
        public static int DecimalToInt100(this decimal value)
        {
            return (int)Math.Round(value * 100m, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 1234 gives 12.34.
        /// </summary>
        public static decimal Int100ToDecimal(this int value)
        {
            return value / 100m;
        }

        /// <summary>
        /// "10% (5.00)" when there is a rate, else "5.00".
        /// </summary>
        public static string RateAndBruttoToString(decimal rate, decimal brutto)
        {
            return rate != 0 ? $"{rate:0.##}% ({brutto:0.00})" : $"{brutto:0.00}";
        }

        /// <summary>
        /// "10%" when there is a rate, else the amount "5.00".
        /// </summary>
        public static string RateOrBruttoToString(decimal rate, decimal brutto)
        {
            return rate != 0 ? $"{rate:0.##}%" : $"{brutto:0.00}";
        }

        public static string ToYesNoString(this bool value, string yes = "Yes", string no = "No")
        {
            return value ? yes : no;
        }

        public static string ToYesNoString(this bool? value, string yes = "Yes", string no = "No")
        {
            return value == true ? yes : no;
        }

        public static string ToEnabledDisabledString(this bool value, string enabledText = "Enabled", string disabledText = "Disabled")
        {
            return value ? enabledText : disabledText;
        }

        public static string ToSuccessFailureString(this bool value)
        {
            return value ? "Success" : "Failure";
        }

        public static bool IsFalse(this bool value)
        {
            return !value;
        }
    }
}
