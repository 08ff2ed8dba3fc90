namespace StandardDataDb.Api
{
    /// <summary>
    /// The PayFast (OneScan) card payment client.
    /// </summary>
    public static class ApiOneScan
    {
        /// <summary>
        /// No PayFast client or setting is in the program, so it is never enabled and configured.
        /// </summary>
        public static bool IsEnabledAndConfigured => false;
    }
}
