/*
 * Empty subclass that fixes EntityUserControl to the Desks entity, giving DesksUC its typed base.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSDesksUC : EntityUserControl<Desks>
    {
        public VSDesksUC() : base()
        {
        }
    }
}
