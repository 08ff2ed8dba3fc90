using StandardDataDb.Entities;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Edit form of the report-set screen (ReportSetsUC): edits the entity it is handed and, on
    /// SAVE, checks it with the entity's own validation; the caller stores it (it also sets the
    /// parents and order first).
    /// </summary>
    internal class ReportSetsEditForm<T> : EntityEditForm<T> where T : BaseEntity<T>
    {
        public ReportSetsEditForm(GlobalUserControl.FormMode mode, T ent)
            : base(mode, ent, null)
        {
        }

        public override bool Save()
        {
            var rr = Entity.ValidateSaveOrUpdate(null, null, null);
            if (rr.IsNotOk())
            {
                MessageBox.Show(rr.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            IsSuccess = true;
            DialogResult = DialogResult.OK;
            Close();
            return true;
        }
    }

    internal class ReportSetForm : ReportSetsEditForm<ReportSets>
    {
        public ReportSetForm(GlobalUserControl.FormMode mode, ReportSets ent = null) : base(mode, ent) { }

        public ReportSets ReportSet => Entity;
    }

    internal class ReportForm : ReportSetsEditForm<Reports>
    {
        public ReportForm(GlobalUserControl.FormMode mode, Reports ent) : base(mode, ent) { }

        public Reports Report => Entity;
    }

    /// <summary>The report the filter belongs to is handed in as well; the caller sets it on the filter.</summary>
    internal class ReportFilterForm : ReportSetsEditForm<ReportFilters>
    {
        public readonly Reports ParentReport;

        public ReportFilterForm(GlobalUserControl.FormMode mode, Reports report, ReportFilters ent) : base(mode, ent)
        {
            ParentReport = report;
        }

        public ReportFilters ReportFilter => Entity;
    }
}
