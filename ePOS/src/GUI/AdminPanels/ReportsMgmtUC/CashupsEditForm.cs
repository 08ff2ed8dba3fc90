using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Edit form of a cash-up (CashupsUC): the entity it is handed, stored through its own Update (and
    /// validation). ResultRR is ok with the stored Cashups as tag, or an error when cancelled or refused.
    /// </summary>
    internal class CashupsEditForm : EntityEditForm<Cashups>
    {
        public RR ResultRR = new RR("Cancelled", true);

        public CashupsEditForm(Cashups ent)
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
