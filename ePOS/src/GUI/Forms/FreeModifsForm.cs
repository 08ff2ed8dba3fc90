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
	internal class FreeModifsForm : DialogForm
	{
		public List<RItems> ResultChildRItems { get; private set; }

		public FreeModifsForm(RItems parentRItem, bool onlyFreeModifiers, bool isDelete)
			: base(parentRItem.articlename + (isDelete ? ": Delete Modifiers" : ": Modifiers"), new Size(520, 560))
		{
			var childs = parentRItem.childritems.Where(c => c.IsActiveStatus && c.IsModifierType && (!onlyFreeModifiers || c.IsFreeModifier)).OrderBy(c => c.displayweight).ToList();
			var clbItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Font = new Font("Verdana", 12F), IntegralHeight = false };
			foreach (var child in childs)
				clbItems.Items.Add(child.articlename);

			AddOkCancel(isDelete ? "Delete" : "OK", (s, e) =>
			{
				ResultChildRItems = clbItems.CheckedIndices.Cast<int>().Select(i => childs[i]).ToList();
				DialogResult = DialogResult.OK;
			}, clbItems);
		}
	}
}
