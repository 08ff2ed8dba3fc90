using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a delete code (DeleteCodesUC); DeleteCode is the stored entity when IsSuccess.
    /// </summary>
    internal class DeleteCodeForm : EntityEditForm<DeleteCodes>
    {
        public DeleteCodeForm(GlobalUserControl.FormMode mode, DeleteCodes ent, EntityUserControl<DeleteCodes> uc)
            : base(mode, ent, uc)
        {
        }

        public DeleteCodes DeleteCode => Entity;
    }
}
