/*
 * A date filter with From and To pickers that, whatever type it shows, always returns one
 * Date_Range value from the start of the From day to the last tick of the To day. SetValues fills
 * the pickers from the first value's dates, or from its EODs' start and end times, and
 * ValidateFields refuses a From after To.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Filtro de fechas: desde / hasta. <see cref="AllowDate"/>, <see cref="AllowEOD"/> y <see cref="AllowClockin"/> dicen qué tipos acepta.
/// </summary>
public class FilterCalendarsCustom : FilterUserControl
{
    protected readonly DateTimePicker dtFrom = new() { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
    protected readonly DateTimePicker dtTo = new() { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };

    public FilterCalendarsCustom()
    {
        Height = 80;
        Controls.Add(dtTo);
        Controls.Add(dtFrom);
        // Docked controls are laid out from the end of the collection, so the caption goes last to
        // stay above the pickers, and dtFrom, added after dtTo, sits above it.
        Controls.SetChildIndex(lCaption, Controls.Count - 1);
        lValue.Visible = false;
        FilterType = ReportFilterType.Date_Range;
        ClearValue();
    }

    public bool AllowDate { get; set; } = true;
    public bool AllowEOD { get; set; }
    public bool AllowClockin { get; set; }

    public override IList<ReportFilterType> AvailableFilterTypes
    {
        get
        {
            var l = new List<ReportFilterType>();
            if (AllowDate) l.AddRange([ReportFilterType.Date_Range, ReportFilterType.Date_Year, ReportFilterType.Date_Month, ReportFilterType.Date_Day, ReportFilterType.Date_Day_Current, ReportFilterType.Date_Custom]);
            if (AllowEOD) l.AddRange([ReportFilterType.EOD, ReportFilterType.EOD_Current, ReportFilterType.EOD_Range]);
            if (AllowClockin) l.Add(ReportFilterType.Clockin_No);
            // The shown type is always accepted, even with every Allow flag off.
            if (!l.Contains(FilterType)) l.Add(FilterType);
            return l;
        }
    }

    public override List<ReportFilterValues> GetValues()
        => [new ReportFilterValues(ReportFilterType.Date_Range, dtFrom.Value.Date, dtTo.Value.Date.AddDays(1).AddTicks(-1))];

    public override bool SetValues(List<ReportFilterValues>? newValues, ReportFilterType fromType)
    {
        if (!AvailableFilterTypes.Contains(fromType)) return false;
        var v = newValues?.FirstOrDefault();
        DateTime? from = v?.FromDate ?? v?.FromEod?.startedLocal;
        DateTime? to = v?.ToDate ?? v?.ToEod?.endedLocal;
        dtFrom.Value = from ?? DateTime.Today;
        // With no values both pickers show today; with only a start, To equals From.
        dtTo.Value = to ?? from ?? DateTime.Today;
        return true;
    }

    public override bool ValidateFields()
    {
        if (dtFrom.Value.Date <= dtTo.Value.Date) return true;
        MessageBox.Show("The from date is after the to date", "Dates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
    }

    public override void ClearValue()
    {
        dtFrom.Value = DateTime.Today;
        dtTo.Value = DateTime.Today;
    }
}
