using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice among the active modifiers of one item (only its free modifiers when asked), for
	/// removal or tagging; ResultChildRItems holds the ticked ones on OK, null when cancelled.
	/// </summary>
	internal class FreeModifsForm : Form
	{
		public List<RItems> ResultChildRItems { get; private set; }

		public FreeModifsForm(RItems parentRItem, bool onlyFreeModifiers, bool isDelete)
		{
			Text = parentRItem.articlename + (isDelete ? ": Delete Modifiers" : ": Modifiers");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 560);

			var childs = parentRItem.childritems.Where(c => c.IsActiveStatus && c.IsModifierType && (!onlyFreeModifiers || c.IsFreeModifier)).OrderBy(c => c.displayweight).ToList();
			var clbItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Font = new Font("Verdana", 12F), IntegralHeight = false };
			foreach (var child in childs)
				clbItems.Items.Add(child.articlename);

			var btnOk = new Button { Text = isDelete ? "Delete" : "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnOk.Click += (s, e) =>
			{
				ResultChildRItems = clbItems.CheckedIndices.Cast<int>().Select(i => childs[i]).ToList();
				DialogResult = DialogResult.OK;
			};
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			Controls.Add(clbItems);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
