using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Restaurant floor panels (FlexPanels of the restaurant mode) admin screen: lists and deletes
    /// through the base control (grid and buttons built by EntityGridLayout); New and Edit open the
    /// floor designer, which lays out every floor.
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

        public override FlexPanels PerformAdd() => OpenFloorDesigner();
        public override FlexPanels PerformEdit(FlexPanels ent) => OpenFloorDesigner();

        /// <summary>The designer saves the floors itself; the list is read again when it closes.</summary>
        FlexPanels OpenFloorDesigner()
        {
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new ButtonsMgmtUC.FloorDesignerForm(), this);
            Reload();
            return null;
        }
    }
}
