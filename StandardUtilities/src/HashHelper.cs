/*
 * Produces random salts and hex digests of text or bytes. Each hash method encodes text as UTF-8,
 * runs the digest, and writes every byte as two uppercase hex digits. Output lengths are therefore
 * fixed: 32 characters for MD5, 64 for SHA-256, 96 for SHA-384 and 128 for SHA-512. A null input
 * returns null instead of throwing.
 */
namespace StandardUtilities {
	using StandardPure;
	using System;
	using System.Security.Cryptography;
	using System.Text;

	public static class HashHelper {
		/// <summary>
		/// size counts random bytes, not characters. The default 16 bytes gives a 24-character
		/// Base64 string ending in "==".
		/// </summary>
		public static string GenerateSalt(int size = 16) {
			using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider()) {
				byte[] data = new byte[size];
				provider.GetBytes(data);
				return Convert.ToBase64String(data);
			}
		}

		public static string MD5Hash(string Data) {
			if (Data == null) return null;
			// UTF-8 gives ASCII text the same bytes as ASCII, and keeps other characters apart.
			// The same applies to the SHA string overloads.
			byte[] dataToEncrypt = System.Text.Encoding.UTF8.GetBytes(Data);
			MD5CryptoServiceProvider cryptMD5 = new MD5CryptoServiceProvider();

			byte[] encryptedData = cryptMD5.ComputeHash(dataToEncrypt);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in encryptedData) {
				// X2 writes two uppercase hex digits per byte, so a byte of 10 becomes "0A".
				// Stored digests therefore only match when they are also uppercase.
				sb.AppendFormat("{0:X2}",b);
			}
			return sb.ToString();

		}

		public static string SHA256Hash(string Data) {
			if (Data == null) return null;
			// Hands off to the byte overload, so hashing a string gives the same result as hashing
			// its UTF-8 bytes.
			return SHA256Hash(System.Text.Encoding.UTF8.GetBytes(Data));
		}

		public static string SHA256Hash(byte[] Data) {
			if (Data == null) return null;
			SHA256 SHA256 = new SHA256Managed();

			byte[] encryptedData = SHA256.ComputeHash(Data);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in encryptedData) {
				sb.AppendFormat("{0:X2}",b);
			}
			return sb.ToString();

		}

		public static string SHA384Hash(string Data) {
			if (Data == null) return null;
			byte[] dataToEncrypt = System.Text.Encoding.UTF8.GetBytes(Data);
			SHA384 SHA384 = new SHA384Managed();

			byte[] encryptedData = SHA384.ComputeHash(dataToEncrypt);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in encryptedData) {
				sb.AppendFormat("{0:X2}",b);
			}
			return sb.ToString();
		}

		public static string SHA512Hash(string Data) {
			if (Data == null) return null;
			byte[] dataToEncrypt = System.Text.Encoding.UTF8.GetBytes(Data);
			SHA512 SHA512 = new SHA512Managed();

			byte[] encryptedData = SHA512.ComputeHash(dataToEncrypt);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in encryptedData) {
				sb.AppendFormat("{0:X2}",b);
			}
			return sb.ToString();
		}
	}
}
