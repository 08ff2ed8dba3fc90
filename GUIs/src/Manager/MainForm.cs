using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Windows.Forms;

namespace GUIs.Manager
{
	/// <summary>
	/// The till's main window: shows one main panel at a time, filling the form.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Switches to mainCtrl: the panel on show is asked to leave (PreDeactivate) and the new one
		/// to come (PreActivate); if both agree, the old one is deactivated and taken off the form,
		/// and the new one is put on it and activated. Returns whether mainCtrl is now on show.
		/// </summary>
		public virtual bool ActivateMain(MainUserControl mainCtrl)
		{
			try
			{
				if (mainCtrl == null)
					return false;
				var oldMainPanel = GuiVars.CurrentMainPanel;
				GuiVars.NewMainPanel = mainCtrl;
				if (oldMainPanel != null && oldMainPanel != mainCtrl && !oldMainPanel.PreDeactivate())
					return false;
				if (!mainCtrl.PreActivate())
					return false;

				SuspendLayout();
				try
				{
					if (oldMainPanel != null && oldMainPanel != mainCtrl)
					{
						oldMainPanel.Deactivate();
						oldMainPanel.OnDeactivate(oldMainPanel, EventArgs.Empty);
						oldMainPanel.Visible = false;
						Controls.Remove(oldMainPanel);
					}
					mainCtrl.Dock = DockStyle.Fill;
					if (mainCtrl.Parent != this)
						Controls.Add(mainCtrl);
					mainCtrl.Visible = true;
					mainCtrl.BringToFront();
				}
				finally
				{
					ResumeLayout(true);
				}

				GuiVars.CurrentMainPanel = mainCtrl;
				if (!mainCtrl.Activate())
					return false;
				mainCtrl.OnActivate(mainCtrl, EventArgs.Empty);
				mainCtrl.PostActivate();
				mainCtrl.SetFocus();
				return true;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(MainForm), false);
				return false;
			}
		}

		/// <summary>
		/// ExitApp(false), for callers in a derived form whose override takes no default.
		/// </summary>
		public DialogResult ExitApp() => ExitApp(false);

		/// <summary>
		/// Closes the program after asking, unless withoutAsking; returns the answer (Yes when it
		/// closes).
		/// </summary>
		public virtual DialogResult ExitApp(bool withoutAsking = false)
		{
			try
			{
				DialogResult rr = withoutAsking ? DialogResult.Yes : MessageBox.Show(this, "Are you sure you want to close the application?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (rr == DialogResult.Yes)
				{
					DbVars.IsClosingAppInProgress = true;
					Close();
				}
				return rr;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(MainForm), false);
				return DialogResult.Yes;
			}
		}
	}
}
