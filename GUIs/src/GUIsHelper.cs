using StandardPure;
using StandardUtilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace GUIs
{
    /// <summary>
    /// Dialogs shown over the main form, and whether the code runs in the forms designer.
    /// </summary>
    public static class GUIsHelper
    {
        /// <summary>
        /// The form that dialogs are shown over when their caller gives no owner; set by Init.
        /// </summary>
        public static Form MainForm { get; private set; }

        /// <summary>
        /// True while a designer hosts the control, where no data or main panel exists.
        /// </summary>
        public static bool IsDesignerMode
        {
            get
            {
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                    return true;
                try
                {
                    return Process.GetCurrentProcess().ProcessName.Equals("devenv", StringComparison.OrdinalIgnoreCase);
                }
                catch
                {
                    return false;
                }
            }
        }

        public static void Init(Form mainForm)
        {
            MainForm = mainForm;
        }

        /// <summary>
        /// Shows the form modally over the owner's form, or over the main form when there is no
        /// owner.
        /// </summary>
        public static DialogResult ShowDialogFormMain(Form form, Control owner = null)
        {
            try
            {
                var ownerForm = owner?.FindForm() ?? (owner as Form);
                if (ownerForm == null && MainForm != null && !MainForm.IsDisposed && MainForm.Visible)
                    ownerForm = MainForm;
                if (ownerForm == form)
                    ownerForm = null;
                return ownerForm != null ? form.ShowDialog(ownerForm) : form.ShowDialog();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(GUIsHelper), false);
                return DialogResult.Abort;
            }
        }

        /// <summary>
        /// Same as ShowDialogFormMain, then disposes the form.
        /// </summary>
        public static DialogResult ShowDialogFormMainAndDispose(this Form form, Control owner = null)
        {
            if (form == null)
                return DialogResult.None;
            using (form)
            {
                return ShowDialogFormMain(form, owner);
            }
        }

        public static void ShowErrorMessage(string text)
        {
            try
            {
                var owner = MainForm != null && !MainForm.IsDisposed && MainForm.Visible ? MainForm : null;
                MessageBox.Show(owner, text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(GUIsHelper), false);
            }
        }
    }
}
