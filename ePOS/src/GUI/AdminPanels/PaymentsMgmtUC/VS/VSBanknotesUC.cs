/*
 * Binds the generic entity user control to Banknotes, adding only a parameterless constructor.
 */
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC.VS
{
    class VSBanknotesUC : EntityUserControl<Banknotes>
    {
        public VSBanknotesUC() : base() { }
    }
}
