using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Restaurant floor panels (FlexPanels of the restaurant mode) admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class RestaurantDesignerUC : VS.VSRestaurantDesignerUC
    {
        readonly EntityGridLayout layout;

        public RestaurantDesignerUC()
        {
            layout = new EntityGridLayout(this, "name", "descr", "ctrltype", "isactive");
            Text = "Restaurant Designer";
            Dock = DockStyle.Fill;
        }

        public override GUIs.Raw.FastKryptonDataGridView Dgv => layout.Dgv;
        public override BindingSource Bs => layout.Bs;
        public override Panel CrudButtons => layout.CrudButtons;
        public override Control AddButton => layout.AddButton;
        public override Control EditButton => layout.EditButton;
        public override Control DeleteButton => layout.DeleteButton;
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => layout.Navigation;
        public override ContextMenuStrip CmsMenu => layout.CmsMenu;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => layout.ItemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => layout.ItemSelectNone;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => layout.ItemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => layout.ItemExport;
        public override string SecProfileAppSettsName => "secpro_bo_floordesigner";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(FlexPanels.List(null, FlexPanels.CtrlModes.Restaurant, false));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override FlexPanels PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override FlexPanels PerformEdit(FlexPanels ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        FlexPanels PerformEditForm(GlobalUserControl.FormMode mode, FlexPanels ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<FlexPanels>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
