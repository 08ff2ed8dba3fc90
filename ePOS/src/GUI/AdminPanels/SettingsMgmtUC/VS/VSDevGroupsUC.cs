/*
 * Empty generic base panel for DevGroups entities; concrete panels derive from it for typed
 * behavior.
 */
using System.Windows.Forms;

using SD = StandardDataDb;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    class VSDevGroupsUC : EntityUserControl<SD.Entities.DevGroups>
    {
        public VSDevGroupsUC() : base() { }
    }
}
