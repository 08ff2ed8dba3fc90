/*
 * Empty subclass binding EntityUserControl to KTickets; it adds nothing beyond a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSKTicketsUC: EntityUserControl<KTickets>
    {
        public VSKTicketsUC(): base()
        {
        }
    }
}
