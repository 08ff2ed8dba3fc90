using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Edit form of a clockin (ClockinsUC): the entity it is handed, stored through its own Update (and
    /// validation). ResultRR is ok with the stored Clockins as tag, or an error when cancelled or refused.
    /// </summary>
    internal class ClockinEditForm : EntityEditForm<Clockins>
    {
        public RR ResultRR = new RR("Cancelled", true);

        public ClockinEditForm(Clockins ent)
            : base(GlobalUserControl.FormMode.EDIT, ent, null)
        {
        }

        public override bool Save()
        {
            var ok = base.Save();
            ResultRR = ok ? new RR(null, false, Entity) : new RR("Not saved", true);
            return ok;
        }
    }
}
