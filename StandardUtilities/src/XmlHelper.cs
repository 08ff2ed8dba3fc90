/*
 * Turns an object of type T into XmlSerializer text and back, with an optional GZip-plus-Base64
 * step on the string. Failures are logged and give null or default(T) instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using StandardPure;

namespace StandardUtilities
{
    public static class XmlHelper
    {
        public static T DeserializeFromXml<T>(string data, bool decompressStringGZipInBase64 = false)
        {
            try
            {
                // Null or empty input gives default(T) without parsing.
                if (data.IsNOE()) { return default(T); }

                // Decompression runs before parsing, so compressed input must be flagged or
                // LoadXml fails and default(T) is returned.
                if (decompressStringGZipInBase64) { data = data.TryDecompressStringGZipInBase64(); }

                // A null XmlResolver keeps LoadXml from fetching external resources;
                // PreserveWhitespace keeps whitespace-only text nodes as written.
                var xmlDoc = new XmlDocument() { PreserveWhitespace = true, XmlResolver = null };
                xmlDoc.LoadXml(data);

                if (xmlDoc.DocumentElement == null) { return default(T); }

                var xmlReader = new XmlNodeReader(xmlDoc.DocumentElement);
                var xmlSerializer = new XmlSerializer(typeof(T));
                // A root element that does not match T makes Deserialize throw, which the catch
                // turns into default(T).
                return (T)xmlSerializer.Deserialize(xmlReader);
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(XmlHelper));
                return default(T);
            }
        }


        public static string SerializeToXml<T>(T obj, bool compressStringGZipInBase64 = false)
        {
            try
            {
                // For value types this is never true, so they are always serialized.
                if (obj == null) { return null; }
                var xmlSerializer = new XmlSerializer(typeof(T));
                var builder = new StringBuilder();
                using (var writer = new StringWriter(builder))
                {
                    xmlSerializer.Serialize(writer, obj);
                }
                // Writing through a StringWriter makes the XML declaration say utf-16; the
                // compressed form wraps that same text.
                return compressStringGZipInBase64 ? builder.ToString().TryCompressStringGZipInBase64() : builder.ToString();
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(XmlHelper));
                return null;
            }
        }
    }
}
