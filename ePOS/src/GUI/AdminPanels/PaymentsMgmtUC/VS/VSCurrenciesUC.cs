/*
 * Binds the generic entity user control to Currencies, adding only a parameterless constructor.
 */
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC.VS
{
    class VSCurrenciesUC : EntityUserControl<Currencies>
    {
        public VSCurrenciesUC() : base() { }
    }
}
