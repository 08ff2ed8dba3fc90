/*
 * Converts work-period entities to and from their API shape, turning the nullable date and hour
 * fields into "yyyy-MM-dd" and "HH:mm" strings and back. MapPeriod reads an entity into the DTO;
 * ApplyPeriodEditable writes the DTO's editable fields onto an entity using the parsing helpers.
 * Strings that do not parse become null rather than raising an error.
 */
using JalsaLix.ApiContracts;
using Newtonsoft.Json;
using NHibernate.Criterion;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Globalization;
using System.ServiceModel.Web;

namespace ePOS.Api
{
    partial class ApiPosServer
    {
        /// <summary>
        /// Transport form of the period date fields: "yyyy-MM-dd" (date) and
        /// "HH:mm" (time) strings.
        /// </summary>
        static string PeriodDateToString(DateTime? d)
        {
            return d.HasValue ? d.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null;
        }

        static string PeriodTimeToString(DateTime? d)
        {
            // Only hour and minute are sent; the date part of the stored value is dropped.
            return d.HasValue ? d.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : null;
        }

        static DateTime? PeriodStringToDate(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            // Surrounding spaces are trimmed and the time is cut off, so " 2024-03-05 " gives
            // midnight of that day; any other format gives null.
            return DateTime.TryParseExact(s.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)
                ? (DateTime?)dt.Date
                : null;
        }

        static DateTime? PeriodStringToTime(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            // Both padded and unpadded hours are accepted ("09:05" or "9:05"), and the time is
            // attached to today's date from ClockHelper.Clock, so only the time of day is
            // meaningful.
            return DateTime.TryParseExact(s.Trim(), new[] { "HH:mm", "H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)
                ? (DateTime?)(ClockHelper.Clock.Date + dt.TimeOfDay)
                : null;
        }

        private static Period_Api MapPeriod(Periods p)
        {
            return new Period_Api
            {
                period_id = ((RawBaseEntity)(object)p).GetId(),
                period_name = ((RawBaseEntity)(object)p).name,
                period_is_active = p.isactive,
                period_date_from = PeriodDateToString(p.datefrom),
                period_date_to = PeriodDateToString(p.dateto),
                period_mon = p.day1,
                period_tue = p.day2,
                period_wed = p.day3,
                period_thu = p.day4,
                period_fri = p.day5,
                period_sat = p.day6,
                period_sun = p.day0,
                period_time_from = PeriodTimeToString(p.hourfrom),
                period_time_to = PeriodTimeToString(p.hourto),
                period_display_weight = ((RawBaseEntity)(object)p).displayweight
            };
        }

        /// <summary>Applies the editable (non-technical) fields of a period dto onto an entity.</summary>
        private static void ApplyPeriodEditable(Periods ent, Period_Api request)
        {
            ((RawBaseEntity)(object)ent).name = request.period_name;
            ent.isactive = request.period_is_active;
            // An unparsable date is stored as null, silently clearing the field.
            ent.datefrom = PeriodStringToDate(request.period_date_from);
            ent.dateto = PeriodStringToDate(request.period_date_to);
            ent.day1 = request.period_mon;
            ent.day2 = request.period_tue;
            ent.day3 = request.period_wed;
            ent.day4 = request.period_thu;
            ent.day5 = request.period_fri;
            ent.day6 = request.period_sat;
            ent.day0 = request.period_sun;
            // Hours are stored as today's date plus the parsed time, so two saves on different
            // days store different dates for the same hour.
            ent.hourfrom = PeriodStringToTime(request.period_time_from);
            ent.hourto = PeriodStringToTime(request.period_time_to);
        }
    }
}
