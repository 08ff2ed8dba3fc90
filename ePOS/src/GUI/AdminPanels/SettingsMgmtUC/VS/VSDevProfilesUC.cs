/*
 * Empty generic base panel for DevProfiles entities; concrete panels derive from it for typed
 * behavior.
 */
using System.Windows.Forms;

using SD = StandardDataDb;
using SU = StandardUtilities;
using SP = StandardPure;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC.VS
{
    class VSDevProfilesUC : EntityUserControl<SD.Entities.DevProfiles>
    {
        public VSDevProfilesUC() : base() { }
    }
}
