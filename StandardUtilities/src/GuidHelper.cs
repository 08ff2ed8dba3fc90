namespace StandardUtilities {
	using System;

	public static class GuidHelper {
		/// <summary>
		/// Convert int to Guid. Use 0 => Empty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static Guid IntToGuid(int value) {
			// The four int bytes fill the start of the Guid and the other twelve stay zero, so 0
			// gives Guid.Empty and each int maps to its own Guid.
			byte[] bytes = new byte[16];
			BitConverter.GetBytes(value).CopyTo(bytes, 0);
			return new Guid(bytes);
		}

		/// <summary>
		/// Possible Saving of 364 - 22 = 342 bytes each record
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static string ToShortString(this Guid guid) {
			// 16 bytes encode to 24 base64 characters, ending in "==". Cutting to 22 drops that
			// padding. Swapping / and + makes the text safe in URLs and file names.
			return Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, 22);
		}

		/// <summary>
		/// Convert to Guid or Empty if invalid
		/// </summary>
		/// <param name="shortGuid"></param>
		/// <returns></returns>
		public static Guid ParseShortString(string shortGuid) {
			try {
				// This reverses ToShortString. The padding is put back so the string decodes to 16
				// bytes.
				shortGuid = shortGuid.Replace("_", "/");
				shortGuid = shortGuid.Replace("-", "+");
				// Null input, bad characters or a wrong length all fall to the catch and give
				// Guid.Empty.
				return new Guid(Convert.FromBase64String(shortGuid + "=="));
			}
			catch (Exception) {
				return Guid.Empty;
			}
		}

	}
}
