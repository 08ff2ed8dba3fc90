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
            if (ArgsHelper.IsMode_Service)
                return new FormService();
            if (ArgsHelper.IsMode_Config)
                return new FormConfig();
            return new FormMain();
        }
    }
}
