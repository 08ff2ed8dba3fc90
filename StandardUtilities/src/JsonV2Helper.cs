/*
 * Thin wrappers over System.Text.Json: writing uses the value's runtime type, and reading skips
 * empty input.
 */
using System;
using System.Text.Json;
using StandardPure;

namespace StandardUtilities
{
    /// <summary>
    /// JSON through System.Text.Json. Reading failures are traced and give default(T).
    /// </summary>
    public static class JsonV2Helper
    {
        public static string SerializeToJsonNone(object obj)
        {
            // Using the runtime type means members of derived classes are written; a null obj
            // falls back to typeof(object) and yields "null".
            return JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object), new JsonSerializerOptions { WriteIndented = false });
        }

        public static T DeserializeFromJson<T>(string json)
        {
            try
            {
                // This check returns early because Deserialize throws on empty input.
                if (json.IsNOE()) { return default(T); }
                return JsonSerializer.Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(JsonV2Helper), showPopup: false);
                return default(T);
            }
        }
    }
}
