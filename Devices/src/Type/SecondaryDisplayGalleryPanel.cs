/*
 * A WinForms control that cycles through the pictures of a configured image library on a timer,
 * one at a time, in a zoomed picture box. On each tick it compares a version pair from Images and
 * AppSetts with the pair it last loaded at. When they differ, it disposes the held bitmaps and
 * reloads the library sorted by filename. With no images it shows DefaultGalleryImage, and a GIF
 * keeps the timer waiting for its animation length.
 */
using GUIs;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;

namespace Devices.Type
{
    public class SecondaryDisplayGalleryPanel : UserControl
    {
        /// <summary>
        /// Version pair the current GalleryImages were loaded at, compared on every tick to decide
        /// whether to reload.
        /// </summary>
        private CacheVid GalleryImagesVid = new CacheVid(-65535L, default(Guid));
        private Image _DefaultGalleryImage;
        /// <summary>
        /// Position of the next image to show; it wraps to 0 once it reaches the list count.
        /// </summary>
        private int GalleryImageTimerIdx = 0;
        private IList<Images> GalleryImages = null;

        public SecondaryDisplayGalleryPanel()
        {
            this.InitializeComponent();
        }

        public Image DefaultGalleryImage
        {
            // The image is shown at once, so something is visible until a tick replaces it.
            set { pbGallery.Image = (_DefaultGalleryImage = value); }
            get { return _DefaultGalleryImage; }
        }

        public event EventHandler GalleryTimerTick;

        public event EventHandler GalleryPictureBoxClick;

        public Color BackColorPanel
        {
            get { return this.BackColor; }
            set { this.BackColor = pbGallery.BackColor = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                // The setting is in seconds, so the default 5 gives 5000 ms. The direct tick call
                // shows the first image without waiting one interval.
                timerGallery.Interval = AppSetts.GetCachedInt("secdisplay_nextimage_sec", 5) * 1000;
                timerGallery.Start();
                timerGallery_Tick(this, e);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayGalleryPanel));
            }
        }

        private void DisposeGalleryImages()
        {
            // The picture box is cleared before the bitmaps are disposed so it never keeps a
            // disposed image. Resetting the version makes the next tick reload.
            pbGallery.Image = null;
            GalleryImages?.ForEach(i => i.DisposeImageBitmapRaw(true, false));
            GalleryImages = null;
            GalleryImagesVid.Reset();
        }

        private void timerGallery_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped here and restarted in finally, so the next interval counts from the end
                // of this tick and a changed Interval, including a GIF duration, takes effect.
                timerGallery.Stop();
                timerGallery.Interval = AppSetts.GetCachedInt("secdisplay_nextimage_sec", 5) * 1000;

                var xGalleryImagesVid = new CacheVid(Images.LastRemoteVid, AppSetts.LastRemoteVid);
                if (GalleryImagesVid.NotEq(xGalleryImagesVid))
                {
                    DisposeGalleryImages();
                    var imageLibId = AppSetts.GetCachedId("secdisplay_imagelib_id");
                    var imagelib = ImageLibs.Get(null, imageLibId, "*");
                    if (imagelib != null && imagelib.images.IsInitNotEmpty())
                    {
                        GalleryImages = imagelib.images.OrderBy(i => i.filename).ToList();
                        // The version is recorded only when the library has images.
                        GalleryImagesVid.UpdateMax(Images.LastRemoteVid, AppSetts.LastRemoteVid);
                        GalleryImageTimerIdx = 0;
                    }
                }

                if (GalleryImages.IsNOE())
                    pbGallery.Image = DefaultGalleryImage;
                else
                {
                    // With 3 images the index runs 0, 1, 2, and at 3 it wraps back to 0.
                    if (GalleryImageTimerIdx >= GalleryImages.Count) GalleryImageTimerIdx = 0;
                    var galleryImage = GalleryImages[GalleryImageTimerIdx++];
                    var image = galleryImage.GetImageBitmapRaw() as Image;
                    pbGallery.Image = image;
                    if (galleryImage.filetype.Equals(".gif", StringComparison.OrdinalIgnoreCase))
                    {
                        var duration = ImageHelper.GetGifDuration(image, 60);
                        // When no duration comes back, the configured interval set above stays.
                        if (duration != null) timerGallery.Interval = (int)duration.Value.TotalMilliseconds;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplayGalleryPanel));
            }
            finally
            {
                // Runs even after an exception, so the gallery keeps cycling, and subscribers hear
                // of every tick.
                timerGallery.Start();
                GalleryTimerTick?.Invoke(sender, e);
            }
        }

        private void pbGallery_Click(object sender, EventArgs e)
        {
            GalleryPictureBoxClick?.Invoke(sender, e);
        }

        #region Component Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The gallery bitmaps are released on every call, whatever the disposing flag.
            DisposeGalleryImages();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private PictureBox pbGallery;
        private Timer timerGallery;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pbGallery = new PictureBox();
            this.timerGallery = new Timer(this.components);
            ((ISupportInitialize)(this.pbGallery)).BeginInit();
            this.SuspendLayout();
            // 
            // pbGallery
            // 
            this.pbGallery.BackColor = Color.Black;
            this.pbGallery.Dock = DockStyle.Fill;
            this.pbGallery.Location = new Point(0, 0);
            this.pbGallery.Margin = new Padding(6);
            this.pbGallery.Name = "pbGallery";
            this.pbGallery.Size = new Size(349, 251);
            this.pbGallery.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbGallery.TabIndex = 2;
            this.pbGallery.TabStop = false;
            this.pbGallery.Click += new EventHandler(this.pbGallery_Click);
            // 
            // timerGallery
            // 
            this.timerGallery.Interval = 5000;
            this.timerGallery.Tick += new EventHandler(this.timerGallery_Tick);
            // 
            // SecondaryDisplayGalleryPanel
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.pbGallery);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4, 3, 4, 3);
            this.Name = "SecondaryDisplayGalleryPanel";
            this.Size = new Size(349, 251);
            ((ISupportInitialize)(this.pbGallery)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
