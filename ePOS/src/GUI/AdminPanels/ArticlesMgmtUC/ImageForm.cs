using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Edit form of an image (ImagesUC): the entity's property grid under its picture and a button
    /// that loads a picture file into the image (LoadPicture).
    /// </summary>
    internal class ImageForm : EntityEditForm<Images>
    {
        readonly PictureBox pbImage;

        public ImageForm(GlobalUserControl.FormMode mode, Images ent, EntityUserControl<Images> uc)
            : base(mode, ent, uc)
        {
            // The save sizes the picture to the image's library, which the screen's list leaves unloaded.
            if (Entity.imagelib != null && !EntityHelper.IsInit(Entity.imagelib))
                Entity.imagelib = ImageLibs.Get(null, Entity.ImageLibId);
            pbImage = new PictureBox() { Name = "pbImage", Dock = DockStyle.Top, Height = 240, SizeMode = PictureBoxSizeMode.Zoom, Image = Entity.GetImageBitmapRaw() as Image };
            var btnLoad = new Button() { Name = "btnLoad", Text = "Load Picture...", Dock = DockStyle.Top, Height = 60 };
            btnLoad.Click += btnLoad_Click;
            Controls.Add(pbImage);
            Controls.Add(btnLoad);
        }

        void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dlg = new OpenFileDialog() { Filter = "Pictures|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.ico|All files|*.*" })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        LoadPicture(dlg.FileName);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ImageForm));
                MessageBox.Show("The picture could not be loaded.\n\n" + ex.Message, "Images", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The file's name, type, bytes and size go into the image, and its bitmap is what the save
        /// sizes to the image's library (the first library, or a new one when there is none) and
        /// makes the thumbnail of (Images.PreSaveOrUpdateActions).
        /// </summary>
        public void LoadPicture(string filePath)
        {
            var data = File.ReadAllBytes(filePath);
            var image = Image.FromStream(new MemoryStream(data));
            Entity.filename = Path.GetFileName(filePath);
            Entity.filetype = Path.GetExtension(filePath);
            Entity.SetLargeImageData(data, image.Width, image.Height, data.Length);
            Entity.SetImageBitmapRaw(image, Entity.modified, true, image.RawFormat);
            Entity.imagelib = Entity.imagelib ?? ImageLibs.List(null).FirstOrDefault() ?? new ImageLibs(null, true) { name = "Images" };
            pbImage.Image = image;
            Controls.OfType<PropertyGrid>().Single().Refresh();
        }

        public override bool Save()
        {
            // A library made by LoadPicture is stored before the image that refers to it.
            var rr = Entity.imagelib?.id == Guid.Empty ? Entity.imagelib.Save() : null;
            if (rr.IsNotOk())
            {
                MessageBox.Show("Error: cannot add image library\n\n" + rr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return base.Save();
        }
    }
}
