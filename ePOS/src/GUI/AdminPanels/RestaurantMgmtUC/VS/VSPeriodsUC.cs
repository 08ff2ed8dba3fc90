/*
 * Empty subclass binding EntityUserControl to Periods, with nothing but a parameterless
 * constructor.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS
{
    internal class VSPeriodsUC: EntityUserControl<Periods>
    {
        public VSPeriodsUC(): base()
        {
        }
    }
}
