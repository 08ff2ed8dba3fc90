using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC.VS
{
    /// <summary>
    /// Typed base screen for modifier templates.
    /// </summary>
    internal class VSModifTemplatesUC : EntityUserControl<ModifTemplates>
    {
        public VSModifTemplatesUC() : base()
        {
        }
    }
}
