using System;
using Menu = StandardDataDb.Entities.Menus;
using MenuCtrlModes = StandardDataDb.Entities.FlexPanels.CtrlModes;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Button of ScreenMenusUC that carries the menu it edits (by id, or the default menu of its
    /// control mode and menu type).
    /// </summary>
    internal class ScreenMenuButton : GUIs.Raw.FastKryptonButton, IScreenMenuButton
    {
        public Guid? Menu_Id { get; set; }
        public MenuCtrlModes? Menu_CtrlMode { get; set; }
        public Menu.MenuType? Menu_MenuType { get; set; }
    }

    /// <summary>
    /// Picture of a screen part in ScreenMenusUC that carries the menu it edits (by id, or the
    /// default menu of its control mode and menu type).
    /// </summary>
    internal class ScreenMenuPictureBox : GUIs.Raw.FastPictureBox, IScreenMenuButton
    {
        public Guid? Menu_Id { get; set; }
        public MenuCtrlModes? Menu_CtrlMode { get; set; }
        public Menu.MenuType? Menu_MenuType { get; set; }
    }
}
