/*
 * Supplies the security-profile admin list to its base view class. It exposes the designer's grid,
 * binding source, buttons and menu items through overrides, keeps one static cached list of
 * profiles shared by every instance, and opens a dialog form for adding and editing. Activate and
 * Reload differ only in the flag they pass to TemplateBeginReloadEnd. When users still hold the
 * profile being deleted, the user must pick a replacement first.
 */
using System;
using System.Windows.Forms;
using StandardUtilities;
using StandardDataDb.Entities;
using GUIs.Common.Admin;
using GUIs.Common;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    partial class SecProfilesUC : ePOS.GUI.AdminPanels.SystemMgmtUC.VS.VSSecProfilesUC
    {
        #region View
        /// <summary>
        /// The base view reaches the designer's controls only through these overrides.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return this.dgvMain; } }
        public override BindingSource Bs { get { return this.bsMain; } }
        public override Panel CrudButtons { get { return this.panelButtons; } }
        public override UpDownNavigation NavigationUpDown { get { return this.pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return this.cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }
        public override Control DeleteButton { get { return this.btnDelete; } }
        public override Control AddButton { get { return this.btnNew; } }
        public override Control EditButton { get { return this.btnEdit; } }
        public override string SecProfileAppSettsName { get { return "secpro_bo_supportsettings"; } }
        #endregion
        #region Outer methods
        public override bool Activate() { return TemplateBeginReloadEnd(false); }
        public override bool Reload() { return TemplateBeginReloadEnd(true); }
        #endregion
        #region Mainlist methods
        /// <summary>
        /// Static, so the list and its version marker are shared by all instances, including the
        /// one created as a picker in PerformDeleteRaw.
        /// </summary>
        private static ObservableRangeCollection<SecProfiles> GlobalMainlist = new ObservableRangeCollection<SecProfiles>();
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid));
        public override ObservableRangeCollection<SecProfiles> mainlist { get { return GlobalMainlist; } set { GlobalMainlist = value; } }
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The remote version is read once, and the same value drives both the check and the
            // marker update after the list is replaced.
            var localVid = StandardDataDb.Entities.SecProfiles.RefreshLastRemoteVid(null);
            // The list is refetched when forced, or when either version check on the cached marker
            // reports a mismatch; otherwise the cached rows are reused.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(localVid) || (GlobalMainlistVid.NotEq(localVid)))
            {
                // ResetRange refills the existing collection, so anything bound to mainlist keeps
                // the same instance.
                mainlist.ResetRange(StandardDataDb.Entities.SecProfiles.List(null));
                GlobalMainlistVid.Update(localVid);
            }
            // The base step runs on every path, even when nothing was refetched.
            return base.TemplateReloadMainlist(forceReload);
        }
        #endregion
        #region CRUD methods
        public override SecProfiles PerformAdd()
        {
            try {
                // NEW mode passes no entity. The result is null when the dialog does not succeed
                // or when an exception is traced.
                var form = new SecProfileForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.SecProfile : null;
            } catch(Exception ex) {
                StandardPure.TraceHelper.Ex(ex, typeof(SecProfilesUC)); return null;
            }
        }
        public override SecProfiles PerformEdit(SecProfiles ent)
        {
            try {
                var form = new SecProfileForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);                
                return form.IsSuccess ? form.SecProfile : null;
            } catch(Exception ex) {
                StandardPure.TraceHelper.Ex(ex, typeof(SecProfilesUC)); return null;
            }
        }
        protected override DbRR PerformDeleteRaw(SecProfiles ent)
        {
            try {
                // A profile still used by users can be deleted only together with a replacement
                // that those users move to.
                if(!SecProfiles.IsEmpty(null, ent)) {
                    MessageBox.Show($"Profile '{ent.name}' is used by some users. You must specify new profile for these users", "Not empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // A fresh SecProfilesUC serves as the picker. If the popup returns null,
                    // control falls through to return null and nothing is deleted.
                    var newProfile = EntityPopup<SecProfiles>.Popup(null, new SecProfilesUC(), null, false, true, true, false, true, false, false, null, true, null, true, false) as SecProfiles;
                    if(newProfile != null) {
                        if(newProfile.id == ent.id) {
                            MessageBox.Show($"Selected profile is the same. You must specify different profile", "", MessageBoxButtons.OK, MessageBoxIcon.Error); return null;
                        }
                        return ent.Delete(null, newProfile);

                    }

                } else return ent.Delete(null, null);
                return null;
            } catch(Exception ex) {
                // Exceptions become an ERROR_DB result that carries the exception text, not a
                // null.
                StandardPure.TraceHelper.Ex(ex, typeof(SecProfilesUC)); return new DbRR(null, ex.ToString(), DbRR.DbResult.ERROR_DB, null);
            }
        }
        #endregion
    }
}
