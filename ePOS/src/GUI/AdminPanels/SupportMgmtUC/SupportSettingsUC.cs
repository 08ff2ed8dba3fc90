/*
 * Builds a panel of admin support buttons. Each designer-wired click handler opens one settings
 * editor through SettingsForm.ShowPopup. The FunctionButtons get only a FunctionNumber in the
 * designer and have no handler here. Activate and Reload differ only in the forceReload flag they
 * pass to the base TemplateBeginReloadEnd. The TemplateReloadMainlist override refreshes the app
 * settings cache before deferring to the base implementation. The session button lets the user
 * pick an active login session and force-closes it, but refuses the session this program is
 * running under.
 */
using ePOS.GUI.Controls.Settings;
using StandardDataDb;
using StandardDataDb.Entities;
using System;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class SupportSettingsUC : VS.VSSupportSettingsUC
    {
        public SupportSettingsUC() : base()
        {
            InitializeComponent();

            this.Text = "Support Settings";
            // Fill docking makes the panel take all of its host's client area.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Name of the security profile setting this panel reports to its base class.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_supportsettings";
        /// <summary>
        /// Passing false lets the base skip work it considers current; Reload below passes true to
        /// force it.
        /// </summary>
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(forceReload: false);
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(forceReload: true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // A forced reload passes null as the second argument, so RefreshLastRemoteVid is
            // called only on a non-forced reload. The cache reload runs before the base list
            // reload in both cases.
            AppSetts.ReloadCache(null, forceReload ? null : AppSetts.RefreshLastRemoteVid(), true);

            return base.TemplateReloadMainlist(forceReload);
        }

        private void btnMaintenance_Click(object sender, EventArgs e)
        {
            // Every handler builds a new settings control on each click and passes the clicked
            // button as sender to ShowPopup.
            SettingsForm.ShowPopup(new Sett_Maintenance(), sender);
        }

        private void btnAzure_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Azure(), sender);
        }

        private void btnLoyaltyBox_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_LoyaltyBox(), sender);
        }

        private void btnDevices_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Devices(), sender);
        }

        private void btnHmsQ2b_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_HmsQ2b(), sender);
        }

        private void btnRoomMaster_Click(object sender, EventArgs e)
        {
            // The button is named btnRoomMaster but is labelled Micros and opens Sett_HmsMicros.
            SettingsForm.ShowPopup(new Sett_HmsMicros(), sender);
        }

        private void btnHmsHotelier_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_HmsHotelier(), sender);
        }

        private void btnMultisite_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Multisite(), sender);
        }

        private void btnMultisiteActions_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_MultisiteActions(), sender);
        }

        private void btnMobileReports_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_MobileApp(), sender);
        }

        private void btnOnlineOrder_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_OnlineOrder(), sender);
        }

        private void btnUberEats_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_UberEats(), sender);
        }

        private void btnGloriaFood_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_GloriaFood(), sender);
        }

        private void btnZapper_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Zapper(), sender);
        }

        private void btnSnapScan_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_SnapScan(), sender);
        }

        private void btnLoop_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Loop(), sender);
        }

        private void btnOneScan_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_OneScan(), sender);
        }

        private void btnGoogle_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Google(), sender);
        }

        private void btnSmsFactory_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_SmsFactory(), sender);
        }

        private void btnSendGrid_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_SendGrid(), sender);
        }

        private void btnEmailSmtp_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_EmailSmtp(), sender);
        }

        private void btnApplication_Click(object sender, EventArgs e)
        {
            SettingsForm.ShowPopup(new Sett_Application(), sender);
        }

        private void btnTerminateLoginSession_Click(object sender, EventArgs e)
        {
            // The session list is filtered to active sessions, so only open sessions can be
            // picked.
            var popupLists = new ReportsMgmtUC.UserSessionsUC
            {
                searchSessionStatus = Sessions.SessionStatus.Active
            };
            // The "as" cast yields null if the popup returns nothing or an object that is not a
            // Sessions.
            var session = (EntityPopup<Sessions>.Popup(null, popupLists) as Sessions);

            if (session == null)
            {
                // Nothing was chosen, so nothing is closed.
                return;
            }
            else if (session.id.Equals(EntityHelper.GetId(StandardDataDb.Provider.DbVars.session)))
            {
                // The picked id matched the id of DbVars.session, so the close is refused with a
                // message instead of ending this program's own session.
                GUIs.Common.Popup.MsgForm.ShowPopup("Cannot close current session", true, true);
                return;
            }

            // ForceClose takes an array; here it holds the one chosen session.
            Sessions.ForceClose(null, new Sessions[] { session });
        }
    }
}
