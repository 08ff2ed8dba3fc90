using StandardUtilities;

namespace GUIs.Common.Restaurant
{
    /// <summary>
    /// The restaurant modes that the table buttons tell apart, as the function numbers that a main
    /// panel's CurrentRestaurantMode holds.
    /// </summary>
    public static class RestaurantModes
    {
        /// <summary>
        /// Opening receipts on tables, where the buttons follow the user's function rights.
        /// </summary>
        public const FnNumbers Receipt = FnNumbers.Table_OpenBy_ID;

        /// <summary>
        /// Sharing the floor out to a waiter: only the master user's tables are marked.
        /// </summary>
        public const FnNumbers Split = FnNumbers.Table_LinkUser;
    }
}
