/*
 * Empty subclass that fixes EntityUserControl to DisplayEnts, adding only a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSDisplayEntsUC: EntityUserControl<DisplayEnts>
    {
        public VSDisplayEntsUC(): base()
        {
        }
    }
}
