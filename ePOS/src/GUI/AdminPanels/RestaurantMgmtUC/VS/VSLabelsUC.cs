/*
 * Empty subclass fixing EntityUserControl to Articles; it adds only a parameterless constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSLabelsUC: EntityUserControl<Articles>
    {
        public VSLabelsUC(): base()
        {
        }
    }
}
