/*
 * Encrypts UTF-8 text with AES-256 in CBC mode and PKCS7 padding and returns Base64, and reverses
 * it. The key comes from a fixed string and the IV from the first 16 characters of the vector, so
 * a round trip needs the same vector. Any failure is logged and returns null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using StandardPure;

namespace StandardUtilities
{
    public static class ZapperHelper
    {
        public static string EncryptString(string data, string vector)
        {
            try
            {
                // Null or empty data or vector gives null, not an empty string.
                if (data.IsNOE() || vector.IsNOE()) { return null; }

                var stream = (byte[])null;
                // With KeySize 256 the Key setter needs exactly 32 bytes, so this string's UTF-8
                // length must stay 32 or the setter throws and null is returned.
                var key = Encoding.UTF8.GetBytes("ZAPPER_AES_KEY_32_BYTES_REPLACE!");

                using (var myRijndael = Aes.Create())
                {
                    myRijndael.BlockSize = 128;
                    myRijndael.KeySize = 256;
                    myRijndael.Padding = PaddingMode.PKCS7;
                    myRijndael.Mode = CipherMode.CBC;
                    myRijndael.Key = key;
                    // Characters past the sixteenth are ignored, so vectors that share the first
                    // 16 encrypt alike. Fewer than 16 characters makes Substring throw, and
                    // non-ASCII characters give more than 16 bytes, which the IV setter rejects;
                    // both return null.
                    myRijndael.IV = Encoding.UTF8.GetBytes(vector.Substring(0, 16));

                    var text = Encoding.UTF8.GetBytes(data);
                    var encryptor = myRijndael.CreateEncryptor();
                    using (var destination = new MemoryStream())
                    {
                        using (var stream1 = new CryptoStream(destination, encryptor, CryptoStreamMode.Write))
                        {
                            stream1.Write(text, 0, text.Length);
                            // Writes the padded final block before the bytes are read; PKCS7
                            // always pads, so 5 input bytes give 16 output bytes and 16 give 32.
                            stream1.FlushFinalBlock();
                            stream = destination.ToArray();
                        }
                    }
                }

                return Convert.ToBase64String(stream);
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(ZapperHelper));
                return null;
            }
        }

        public static string DecryptString(string data, string vector)
        {
            try
            {
                if (data.IsNOE() || vector.IsNOE()) { return null; }

                var result = (byte[])null;
                var key = Encoding.UTF8.GetBytes("ZAPPER_AES_KEY_32_BYTES_REPLACE!");

                using (var myRijndael = Aes.Create())
                {
                    myRijndael.BlockSize = 128;
                    myRijndael.KeySize = 256;
                    myRijndael.Padding = PaddingMode.PKCS7;
                    myRijndael.Mode = CipherMode.CBC;
                    myRijndael.Key = key;
                    myRijndael.IV = Encoding.UTF8.GetBytes(vector.Substring(0, 16));

                    // Input that is not valid Base64 throws here and returns null.
                    var text = Convert.FromBase64String(data);
                    // The decryptor is run through a write-mode stream, so the plaintext collects
                    // in destination.
                    var encryptor = myRijndael.CreateDecryptor();
                    using (var destination = new MemoryStream())
                    {
                        using (var stream1 = new CryptoStream(destination, encryptor, CryptoStreamMode.Write))
                        {
                            stream1.Write(text, 0, text.Length);
                            // A wrong key or corrupted data usually fails the padding check here
                            // and returns null; a wrong IV with the right key only garbles the
                            // first 16 bytes and does not fail.
                            stream1.FlushFinalBlock();
                            result = destination.ToArray();
                        }
                    }
                }

                return Encoding.UTF8.GetString(result);
            }
            catch (Exception ex)
            {
                ex.Ex(type: typeof(ZapperHelper));
                return null;
            }
        }
    }
}
