/*
 * Support panel whose buttons wipe or restore parts of the POS database. Each click handler first
 * asks for a Yes in a warning box, then makes one call (a DbSupport clear method, or
 * SqlHelper.SqlTransaction_BulkScript running a SQL script) and reports the result in a message
 * box. The handlers share no state and can be used in any order, and each blocks the UI until its
 * call returns. Any exception is caught inside the handler and only passed to TraceHelper.Ex, so
 * the user sees no failure box in that case. The buttons and their Click wiring are set up by
 * InitializeComponent.
 */
using StandardPure;
using StandardDataDb.Provider;
using StandardUtilities;
using Devices;
using System;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.SupportMgmtUC.VS;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC; 
internal partial class NewInstallUC : VSNewInstallUC {
    #region contants
    #endregion
    #region fields/properties
    /// <summary>
    /// Fixed value for the property the base class VSNewInstallUC declares; it is compared as an
    /// exact string, so keep the text unchanged.
    /// </summary>
    public override string SecProfileAppSettsName => "secpro_bo_supportsettings";
    #endregion
    #region constructor
    public NewInstallUC() {
        // Runs first because InitializeComponent applies the resource values for "$this". Text or
        // Dock set before it could be overwritten by them.
        InitializeComponent();
        Text = "Install Wizard";
        Dock = DockStyle.Fill;
    }
    #endregion
    #region event handlers
    private void btnClearAllSettings_Click(object sender, EventArgs e) {
        try {
            // Only Yes goes on. No, Cancel and closing the box (which returns Cancel) all leave
            // the handler without touching the database.
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO CLEAR ALL API SETTINGS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // The null argument is passed as is. A false return takes the failure branch, which
            // gives no detail, so the cause must be found elsewhere.
            if (DbSupport.ClearAllSettings(null)) {
                MessageBox.Show("Success - settings have been cleared", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } catch (Exception ex) { 
            // Logged only; no message box is shown, so after a thrown error the user may see
            // nothing at all.
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllDevices_Click(object sender, EventArgs e) {
        try {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO CLEAR ALL DEVICES?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            if (DbSupport.ClearAllDevices(null)) {
                MessageBox.Show("Success - devices have been cleared", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after both the success and the failure box, so the loaded devices are refreshed
            // from whatever the clear left behind. It is skipped only when the user declines or an
            // exception is thrown earlier.
            DeviceManager.ReloadDevices(null, true, null);

        } catch (Exception ex) { 
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllLicense_Click(object sender, EventArgs e) {
        try {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO CLEAR ALL LICENSES?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            if (DbSupport.ClearAllLicenses(null)) {
                MessageBox.Show("Success - licenses have been cleared", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } catch (Exception ex) { 
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllTransactions_Click(object sender, EventArgs e)
    {
        try
        {
            // Unlike the settings, devices and licenses handlers, this one and the three that
            // follow show a second prompt before deleting.
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO PERMANENTLY DELETE ALL ORDERS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // OK-only box whose result is discarded. It pauses until acknowledged but cannot
            // cancel; even closing it goes on to the delete.
            _ = MessageBox.Show("TURN OFF ALL POS TERMINALS AND PRESS 'OK'", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (DbSupport.ClearAllTransactions(null))
            {
                MessageBox.Show("Success - all transactions have been deleted", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllArticles_Click(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO PERMANENTLY DELETE ALL ITEMS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            _ = MessageBox.Show("TURN OFF ALL POS TERMINALS AND PRESS 'OK'", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Same flow as the transactions handler: confirmation, terminals-off pause, then one
            // DbSupport call whose bool picks the message.
            if (DbSupport.ClearAllArticles(null))
            {
                MessageBox.Show("Success - all items have been deleted", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllUsers_Click(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO PERMANENTLY DELETE ALL USERS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            _ = MessageBox.Show("TURN OFF ALL POS TERMINALS AND PRESS 'OK'", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Users are removed while the panel is still open. The handler does not log out or
            // refresh anything afterwards.
            if (DbSupport.ClearAllUsers(null))
            {
                MessageBox.Show("Success - all users have been deleted", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearAllCashRegisters_Click(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO PERMANENTLY DELETE ALL POS TERMINALS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            _ = MessageBox.Show("TURN OFF ALL POS TERMINALS AND PRESS 'OK'", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The terminals-off pause comes before the call, so those terminals are off while
            // their records are deleted.
            if (DbSupport.ClearAllCashRegisters(null))
            {
                MessageBox.Show("Success - all POS terminals have been deleted", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnClearMultisite_Click(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO PERMANENTLY DELETE ALL MULTISITE?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Unlike the four deletes above, there is no terminals-off pause before this call.
            if (DbSupport.ClearAllMultisite(null))
            {
                MessageBox.Show("Success - all multisite have been deleted", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnRestoreNavigationMenus_Click(object sender, EventArgs e) {
        try {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO RESTORE ALL NAVIGATION MENUS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Runs the script held in FormMain.me.EPOS_NAV_MENUS_SQL against the current config
            // connection string. Success is a null return; any non-null value means failure.
            var err = SqlHelper.SqlTransaction_BulkScript(DbVars.CurrentCfgConnectionString, FormMain.me.EPOS_NAV_MENUS_SQL);
            // The content of err is neither shown nor logged; the user only gets the generic
            // failure text.
            if (err == null) {
                MessageBox.Show("Success - menus have been restored", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } catch (Exception ex) {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    private void btnRestoreReports_Click(object sender, EventArgs e) {
        try {
            if (MessageBox.Show("ARE YOU SURE THAT YOU WANT TO RESTORE ALL REPORTS?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Same path as the menu restore, but the script comes from the embedded resource
            // sql_reports rather than from FormMain.
            var err = SqlHelper.SqlTransaction_BulkScript(DbVars.CurrentCfgConnectionString, ePOS.Properties.Resources.sql_reports);
            if (err == null) {
                MessageBox.Show("Success - reports have been restored", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                // As with the menu restore, the error value is dropped here; only thrown
                // exceptions reach TraceHelper below.
                MessageBox.Show("Failure - please try again or restart application", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } catch (Exception ex) {
            TraceHelper.Ex(ex, typeof(NewInstallUC));
        }
    }
    #endregion
    #region methods
    #endregion
}
