using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Control de un filtro de report (<see cref="ReportFilters"/>): muestra el tipo y los valores que tiene.
/// Los filtros de fechas y EOD tienen sus propios controles (<see cref="FilterCalendarsCustom"/>, <see cref="FilterEODRange"/>).
/// </summary>
public class FilterUserControl : UserControl
{
    protected readonly Label lCaption = new() { Dock = DockStyle.Top, AutoSize = true };
    protected readonly Label lValue = new() { Dock = DockStyle.Top, AutoSize = true };
    private List<ReportFilterValues> values = [];

    public FilterUserControl()
    {
        Height = 60;
        Controls.Add(lValue);
        Controls.Add(lCaption);
    }

    /// <summary>Filtro del report que muestra este control (null si el control está solo, en un panel)</summary>
    public ReportFilters? Filter { get; set; }

    /// <summary>Tipo del filtro que dan los valores</summary>
    public virtual ReportFilterType FilterType
    {
        get => Filter?.typeEnum ?? filterType;
        set { filterType = value; lCaption.Text = value.ToString().Replace('_', ' '); }
    }
    private ReportFilterType filterType;

    /// <summary>Tipos de los que este control acepta los valores</summary>
    public virtual IList<ReportFilterType> AvailableFilterTypes => [FilterType];

    /// <summary>Si sus valores se comparten con los filtros del mismo tipo de los otros reports</summary>
    public bool SharableFilter { get; set; }

    public virtual List<ReportFilterValues> GetValues() => values.ToList();

    /// <summary>Pone los valores de un filtro de tipo <paramref name="fromType"/>; false si este control no lo acepta</summary>
    public virtual bool SetValues(List<ReportFilterValues>? newValues, ReportFilterType fromType)
    {
        if (!AvailableFilterTypes.Contains(fromType)) return false;
        values = newValues?.ToList() ?? [];
        lValue.Text = string.Join(", ", values.Select(v => v?.DescrShort));
        return true;
    }

    public virtual bool ValidateFields() => true;

    public virtual void ClearValue() => SetValues(null, FilterType);
}
