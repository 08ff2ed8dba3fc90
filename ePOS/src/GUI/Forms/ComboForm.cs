using System;
using System.Drawing;
using System.Windows.Forms;
using ePOS.GUI.Controls.Menu;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Combo popup of a menu: the linked category's buttons; each tap is handled by the menu that
	/// opened it (as a tap on its own buttons), until Done.
	/// </summary>
	internal class ComboForm : DialogForm
	{
		public ComboForm(string title, MenuTab parentMenuTab, MenuCategories linkMenuCat, PriceLevels receiptPriceLevel)
			: base(title, new Size(800, 600))
		{
			var step = new MenuStep(parentMenuTab, linkMenuCat, receiptPriceLevel) { Dock = DockStyle.Fill };
			var btnDone = new Button { Text = "Done", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.OK };
			Controls.Add(step);
			Controls.Add(btnDone);
			CancelButton = btnDone;
		}
	}
}
