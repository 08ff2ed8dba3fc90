/*
 * Treats a Windows monitor as a DevConfs device, found by matching a screen's DeviceName to
 * devname. Open stores that Screen in winScreen. DisplayPopupForm opens the device if needed and
 * creates a SecondaryDisplayForm on that screen when no valid one exists. It shows the form owned
 * by the main form and points it at the given main panel. Close closes and disposes the popup and
 * clears both fields, and CheckHealth shows a maximized test window on the screen that closes
 * itself after three seconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardPure;
using GUIs.Manager;
using StandardUtilities;

namespace Devices.Type
{
    public class SecondaryDisplay : DevConfs
    {
        protected Screen winScreen;         // store screen object between Open and Close
        protected SecondaryDisplayForm popupForm;  // popup form shown on the screen

        #region WINDOWS IMPLEMENTATION

        private bool OpenWindows()
        {
            try
            {
                // It returns false when no attached screen has this device name.
                winScreen = Screen.AllScreens.FirstOrDefaultNullSafe(s => s.DeviceName == devname);

                return winScreen != null;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                CloseWindows();
                return false;
            }
        }

        private bool CloseWindows()
        {
            try
            {
                // It returns true only if a popup existed. Both fields are cleared in finally even
                // if Close or Dispose throws, so the next Open searches the screens again.
                if (popupForm != null)
                {
                    popupForm.Close();
                    popupForm.Dispose();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
            finally
            {
                winScreen = null;
                popupForm = null;
            }
        }

        private bool CheckHealthWindows()
        {
            try
            {
                if (winScreen == null) return false;

                // Left and Top put the window at the target screen's origin before it maximizes,
                // so it fills that monitor; 400x200 is only its restored size.
                Form form = new Form
                {
                    Size = new Size(400, 200),
                    StartPosition = FormStartPosition.Manual, // if set to CenterScreen it will center in the main window
                    WindowState = FormWindowState.Maximized,
                    Left = winScreen.Bounds.Left,
                    Top = winScreen.Bounds.Top
                };

                Label lbl = new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Font = new Font("Verdana", 10, FontStyle.Bold),
                    Text = winScreen.DeviceName + "\nWindow will close in 3 seconds..."
                };
                form.Controls.Add(lbl);

                // The timer is created on Load, so the three seconds count from when the dialog
                // appears; its tick closes the form, which ends ShowDialog.
                form.Load += delegate
                {
                    Timer timer = new Timer
                    {
                        Interval = 3000,
                        Enabled = true
                    };

                    timer.Tick += delegate
                    {
                        form.Close();
                    };
                };

                // The dialog is modal, so CheckHealth returns only after the timer closes it,
                // about three seconds later.
                form.ShowDialog();
                form.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Displays the gallery popup form
        /// </summary>
        public bool DisplayPopupForm(MainUserControl mainUC, Image defaultGalleryImage)
        {
            try
            {
                if (!Open()) return false;

                // An existing popup is reused while CtrlHelper reports it valid. Otherwise a new
                // one is built on winScreen, which the successful Open above guarantees is set.
                if (!GUIs.CtrlHelper.IsControlValid(popupForm, true))
                {
                    popupForm = new SecondaryDisplayForm(winScreen, defaultGalleryImage);
                    popupForm.Show(GuiVars.FormMain);
                }

                // This runs on every call, so a reused popup is pointed at the current main panel.
                popupForm.ChangeOwnerMainPanel(mainUC);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
        }

        #region Ctor
        public SecondaryDisplay()
        {
            devtype = (int)DevConfs.DevType.SecondaryDisplay;
        }
        public SecondaryDisplay(DevConfs dev) : base(dev, DevType.SecondaryDisplay) { }
        #endregion

        #region Base Overrides

        public override bool Open()
        {
            try
            {
                if (!IsOpen)
                {
                    IsOpen = OpenWindows();
                }

                return IsOpen;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
        }

        /// <summary>
        /// IsOpen is cleared in finally, so the next Open finds the screen again even if closing
        /// the popup failed.
        /// </summary>
        public override bool Close()
        {
            try
            {
                return CloseWindows();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
            finally
            {
                IsOpen = false;
            }
        }

        public override bool CheckHealth(string extraMsg = null)
        {
            try
            {
                // This goes through Open, so a health check also stores the screen and marks the
                // device open.
                if (!Open()) return false;

                return CheckHealthWindows();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SecondaryDisplay));
                return false;
            }
        }

        #endregion
    }
}
