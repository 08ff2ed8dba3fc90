using System.Windows.Forms;

using ePOS.GUI.Utils.DataBinding;
using SD = StandardDataDb;
using BL = StandardDataDb.Entities.BaseEntity;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    /// <summary>
    /// Binds to AppSetts, the same record type as the store and terminal settings screens, so all
    /// three share one entity shape.
    /// </summary>
    class VSPermissionsUC : EntityUserControl<SD.Entities.AppSetts>
    {
        public VSPermissionsUC() : base() { }
    }
}
