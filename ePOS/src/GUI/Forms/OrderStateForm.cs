using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the order's new state: one button per active order state (the current one in
	/// bold); ResultOrderState is the one tapped, null when cancelled.
	/// </summary>
	internal class OrderStateForm : ChoiceForm
	{
		public OrderStates ResultOrderState { get; private set; }

		public OrderStateForm(Receipts receipt, string title)
			: base(title, new Size(480, 560), new Size(440, 60), 12F)
		{
			foreach (var os in OrderStates.List(null, true))
				AddChoice(os.name, () => ResultOrderState = os, os.id == receipt.orderstate?.id);
		}
	}
}
