/*
 * Gives the payments admin grid its data and behaviour: overrides hand the designer's grid,
 * binding source, button panel, buttons and context menu items to the generic Payments entity
 * control base. They also supply the list, reload step and add/edit dialogs. Activate and Reload
 * both call the base template TemplateBeginReloadEnd and differ only in the flag they pass. The
 * rows shown come from the shared Payments cache, which TemplateReloadMainlist refreshes before
 * handing over to the base reload.
 */
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    partial class PaymentsUC : ePOS.GUI.AdminPanels.PaymentsMgmtUC.VS.VSPaymentsUC
    {
        public PaymentsUC()
        {
            InitializeComponent();
            // Fill docking lets the control take the whole host area once it is added.
            this.Text = "Payments";
            
            this.Dock = DockStyle.Fill;
        }

        #region Component Access properties Implementation

        public override GUIs.Raw.FastKryptonDataGridView Dgv
        {
            get { return dgvMain; }
        }

        public override BindingSource Bs
        {
            get { return bsMain; }
        }

        public override Panel CrudButtons
        {
            get { return panelButtons; }
        }

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown
        {
            get { return pNavigation; }
        }

        public override ContextMenuStrip CmsMenu
        {
            get { return cmsMain; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectAll
        {
            get { return itemSelectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectNone
        {
            get { return itemUnselectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns
        {
            get { return itemConfigColumns; }
        }

        public override ToolStripMenuItem CmsMenuItem_Export
        {
            get { return itemExport; }
        }

        public override Control DeleteButton
        {
            get { return btnDelete; }
        }

        public override Control AddButton
        {
            get { return btnNew; }
        }

        public override Control EditButton
        {
            get { return btnEdit; }
        }

        public override Control MoveUpButton
        {
            get { return btnUp; }
        }

        public override Control MoveDownButton
        {
            get { return btnDown; }
        }

        /// <summary>
        /// Key handed to the base to look up the security profile setting for this panel.
        /// </summary>
        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_payments"; }
        }

        #endregion

        #region IEntityUserControl implementation
        /// <summary>
        /// Passes false, so the cache reload below uses the remote check instead of forcing a
        /// refresh.
        /// </summary>
        public override bool Activate()
        {
            return this.TemplateBeginReloadEnd(false);
        }
        /// <summary>
        /// Passes true, the forced path, where ReloadCache receives null as its second argument.
        /// </summary>
        public override bool Reload()
        {
            return this.TemplateBeginReloadEnd(true);
        }
        #endregion

        #region Mainlist

        /// <summary>
        /// Returns the shared Payments cache itself, so whatever ReloadCache loads is what the grid
        /// lists.
        /// </summary>
        public override ObservableRangeCollection<Payments> mainlist
        {
            get { return Payments.CachedList; }
        }
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // When forced, null goes as the second argument; otherwise the result of
            // Payments.RefreshLastRemoteVid(null) does. The cache is refreshed first so the base
            // reload then works on the updated list.
            Payments.ReloadCache(null, forceReload ? null : Payments.RefreshLastRemoteVid(null), true);
            return base.TemplateReloadMainlist(forceReload);
        }
        #endregion

        #region Perform Add & Edit

        /// <summary>
        /// Returns the new entity only when the dialog reports success; cancel or any exception
        /// yields null after tracing.
        /// </summary>
        public override Payments PerformAdd()
        {
            try
            {
                // NEW mode with no entity; this control is passed to the form as its third
                // argument.
                PaymentForm frm = new PaymentForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.Payment : null;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(PaymentsUC));
                return null;
            }
        }

        /// <summary>
        /// Same pattern as PerformAdd, in EDIT mode with the given entity.
        /// </summary>
        public override Payments PerformEdit(Payments ent)
        {
            try
            {
                PaymentForm frm = new PaymentForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.Payment : null;
            }
            catch (Exception x)
            {
                TraceHelper.Ex(x, typeof(PaymentsUC));
                return null;
            }
        }
        #endregion

    }
}
