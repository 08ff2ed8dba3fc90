using System.Collections.Generic;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Filtro de EODs: los elegidos con "Choose" o puestos con <see cref="FilterUserControl.SetValues"/> (desde EOD / hasta EOD); vacío no limita el report.
/// </summary>
public class FilterEODRange : FilterUserControl
{
    public FilterEODRange()
    {
        FilterType = ReportFilterType.EOD_Range;
    }

    public override IList<ReportFilterType> AvailableFilterTypes => [ReportFilterType.EOD, ReportFilterType.EOD_Current, ReportFilterType.EOD_Range];
}
