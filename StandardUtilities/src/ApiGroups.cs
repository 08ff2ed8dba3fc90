/*
 * Names the API groups, each with a fixed, spaced-out integer value from 100 to 50000.
 */
namespace StandardUtilities
{
    public enum ApiGroups
    {
        Hello = 100,

        Trace = 4000,

        Redundancy = 7000,

        AutoUpdate = 7200,

        Support = 9000,

        OnlineOrder = 10000,
        MobileReports = 15000,
        POS = 50000,
    }
}
