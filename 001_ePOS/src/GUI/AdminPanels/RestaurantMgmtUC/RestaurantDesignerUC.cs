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
        public RestaurantDesignerUC()
        {
            new EntityGridLayout(this, "name", "descr", "ctrltype", "isactive");
            Text = "Restaurant Designer";
            Dock = DockStyle.Fill;
        }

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
