/*
 * Adds change notifications around the picture and an optional grayscale display while disabled.
 * The Image setter raises BeforeImageChanged and AfterImageChanged around the base assignment, but
 * only when a different image is given. With EnableGrayscale on, disabling keeps the colour image
 * in orgImage and shows a grayscale copy. Enabling puts orgImage back and clears it. Both swaps go
 * through Image, so the events fire.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using StandardPure;

namespace GUIs.Raw
{
    public class FastPictureBox : PictureBox
    {
        public Boolean EnableGrayscale { get; set; }
        /// <summary>
        /// Colour image taken before graying. Enabling again puts it back.
        /// </summary>
        Image orgImage = null;
        //-----------------------------------------------------------------------------------
        public event EventHandler<EventArgs> AfterImageChanged;
        public event EventHandler<EventArgs> BeforeImageChanged;
        protected void OnAfterImageChanged(EventArgs e)
        {
            if (AfterImageChanged != null)
            {
                AfterImageChanged(this, e);
            }
        }
        protected void OnBeforeImageChanged(EventArgs e)
        {
            if (BeforeImageChanged != null)
            {
                BeforeImageChanged(this, e);
            }
        }
        //-----------------------------------------------------------------------------------
        public new virtual Image Image
        {
            get { return base.Image; }
            set
            {
                // Reference comparison, so assigning the same image again raises no events.
                if (base.Image != value)
                {
                    OnBeforeImageChanged(EventArgs.Empty);
                    base.Image = value;
                    OnAfterImageChanged(EventArgs.Empty);
                }
                return;
            }
        }
        //-----------------------------------------------------------------------------------
        public new virtual bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;

                // Without grayscale or without an image, only base.Enabled changes and orgImage is
                // left alone.
                if (!EnableGrayscale || Image == null)
                {
                    return;
                }

                // Captured until re-enabling restores it, so a newer image is taken next time.
                if (orgImage == null)
                {
                    orgImage = Image;
                }

                // Enabling a control that was never grayed assigns the same image back, which
                // raises no events, and just clears orgImage.
                if (value)
                {
                    Image = orgImage;
                    orgImage = null;
                }
                else
                {
                    // The grayscale image is made from a Bitmap copy of the shown image; disabling
                    // again while grayed converts the grayed image again but keeps the first
                    // colour original.
                    Image = ImageHelper.MakeGrayscale(new Bitmap(Image));
                }

            }
        }

    }
}
