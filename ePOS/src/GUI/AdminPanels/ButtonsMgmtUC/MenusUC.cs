/*
 * Shows the cached menu list in a grid, filtered by free text, control mode and menu type, and
 * lets the user add, edit, duplicate menus or toggle the default menu of a control mode and menu
 * type pair. The Template properties hand the designer's grid, binding source, buttons and context
 * menu items to the base class, which drives reloading and the CRUD calls back into the Perform
 * methods here. Every search trigger (text change, Enter, either check set) goes through
 * btnSearch_Click, which rebuilds searchOpt from the controls and then applies or removes the grid
 * filter. Startup mode and menu type set before Activate preselect their buttons, hide those
 * filter rows and override button state in each later search. Edit forms are cached per menu id
 * and disposed only when the control itself is disposed.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Keyboard;
using GUIs.Raw;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Forms;
using ePOS.GUI.AdminPanels.ButtonsMgmtUC.VS;
using ePOS.Properties;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Krypton.Toolkit;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class MenusUC : VSMenusUC
    {
        /// <summary>
        /// Replaced as a whole by GetSearchOptions on every search; if it is null,
        /// ApplySearchFilter returns without touching the current filter.
        /// </summary>
        public StandardDataDb.Entities.Menus.SearchOptions searchOpt = new StandardDataDb.Entities.Menus.SearchOptions();
        /// <summary>
        /// Set before Activate to lock the list to one control mode: Activate checks the matching
        /// button and hides the row, and GetSearchOptions uses this value ahead of any button
        /// state.
        /// </summary>
        public CtrlModes? searchStartupCtrlMode;
        /// <summary>
        /// Same role as searchStartupCtrlMode, but for the menu type row.
        /// </summary>
        public StandardDataDb.Entities.Menus.MenuType? searchStartupMenuType;
        public MenusUC()
            : base()
        {
            InitializeComponent();
            this.Text = "Menus";
            this.Dock = DockStyle.Fill;
        }

        #region Template
        /// <summary>
        /// These overrides only expose designer controls, so renaming or replacing a control means
        /// changing the matching property too.
        /// </summary>
        public override FastKryptonDataGridView Dgv { get { return dgvMain; } }

        public override BindingSource Bs { get { return bsMain; } }

        public override Panel CrudButtons { get { return panelButtons; } }

        public override UpDownNavigation NavigationUpDown { get { return pNavigation; } }

        public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

        public override Control DeleteButton { get { return this.btnDelete; } }
        public override Control AddButton { get { return this.btnNew; } }
        public override Control EditButton { get { return this.btnEdit; } }
        public override Control DuplicateButton { get { return this.btnDuplicate; } }
        public override string SecProfileAppSettsName { get { return "secpro_bo_items"; } }

        /// <summary>
        /// Loads without forcing first, then applies the startup choices; checking a button raises
        /// its check set's CheckedButtonChanged, which reruns the search. If the startup mode
        /// matches none of the listed values, no button is checked but the row is still hidden and
        /// GetSearchOptions still filters by that value.
        /// </summary>
        public override bool Activate()
        {
            TemplateBeginReloadEnd(false);
            if (this.searchStartupCtrlMode != null)
            {
                if (this.searchStartupCtrlMode == CtrlModes.Restaurant)
                    this.cbtnCtrlTypeRestaurant.Checked = true;
                else if (this.searchStartupCtrlMode == CtrlModes.Order)
                    this.cbtnCtrlTypeOrder.Checked = true;
                else if (this.searchStartupCtrlMode == CtrlModes.Settlement)
                    this.cbtnCtrlTypeSettlement.Checked = true;
                else if (this.searchStartupCtrlMode == CtrlModes.Admin)
                    this.cbtnCtrlTypeAdmin.Checked = true;
                else if (this.searchStartupCtrlMode == CtrlModes.KDS)
                    this.cbtnCtrlTypeKds.Checked = true;
                else if (this.searchStartupCtrlMode == CtrlModes.Online)
                    this.cbtnCtrlTypeOnline.Checked = true;
                this.flowCtrlType.Enabled = false;
                this.flowCtrlType.Visible = false;
            }
            if (this.searchStartupMenuType != null)
            {
                if (this.searchStartupMenuType == StandardDataDb.Entities.Menus.MenuType.ItemsMiddle)
                    this.cbtnMenuItemsMiddle.Checked = true;
                else if (this.searchStartupMenuType == StandardDataDb.Entities.Menus.MenuType.Miscellaneous)
                    this.cbtnMenuMisc.Checked = true;
                this.flowMenuType.Enabled = false;
                this.flowMenuType.Visible = false;
            }
            return true;
        }

        /// <summary>
        /// Unlike Activate, this forces a full reload of the cached list.
        /// </summary>
        public override bool Reload() { return TemplateBeginReloadEnd(true); }

        public override ObservableRangeCollection<StandardDataDb.Entities.Menus> mainlist { get { return StandardDataDb.Entities.Menus.CachedList; } }

        /// <summary>
        /// With forceReload the version argument is null; otherwise it is the result of
        /// RefreshLastRemoteVid. The filter is reapplied after the base reload so the refreshed
        /// list keeps the current search.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            StandardDataDb.Entities.Menus.ReloadCache(null, forceReload ? null : StandardDataDb.Entities.Menus.RefreshLastRemoteVid(null), true);
            var b = base.TemplateReloadMainlist(forceReload);
            ApplySearchFilter();
            return b;
        }

        /// <summary>
        /// Focus goes to the search box only when it can take it; any failure is logged, not
        /// thrown.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                if (tbSimpleSearch.Enabled && tbSimpleSearch.Visible)
                {
                    this.ActiveControl = tbSimpleSearch;
                    tbSimpleSearch.Focus();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// Edit forms kept alive per menu id so the same form object is reused for later edits of
        /// that menu; they are disposed together by DisposeModalForms.
        /// </summary>
        private readonly Dictionary<Guid, MenuForm> _LastModalMenuForms = new Dictionary<Guid, MenuForm>();

        /// <summary>
        /// Called from Dispose before the designer components are released; forms already disposed
        /// are skipped, and the finally block empties the dictionary even if one Dispose throws.
        /// </summary>
        private void DisposeModalForms()
        {
            try
            {
                if (_LastModalMenuForms.IsNOE())
                    return;
                foreach (var form in _LastModalMenuForms.Values)
                {
                    if (!form.IsDisposed)
                        form.Dispose();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
            finally { this._LastModalMenuForms.Clear(); }

        }

        #endregion

        #region CRUD
        /// <summary>
        /// Two-step choice: a control mode from a list built with 0, 4 and 5 as the second
        /// argument, then, for any mode other than Online, a menu type. Cancelling either dialog
        /// returns null and nothing is created. Online keeps ItemsMiddle as its menu type without
        /// asking.
        /// </summary>
        public override StandardDataDb.Entities.Menus PerformAdd()
        {
            try
            {
                var selectForm = new EnumSelectForm("Select Screen for NEW", EnumHelper.ToKeyValueList<CtrlModes>(true, new int[] { 0, 4, 5 }));
                GUIsHelper.ShowDialogFormMainAndDispose(selectForm, this);
                if (!selectForm.IsSuccess)
                    return null;
                var ctrlmode = (CtrlModes)selectForm.ResultInt;
                StandardDataDb.Entities.Menus.MenuType menuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
                if (ctrlmode != CtrlModes.Online)
                {
                    // The menu type list gets ItemsMiddle's value as its second argument for every
                    // mode except Order, and null for Order.
                    var form2 = new EnumSelectForm("Select Menu Type for NEW", EnumHelper.ToKeyValueList<StandardDataDb.Entities.Menus.MenuType>(true, (ctrlmode != CtrlModes.Order ? new int[] { (int)StandardDataDb.Entities.Menus.MenuType.ItemsMiddle } : null)));
                    GUIsHelper.ShowDialogFormMainAndDispose(form2, this);
                    if (!form2.IsSuccess)
                        return null;
                    menuType = (StandardDataDb.Entities.Menus.MenuType)form2.ResultInt;
                }
                var ent = new StandardDataDb.Entities.Menus(
                    null,
                    true)
                {
                    ctrlmodeEnum = ctrlmode,
                    typeEnum = menuType
                };
                // A new form per add, disposed after it closes; its MenuEnt is read after disposal
                // and returned only on success.
                var frm = new MenuForm();
                frm.Reload(GlobalUserControl.FormMode.NEW, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);

                return frm.IsSuccess ? frm.MenuEnt : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return null; }
        }

        public override StandardDataDb.Entities.Menus PerformEdit(StandardDataDb.Entities.Menus ent)
        {
            try
            {
                // Shown with ShowDialogFormMain, not the disposing variant, so the cached form
                // survives; Reload in EDIT mode resets it to the passed entity each time.
                var menuId = EntityHelper.GetId(ent);
                if (!this._LastModalMenuForms.TryGetValue(menuId, out var form))
                {
                    form = new MenuForm();
                    this._LastModalMenuForms[menuId] = form;
                }
                form.Reload(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMain(form, this);

                return form.IsSuccess ? form.MenuEnt : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return null; }
        }

        public override StandardDataDb.Entities.Menus PerformDuplicate(StandardDataDb.Entities.Menus ent)
        {
            try
            {
                // The copy has no id, so saving it creates a new menu; SetMaxDisplayWeight is
                // applied before the form opens in DUPLICATE mode.
                var ent_cpy = ent.ShallowCopyNoId().SetMaxDisplayWeight(null);

                var frm = new MenuForm();
                frm.Reload(GlobalUserControl.FormMode.DUPLICATE, ent_cpy, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.MenuEnt : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return null; }
        }
        #endregion

        /// <summary>
        /// Returns true only when a security profile was picked for the col_SecProfileName column;
        /// read-only cells, other columns and a cancelled popup return false and leave ent
        /// unchanged.
        /// </summary>
        protected override bool Dgv_ButtonCellClick(object sender, DataGridViewCellEventArgs e, StandardDataDb.Entities.Menus ent)
        {
            try
            {
                if (this.Dgv[e.ColumnIndex, e.RowIndex].ReadOnly)
                    return false;
                if (e.ColumnIndex == this.col_SecProfileName.Index)
                {
                    var rr = EntityPopup<SecProfiles>.Popup(null, new SecProfilesUC(), ent.secprofile, noneButtonVisible: true) as RR;
                    if (RRHelper.IsNotOk(rr))
                        return false;
                    // The none button is enabled, and a tag that is not a SecProfiles becomes null
                    // here, clearing the profile.
                    ent.secprofile = RRHelper.GetTag(rr) as SecProfiles;
                }
                else
                    return false;
                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex); return false; }
        }

        /// <summary>
        /// An empty option set removes the filter instead of applying one that would match
        /// everything.
        /// </summary>
        private void ApplySearchFilter()
        {
            try
            {
                if (searchOpt == null)
                    return;
                if (!searchOpt.IsEmpty())
                {
                    ApplyFilter(c => searchOpt.DoFilter(c as StandardDataDb.Entities.Menus));
                }
                else
                {
                    RemoveFilter();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        #region Search
        /// <summary>
        /// Within each row the first checked button in the listed order wins, and no checked button
        /// gives null for that criterion. Example: searchStartupCtrlMode = Order with Admin checked
        /// still yields ctrlMode = Order.
        /// </summary>
        private void GetSearchOptions()
        {
            try
            {
                CtrlModes? ctrlMode = null;
                if (this.cbtnCtrlTypeRestaurant.Checked) { ctrlMode = CtrlModes.Restaurant; }
                else if (this.cbtnCtrlTypeOrder.Checked) { ctrlMode = CtrlModes.Order; }
                else if (this.cbtnCtrlTypeSettlement.Checked) { ctrlMode = CtrlModes.Settlement; }
                else if (this.cbtnCtrlTypeAdmin.Checked) { ctrlMode = CtrlModes.Admin; }
                else if (this.cbtnCtrlTypeKds.Checked) { ctrlMode = CtrlModes.KDS; }
                else if (this.cbtnCtrlTypeOnline.Checked) { ctrlMode = CtrlModes.Online; }

                StandardDataDb.Entities.Menus.MenuType? menuType = null;
                if (this.cbtnMenuItemsMiddle.Checked) { menuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle; }
                else if (this.cbtnMenuMisc.Checked) { menuType = StandardDataDb.Entities.Menus.MenuType.Miscellaneous; }
                searchOpt = new StandardDataDb.Entities.Menus.SearchOptions()
                {
                    simpleInput = tbSimpleSearch.Text,
                    ctrlMode = searchStartupCtrlMode ?? ctrlMode,
                    menuType = searchStartupMenuType ?? menuType
                };
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }


        /// <summary>
        /// Wired to the search box's TextChanged, so each keystroke refilters; Enter and both check
        /// sets also end here.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();
                ApplySearchFilter();
                SetFocus();
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// Only the text is cleared; checked mode and type buttons stay. If the text was not empty,
        /// the change also fires TextChanged, so the search runs twice.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                tbSimpleSearch.Text = string.Empty;
                btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Character 13 is carriage return, the Enter key.
                if (e.KeyChar == 13)
                {
                    btnSearch_Click(sender, null);
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        private void checksetCtrlType_CheckedButtonChanged(object sender, EventArgs e)
        {
            this.btnSearch_Click(sender, null);
        }

        private void checksetMenuType_CheckedButtonChanged(object sender, EventArgs e)
        {
            this.btnSearch_Click(sender, null);
        }
        #endregion

        #region Menus
        /// <summary>
        /// Lets the host hide the set-default button where toggling defaults is not wanted.
        /// </summary>
        public bool DefaultButtonVisible
        {
            get { return this.btnSetDefault.Visible; }
            set { this.btnSetDefault.Visible = value; }
        }

        /// <summary>
        /// The default is looked up per control mode and menu type of the current row. An inactive
        /// menu needs a Yes to go on; if the row already is the default, a second Yes turns the
        /// action into cancelling it.
        /// </summary>
        private void btnSetDefault_Click(object sender, EventArgs e)
        {
            try
            {
                var ent = GetBsCurrent();
                if (ent == null)
                    return;
                if (!ent.isactive)
                {
                    var res = (MessageBox.Show($"Selected Menu {ent.NameDisplay} is disabled.\n\nDo you want to continue?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
                    if (res != DialogResult.Yes)
                        return;
                }
                var currentDefault = StandardDataDb.Entities.Menus.GetOrCached_Default(
                    null,
                    null,
                    false,
                    false,
                    ent.ctrlmodeEnum,
                    ent.typeEnum);
                bool needCancel = false;
                if (currentDefault != null && currentDefault.id == ent.id)
                {
                    var res = (MessageBox.Show($"Selected Menu {ent.NameDisplay} is already default menu.\n\nDo you want to cancel it?", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation));
                    if (res != DialogResult.Yes)
                        return;
                    needCancel = true;
                }
                // On success the message shows the old default and, when cancelling, an empty To.
                // The list is refreshed whether or not SetDefaultMenu succeeded.
                if (StandardDataDb.Entities.Menus.SetDefaultMenu(null, ent, needCancel))
                {
                    MessageBox.Show($"Default Menu has been changed.\n\nFrom: {currentDefault?.NameDisplay}\nTo: {(needCancel ? null : ent.NameDisplay)}", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                RefreshBindlist();

            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }

        /// <summary>
        /// Runs on each row change, querying the current default for that row's mode and type so
        /// the button text reads CANCEL DEFAULT only on the default menu.
        /// </summary>
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var ent = GetBsCurrent();
                if(ent == null)
                    return;
                var currentDefault = StandardDataDb.Entities.Menus.GetOrCached_Default(
                    null,
                    null,
                    false,
                    false,
                    ent.ctrlmodeEnum,
                    ent.typeEnum);
                if (currentDefault != null && currentDefault.id == ent.id)
                {
                    this.btnSetDefault.Text = "CANCEL DEFAULT";
                }
                else
                {
                    this.btnSetDefault.Text = "SET DEFAULT";
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex); }
        }
        #endregion



    }
}
