/*
 * Requires implementers to expose a settable, nullable menu id, FlexPanels control mode and menu
 * type, all three aliased from the entity types.
 */
using System;
using Menu = StandardDataDb.Entities.Menus;
using MenuCtrlModes = StandardDataDb.Entities.FlexPanels.CtrlModes;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC;

internal interface IScreenMenuButton
{
	Guid? Menu_Id { get; set; }
	MenuCtrlModes? Menu_CtrlMode { get; set; }
	Menu.MenuType? Menu_MenuType { get; set; }
}
