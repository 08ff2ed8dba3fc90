using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.AdminPanels.PaymentsMgmtUC;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ePOS.GUI.AdminPanels.SettingsMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Forms;
using GUIs;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static StandardDataDb.Entities.ReportFilters;

namespace ePOS.GUI.Controls.Report;

/// <summary>
/// Control de un filtro de report (<see cref="ReportFilters"/>): muestra el tipo y los valores que tiene;
/// "Choose" los elige de las filas de su entidad (varias en los tipos _Multiple y EOD_Range) o de su lista, "Clear" los quita.
/// Los filtros de fechas y horas tienen sus propios controles (<see cref="FilterCalendarsCustom"/>, <see cref="FilterTimeRange"/>).
/// </summary>
public class FilterUserControl : UserControl
{
    protected readonly Label lCaption = new() { Dock = DockStyle.Top, AutoSize = true };
    protected readonly Label lValue = new() { Dock = DockStyle.Top, AutoSize = true };
    protected readonly FlowLayoutPanel pButtons = new() { Dock = DockStyle.Top, Height = 44 };
    private List<ReportFilterValues> values = [];

    public FilterUserControl()
    {
        Height = 100;
        var btnChoose = new Button { Text = "Choose", Size = new Size(120, 38) };
        var btnClear = new Button { Text = "Clear", Size = new Size(120, 38) };
        btnChoose.Click += (_, _) => { var chosen = Chooser(FilterType)?.Invoke(); if (chosen != null) SetValues(chosen, FilterType); };
        btnClear.Click += (_, _) => ClearValue();
        pButtons.Controls.AddRange([btnChoose, btnClear]);
        Controls.Add(pButtons);
        Controls.Add(lValue);
        Controls.Add(lCaption);
    }

    /// <summary>Filtro del report que muestra este control (null si el control está solo, en un panel)</summary>
    public ReportFilters? Filter { get; set; }

    /// <summary>Tipo del filtro que dan los valores</summary>
    public virtual ReportFilterType FilterType
    {
        get => Filter?.typeEnum ?? filterType;
        set { filterType = value; lCaption.Text = value.ToString().Replace('_', ' '); pButtons.Visible = Chooser(value) != null; }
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

    /// <summary>
    /// Lo que elige los valores de un filtro de tipo <paramref name="t"/>: el selector de las filas de su entidad
    /// (<see cref="EntityPopup{T}"/> con la pantalla de la entidad) o de los valores de su enum (<see cref="EnumSelectForm"/>); null si el tipo no tiene.
    /// El selector da null si se cancela.
    /// </summary>
    private Func<List<ReportFilterValues>?>? Chooser(ReportFilterType t)
    {
        bool several = t.ToString().EndsWith("_Multiple") || t == ReportFilterType.EOD_Range;
        List<ReportFilterValues>? Pick<T>(EntityUserControl<T> uc, Func<T, ReportFilterValues> value) where T : BaseEntity<T>
        {
            var r = EntityPopup<T>.Popup(lCaption.Text, uc, null, false, false, true, several);
            return r is T e ? [value(e)] : r is RR { IsError: false, Tag: IList<T> l } ? l.Select(value).ToList() : null;
        }
        // Una entrada de la lista por vez; los tipos _Multiple la añaden a las ya elegidas.
        List<ReportFilterValues>? PickEnum<E>(Func<E, ReportFilterValues> value, params int[] ignore) where E : struct
        {
            var form = new EnumSelectForm(lCaption.Text, EnumHelper.ToKeyValueList<E>(true, ignore));
            GUIsHelper.ShowDialogFormMainAndDispose(form, this);
            return form.IsSuccess ? [.. several ? GetValues() : [], value((E)Enum.ToObject(typeof(E), form.ResultInt))] : null;
        }
        return t switch
        {
            ReportFilterType.Employee or ReportFilterType.Employee_Multiple or ReportFilterType.OpenEmployee or ReportFilterType.OpenEmployee_Multiple
                or ReportFilterType.RingUpEmployee or ReportFilterType.RingUpEmployee_Multiple => () => Pick<Users>(new UsersUC(), u => new(t, u)),
            ReportFilterType.OnAccount or ReportFilterType.OnAccount_Multiple or ReportFilterType.Customer or ReportFilterType.Customer_Multiple
                => () => Pick<Customers>(new CustomersUC(), c => new(t, c)),
            ReportFilterType.OnAccountCompany or ReportFilterType.OnAccountCompany_Multiple or ReportFilterType.CustomerCompany or ReportFilterType.CustomerCompany_Multiple
                => () => Pick<Companies>(new CompaniesUC(), c => new(t, c)),
            ReportFilterType.Department or ReportFilterType.Department_Multiple => () => Pick<Departments>(new DepartmentsUC(), d => new(t, d)),
            ReportFilterType.Report_Group or ReportFilterType.Report_Group_Multiple => () => Pick<Groups>(new GroupsUC(), g => new(t, g)),
            ReportFilterType.Item or ReportFilterType.Item_Multiple => () => Pick<Articles>(new ArticlesUC(), a => new(t, a)),
            ReportFilterType.Price_Level or ReportFilterType.Price_Level_Multiple => () => Pick<PriceLevels>(new PriceLevelsUC(), p => new(t, p)),
            ReportFilterType.Revenue_Center => () => Pick<RevCenters>(new RevCentersUC(), r => new(t, r)),
            ReportFilterType.POS_Terminal or ReportFilterType.POS_Terminal_Multiple => () => Pick<CashRegisters>(new CRsUC(), c => new(t, c)),
            ReportFilterType.Payment or ReportFilterType.Payment_Multiple => () => Pick<Payments>(new PaymentsUC(), p => new(t, p)),
            ReportFilterType.Clockin_No => () => Pick<Clockins>(new ClockinsUC(false), c => new(t, c)),
            ReportFilterType.EOD or ReportFilterType.EOD_Range => () => Pick<Eods>(new EodsUC(), e => new(t, e, e)),
            ReportFilterType.Cashup => () => Pick<Cashups>(new CashupsUC(), c => new(t, c)),
            ReportFilterType.Receipt or ReportFilterType.Receipt_Multiple => () => Pick<Receipts>(new ReceiptsUC(), r => new(t, r)),
            ReportFilterType.Order_Status => () => PickEnum<Receipts.ReceiptStatus>(s => new(t, s), (int)Receipts.ReceiptStatus.Voided, (int)Receipts.ReceiptStatus.Deleted, (int)Receipts.ReceiptStatus.PreOrder),
            ReportFilterType.Clockin_Type => () => PickEnum<Clockins.ClockinType>(c => new(t, c)),
            ReportFilterType.Order_DayOfWeek => () => PickEnum<DayOfWeek>(d => new(t, new List<DayOfWeek> { d })),
            ReportFilterType.Functions_Multiple => () => PickEnum<FnNumbers>(f => new(t, f)),
            _ => null
        };
    }
}
