using System.Windows.Forms;

using ePOS.GUI.Utils.DataBinding;
using SD = StandardDataDb;
using BL = StandardDataDb.Entities.BaseEntity;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    /// <summary>
    /// Binds to AppSetts, shared with the permissions and terminal settings screens.
    /// </summary>
    class VSStoreSettingsUC : EntityUserControl<SD.Entities.AppSetts>
    {
        public VSStoreSettingsUC() : base() { }
    }
}
