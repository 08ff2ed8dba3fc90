using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StandardPure
{
    /// <summary>
    /// String helpers. NOE = null or empty.
    /// </summary>
    public static class StrHelper
    {
        public delegate bool TryParseHandler<T>(string value, out T result);

        public static bool IsNOE(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNOE(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static int LengthNullIsZero(string value)
        {
            return value == null ? 0 : value.Length;
        }

        /// <summary>
        /// The text trimmed; null when nothing is left.
        /// </summary>
        public static string TrimEmpty2Null(this string value)
        {
            string t = value?.Trim();
            return string.IsNullOrEmpty(t) ? null : t;
        }

        public static string DefaultWhenIsNOE(string value, string defaultValue)
        {
            return IsNOE(value) ? defaultValue : value;
        }

        /// <summary>
        /// Null or empty gives an empty string.
        /// </summary>
        public static string StrVal(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Joins the values that are not null or empty; null when none is left.
        /// </summary>
        public static string JoinNotNOE(this string separator, params string[] values)
        {
            return JoinNotNOE(separator, (IEnumerable<string>)values);
        }

        public static string JoinNotNOE(this string separator, IEnumerable<string> values)
        {
            if (values == null) { return null; }
            var list = values.Where(v => !string.IsNullOrEmpty(v)).ToList();
            return list.Count == 0 ? null : string.Join(separator ?? string.Empty, list);
        }

        public static string Join(string separator, params string[] values)
        {
            return values == null ? null : string.Join(separator, values);
        }

        /// <summary>
        /// Same text (ordinal, case-sensitive); two nulls are the same.
        /// </summary>
        public static bool Is(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.Ordinal);
        }

        /// <summary>
        /// Same text ignoring case and leading/trailing white space; two nulls are the same.
        /// </summary>
        public static bool EqualsIgnoreAll(this string value, string other)
        {
            if (value == null || other == null) { return value == null && other == null; }
            return string.Equals(value.Trim(), other.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the value contains the pattern, ignoring case.
        /// </summary>
        public static bool Like(this string value, string pattern)
        {
            if (value == null || pattern == null) { return false; }
            return value.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Like on the digits only: the value (and the pattern) are stripped of every other
        /// character first. A pattern without digits matches nothing.
        /// </summary>
        public static bool LikeDigits(this string value, string pattern, bool onlyDigitsValue = true, bool onlyDigitsPattern = true)
        {
            if (value == null || pattern == null) { return false; }
            string v = onlyDigitsValue ? new string(value.Where(char.IsDigit).ToArray()) : value;
            string p = onlyDigitsPattern ? new string(pattern.Where(char.IsDigit).ToArray()) : pattern;
            if (p.Length == 0) { return false; }
            return v.IndexOf(p, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Cuts the value to maxLength characters. When it is cut, forceEnd (e.g. "...") takes the
        /// last characters within maxLength; trimEnd removes white space left at the cut end.
        /// </summary>
        public static string Truncate(this string value, int maxLength, bool trimEnd = false, string forceEnd = null)
        {
            if (value == null || maxLength < 0 || value.Length <= maxLength) { return value; }
            string end = forceEnd ?? string.Empty;
            if (end.Length > maxLength) { end = end.Substring(0, maxLength); }
            string cut = value.Substring(0, maxLength - end.Length);
            if (trimEnd) { cut = cut.TrimEnd(); }
            return cut + end;
        }

        /// <summary>
        /// Removes the suffix once from the end (ordinal).
        /// </summary>
        public static string TrimEnd(string value, string suffix)
        {
            if (IsNOE(value) || IsNOE(suffix) || !value.EndsWith(suffix, StringComparison.Ordinal)) { return value; }
            return value.Substring(0, value.Length - suffix.Length);
        }

        /// <summary>
        /// Removes the prefix once from the start (ordinal).
        /// </summary>
        public static string TrimStart(string value, string prefix)
        {
            if (IsNOE(value) || IsNOE(prefix) || !value.StartsWith(prefix, StringComparison.Ordinal)) { return value; }
            return value.Substring(prefix.Length);
        }

        /// <summary>
        /// Substring between two indexes (end excluded), clipped to the string.
        /// </summary>
        public static string SubstringIdx(this string value, int startIdx, int endIdx)
        {
            if (value == null) { return null; }
            startIdx = Math.Max(0, Math.Min(startIdx, value.Length));
            endIdx = Math.Max(startIdx, Math.Min(endIdx, value.Length));
            return value.Substring(startIdx, endIdx - startIdx);
        }

        /// <summary>
        /// Substring that never throws: out-of-range parts are clipped.
        /// </summary>
        public static string SafeSubstring(this string value, int startIndex, int length)
        {
            if (value == null) { return null; }
            if (startIndex < 0) { startIndex = 0; }
            if (startIndex >= value.Length || length <= 0) { return string.Empty; }
            return value.Substring(startIndex, Math.Min(length, value.Length - startIndex));
        }

        /// <summary>
        /// Puts a space before each upper-case letter that starts a word:
        /// "OrderStateName" gives "Order State Name", "ApiURLHost" gives "Api URL Host". '_' becomes a space.
        /// </summary>
        public static string SpaceULcase(this string value)
        {
            if (IsNOE(value)) { return value; }
            var sb = new StringBuilder(value.Length + 8);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '_') { if (sb.Length > 0 && sb[sb.Length - 1] != ' ') { sb.Append(' '); } continue; }
                if (i > 0 && char.IsUpper(c) && sb.Length > 0 && sb[sb.Length - 1] != ' ')
                {
                    char prev = value[i - 1];
                    bool nextLower = i + 1 < value.Length && char.IsLower(value[i + 1]);
                    if (char.IsLower(prev) || char.IsDigit(prev) || (char.IsUpper(prev) && nextLower)) { sb.Append(' '); }
                }
                sb.Append(c);
            }
            return sb.ToString().Trim();
        }

        public static string FirstCharToUpper(string value)
        {
            if (IsNOE(value)) { return value; }
            return char.ToUpper(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// Replaces every line break (\r\n, \n, \r) with the replacement (a space by default, which
        /// gives a single line).
        /// </summary>
        public static string ReplaceNewLine(this string value, string replacement = " ")
        {
            if (value == null) { return null; }
            return value.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", replacement ?? string.Empty);
        }

        /// <summary>
        /// Makes every line break a full "\r\n".
        /// </summary>
        public static string FullNewLine(string value)
        {
            return ReplaceNewLine(value, "\r\n");
        }

        /// <summary>
        /// Keeps letters, digits and the allowed characters.
        /// </summary>
        public static string RemoveNonAlphanumeric(string value, params char[] allowed)
        {
            if (value == null) { return null; }
            return new string(value.Where(c => char.IsLetterOrDigit(c) || (allowed != null && allowed.Contains(c))).ToArray());
        }

        /// <summary>
        /// Joins URL parts with single slashes.
        /// </summary>
        public static string CombineURL(params string[] parts)
        {
            if (parts == null) { return null; }
            var list = parts.Where(p => !string.IsNullOrEmpty(p)).ToList();
            if (list.Count == 0) { return null; }
            var sb = new StringBuilder(list[0].TrimEnd('/'));
            for (int i = 1; i < list.Count; i++) { sb.Append('/').Append(list[i].Trim('/')); }
            return sb.ToString();
        }

        /// <summary>
        /// Breaks the text into lines of at most width characters, at spaces where it can;
        /// with breakLongWords a word longer than a line is cut.
        /// </summary>
        public static string WrapText(string text, int width, bool breakLongWords)
        {
            if (IsNOE(text) || width <= 0) { return text; }
            var lines = new List<string>();
            foreach (string para in text.Replace("\r\n", "\n").Split('\n'))
            {
                var line = new StringBuilder();
                foreach (string w in para.Split(' '))
                {
                    string word = w;
                    while (breakLongWords && word.Length > width)
                    {
                        if (line.Length > 0) { lines.Add(line.ToString()); line.Clear(); }
                        lines.Add(word.Substring(0, width));
                        word = word.Substring(width);
                    }
                    if (line.Length > 0 && line.Length + 1 + word.Length > width) { lines.Add(line.ToString()); line.Clear(); }
                    if (line.Length > 0) { line.Append(' '); }
                    line.Append(word);
                }
                lines.Add(line.ToString());
            }
            return string.Join("\n", lines);
        }

        public static string Base64Decode(string base64)
        {
            if (base64 == null) { return null; }
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// The parsed value, or null when the text is null/empty or does not parse.
        /// </summary>
        public static T? TryParseNullAs<T>(this string value, TryParseHandler<T> tryParse) where T : struct
        {
            if (IsNOE(value)) { return null; }
            return tryParse(value, out T result) ? result : (T?)null;
        }

        /// <summary>
        /// Decimal with '.' as the separator (invariant culture), or null.
        /// </summary>
        public static decimal? TryParseNullAsInvariantDecimal(this string value)
        {
            if (IsNOE(value)) { return null; }
            return decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : (decimal?)null;
        }

        /// <summary>
        /// The integer in the text (e.g. a file name "3" or "3.bin") minus one, or null.
        /// </summary>
        public static int? ToInt32minus1(this string value)
        {
            if (IsNOE(value)) { return null; }
            string name = System.IO.Path.GetFileNameWithoutExtension(value);
            return int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i - 1 : (int?)null;
        }

        /// <summary>
        /// The integer in the text (e.g. a file name "3" or "3.bin"), or null.
        /// </summary>
        public static int? ToInt(this string value)
        {
            if (IsNOE(value)) { return null; }
            string name = System.IO.Path.GetFileNameWithoutExtension(value);
            return int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int?)null;
        }
    }
}
