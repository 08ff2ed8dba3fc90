/*
 * Converts objects to and from JSON text with Newtonsoft.Json and turns failures into null or
 * default results instead of exceptions. Reading goes through DeserializeFromJson, which
 * DeserializeSingleOrList calls for either shape; writing goes through SerializeToJson, which the
 * two shorthand serializers call with fixed settings. Exceptions there are passed to the Ex trace
 * call without a popup, while JsonPrettify and IsValidJSONv1 swallow parse errors silently.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using StandardPure;

namespace StandardUtilities
{
    /// <summary>
    /// JSON through Newtonsoft.Json. Reading failures are traced and give default(T).
    /// </summary>
    public static class JsonV1Helper
    {
        /// <summary>
        /// A DateTime written and read with a fixed format, e.g.
        /// [JsonConverter(typeof(JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ssZ")].
        /// </summary>
        public class DateTimeFormatConverter : IsoDateTimeConverter
        {
            public DateTimeFormatConverter(string format)
            {
                // The base converter uses this format both when writing and when parsing dates.
                DateTimeFormat = format;
            }
        }

        /// <summary>
        /// With decompressStringGZipInBase64 the text is first unpacked from Base64 gzip.
        /// </summary>
        public static T DeserializeFromJson<T>(this string json, bool decompressStringGZipInBase64 = false)
        {
            try
            {
                // Empty input gives default(T) without calling the parser.
                if (json.IsNOE()) { return default(T); }
                // Unpacking comes before parsing, so the parser only sees the unpacked text.
                if (decompressStringGZipInBase64) { json = json.TryDecompressStringGZipInBase64(); }
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                // Errors are traced with no popup, and the caller only sees default(T).
                ex.Ex(type: typeof(JsonV1Helper), showPopup: false);
                return default(T);
            }
        }

        /// <summary>
        /// Reads one object or an array of them; always a list, or null.
        /// </summary>
        public static List<T> DeserializeSingleOrList<T>(string json)
        {
            if (json.IsNOE()) { return null; }
            // The shape is chosen by the first non-blank character: "  [{...}]" is read as
            // List<T>, while "{...}" is wrapped in a one-item list. A failed array read gives
            // null, but a failed single read gives a list holding one default(T).
            return json.TrimStart().StartsWith("[")
                ? DeserializeFromJson<List<T>>(json)
                : new List<T> { DeserializeFromJson<T>(json) };
        }

        /// <summary>
        /// alsoDecode writes \uXXXX escapes of the output back as the characters.
        /// </summary>
        public static string SerializeToJson(this object obj, Formatting formatting = Formatting.None,
            PreserveReferencesHandling preserveReferences = PreserveReferencesHandling.None,
            NullValueHandling nullValueHandling = NullValueHandling.Include, bool alsoDecode = false)
        {
            try
            {
                // With ReferenceLoopHandling.Ignore, a property that leads back to an object
                // already being written is skipped instead of throwing.
                var settings = new JsonSerializerSettings
                {
                    Formatting = formatting,
                    PreserveReferencesHandling = preserveReferences,
                    NullValueHandling = nullValueHandling,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                };
                string json = JsonConvert.SerializeObject(obj, settings);
                if (alsoDecode)
                {
                    json = Regex.Replace(json, @"\\u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
                }
                return json;
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(JsonV1Helper), showPopup: false);
                return null;
            }
        }

        public static string SerializeToJsonNone(this object obj, NullValueHandling nullValueHandling = NullValueHandling.Include, bool alsoDecode = false)
        {
            // Same as SerializeToJson, but with compact output and no reference ids.
            return SerializeToJson(obj, Formatting.None, PreserveReferencesHandling.None, nullValueHandling, alsoDecode);
        }

        public static string SerializeToJsonPretty(this object obj)
        {
            return SerializeToJson(obj, Formatting.Indented);
        }

        /// <summary>
        /// The JSON indented; the text as it is when it is not JSON.
        /// </summary>
        public static string JsonPrettify(string json, bool decompressStringGZipInBase64 = false)
        {
            if (json.IsNOE()) { return json; }
            if (decompressStringGZipInBase64) { json = json.TryDecompressStringGZipInBase64(); }
            try
            {
                // JToken.Parse accepts any JSON value, so objects, arrays and plain values are all
                // re-indented.
                return JToken.Parse(json).ToString(Formatting.Indented);
            }
            catch
            {
                // Text that does not parse is returned as given, after any unpacking above.
                return json;
            }
        }

        public static bool IsValidJSONv1(string json)
        {
            if (json.IsNOE()) { return false; }
            try
            {
                // The parsed token is thrown away; only whether parsing throws matters. A bare
                // value such as 42 also counts as valid.
                JToken.Parse(json);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
