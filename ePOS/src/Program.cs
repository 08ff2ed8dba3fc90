using StandardUtilities;
using System;
using System.Windows.Forms;

namespace ePOS
{
    /// <summary>
    /// The program's start: the first argument picks the mode (see ArgsHelper), and the mode picks
    /// the window: the service window for 'service', the configuration window for 'config', the
    /// terminal's main form for the others.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainWindow(args));
        }

        public static Form CreateMainWindow(string[] args)
        {
            ArgsHelper.InitializeArgs(args, ArgsHelper.AppMode.restaurant);
            TelHelper.PhoneNumberToNationalMethod = Utilities.PhoneHelper.PhoneNumberToNational;
            TelHelper.PhoneNumberToInternationalMethod = Utilities.PhoneHelper.PhoneNumberToInternational;
            // Stored images (Images) are decoded, resized and written through System.Drawing.
            ImageResizeHelper.ImgFromStreamMethod = data => data == null ? null : System.Drawing.Image.FromStream(new System.IO.MemoryStream(data));
            ImageResizeHelper.ImgToStreamMethod = (img, stream, format) => ((System.Drawing.Image)img).Save(stream, (System.Drawing.Imaging.ImageFormat)format);
            ImageResizeHelper.ImgResizeMethod = (img, width, height, keepRatio, upScale) => GUIs.ImageHelper.Resize((System.Drawing.Image)img, width, height, keepRatio, upScale);
            ImageResizeHelper.GetWidthHeightFormatMethod = img => img is System.Drawing.Image i ? (i.Width, i.Height, i.RawFormat) : default;
            ImageResizeHelper.ImgDisposeMethod = img => (img as IDisposable)?.Dispose();
            if (ArgsHelper.IsMode_Service)
                return new FormService();
            if (ArgsHelper.IsMode_Config)
                return new FormConfig();
            return new FormMain();
        }
    }
}
