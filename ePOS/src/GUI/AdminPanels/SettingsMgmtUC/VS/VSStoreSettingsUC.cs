/*
 * Empty generic base panel for store settings, built over the AppSetts entity like permissions.
 */
using System.Windows.Forms;

using SD = StandardDataDb;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    class VSStoreSettingsUC : EntityUserControl<SD.Entities.AppSetts>
    {
        public VSStoreSettingsUC() : base() { }
    }
}
