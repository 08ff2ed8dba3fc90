using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a cash register (CRsUC). With licenseMode (CRsLicenseUC's Set License) the
    /// register is stored only when its licence (License_Base64) passes the licence check.
    /// </summary>
    internal class CashRegisterForm : EntityEditForm<CashRegisters>
    {
        private readonly bool LicenseMode;

        public CashRegisterForm(GlobalUserControl.FormMode mode, bool licenseMode, CashRegisters ent, EntityUserControl<CashRegisters> uc)
            : base(mode, ent, uc)
        {
            LicenseMode = licenseMode;
        }

        public CashRegisters CashRegister => Entity;

        public override bool Save()
        {
            if (LicenseMode && !Entity.LicenseValid)
            {
                MessageBox.Show("The licence is not valid for cash register " + Entity.nr + ".", "License", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return base.Save();
        }
    }
}
