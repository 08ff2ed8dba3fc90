/*
 * Empty subclass that fixes EntityUserControl to DisplayGroups, adding only a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSDisplayGroupsUC: EntityUserControl<DisplayGroups>
    {
        public VSDisplayGroupsUC(): base()
        {
        }
    }
}
