/*
 * Loads and saves the security-profile assignment for a fixed list of permission setting keys,
 * each shown on its own drop button in the panel's table. TemplateReloadMainlist refreshes the
 * AppSetts cache, then calls GetSetSecProfileCb in read mode for every key, putting the profile
 * name in the button's Text and the profile object in its Tag. ApplySecProfiles walks the same
 * keys in write mode and stores each Tag back. The explicitCashRegister, explicitUserJob and
 * explicitUser fields decide whether a row shows an override check button in column 3 and whether
 * a save writes a scoped setting or a plain one. The click, clear and override handlers only
 * change Text, Tag and Enabled; in this code settings are written only through ApplySecProfiles.
 */
using System;
using GUIs;
using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.SystemMgmtUC;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    internal partial class PermissionsUC : ePOS.GUI.AdminPanels.SettingsMgmtUC.VS.VSPermissionsUC
    {
        /// <summary>
        /// Refreshes the settings cache and refills every profile button from it before the base
        /// class reloads its own list.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The cache has to be reloaded first because GetSetSecProfileCb reads only cached
            // values. A forced reload passes null as the second argument; otherwise the value from
            // RefreshLastRemoteVid is passed.
            AppSetts.ReloadCache(null, forceReload ? null:BaseEntity<AppSetts>.RefreshLastRemoteVid(null), true);
            // This key list must match the one in ApplySecProfiles entry for entry: a key listed
            // only here is displayed but never saved, and a key listed only there is saved from a
            // button that was never filled.
            GetSetSecProfileCb(null, true, "secpro_exitapp", cbtnSpExitApp);
            GetSetSecProfileCb(null, true, "secpro_switchdb", cbtnSpSwitchDb);
            GetSetSecProfileCb(null, true, "secpro_terminateusersession", cbtnSpTerminateUserSession);
            GetSetSecProfileCb(null, true, "secpro_opentable", cbtnSpOpenTable);
            GetSetSecProfileCb(null, true, "secpro_opentab", cbtnSpOpenTab);
            GetSetSecProfileCb(null, true, "secpro_transfertables", cbtnSpTransferTablesTabs);
            GetSetSecProfileCb(null, true, "secpro_movetabletab", cbtnSpMoveTablesTabs);
            GetSetSecProfileCb(null, true, "secpro_setwaiterarea", cbtnSpWaiterArea);
            GetSetSecProfileCb(null, true, "secpro_mergetables", cbtnSpMergeTable);
            GetSetSecProfileCb(null, true, "secpro_endofday", cbtnSpEndOfDay);
            GetSetSecProfileCb(null, true, "secpro_clockin", cbtnSpClockIn);
            GetSetSecProfileCb(null, true, "secpro_clockout", cbtnSpClockOut);
            GetSetSecProfileCb(null, true, "secpro_clockinoutallempl", cbtnSpClockInOutAllEmpl);
            GetSetSecProfileCb(null, true, "secpro_printreceiptcopy", cbtnSpPrintReceiptCopy);
            GetSetSecProfileCb(null, true, "secpro_assigncashdrawer", cbtnSpAssignCashDrawer);
            GetSetSecProfileCb(null, true, "secpro_assigncashdrawerforany", cbtnSpAssignUnassignCashDrawerForOthers);
            GetSetSecProfileCb(null, true, "secpro_balanceadjustment", cbtnSpBalanceAdjustment);
            GetSetSecProfileCb(null, true, "secpro_balancepayment", cbtnSpBalancePayment);
            GetSetSecProfileCb(null, true, "secpro_changepayment", cbtnSpChangePayment);
            GetSetSecProfileCb(null, true, "secpro_changesortby", cbtnSpChangeSortBy);
            GetSetSecProfileCb(null, true, "secpro_enter_kds", cbtnSpEnterBumpPrepScreens);
            GetSetSecProfileCb(null, true, "secpro_printguestcheck", cbtnSpPrintGuestCheck);
            GetSetSecProfileCb(null, true, "secpro_reprintguestcheck", cbtnSpReprintGuestCheck);
            GetSetSecProfileCb(null, true, "secpro_reorderreceipt", cbtnSpReOrderReceipt);
            GetSetSecProfileCb(null, true, "secpro_deleteitembeforesend", cbtnSpDeleteItemBeforeSend);
            GetSetSecProfileCb(null, true, "secpro_deleteitemaftersend", cbtnSpDeleteItemAfterSend);
            GetSetSecProfileCb(null, true, "secpro_deleteitemafterprint", cbtnSpDeleteItemAfterPrint);
            GetSetSecProfileCb(null, true, "secpro_deletemodifsbeforesend", cbtnSpDeleteModifsBeforeSend);
            GetSetSecProfileCb(null, true, "secpro_deletemodifsaftersend", cbtnSpDeleteModifsAfterSend);
            GetSetSecProfileCb(null, true, "secpro_deletemodifsafterprint", cbtnSpDeleteModifsAfterPrint);
            GetSetSecProfileCb(null, true, "secpro_editmodifsbeforesend", cbtnSpEditModifsBeforeSend);
            GetSetSecProfileCb(null, true, "secpro_editmodifsaftersend", cbtnSpEditModifsAfterSend);
            GetSetSecProfileCb(null, true, "secpro_editmodifsafterprint", cbtnSpEditModifsAfterPrint);
            GetSetSecProfileCb(null, true, "secpro_changeitemqtyafterprint", cbtnSpChangeItemQtyAfterPrint);
            GetSetSecProfileCb(null, true, "secpro_refund", cbtnSpRefund);
            GetSetSecProfileCb(null, true, "secpro_onlyreceipttype", cbtnSpOnlyOrderType);
            GetSetSecProfileCb(null, true, "secpro_opencashdrawer", cbtnSpOpenCashDrawerOnDemand);
            GetSetSecProfileCb(null, true, "secpro_ringup_openpricename", cbtnSpRingUpOpenPriceNameItem);
            GetSetSecProfileCb(null, true, "secpro_ringup_usermulti_freemodifs", cbtnSpRingUpUserMultiplicatedFreeModifs);
            GetSetSecProfileCb(null, true, "secpro_ringup_outofstock", cbtnSpRingUpOutOfStockItems);
            GetSetSecProfileCb(null, true, "secpro_set_stockqty", cbtnSpSetStockQty);
            GetSetSecProfileCb(null, true, "secpro_change_item_price", cbtnSpChangeItemPrice);
            GetSetSecProfileCb(null, true, "secpro_hold_items", cbtnSpHoldItems);
            GetSetSecProfileCb(null, true, "secpro_resendkitchen", cbtnSpKitchenReSend);
            GetSetSecProfileCb(null, true, "secpro_split_check", cbtnSpSplitCheck);
            GetSetSecProfileCb(null, true, "secpro_change_guestqty", cbtnSpChangeGuestQty);
            GetSetSecProfileCb(null, true, "secpro_change_pricelevel", cbtnSpChangePriceLevel);
            GetSetSecProfileCb(null, true, "secpro_servicecharge_override", cbtnSpServiceChargeOverride);
            GetSetSecProfileCb(null, true, "secpro_extstatus_next", cbtnSpExtraStatusNext);
            GetSetSecProfileCb(null, true, "secpro_extstatus_prev", cbtnSpExtraStatusPrev);
            GetSetSecProfileCb(null, true, "secpro_foc", cbtnSpFoc);
            GetSetSecProfileCb(null, true, "secpro_transferitems_tomy", cbtnSpTransferItemsToEmployeTablesTabs);
            GetSetSecProfileCb(null, true, "secpro_transferitems_toany", cbtnSpTransferItemsToAnyTablesTabs);
            GetSetSecProfileCb(null, true, "secpro_lb_typing_cardno", cbtnSpLbTypingCardNo);
            GetSetSecProfileCb(null, true, "secpro_lb_member_enroll", cbtnSpLbMemberEnroll);
            GetSetSecProfileCb(null, true, "secpro_cashup_cashdrawer", cbtnSpCashupCashDrawer);
            GetSetSecProfileCb(null, true, "secpro_paidinout", cbtnSpPaidInOut);
            GetSetSecProfileCb(null, true, "secpro_enter_settlescreen", cbtnSpEnterSettleScreen);
            GetSetSecProfileCb(null, true, "secpro_opencashdrawer_afterfinalization", cbtnSpOpenCashDrawerAfterFinalization);
            GetSetSecProfileCb(null, true, "secpro_override_credit_limit", cbtnSpOverrideCreditLimit);
            GetSetSecProfileCb(null, true, "secpro_customerlookup_onaccount", cbtnSpCustomerLookupForOnAccount);
            GetSetSecProfileCb(null, true, "secpro_surcharge", cbtnSpSurcharge);
            GetSetSecProfileCb(null, true, "secpro_kds_bump_ticket", cbtnSpKdsBumpTicket);
            GetSetSecProfileCb(null, true, "secpro_kds_recall_ticket", cbtnSpKdsRecallTicket);
            GetSetSecProfileCb(null, true, "secpro_kds_cooking_item", cbtnSpKdsCookingItem);
            GetSetSecProfileCb(null, true, "secpro_kds_recall_item", cbtnSpKdsRecallItem);
            GetSetSecProfileCb(null, true, "secpro_backoffice", cbtnSpBackOffice);
            GetSetSecProfileCb(null, true, "secpro_printexport", cbtnSpPrintExport);
            GetSetSecProfileCb(null, true, "secpro_bo_items", cbtnSpBoItems);
            GetSetSecProfileCb(null, true, "secpro_bo_menu_expert", cbtnSpBoMenuExpert);
            GetSetSecProfileCb(null, true, "secpro_bo_customers", cbtnSpBoCustomers);
            GetSetSecProfileCb(null, true, "secpro_bo_images", cbtnSpBoImages);
            GetSetSecProfileCb(null, true, "secpro_bo_reports_view", cbtnSpBoReportsView);
            GetSetSecProfileCb(null, true, "secpro_bo_reports", cbtnSpBoReportsEdit);
            GetSetSecProfileCb(null, true, "secpro_bo_audittrial", cbtnSpBoAuditTrial);
            GetSetSecProfileCb(null, true, "secpro_bo_clockin_edit", cbtnSpBoClockinEdit);
            GetSetSecProfileCb(null, true, "secpro_bo_users", cbtnSpBoUsers);
            GetSetSecProfileCb(null, true, "secpro_bo_users_higherlevel", cbtnSpBoUsersHigherLevel);
            GetSetSecProfileCb(null, true, "secpro_bo_posterminals", cbtnSpBoPosTerminals);
            GetSetSecProfileCb(null, true, "secpro_bo_payments", cbtnSpBoPayments);
            GetSetSecProfileCb(null, true, "secpro_bo_gratuity", cbtnSpBoGratuity);
            GetSetSecProfileCb(null, true, "secpro_bo_floordesigner", cbtnSpBoFloorDesigner);
            GetSetSecProfileCb(null, true, "secpro_bo_storesettings", cbtnSpBoStoreSetts);
            GetSetSecProfileCb(null, true, "secpro_bo_supportsettings", cbtnSpBoSupportSetts);
            GetSetSecProfileCb(null, true, "secpro_bo_taxes", cbtnSpBoTaxes);
            // Runs after all buttons are filled, so the base reload sees the panel already
            // populated.
            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// With isSetCb true, reads the cached profile for appsettsName into cbtn. With it false,
        /// writes cbtn.Tag back for the current scope, and dbScope is passed straight to the
        /// AppSetts setter. Both modes find the row's override check button by its table position:
        /// column 3 in the same row as cbtn.
        /// </summary>
        private void GetSetSecProfileCb(DbScope dbScope, bool isSetCb, string appsettsName, KryptonDropButton cbtn)
        {
                if (isSetCb)
                {
                    // The lookup uses whichever scope fields are set. If no profile is found, the
                    // button's Text and Tag both become null.
                    var secProfile = AppSetts.GetCachedSecProfile(appsettsName, explicitCashRegister, explicitUserJob, explicitUser);
                    cbtn.Text = secProfile?.name;
                    // Tag holds the profile entity itself. The write path reads it back with "as
                    // SecProfiles", so anything else left in Tag is saved as null.
                    cbtn.Tag = secProfile;
                    // The override column matters only when the panel is scoped to a cash
                    // register, a user job or a user. With no scope set, the check buttons are
                    // left as they are.
                    if (explicitCashRegister != null || explicitUserJob != null || explicitUser != null)
                    {
                        // isSetForSettingExact is true only when a setting is found and at least
                        // one of its scope fields is set. A setting with cashregister, userjob and
                        // user all null counts as not exact, so its row starts with the override
                        // unchecked.
                        var setForSettingExact = AppSetts.GetCached(appsettsName, explicitCashRegister, explicitUserJob, explicitUser, false);
                        bool isSetForSettingExact = setForSettingExact != null && (setForSettingExact.cashregister != null || setForSettingExact.userjob != null || setForSettingExact.user != null);

                        // If column 3 of this row is not a KryptonCheckButton, the method returns
                        // quietly, with Text and Tag already set above.
                        var cellPosition = tableCtrl.GetCellPosition(cbtn);
                        if (!(CtrlHelper.GetAnyControlFromPosition(tableCtrl, 3, cellPosition.Row) is KryptonCheckButton ctrlOverrideCb)) return;

                        // Checked is assigned before Tag. A CheckedChanged handler fired by this
                        // assignment therefore sees the previous Tag, which on a first load holds
                        // no key name.
                        ctrlOverrideCb.Visible = true;
                        ctrlOverrideCb.Checked = isSetForSettingExact;
                        // The key name is stored here so that cbtnOverride_CheckedChanged can look
                        // the profile up again when the user toggles the override.
                        ctrlOverrideCb.Tag = appsettsName;
                    }
                }
                else
                {
                    // Scoped save: the override check button in the same row decides what is
                    // written.
                    if (explicitCashRegister != null || explicitUserJob != null || explicitUser != null)
                    {
                        var cellPosition = tableCtrl.GetCellPosition(cbtn);
                        if (!(CtrlHelper.GetAnyControlFromPosition(tableCtrl, 3, cellPosition.Row) is KryptonCheckButton ctrlOverrideCb)) return;

                        // The first flag passed is the inverse of the override check: an unchecked
                        // override sends true and a checked one sends false. The profile from Tag
                        // goes in the last argument, and the run of nulls leaves the other value
                        // parameters empty.
                        AppSetts.SetSettingOrDeleteExact(dbScope, !ctrlOverrideCb.Checked, appsettsName, explicitCashRegister, explicitUserJob, explicitUser, null, null, null, null, null, null, null, null, cbtn.Tag as SecProfiles);
                    }
                    else
                    {
                        // Unscoped save: the profile from Tag is written with all three scope
                        // arguments null. A cleared button writes a null profile.
                        AppSetts.SetSecProfile(dbScope, appsettsName, cbtn.Tag as SecProfiles, null, null, null);
                    }
                }
        }

        /// <summary>
        /// Opens the profile picker on the clicked drop button and shows the chosen profile on it.
        /// </summary>
        private void cbSecProfile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is KryptonDropButton cb)) return;

                // The current Tag is passed in as the starting selection. If the popup returns
                // null or something other than a SecProfiles, the "??" keeps the old Tag, so
                // cancelling leaves the button unchanged.
                SecProfiles secProfile = EntityPopup<SecProfiles>.Popup(null, new SecProfilesUC(), cb.Tag, false) as SecProfiles ?? cb.Tag as SecProfiles;
                cb.Text = secProfile?.name;
                cb.Tag = secProfile;
            }
            catch (Exception ex)
            {
                // Errors are only logged. The button keeps whatever Text and Tag it had before the
                // failing step.
                TraceHelper.Ex(ex, typeof(PermissionsUC));
            }
        }
        /// <summary>
        /// Opening the drop-down behaves exactly like a click, so both open the same picker.
        /// </summary>
        private void cbSecProfile_DropDown(object sender, ContextPositionMenuArgs e)
        {
            cbSecProfile_Click(sender, e);
        }

        /// <summary>
        /// Clears the profile on the drop button to the left of the clicked clear button, which
        /// makes the next save write no profile for that key.
        /// </summary>
        private void btnSecProfileClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is KryptonButton cb)) return;

                if (!(cb.Parent is TableLayoutPanel tableLayoutPanel1)) return;

                // The drop button is looked up one column to the left in the same row. For
                // example, a clear button at column 2, row 5 targets the control at column 1, row
                // 5, which matches the 1-2-3 column layout used by cbtnOverride_CheckedChanged.
                var position= tableLayoutPanel1.GetPositionFromControl(cb);
                // The method does nothing if the neighbouring control is not a KryptonDropButton.
                if (!(tableLayoutPanel1.GetControlFromPosition(position.Column - 1, position.Row) is KryptonDropButton cbSecProfile)) return;

                cbSecProfile.Text = null;
                cbSecProfile.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PermissionsUC));
            }
        }

        /// <summary>
        /// Turns the row's profile controls on or off with the override, and shows the profile that
        /// applies in the new state.
        /// </summary>
        private void cbtnOverride_CheckedChanged(object sender, EventArgs e)
        {
            try {
                if (!(sender is KryptonCheckButton cb)) return;

                // The row is found through tableCtrl, not through the check button's parent.
                // Column 1 must hold the drop button and column 2 the clear button; otherwise the
                // handler stops.
                var cellPosition= tableCtrl.GetCellPosition(cb);
                if (!(tableCtrl.GetControlFromPosition(1, cellPosition.Row) is KryptonDropButton cbSecProfile)) return;
                if (!(tableCtrl.GetControlFromPosition(2, cellPosition.Row) is KryptonButton btnSecProfile)) return;
                // Editing is possible only while the override is checked, because unchecked rows
                // are saved by SetSettingOrDeleteExact with the flag set to true.
                cbSecProfile.Enabled = cb.Checked;
                btnSecProfile.Enabled = cb.Checked;

                // Tag holds the key name only after the read path has set it. Before that, only
                // Enabled changes.
                if (cb.Tag is string appsettsName)
                {
                    // When checked, the lookup uses the panel's scope. When unchecked, all three
                    // scope arguments are null, so the button shows the profile found without any
                    // scope. For example, unchecking a user override shows the unscoped profile
                    // instead of the user's own.
                    var secProfile = AppSetts.GetCachedSecProfile(appsettsName, cb.Checked ? explicitCashRegister : null, cb.Checked ? explicitUserJob : null, cb.Checked ? explicitUser : null);
                    cbSecProfile.Text = secProfile?.name;
                    cbSecProfile.Tag = secProfile;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PermissionsUC));
            }
        }

        /// <summary>
        /// Saves every profile button, reloads the cache, and reports the result to the user.
        /// </summary>
        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses a null DbScope, which each setter receives as is.
                bool applied = ApplySecProfiles(null);
                // The cache is reloaded even when saving failed, so later cached reads reflect
                // whatever writes happened before the failure.
                AppSetts.ReloadCache(null, null, true);
                // ApplySecProfiles returns false only when one of its calls threw an exception,
                // which it has already logged.
                if (!applied)
                {
                    MessageBox.Show("Error - settings could not be saved", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                MessageBox.Show("Succcess - settings have been saved", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PermissionsUC));
            }
        }

        /// <summary>
        /// Writes every key from its button in the same order as the reload. The first exception
        /// stops the loop and returns false: keys before it have already been passed to the
        /// setters, and keys after it are skipped.
        /// </summary>
        public bool ApplySecProfiles(DbScope dbScope)
        {
            //exit app
            try
            {
                // Each call goes through the write branch of GetSetSecProfileCb. Adding a key
                // means adding it both here and in TemplateReloadMainlist.
                GetSetSecProfileCb(dbScope, false, "secpro_exitapp", cbtnSpExitApp);
                GetSetSecProfileCb(dbScope, false, "secpro_switchdb", cbtnSpSwitchDb);
                GetSetSecProfileCb(dbScope, false, "secpro_terminateusersession", cbtnSpTerminateUserSession);
                GetSetSecProfileCb(dbScope, false, "secpro_opentable", cbtnSpOpenTable);
                GetSetSecProfileCb(dbScope, false, "secpro_opentab", cbtnSpOpenTab);
                GetSetSecProfileCb(dbScope, false, "secpro_transfertables", cbtnSpTransferTablesTabs);
                GetSetSecProfileCb(dbScope, false, "secpro_movetabletab", cbtnSpMoveTablesTabs);
                GetSetSecProfileCb(dbScope, false, "secpro_setwaiterarea", cbtnSpWaiterArea);
                GetSetSecProfileCb(dbScope, false, "secpro_mergetables", cbtnSpMergeTable);
                GetSetSecProfileCb(dbScope, false, "secpro_endofday", cbtnSpEndOfDay);
                GetSetSecProfileCb(dbScope, false, "secpro_clockin", cbtnSpClockIn);
                GetSetSecProfileCb(dbScope, false, "secpro_clockout", cbtnSpClockOut);
                GetSetSecProfileCb(dbScope, false, "secpro_clockinoutallempl", cbtnSpClockInOutAllEmpl);
                GetSetSecProfileCb(dbScope, false, "secpro_printreceiptcopy", cbtnSpPrintReceiptCopy);
                GetSetSecProfileCb(dbScope, false, "secpro_assigncashdrawer", cbtnSpAssignCashDrawer);
                GetSetSecProfileCb(dbScope, false, "secpro_assigncashdrawerforany", cbtnSpAssignUnassignCashDrawerForOthers);
                GetSetSecProfileCb(dbScope, false, "secpro_balanceadjustment", cbtnSpBalanceAdjustment);
                GetSetSecProfileCb(dbScope, false, "secpro_balancepayment", cbtnSpBalancePayment);
                GetSetSecProfileCb(dbScope, false, "secpro_changepayment", cbtnSpChangePayment);
                GetSetSecProfileCb(dbScope, false, "secpro_changesortby", cbtnSpChangeSortBy);
                GetSetSecProfileCb(dbScope, false, "secpro_enter_kds", cbtnSpEnterBumpPrepScreens);
                GetSetSecProfileCb(dbScope, false, "secpro_printguestcheck", cbtnSpPrintGuestCheck);
                GetSetSecProfileCb(dbScope, false, "secpro_reprintguestcheck", cbtnSpReprintGuestCheck);
                GetSetSecProfileCb(dbScope, false, "secpro_reorderreceipt", cbtnSpReOrderReceipt);
                GetSetSecProfileCb(dbScope, false, "secpro_deleteitembeforesend", cbtnSpDeleteItemBeforeSend);
                GetSetSecProfileCb(dbScope, false, "secpro_deleteitemaftersend", cbtnSpDeleteItemAfterSend);
                GetSetSecProfileCb(dbScope, false, "secpro_deleteitemafterprint", cbtnSpDeleteItemAfterPrint);
                GetSetSecProfileCb(dbScope, false, "secpro_deletemodifsbeforesend", cbtnSpDeleteModifsBeforeSend);
                GetSetSecProfileCb(dbScope, false, "secpro_deletemodifsaftersend", cbtnSpDeleteModifsAfterSend);
                GetSetSecProfileCb(dbScope, false, "secpro_deletemodifsafterprint", cbtnSpDeleteModifsAfterPrint);
                GetSetSecProfileCb(dbScope, false, "secpro_editmodifsbeforesend", cbtnSpEditModifsBeforeSend);
                GetSetSecProfileCb(dbScope, false, "secpro_editmodifsaftersend", cbtnSpEditModifsAfterSend);
                GetSetSecProfileCb(dbScope, false, "secpro_editmodifsafterprint", cbtnSpEditModifsAfterPrint);
                GetSetSecProfileCb(dbScope, false, "secpro_changeitemqtyafterprint", cbtnSpChangeItemQtyAfterPrint);
                GetSetSecProfileCb(dbScope, false, "secpro_refund", cbtnSpRefund);
                GetSetSecProfileCb(dbScope, false, "secpro_onlyreceipttype", cbtnSpOnlyOrderType);
                GetSetSecProfileCb(dbScope, false, "secpro_opencashdrawer", cbtnSpOpenCashDrawerOnDemand);
                GetSetSecProfileCb(dbScope, false, "secpro_ringup_openpricename", cbtnSpRingUpOpenPriceNameItem);
                GetSetSecProfileCb(dbScope, false, "secpro_ringup_usermulti_freemodifs", cbtnSpRingUpUserMultiplicatedFreeModifs);
                GetSetSecProfileCb(dbScope, false, "secpro_ringup_outofstock", cbtnSpRingUpOutOfStockItems);
                GetSetSecProfileCb(dbScope, false, "secpro_set_stockqty", cbtnSpSetStockQty);
                GetSetSecProfileCb(dbScope, false, "secpro_change_item_price", cbtnSpChangeItemPrice);
                GetSetSecProfileCb(dbScope, false, "secpro_hold_items", cbtnSpHoldItems);
                GetSetSecProfileCb(dbScope, false, "secpro_resendkitchen", cbtnSpKitchenReSend);
                GetSetSecProfileCb(dbScope, false, "secpro_split_check", cbtnSpSplitCheck);
                GetSetSecProfileCb(dbScope, false, "secpro_change_guestqty", cbtnSpChangeGuestQty);
                GetSetSecProfileCb(dbScope, false, "secpro_change_pricelevel", cbtnSpChangePriceLevel);
                GetSetSecProfileCb(dbScope, false, "secpro_servicecharge_override", cbtnSpServiceChargeOverride);
                GetSetSecProfileCb(dbScope, false, "secpro_extstatus_next", cbtnSpExtraStatusNext);
                GetSetSecProfileCb(dbScope, false, "secpro_extstatus_prev", cbtnSpExtraStatusPrev);
                GetSetSecProfileCb(dbScope, false, "secpro_foc", cbtnSpFoc);
                GetSetSecProfileCb(dbScope, false, "secpro_transferitems_tomy", cbtnSpTransferItemsToEmployeTablesTabs);
                GetSetSecProfileCb(dbScope, false, "secpro_transferitems_toany", cbtnSpTransferItemsToAnyTablesTabs);
                GetSetSecProfileCb(dbScope, false, "secpro_lb_typing_cardno", cbtnSpLbTypingCardNo);
                GetSetSecProfileCb(dbScope, false, "secpro_lb_member_enroll", cbtnSpLbMemberEnroll);
                GetSetSecProfileCb(dbScope, false, "secpro_cashup_cashdrawer", cbtnSpCashupCashDrawer);
                GetSetSecProfileCb(dbScope, false, "secpro_paidinout", cbtnSpPaidInOut);
                GetSetSecProfileCb(dbScope, false, "secpro_enter_settlescreen", cbtnSpEnterSettleScreen);
                GetSetSecProfileCb(dbScope, false, "secpro_opencashdrawer_afterfinalization", cbtnSpOpenCashDrawerAfterFinalization);
                GetSetSecProfileCb(dbScope, false, "secpro_override_credit_limit", cbtnSpOverrideCreditLimit);
                GetSetSecProfileCb(dbScope, false, "secpro_customerlookup_onaccount", cbtnSpCustomerLookupForOnAccount);
                GetSetSecProfileCb(dbScope, false, "secpro_surcharge", cbtnSpSurcharge);
                GetSetSecProfileCb(dbScope, false, "secpro_kds_bump_ticket", cbtnSpKdsBumpTicket);
                GetSetSecProfileCb(dbScope, false, "secpro_kds_recall_ticket", cbtnSpKdsRecallTicket);
                GetSetSecProfileCb(dbScope, false, "secpro_kds_cooking_item", cbtnSpKdsCookingItem);
                GetSetSecProfileCb(dbScope, false, "secpro_kds_recall_item", cbtnSpKdsRecallItem);
                GetSetSecProfileCb(dbScope, false, "secpro_backoffice", cbtnSpBackOffice);
                GetSetSecProfileCb(dbScope, false, "secpro_printexport", cbtnSpPrintExport);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_items", cbtnSpBoItems);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_menu_expert", cbtnSpBoMenuExpert);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_customers", cbtnSpBoCustomers);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_images", cbtnSpBoImages);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_reports_view", cbtnSpBoReportsView);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_reports", cbtnSpBoReportsEdit);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_audittrial", cbtnSpBoAuditTrial);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_clockin_edit", cbtnSpBoClockinEdit);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_users", cbtnSpBoUsers);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_users_higherlevel", cbtnSpBoUsersHigherLevel);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_posterminals", cbtnSpBoPosTerminals);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_payments", cbtnSpBoPayments);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_gratuity", cbtnSpBoGratuity);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_floordesigner", cbtnSpBoFloorDesigner);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_storesettings", cbtnSpBoStoreSetts);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_supportsettings", cbtnSpBoSupportSetts);
                GetSetSecProfileCb(dbScope, false, "secpro_bo_taxes", cbtnSpBoTaxes);

                // Reached only if no call threw.
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PermissionsUC));
                return false;
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the control, then lets the base
        /// class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, so it is checked before
            // use, and it is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
