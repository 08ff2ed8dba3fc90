/*
 * Modal picker listing the given config profiles by name, with the POS number added when a profile
 * has one. Double-click and OK both go through Choose. Choose sets ResultConfigProfile and closes
 * with OK only when an item is selected; otherwise the dialog stays open. Cancel or Esc closes
 * with ResultConfigProfile left null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>Lets the user choose one of the config profiles; ResultConfigProfile is null when cancelled.</summary>
	public class ConfigProfilesForm : Form
	{
		private readonly ListBox lbProfiles;

		public ConfigProfiles ResultConfigProfile { get; private set; }

		public ConfigProfilesForm(List<ConfigProfiles> cfgProfiles)
		{
			this.Text = "Select profile";
			this.ClientSize = new Size(400, 300);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.lbProfiles = new ListBox { Dock = DockStyle.Fill, Font = new Font(Font.FontFamily, 12F) };
			foreach (var cfgProfile in cfgProfiles)
				lbProfiles.Items.Add(new ProfileItem(cfgProfile));
			// The first profile is preselected so OK works at once. An empty list leaves nothing
			// selected, and then OK does nothing.
			if (lbProfiles.Items.Count > 0)
				lbProfiles.SelectedIndex = 0;
			lbProfiles.DoubleClick += (s, e) => Choose();
			var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			// OK has no DialogResult of its own, so it only closes through Choose.
			var btnOk = new Button { Text = "OK" };
			btnOk.Click += (s, e) => Choose();
			panelButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });
			this.Controls.Add(lbProfiles);
			this.Controls.Add(panelButtons);
			this.AcceptButton = btnOk;
			this.CancelButton = btnCancel;
		}

		private void Choose()
		{
			if (lbProfiles.SelectedItem is ProfileItem item)
			{
				ResultConfigProfile = item.CfgProfile;
				DialogResult = DialogResult.OK;
			}
		}

		private class ProfileItem
		{
			public readonly ConfigProfiles CfgProfile;

			public ProfileItem(ConfigProfiles cfgProfile)
			{
				CfgProfile = cfgProfile;
			}

			/// <summary>
			/// For example, name Bar with crnr 3 shows as "Bar (POS #3)".
			/// </summary>
			public override string ToString() => CfgProfile.crnr.HasValue ? $"{CfgProfile.name} (POS #{CfgProfile.crnr})" : CfgProfile.name;
		}
	}
}
