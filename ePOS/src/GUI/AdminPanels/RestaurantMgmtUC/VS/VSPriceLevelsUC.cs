/*
 * Empty subclass binding EntityUserControl to PriceLevels, with nothing but a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSPriceLevelsUC: EntityUserControl<PriceLevels>
    {
        public VSPriceLevelsUC(): base()
        {
        }
    }
}
