using System;

namespace StandardUtilities
{
    /// <summary>
    /// Measure types of receipt items: "pcs" for items counted, "kg" for weighed (scale) items.
    /// </summary>
    public static class MeasureHelper
    {
        /// <summary>
        /// True when the item is counted (no measure type, or "pcs"), false for a weight or volume.
        /// </summary>
        public static bool IsQty(string measureType)
        {
            return string.IsNullOrEmpty(measureType) || string.Equals(measureType.Trim(), "pcs", StringComparison.OrdinalIgnoreCase);
        }
    }
}
