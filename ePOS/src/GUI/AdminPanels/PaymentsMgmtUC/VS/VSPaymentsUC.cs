/*
 * Binds the generic entity user control to Payments; PaymentsUC derives from it.
 */
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC.VS
{
    class VSPaymentsUC : EntityUserControl<Payments>
    {
        public VSPaymentsUC(): base() { }
    }
}
