using ePOS.GUI.Controls.Menu;
using Krypton.Navigator;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
	/// <summary>
	/// Choice of one category of a menu tab: one button per category page, coloured like its tab;
	/// ResultMenuCategory is the category tapped and ResultButton its button, both null on cancel.
	/// </summary>
	internal class MenuCatTabsForm : Form
	{
		public MenuCategories ResultMenuCategory { get; private set; }
		public KryptonButton ResultButton { get; private set; }

		/// <summary>
		/// Inactive categories get a button only when includeInactive is set.
		/// </summary>
		public MenuCatTabsForm(string title, MenuTab menuTab, bool includeInactive)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (KryptonPage tp in menuTab.tabControl.Pages)
			{
				if (!(tp.Tag is MenuCategories menuCat) || (!menuCat.isactive && !includeInactive))
					continue;
				var btn = new KryptonButton { Size = new Size(440, 60), Tag = menuCat };
				btn.Values.Text = menuCat.name;
				// A page without its own colour shows the tab control's common button colour.
				var backColor = tp.StateCommon.CheckButton.Back.Color1;
				btn.StateCommon.Back.Color1 = backColor.IsEmpty ? menuTab.tabControl.StateCommon.CheckButton.Back.Color1 : backColor;
				btn.StateCommon.Back.Image = tp.StateCommon.CheckButton.Back.Image;
				btn.StateCommon.Content.ShortText.Color1 = menuTab.tabControl.StateCommon.CheckButton.Content.ShortText.Color1;
				btn.Click += (s, e) => { ResultButton = (KryptonButton)s; ResultMenuCategory = (MenuCategories)ResultButton.Tag; DialogResult = DialogResult.OK; };
				list.Controls.Add(btn);
			}
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Controls.Add(list);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
