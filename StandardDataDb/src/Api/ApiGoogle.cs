/*
 * Reports whether Google use is switched on in AppSetts and a Google API key is set.
 */
using StandardDataDb.Entities;
using StandardPure;

namespace StandardDataDb.Api
{
    public static class ApiGoogle
    {
        public static bool IsEnabledAndConfigured => AppSetts.GoogleEnabled && AppSetts.GoogleApiKey.IsNotNOE();
    }
}
