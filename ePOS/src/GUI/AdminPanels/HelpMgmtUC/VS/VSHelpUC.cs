/*
 * Declares an internal user control typed to AppSetts that adds nothing to its base.
 */
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.HelpMgmtUC.VS
{
    internal class VSHelpUC : EntityUserControl<AppSetts>
    {
        /// <summary>
        /// Only forwards to the parameterless base constructor.
        /// </summary>
        public VSHelpUC()
            : base()
        {
        }
    }
}
