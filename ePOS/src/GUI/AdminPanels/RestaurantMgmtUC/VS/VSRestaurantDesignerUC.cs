/*
 * Empty subclass that fixes EntityUserControl to FlexPanels, adding only a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSRestaurantDesignerUC: EntityUserControl<FlexPanels>
    {
        public VSRestaurantDesignerUC(): base()
        {
        }
    }
}
