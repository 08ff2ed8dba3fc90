using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Common.All;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Popup of a menu's buttons: the till's Miscellaneous menu, or the given menu. The tapped
	/// button is handed back (ResultFnButton, its Tag is the menu item) for the caller to run.
	/// Reload returns the form itself so it can be shown straight away.
	/// </summary>
	internal class MiscForm : DialogForm
	{
		public bool ResultSuccess { get; private set; }
		public FunctionButton ResultFnButton { get; private set; }

		private readonly FlowLayoutPanel flpButtons;

		public MiscForm()
			: base("Misc", new Size(720, 560))
		{
			flpButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8) };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Controls.Add(flpButtons);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}

		public MiscForm Reload(Guid? menuId = null)
		{
			ResultSuccess = false;
			ResultFnButton = null;
			flpButtons.Controls.Clear();

			Menus menu = menuId.HasValue
				? Menus.GetOrCachedById(null, false, menuId.Value, "*")
				: Menus.GetAnyOrCachedByCtrlModeMenuType(null, false, FlexPanels.CtrlModes.Order, Menus.MenuType.Miscellaneous, "*");
			if (menu == null)
				return this;
			Text = menu.name;

			// Categories in display order, then their items in grid order (row, column).
			foreach (var cat in EntityHelper.GetInitOrEmpty(menu.menucats).OrderBy(c => c.displayweight))
				foreach (var mi in EntityHelper.GetInitOrEmpty(cat.menuitems).OrderBy(m => m.posy).ThenBy(m => m.posx))
				{
					var btn = new FunctionButton(mi) { Size = new Size(160, 80) };
					btn.Click += (s, e) =>
					{
						ResultFnButton = (FunctionButton)s;
						ResultSuccess = true;
						DialogResult = DialogResult.OK;
					};
					flpButtons.Controls.Add(btn);
				}
			return this;
		}
	}
}
