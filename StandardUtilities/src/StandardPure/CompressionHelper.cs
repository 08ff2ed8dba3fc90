using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace StandardPure
{
    /// <summary>
    /// GZip of bytes, and of UTF-8 text carried as Base64.
    /// </summary>
    public static class CompressionHelper
    {
        public static byte[] CompressBytesGZip(this byte[] data)
        {
            if (data == null) { return null; }
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] DecompressBytesGZip(this byte[] data)
        {
            if (data == null) { return null; }
            using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// The text gzipped and Base64-encoded; the text itself when that fails.
        /// </summary>
        public static string TryCompressStringGZipInBase64(this string text)
        {
            if (text == null) { return null; }
            try
            {
                return Convert.ToBase64String(CompressBytesGZip(Encoding.UTF8.GetBytes(text)));
            }
            catch
            {
                return text;
            }
        }

        /// <summary>
        /// The text back from Base64 gzip; the input itself when it is not such a text.
        /// </summary>
        public static string TryDecompressStringGZipInBase64(this string text)
        {
            if (string.IsNullOrEmpty(text)) { return text; }
            try
            {
                return Encoding.UTF8.GetString(DecompressBytesGZip(Convert.FromBase64String(text)));
            }
            catch
            {
                return text;
            }
        }
    }
}
