using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC.VS
{
    /// <summary>
    /// Typed base screen for menus (MenusUC, ScreenMenusUC).
    /// </summary>
    internal class VSMenusUC : EntityUserControl<Menus>
    {
        public VSMenusUC() : base()
        {
        }
    }
}
