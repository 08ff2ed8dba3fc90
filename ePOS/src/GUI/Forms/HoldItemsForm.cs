using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the order's items to hold back from the kitchen (or to release): the offered
	/// items with the initial selection ticked; ResultRItems holds the ticked ones on OK, null
	/// when cancelled.
	/// </summary>
	internal class HoldItemsForm : DialogForm
	{
		public IList<RItems> ResultRItems { get; private set; }

		public HoldItemsForm(bool isHold, IList<RItems> allItems, IList<RItems> initSelection)
			: base(isHold ? "Hold Items" : "Unhold Items", new Size(520, 560))
		{
			var clbItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Font = new Font("Verdana", 12F), IntegralHeight = false };
			foreach (var ritem in allItems)
				clbItems.Items.Add(ritem.total_measure.ToString("0.###") + " x " + ritem.articlename, initSelection?.Contains(ritem) == true);

			AddOkCancel(isHold ? "Hold" : "Unhold", (s, e) =>
			{
				ResultRItems = clbItems.CheckedIndices.Cast<int>().Select(i => allItems[i]).ToList();
				DialogResult = DialogResult.OK;
			}, clbItems);
		}
	}
}
