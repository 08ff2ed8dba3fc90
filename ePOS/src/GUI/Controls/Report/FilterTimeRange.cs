/*
 * Turns the inherited pickers into checkable time pickers, where an unchecked bound leaves that
 * side open; values keep the control's own type rather than Date_Range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Filtro de horas (Time_Range): desde / hasta, cada una solo si está marcada; el rango puede pasar la medianoche.
/// </summary>
public class FilterTimeRange : FilterCalendarsCustom
{
    public FilterTimeRange()
    {
        foreach (var dt in new[] { dtFrom, dtTo })
        {
            dt.Format = DateTimePickerFormat.Time;
            // The checkbox is what lets each bound be left out.
            dt.ShowUpDown = dt.ShowCheckBox = true;
        }
        FilterType = ReportFilterType.Time_Range;
        ClearValue();
    }

    public override IList<ReportFilterType> AvailableFilterTypes => [ReportFilterType.Time_Range, ReportFilterType.Time_Range_Multiple];

    /// <summary>
    /// Unchecked bounds are passed as null, and with neither checked the list is empty.
    /// </summary>
    public override List<ReportFilterValues> GetValues() => dtFrom.Checked || dtTo.Checked
        ? [new ReportFilterValues(FilterType, dtFrom.Checked ? dtFrom.Value : null, dtTo.Checked ? dtTo.Value : null)] : [];

    public override bool SetValues(List<ReportFilterValues>? newValues, ReportFilterType fromType)
    {
        if (!AvailableFilterTypes.Contains(fromType)) return false;
        var v = newValues?.FirstOrDefault();
        dtFrom.Value = v?.FromTime ?? DateTime.Today;
        dtTo.Value = v?.ToTime ?? DateTime.Today;
        // Checked is set after Value, so a bound missing from the value ends unchecked with today
        // as its hidden time.
        dtFrom.Checked = v?.FromTime != null;
        dtTo.Checked = v?.ToTime != null;
        return true;
    }

    public override bool ValidateFields() => true;

    /// <summary>
    /// Clearing unchecks both bounds.
    /// </summary>
    public override void ClearValue() => SetValues(null, FilterType);
}
