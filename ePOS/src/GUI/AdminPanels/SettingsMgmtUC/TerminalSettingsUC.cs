/*
 * Shows three buttons that each open a terminal settings popup, with the title, button
 * availability and access tied to whether this machine has a cash register or runs in terminal
 * mode. Activate and Reload both go through the base template, passing false and true, which
 * reaches TemplateReloadMainlist to refresh the settings cache before the base reload runs.
 */
using ePOS.GUI.AdminPanels.SettingsMgmtUC.VS;
using ePOS.GUI.AdminPanels.SupportMgmtUC;
using ePOS.GUI.Controls.Settings;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    internal partial class TerminalSettingsUC : VSTerminalSettingsUC
    {
        public TerminalSettingsUC()
        {
            // InitializeComponent must run first, because the lines below set properties on the
            // buttons and panel it creates.
            this.InitializeComponent();

            this.Text = String.Format("POS Terminal #{0} Settings ", DbVars.CRNR);

            // only terminals can configure peripherals (handled locally on the terminal)
            this.btnPeripherals.Enabled = ArgsHelper.IsMode_Terminal;

            // only terminals have cash registers
            this.flowButtonsPanel.Enabled = DbVars.cashregister != null;
        }


        public override String SecProfileAppSettsName => "secpro_bo_storesettings";

        public override bool HasAccess => base.HasAccess && DbVars.cashregister != null; //only terminals can save access to store settings so only terminals can view store settings

        
        public override bool Activate() => this.TemplateBeginReloadEnd(false);
        public override bool Reload() => this.TemplateBeginReloadEnd(true);
        protected override bool TemplateReloadMainlist(Boolean forceReload)
        {
            // A forced reload passes null instead of the last remote version lookup, so
            // RefreshLastRemoteVid is called only on a non-forced reload.
            AppSetts.ReloadCache(null, forceReload ? null : AppSetts.RefreshLastRemoteVid(null), true);

            return base.TemplateReloadMainlist(forceReload);
        }


        //================= EVENTS =================
        private void btnPeripherals_Click(object sender, EventArgs e)
        {
            // Each click builds a new settings control and passes the clicked button as sender to
            // ShowPopup.
            SettingsForm.ShowPopup(new Sett_TerminalDevices(), sender);
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_TerminalOptions(), sender);
        }

        private void btnPermissions_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_TerminalPermissions(), sender);
        }
    }
}
