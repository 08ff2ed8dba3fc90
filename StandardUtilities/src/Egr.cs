namespace StandardUtilities {
	using StandardPure;
	using System.ComponentModel.Design;
	using System.Linq;

	/// <summary>
	/// This class defines the eagerload contants for eager load
	/// </summary>
	public static class Egr {

		public const string All = "*";
		public const string Single = "@";

		// Used for Eager Load Raw SQL
		public const string Raw_All = "?A";
		public const string Raw_Single = "?S";

		/// <summary>
		/// Check if is eager load
		/// </summary>
		/// <param name="props">The array of selected properties</param>
		/// <param name="propertyLevel">The selected property</param>
		/// <returns></returns>
		public static bool IsEagerProperty(this string[] props, string propertyLevel = Single, string propertyName = null) {
			// A null or empty list never asks for eager loading.
			if (LinqHelper.IsNOE(props)) return false;

			// All
			if (props.Contains(All)) {
				// All can be in Single
				if (propertyLevel == All || propertyLevel == Single) return true;
			}

			// Single
			if (props.Contains(Single)) {
				// Check current level is Single
				if (propertyLevel == Single) return true;
			}

			// Raw All
			if (props.Contains(Raw_All)) {
				// All can be in Single
				if (propertyLevel == Raw_All || propertyLevel == Raw_Single) return true;
			}

			// Raw Single
			if (props.Contains(Raw_Single)) {
				// Check current level is Single
				if (propertyLevel == Raw_Single) return true;
			}

			// Check current property name
			if (StrHelper.IsNotNOE(propertyName) && props.Contains(propertyName)) return true;
			return false;
		}
	}
}
