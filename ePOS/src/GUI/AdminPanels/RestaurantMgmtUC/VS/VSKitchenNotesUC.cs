/*
 * Empty subclass fixing EntityUserControl to the Articles entity; it adds only a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSKitchenNotesUC: EntityUserControl<Articles>
    {
        public VSKitchenNotesUC(): base()
        {
        }
    }
}
