/*
 * Builds NHibernate QueryOver filters for receipts and cashup logs from the report's selected
 * end-of-day, clock-in, cashup, date range, time-of-day window and list selections, then counts
 * the matching rows. GetDataTotalCount opens a transaction through DbScope, hands a fresh query of
 * each entity to its builder and adds the two row counts. Both builders change and return the
 * query they are given, in the same order: alias join, entity filters, date bounds, time window,
 * then the revenue-center, cash-register and user lists. Receipts also filter on price levels and
 * opening users, while cashup logs first restrict their type.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Microsoft.Reporting.WinForms;
using NHibernate;
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Entities;
using Entities = StandardDataDb.Entities;
using StandardPure;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {


        /// <summary>
        /// Adds restrictions to cri and returns that same object; isess is not read, and a null or
        /// unset argument simply skips its filter.
        /// </summary>
        private IQueryOver<Entities.Receipts, Entities.Receipts> PrepareCriteria(NHibernate.ISession isess, IQueryOver<Entities.Receipts, Entities.Receipts> cri, Entities.Eods eod, Entities.Clockins clockin, Entities.Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {

            var As_clockin = default(Entities.Clockins);
            // JoinAlias defaults to an inner join, so receipts with no clock-in never match, even
            // when no clock-in filter is set.
            cri.JoinAlias(r => r.clockin, () => As_clockin);


            // The end-of-day match goes through the receipt's clock-in, not a column on the
            // receipt itself.
            if (eod != null)
                cri.Where(r => As_clockin.eod == eod);

            if (clockin != null)
                cri.Where(r => r.clockin == clockin);

            if (cashup != null)
                cri.Where(r => r.cashup == cashup);


            // The date range is inclusive at the start and exclusive at the end, with both bounds
            // converted to UTC and passed through DateHelper before comparison.
            if(fromDate.HasValue)
                cri.Where(r => r.finalized >= DateHelper.ValidateSqlMin(fromDate.Value.ToUniversalTime()));
            if (toDate.HasValue)
                cri.Where(r => r.finalized < DateHelper.ValidateSqlMax(toDate.Value.ToUniversalTime()));


            var fromTimeUTC = DateHelper.ToUniversalTime(fromTime);
            var toTimeUTC = DateHelper.ToUniversalTime(toTime);

            // A window that crosses midnight is one OR of two halves. For 22:00 to 02:00, a
            // receipt at 23:15 passes the first half (hour 23 > 22), one at 01:30 passes the
            // second (1 < 2), and 12:00 fails both. Only hours and minutes are compared.
            if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay)
                cri.Where(r => 
                (r.finalized.Value.Hour > fromTimeUTC.Value.Hour || r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute) ||
                (r.finalized.Value.Hour < toTimeUTC.Value.Hour || r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute));
            else
            {
                // Otherwise the two bounds are separate AND-ed restrictions. For 09:00 to 17:00,
                // 08:59 fails the first and 17:00 fails the second, so the end minute is excluded.
                if(fromTimeUTC.HasValue)
                    cri.Where(r => r.finalized.Value.Hour > fromTimeUTC.Value.Hour || r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute);
                if (toTimeUTC.HasValue)
                    cri.Where(r => r.finalized.Value.Hour < toTimeUTC.Value.Hour || r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute);
            }





            var priceLevels = GetPriceLevels();
            // Each list filter is applied only when IsNOE returns false for the list.
            if (!priceLevels.IsNOE())
                cri.WhereRestrictionOn(r => r.pricelvl).IsIn(priceLevels);

            var As_session = default(Entities.Sessions);
            // The session join is added even when no register filter follows, so receipts without
            // a session are also dropped.
            cri.JoinAlias(l => l.session, () => As_session);
            var revCenters = GetRevCenters();
            if (!revCenters.IsNOE())
                cri.JoinQueryOver<Entities.CashRegisters>(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revCenters);

            var cashRegisters = GetCashRegisters();
            if (!cashRegisters.IsNOE())
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashRegisters);

            var users = this.GetUsers();
            if (!users.IsNOE())
                cri.WhereRestrictionOn(s => As_clockin.user).IsIn(users);

            var openUsers = this.GetOpenUsers();
            if (!openUsers.IsNOE())
            {
                var As_createsession = default(Entities.Sessions);
                cri.JoinAlias(r => r.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUsers);
            }


            return cri;
        }



        /// <summary>
        /// Mirrors PrepareCriteria for cashup logs, using created instead of finalized and the
        /// creating clock-in and session instead of the receipt's; it has no price-level or
        /// open-user filter.
        /// </summary>
        private IQueryOver<Entities.CashupLogs, Entities.CashupLogs> PrepareCriteriaCashupLogs(NHibernate.ISession isess, IQueryOver<Entities.CashupLogs, Entities.CashupLogs> cri, Entities.Eods eod, Entities.Clockins clockin, Entities.Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {


            // Only these three log types are counted.
            cri.Where(l => l.type == 0 || l.type == 10 || l.type == 11);

            var As_createclockin = default(Entities.Clockins);
            cri.JoinAlias(l => l.createclockin, () => As_createclockin);


            if (eod != null)
                cri.Where(l => As_createclockin.eod == eod);

            if (clockin != null)
                cri.Where(l => l.createclockin == clockin);

            if (cashup != null)
                cri.Where(l => l.cashup == cashup);


            if (fromDate.HasValue)
                cri.Where(l => l.created >= DateHelper.ValidateSqlMin(fromDate.Value.ToUniversalTime()));
            if (toDate.HasValue)
                cri.Where(l => l.created < DateHelper.ValidateSqlMax(toDate.Value.ToUniversalTime()));


            var fromTimeUTC = DateHelper.ToUniversalTime(fromTime);
            var toTimeUTC = DateHelper.ToUniversalTime(toTime);

            if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay)
                cri.Where(l =>
                (l.created.Hour > fromTimeUTC.Value.Hour || l.created.Hour == fromTimeUTC.Value.Hour && l.created.Minute >= fromTimeUTC.Value.Minute) ||
                (l.created.Hour < toTimeUTC.Value.Hour || l.created.Hour == toTimeUTC.Value.Hour && l.created.Minute < toTimeUTC.Value.Minute));
            else
            {
                if (fromTimeUTC.HasValue)
                    cri.Where(l => l.created.Hour > fromTimeUTC.Value.Hour || l.created.Hour == fromTimeUTC.Value.Hour && l.created.Minute >= fromTimeUTC.Value.Minute);
                if (toTimeUTC.HasValue)
                    cri.Where(l => l.created.Hour < toTimeUTC.Value.Hour || l.created.Hour == toTimeUTC.Value.Hour && l.created.Minute < toTimeUTC.Value.Minute);
            }





            var As_createsession = default(Entities.Sessions);
            // As with receipts, this join also drops logs with no creating session.
            cri.JoinAlias(l => l.createsession, () => As_createsession);

            var revCenters = GetRevCenters();
            if (!revCenters.IsNOE())
                cri.JoinQueryOver<Entities.CashRegisters>(s => As_createsession.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revCenters);

            var cashRegisters = GetCashRegisters();
            if (!cashRegisters.IsNOE())
                cri.WhereRestrictionOn(s => As_createsession.cashregister).IsIn(cashRegisters);

            var users = this.GetUsers();
            if (!users.IsNOE())
                cri.WhereRestrictionOn(s => As_createclockin.user).IsIn(users);


            return cri;
        }



        /// <summary>
        /// The total is the receipt count plus the cashup-log count, built from the same filter
        /// inputs.
        /// </summary>
        protected override int GetDataTotalCount(Entities.Eods eod, Entities.Clockins clockin, Entities.Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // A failure inside the body yields -1 through exceptionBody rather than an exception,
            // so callers must treat -1 as an error.
            return new DbScope().RunBodyTransaction<int>(dbs => {
                var cri = dbs.QueryOver<Entities.Receipts>(this.QueryTimeoutSeconds);
                var counter = this.PrepareCriteria(dbs.NhSession, cri, eod, clockin, cashup, fromDate, toDate, fromTime, toTime).RowCount();

                var criCLogs = dbs.QueryOver<Entities.CashupLogs>(this.QueryTimeoutSeconds);
                // Both queries share the same filter arguments and transaction, and the result is
                // the sum of the two counts.
                counter += this.PrepareCriteriaCashupLogs(dbs.NhSession, criCLogs, eod, clockin, cashup, fromDate, toDate, fromTime, toTime).RowCount();

                return counter;
            }, typeof(SalesSummaryReport), false, exceptionBody: ex => -1);
        }
    }
}
