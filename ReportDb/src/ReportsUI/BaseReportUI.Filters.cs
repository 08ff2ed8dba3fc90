/*
 * Three helpers each pass one family of filter types (dates, cash registers or employees) to
 * GetFvCustom and return the list it gives back.
 */
using StandardDataDb.Entities;
using System.Collections.Generic;

namespace ReportDb.ReportsUI
{
    public partial class BaseReportUI
    {
        // FROM/TO DATES (range, year, month, day and custom calendar filters)...
        private List<ReportFilters.ReportFilterValues> GetFvDateRanges()
        {
            // Seven date kinds count as date filters, the current-day and calendar kinds included.
            return GetFvCustom(ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Date_Year, ReportFilters.ReportFilterType.Date_Month,
                ReportFilters.ReportFilterType.Date_Day, ReportFilters.ReportFilterType.Date_Day_Current, ReportFilters.ReportFilterType.Date_Custom, ReportFilters.ReportFilterType.Calendar_Custom);
        }

        // CashRegisters (POS terminals)...
        private List<ReportFilters.ReportFilterValues> GetFvCashRegisters()
        {
            // The single, current and multiple terminal choices make up the register family; the
            // employee family below has the same three choices.
            return GetFvCustom(ReportFilters.ReportFilterType.POS_Terminal, ReportFilters.ReportFilterType.POS_Terminal_Current, ReportFilters.ReportFilterType.POS_Terminal_Multiple);
        }

        // USERS (employees)...
        private List<ReportFilters.ReportFilterValues> GetFvUsers()
        {
            return GetFvCustom(ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.Employee_Current, ReportFilters.ReportFilterType.Employee_Multiple);
        }
    }
}
