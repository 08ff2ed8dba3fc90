using System.Collections.Generic;
using System.Linq;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Filtro de un rango de EODs (desde EOD / hasta EOD); los valores se ponen con <see cref="FilterUserControl.SetValues"/>.
/// </summary>
public class FilterEODRange : FilterUserControl
{
    public FilterEODRange()
    {
        FilterType = ReportFilterType.EOD_Range;
    }

    public override IList<ReportFilterType> AvailableFilterTypes => [ReportFilterType.EOD, ReportFilterType.EOD_Current, ReportFilterType.EOD_Range];

    public override bool ValidateFields() => GetValues().Any(v => v?.FromEod != null);
}
