using ePOS.GUI.MainPanels;
using GUIs;
using GUIs.Common.All;
using GUIs.Manager;
using GUIs.Raw;
using Krypton.Navigator;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Controlador de pestañas <see cref="KryptonPage"/> Para <see cref="ReportSets"/>:
/// Cada página cuyo <see cref="Control.Tag"/> es un <see cref="ReportSets"/>; contiene un <see cref="ReportSets.reports">report</see> Por botón <see cref="FunctionCheckButton"/>.<br/>
/// Cada página crea controles de <see cref="FilterUserControl">filtros</see> para cada <see cref="Reports.reportFilters"/>.
/// Los controles de filtros se guardan en un diccionario de pestañas, para no borrarlos y que el usuario pueda cambiar de tab sin perder los filtros "in place", es decir, sin cerrar el report.<br/>
/// Este control se usa en <see cref="MainReports"/>
/// </summary>
internal partial class ReportsTab : UserControl
{
    /// <summary>
    /// El contendor de esta tab.
    /// </summary>
    protected MainUserControl OwnerMainPanel = null!;

    public EventHandler<TabMovedEventArgs>? TabMoved;

    /// <summary>
    /// Evento que se dispara cuando se cambia de pestaña o de botón
    /// </summary>
    public EventHandler? TabOrButtonChanged;

    /// <summary>
    /// Último table de filtros, el usado en el tab anterior; para compartir o no los filtros al cambiar de tab
    /// </summary>
    private FiltersTable? LastFiltersTable;
    /// <summary>
    /// Guarda un <see cref="FiltersTable"/>, table de controles <see cref="FilterUserControl"/>, para cada <see cref="ReportFilters"/> que tiene un <see cref="Reports"/>.
    /// </summary>
    private readonly Dictionary<Guid, FiltersTable> FiltersTableDict = [];

    /// <summary>Not initialized, <see cref="Reload"/> first! </summary>
    public ReportsTab()
    {
        InitializeComponent();
        if (!GUIsHelper.IsDesignerMode)
        {
            // If there is no current main panel when this is built, OwnerMainPanel stays null
            // despite the null-forgiving initializer.
            if (GuiVars.CurrentMainPanel != null) OwnerMainPanel = GuiVars.CurrentMainPanel!;
        }
    }

    #region PROPS

    public bool EditMode { get; set; }

    /// <summary>
    /// Para diseño (TabMain) puede haber una tabla vacía
    /// </summary>
    public KryptonNavigator TabControl => tabControl;
    /// <summary>
    /// Puede ser null: Puede que no estén ninguna pestaña
    /// </summary>
    public KryptonPage? CurrentTabPage => (KryptonPage?)tabControl.SelectedPage;

    /// <summary>
    /// Pestaña seleccionada. Puede ser null si la pestaña seleccionada no tiene reportSets. Esto puede ocurrir si CurrentTabPage.Tag is null
    /// </summary>
    public ReportSets? CurrentSet
    {
        get => CurrentTabPage?.Tag as ReportSets;
        set
        {
            if (value == null)
                return; // no hay nada, dejar todo como estaba
            var page = tabControl.Pages.FirstOrDefault(p => p.Tag is ReportSets s && s.id == value.id);
            if (page == null)
                return; // la pestaña no está, dejar todo como estaba
            tabControl.SelectedPage = page;
        }
    }

    /// <summary>
    /// Puede ser null en cualquier momento, SIEMPRE hay que comprobarlo.
    /// </summary>
    public Reports? CurrentReport
    {
        get => CurrentButton?.Tag as Reports;
        set
        {
            if (value == null)
                return; // no hay nada, dejar todo como estaba
            // The page is found by the report's ReportSetId, so a report whose set was not added,
            // for example hidden by permission, leaves the selection unchanged.
            var page = tabControl.Pages.FirstOrDefault(p => p.Tag is ReportSets s && s.id == value.ReportSetId);
            if (page == null || !page.Visible)
                return; // la pestaña no está, dejar todo como estaba
            tabControl.SelectedPage = page!;
            if (!page.HasChildren)
                return;
            if (page.Controls[0] is not FlowLayoutPanel fl || !fl.HasChildren)
                return;
            var button = fl.Controls.OfType<FunctionCheckButton>().FirstOrDefault(c => c.Tag is Reports r && r.id == value.id);
            if (button == null)
                return; // el botón no está, dejar todo como estaba
            if (fl.Tag is not KryptonCheckSet set)
                return; // no hay check set, dejar todo como estaba
            // The button is checked through the check set, not on the button itself, so the
            // previous button is unchecked and CheckedButtonChanged fires.
            set.CheckedButton = button!;
        }
    }

    /// <summary>
    /// Filtro actual del <see cref="FiltersTable"/> del report actual
    /// </summary>
    public ReportFilters? CurrentFilter => CurrentReport is not Reports r
                                           || !FiltersTableDict.TryGetValue(r.id, out FiltersTable? c)
        ? null
        : c.CurrentFilter;

    /// <summary>
    /// Siguiente filtro del <see cref="FiltersTable"/> del report actual
    /// </summary>
    public ReportFilters? NextFilter => CurrentReport is not Reports r
                                        || !FiltersTableDict.TryGetValue(r.id, out FiltersTable? c)
        ? null
        : c.NextFilter;

    /// <summary>
    /// Anterior filtro del <see cref="FiltersTable"/> del report actual
    /// </summary>
    public ReportFilters? PrevFilter => CurrentReport is not Reports r
                                        || !FiltersTableDict.TryGetValue(r.id, out FiltersTable? c)
        ? null
        : c.PrevFilter;

    /// <summary>
    /// <see cref="FiltersTable"/> actual, para el report actual
    /// </summary>
    public FiltersTable? CurrentFiltersTable => CurrentReport is not Reports r
        ? null
        : !FiltersTableDict.TryGetValue(r.id, out FiltersTable? c)
            ? null
            : c;

    /// <summary>
    /// Botón siguiente report
    /// </summary>
    public Reports? NextReport
    {
        get
        {
            try
            {
                if (CurrentButton is not FunctionCheckButton current)
                    return null;

                if (current.Parent is not FlowLayoutPanel fl)
                    return null;

                int index = fl.Controls.IndexOf(current);
                // This returns null when the current button is the last one, or when it was not
                // found.
                if (index < 0 || index >= fl.Controls.Count - 1)
                    return null; // es el último

                return fl.Controls[index + 1].Tag as Reports;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ReportsTab));
                return null;
            }
        }
    }

    /// <summary>
    /// Botón anterior report
    /// </summary>
    public Reports? PrevReport
    {
        get
        {
            try
            {
                if (CurrentButton is not FunctionCheckButton current)
                    return null;

                if (current.Parent is not FlowLayoutPanel fl)
                    return null;

                int index = fl.Controls.IndexOf(current);
                if (index <= 0)
                    return null; // es el primero

                return fl.Controls[index - 1].Tag as Reports;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ReportsTab));
                return null;
            }
        }
    }

    /// <summary>
    /// Puede ser null: Si no hay elementos en esa pestaña o no hay pestañas.
    /// O si currentPage.Controls[0] tag aun está sin inicializar!
    /// </summary>
    public FunctionCheckButton? CurrentButton
    {
        get
        {
            try
            {
                KryptonPage? currentPage = CurrentTabPage; // si no hay pestaña, no hay botón
                if (currentPage == null || !currentPage.HasChildren)
                    return null;
                if (currentPage.Controls[0] is not FlowLayoutPanel fl)
                    return null;
                if (fl.Tag is not KryptonCheckSet set)
                    return null;
                return set.CheckedButton as FunctionCheckButton;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(ReportsTab));
                return null;
            }
        }
    }

    #endregion PROPS

    private void tabControl_TabMoved(object sender, TabMovedEventArgs e)
    {
        TabMoved?.Invoke(sender, e);
    }

    /// <summary>
    /// Recarga todas las pestañas con los report sets proporcionados. Recrea las tabs; los filtros se pierden, <see cref="FiltersTableDict"/> se vacía.
    /// <list type="bullet">
    /// <item>editmode: mostrar todos los sets y reports.</item>
    /// <item>modo normal: filtrar por security y actividad, tanto los <see cref="ReportSets"/> como <see cref="Reports"/>.</item>
    /// </list>
    /// </summary>
    public void Reload(IList<ReportSets> sets)
    {
        try
        {
            CtrlHelper.SuspendLayout(this);
            CtrlHelper.PagesClearAndDispose(tabControl);
            // The tables are not disposed here. Tables that were on screen go away with the pages,
            // and the rest are disposed only in Dispose.
            FiltersTableDict.Clear(); // no dispose, se va a dispose lo que había en Pages
            if (sets != null) // se puede poner null para simplemente eliminar todas las tabs, en diseño cuando no se ha cargado nada
                foreach (ReportSets set in sets)
                {
                    // In edit mode every set is shown. Otherwise a set needs isactive and a
                    // passing security level check.
                    if (EditMode ||
                         (set.isactive && MainHelper.CheckLevel(set.secprofile, null, out _)))
                        _ = AddTabPage(set);
                }
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
        finally
        {
            CtrlHelper.ResumeLayout(this);
        }
    }

    /// <summary>
    /// Añade una tab y marca el <see cref="KryptonPage.Visible"/>=false si <see cref="ReportSets.iseditmodeonly"/> y no <see cref="EditMode"/>
    /// </summary>
    /// <returns></returns>
    public bool AddTabPage(ReportSets set)
    {
        try
        {
            KryptonPage page = KryptonHelper.NewKryptonPageNoMinSize();
            _ = FillTabPage(page, set);
            // The page is still added when hidden. The CurrentReport setter refuses hidden pages,
            // so reports in edit-mode-only sets cannot be selected outside edit mode.
            page.Visible = !set.iseditmodeonly || EditMode; // iseditmodeonly
            tabControl.Pages.Add(page); // la pestaña se añade al final
            return true;
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
            return false;
        }
    }

    /// <summary>
    /// Añade botones para los reports en caso de tenerlos o deja la tab vacia si no los tiene. Remueve y hace dispose de los controles que pudiera tener la página.
    /// </summary>
    /// <returns></returns>
    public bool FillTabPage(KryptonPage page, ReportSets set)
    {
        try
        {
            page.Tag = set;
            page.Text = set.name;
            var numReports = set.reports?.Count ?? 0;
            page.TextDescription = StrHelper.JoinNotNOE(", ", $"{numReports} reports",
                                                         set.iseditmodeonly ? "Edit Mode only" : null);

            page.StateCommon.CheckButton.Back.Color1 = set.isactive ? Color.Empty : Color.DarkGray; // inactivo, gris

            var fl = new FixFlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                BackColor = flowSample.BackColor,
            };
            // flow de los botones, con su check set en el Tag

            var checkSet = new KryptonCheckSet { AllowUncheck = false };
            // Changing the checked report button runs the same path as changing the tab, so the
            // filter panel and the shared values follow the button as well.
            checkSet.CheckedButtonChanged += tabControl_SelectedPageChanged!;
            fl.Tag = checkSet;

            // Add report buttons
            if (set.reports != null && !set.reports.IsEmpty())
            {
                // Buttons start in displayweight order. After that, order lives only in the flow's
                // child index, which the Move methods change. NextReport and PrevReport follow
                // that index, not displayweight.
                foreach (Reports r in set.reports.OrderBy(r => r.displayweight))
                {
                    if (EditMode ||
                        (r.isactive && MainHelper.CheckLevel(r.secprofile, null, out _)))
                    {
                        var btn = new FunctionCheckButton(r, btnSample, true, null, EditMode) // null = sin nivel de precios
                        {
                            BorderColorChecked = Color.DarkOrange, // ESTILO
                            BorderWidthChecked = 3,
                            Size = btnSample.Size, // mantener el tamaño, no se aplica desde diseño
                        };
                        fl.Controls.Add(btn);
                        checkSet.CheckButtons.Add(btn);
                    }
                }
                // The first button that passed the filter is checked so the tab always has a
                // current report. If every report was filtered out, the flow stays empty and
                // CurrentButton returns null.
                if (fl.HasChildren) // puede no haber ninguno visible
                    checkSet.CheckedButton = fl.Controls[0] as FunctionCheckButton;
            }
            // Old controls are disposed only after the new flow is fully built. If an exception
            // stops the build, the page keeps its previous content.
            CtrlHelper.ControlsClearAndDispose(page);
            page.Controls.Add(fl);
            return true;
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
            return false;
        }
    }

    /// <summary>
    /// Elimina la pestaña si está, dispose de sus elementos
    /// </summary>
    public bool RemoveTabPage(ReportSets set)
    {
        try
        {
            KryptonPage? ret = tabControl.Pages.FirstOrDefault(p => p.Tag == set);
            if (ret == null)
                return false;
            CtrlHelper.PagesRemoveAndDispose(tabControl, ret);
            return true;
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
            return false;
        }
    }

    private void tabControl_SelectedPageChanged(object sender, EventArgs e)
    {
        try
        {
            RefreshUI();
            TabOrButtonChanged?.Invoke(sender, e);

            // retomar filtros actuales:
            ShareFiltersFromTo([LastFiltersTable!],
                               FiltersTableDict.Values.ToList());
            // Must run after the share above, so the next switch copies from the table the user
            // just left, not from the one now shown.
            LastFiltersTable = CurrentFiltersTable;
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
    }

    /// <summary>
    /// Recarga el panel de filtros basado en el report actual.
    /// </summary>
    public void RefreshUI()
    {
        try
        {
            CtrlHelper.SuspendLayout(panelFilters);

            var report = CurrentReport;
            // Clear only detaches the table. It stays in FiltersTableDict, so its values are kept
            // when the user comes back to this report.
            panelFilters.Controls.Clear(); // clear
            if (report != null)
            {
                if (!FiltersTableDict.TryGetValue(report.id, out FiltersTable? ft))
                {
                    ft = new FiltersTable(report, EditMode)
                    {
                        Dock = DockStyle.Fill
                    };

                    // Filter navigation inside a table is re-raised as a tab or button change with
                    // null sender and args, so listeners must not rely on either.
                    ft.CurrentFilterChanged += (_, _) =>
                    {
                        // resend the event:
                        TabOrButtonChanged?.Invoke(null!, null!);
                    };

                    // compartir los filtros de los demás al nuevo:
                    ShareFiltersFromTo(FiltersTableDict.Values.ToList(),
                                       [ft]);

                    FiltersTableDict.Add(report.id, ft);
                }
                panelFilters.Controls.Add(ft);
            }
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
        finally
        {
            CtrlHelper.ResumeLayout(panelFilters);
        }
    }

    #region SHARED FILTERS

    /// <summary>
    /// Copia los valores de los filtros compartidos de cada <see cref="FiltersTable"/> de <paramref name="sourceFts"/> a los de <paramref name="destFts"/>.
    /// Sólo se usan las tablas con compartir marcado; una tabla no se copia a sí misma.
    /// </summary>
    private void ShareFiltersFromTo(List<FiltersTable> sourceFts, List<FiltersTable> destFts)
    {
        try
        {
            if (sourceFts.IsNOE() || destFts.IsNOE())
                return;
            foreach (var srcTable in sourceFts.Where(sf => sf != null && sf.IsSharedFilterChecked)) // tienen que tener compartido marcado
            {
                var ctrls = srcTable.GetFilterUserControls(true); // solo compartidos
                if (!ctrls.IsNOE())
                    foreach (var destTable in destFts.Where(df => df != null && df.IsSharedFilterChecked)) // tienen que tener compartido marcado
                        if (!ReferenceEquals(destTable, srcTable))
                        {
                            var destCtrls = destTable.GetFilterUserControls(true); // solo compartidos

                            // through a copy because we remove from the list:
                            List<FilterUserControl> fcs = ctrls.ToList();

                            // mantener los valores compartidos actualizados:
                            foreach (FilterUserControl ftCtrl in destCtrls)
                            {
                                // Matching prefers an exact control type and falls back to any
                                // control whose AvailableFilterTypes accepts the source
                                // FilterType. Each source control is removed after use, so two
                                // destination filters of the same kind take two different source
                                // values, not the same one twice.
                                FilterUserControl? srcFilterCtrl = fcs.FirstOrDefault(lfc => lfc.GetType() == ftCtrl.GetType()) // original type
                                    ?? fcs.FirstOrDefault(lfc => ftCtrl.AvailableFilterTypes.Contains(lfc.FilterType)); // compatible type

                                if (srcFilterCtrl != null)
                                {
                                    _ = fcs.Remove(srcFilterCtrl);
                                    // Empty values are copied too, so clearing a shared filter in
                                    // one report clears it in the others.
                                    _ = ftCtrl.SetValues(srcFilterCtrl.GetValues(), srcFilterCtrl.FilterType); // compartir aunque esté vacía, ya que reemplaza lo anterior
                                }
                            }
                        }
            }
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
    }
    #endregion SHARED FILTERS

    /// <summary>
    /// Mueve el botón del report actual una posición hacia atrás
    /// </summary>
    public void MovePrevCurrentReport()
    {
        try
        {
            var current = CurrentButton;
            if (current == null)
                return;
            if (current!.Parent is not FlowLayoutPanel fl)
                return; // no hay nada, dejar todo como estaba
            int currentIndex = fl.Controls.IndexOf(current);
            // An index of -1 counts as first too, so a button that is not in its parent is never
            // moved.
            bool currentIsFirst = currentIndex <= 0;
            if (currentIsFirst) // ya es el primero
                return;
            else fl.Controls.SetChildIndex(current, currentIndex - 1);
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
    }

    /// <summary>
    /// Mueve el botón del report actual una posición hacia adelante
    /// </summary>
    public void MoveNextCurrentReport()
    {
        try
        {
            var current = CurrentButton;
            if (current == null)
                return;
            if (current!.Parent is not FlowLayoutPanel fl)
                return; // no hay nada, dejar todo como estaba
            int currentIndex = fl.Controls.IndexOf(current);
            // An index of -1 counts as last, so SetChildIndex is never called with 0 for a button
            // that is not found.
            bool currentIsLast = currentIndex < 0 || currentIndex >= fl.Controls.Count - 1;
            if (currentIsLast) // ya es el último
                return;
            else fl.Controls.SetChildIndex(current, currentIndex + 1);
        }
        catch (Exception x)
        {
            TraceHelper.Ex(x, typeof(ReportsTab));
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Every cached table is disposed, including those not on any page, because Clear in
        // RefreshUI and Reload detach them without disposing.
        if (disposing && FiltersTableDict != null)
        {
            // los contenidos de cada pestaña, filtros, se mantienen asi disponibles al cambiar de tab
            foreach (FiltersTable ft in FiltersTableDict.Values)
            {
                ft.Dispose();
            }
        }
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
