using System;
using System.IO;
using System.Linq;

namespace StandardUtilities
{
    /// <summary>
    /// Copies streams to files and bytes.
    /// </summary>
    public static class StreamHelper
    {
        /// <summary>
        /// Writes the whole stream into the file (created or overwritten).
        /// </summary>
        public static void StreamToFile(Stream stream, string filePath)
        {
            using (var file = File.Create(filePath))
            {
                stream.CopyTo(file);
            }
        }

        public static void StreamToFileWithBuffer(Stream stream, string filePath, int bufferSize)
        {
            using (var file = File.Create(filePath))
            {
                stream.CopyTo(file, bufferSize);
            }
        }

        /// <summary>
        /// Reads the stream to its end.
        /// </summary>
        public static byte[] ReadFully(this Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The arrays one after the other in one array (null arrays are skipped).
        /// </summary>
        public static byte[] CombineByteArrays(this byte[][] arrays)
        {
            if (arrays == null) { return null; }
            var result = new byte[arrays.Where(a => a != null).Sum(a => a.Length)];
            int offset = 0;
            foreach (var a in arrays.Where(a => a != null))
            {
                Buffer.BlockCopy(a, 0, result, offset, a.Length);
                offset += a.Length;
            }
            return result;
        }
    }
}
