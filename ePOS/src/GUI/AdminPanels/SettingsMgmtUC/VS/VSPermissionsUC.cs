/*
 * Empty generic base panel for permissions, built over the AppSetts entity like the store and
 * terminal panels.
 */
using System.Windows.Forms;

using SD = StandardDataDb;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    class VSPermissionsUC : EntityUserControl<SD.Entities.AppSetts>
    {
        public VSPermissionsUC() : base() { }
    }
}
