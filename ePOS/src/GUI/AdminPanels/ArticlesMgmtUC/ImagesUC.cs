using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Images admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is ImageForm.
    /// </summary>
    internal class ImagesUC : VS.VSImagesUC
    {
        public ImagesUC()
        {
            new EntityGridLayout(this, "name", "filename", "filetype", "width", "height", "filesize");
            Text = "Images";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_images";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Images.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Images PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Images PerformEdit(Images ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Images PerformEditForm(GlobalUserControl.FormMode mode, Images ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new ImageForm(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
