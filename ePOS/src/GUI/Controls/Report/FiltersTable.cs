using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Tabla de controles <see cref="FilterUserControl"/>, uno por cada <see cref="ReportFilters"/> activo de un <see cref="Reports"/>, en el orden de displayweight.
/// En modo edición un clic elige el <see cref="CurrentFilter"/>.
/// </summary>
public class FiltersTable : FlowLayoutPanel
{
    private readonly bool editMode;
    private readonly List<FilterUserControl> filterCtrls = [];
    private FilterUserControl? currentCtrl;
    private readonly CheckBox cbShared = new() { Text = "Share filters with the other reports", AutoSize = true, Checked = true };

    public event EventHandler? CurrentFilterChanged;

    public FiltersTable(Reports report, bool editMode)
    {
        this.editMode = editMode;
        AutoScroll = true;
        FlowDirection = FlowDirection.TopDown;
        WrapContents = false;
        BackColor = Color.White;
        Reload(report, null);
    }

    /// <summary>Si los filtros compartidos de esta tabla se copian a / desde las de los otros reports</summary>
    public bool IsSharedFilterChecked => cbShared.Checked;

    public ReportFilters? CurrentFilter => currentCtrl?.Filter;

    public ReportFilters? NextFilter => currentCtrl == null ? null : filterCtrls.ElementAtOrDefault(filterCtrls.IndexOf(currentCtrl) + 1)?.Filter;

    public ReportFilters? PrevFilter => currentCtrl == null ? null : filterCtrls.ElementAtOrDefault(filterCtrls.IndexOf(currentCtrl) - 1)?.Filter;

    /// <summary>Los controles de los filtros; solo los compartidos si <paramref name="onlySharable"/></summary>
    public IEnumerable<FilterUserControl> GetFilterUserControls(bool onlySharable)
        => filterCtrls.Where(c => !onlySharable || c.SharableFilter).ToList();

    /// <summary>Recrea los controles de los filtros de <paramref name="report"/> y elige <paramref name="selected"/> (ninguno si null)</summary>
    public void Reload(Reports report, ReportFilters? selected)
    {
        SuspendLayout();
        try
        {
            foreach (var c in filterCtrls) c.Dispose();
            filterCtrls.Clear();
            Controls.Clear();
            Controls.Add(cbShared);
            currentCtrl = null;
            var filters = report?.reportfilters?.Where(f => f != null && f.isactive).OrderBy(f => f.displayweight).ToList() ?? [];
            foreach (var f in filters)
            {
                FilterUserControl ctrl = f.IsTypeEod ? new FilterEODRange()
                    : f.IsTypeDate ? new FilterCalendarsCustom() : f.IsTypeTimeRange ? new FilterTimeRange() : new FilterUserControl();
                ctrl.Filter = f;
                ctrl.FilterType = f.typeEnum;
                ctrl.SharableFilter = true;
                ctrl.Width = 300;
                ctrl.SetValues(f.FilterValues, f.typeEnum);
                if (editMode)
                {
                    ctrl.Click += (_, _) => Select(ctrl);
                    foreach (Control child in ctrl.Controls) child.Click += (_, _) => Select(ctrl);
                }
                filterCtrls.Add(ctrl);
                Controls.Add(ctrl);
                if (selected != null && f.id == selected.id) Select(ctrl);
            }
        }
        finally
        {
            ResumeLayout();
        }
        if (selected == null) CurrentFilterChanged?.Invoke(this, EventArgs.Empty);
    }

    private void Select(FilterUserControl ctrl)
    {
        if (currentCtrl != null) currentCtrl.BackColor = Color.Transparent;
        currentCtrl = ctrl;
        ctrl.BackColor = SystemColors.Highlight;
        CurrentFilterChanged?.Invoke(this, EventArgs.Empty);
    }
}
