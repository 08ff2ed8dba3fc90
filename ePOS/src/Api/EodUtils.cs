using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.MobileReports;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>One EOD as the EOD list (GetEods) returns it; times as Unix seconds (UTC).</summary>
        private static Eod_Api MapEod(Eods e) => new Eod_Api
        {
            eod_id = EntityHelper.GetId(e),
            eod_nr = e.nr,
            eod_type = e.type,
            eod_finalized_nr = e.finalizednr,
            eod_started = DateHelper.UtcToUnixTime(e.started),
            eod_ended = DateHelper.UtcToUnixTime(e.ended),
            eod_created_by = e.CreatedUserName,
            eod_closed_by = e.ClosedUserName,
        };

        internal static class EodUtils
        {
            /// <summary>One EOD row of the mobile EOD summary: nr, open/closed status and times (no totals).</summary>
            public static Eods_Api EodMapper(Eods e) => new Eods_Api
            {
                eod_id = EntityHelper.GetId(e),
                eod_nr = e.nr,
                // An EOD with no end time is still running and is reported as open.
                eod_status = e.ended == null ? "open" : "closed",
                eod_started = DateHelper.UtcToUnixTime(e.started),
                eod_ended = DateHelper.UtcToUnixTime(e.ended),
            };
        }
    }
}
