using System;
using Newtonsoft.Json;

namespace StandardUtilities
{
    /// <summary>
    /// Null-safe reading of RR results: a null RR is a success with no text and no tag.
    /// </summary>
    public static class RRHelper
    {
        public static bool IsOk(this RR rr)
        {
            return rr == null || !rr.IsError;
        }

        public static bool IsNotOk(this RR rr)
        {
            return rr != null && rr.IsError;
        }

        public static bool IsNotOkAndTextNotNOE(this RR rr)
        {
            return IsNotOk(rr) && !string.IsNullOrEmpty(rr.Text);
        }

        public static string GetText(this RR rr)
        {
            return rr?.Text;
        }

        /// <summary>
        /// The text meant for an outside API caller: the text without the leading
        /// "@endpoint@: " marker that the API log puts in front; null when there is none.
        /// </summary>
        public static string GetXApiText(this RR rr)
        {
            string text = rr?.Text;
            if (string.IsNullOrEmpty(text)) { return null; }
            if (text.StartsWith("@"))
            {
                int idx = text.IndexOf("@: ", 1, StringComparison.Ordinal);
                if (idx > 0) { text = text.Substring(idx + 3); }
            }
            return text;
        }

        /// <summary>
        /// "OK" or "ERROR".
        /// </summary>
        public static string GetResultName(this RR rr)
        {
            return IsNotOk(rr) ? "ERROR" : "OK";
        }

        public static string GetResultNameAndText(this RR rr, string separator = ": ")
        {
            string text = GetText(rr);
            return string.IsNullOrEmpty(text) ? GetResultName(rr) : GetResultName(rr) + separator + text;
        }

        public static object GetTag(this RR rr)
        {
            return rr?.Tag;
        }

        public static T GetTagAs<T>(this RR rr) where T : class
        {
            return rr?.Tag as T;
        }

        /// <summary>
        /// The JSON text kept with the result; when there is none, the tag serialized
        /// (indented or not).
        /// </summary>
        public static string GetJSON(this RR rr, bool indented = true)
        {
            if (rr == null) { return null; }
            if (rr.TagJson != null || rr.Tag == null) { return rr.TagJson; }
            return JsonConvert.SerializeObject(rr.Tag, indented ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// True when the result is an error whose text contains the given text.
        /// </summary>
        public static bool IsErrorContains(this RR rr, string text)
        {
            return IsNotOk(rr) && rr.Text != null && text != null && rr.Text.Contains(text);
        }

        /// <summary>
        /// Marks the result as failed with the text (a null RR is left alone).
        /// </summary>
        public static void SetError(RR rr, string text)
        {
            if (rr == null) { return; }
            rr.IsError = true;
            rr.Text = text;
        }

        public static void SetError(RR rr, Exception ex)
        {
            if (rr == null) { return; }
            rr.IsError = true;
            rr.Text = ex?.Message;
            rr.Tag = ex;
        }
    }
}
