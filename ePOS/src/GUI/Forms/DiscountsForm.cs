using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a discount (for items and/or the whole order): one button per active discount;
	/// a discount that needs a VIP card is only taken after its card is scanned here.
	/// ResultDiscount is the one chosen, null when cancelled.
	/// </summary>
	internal class DiscountsForm : DialogForm
	{
		public Discounts ResultDiscount { get; private set; }

		public DiscountsForm(bool itemsMode, bool receiptMode)
			: base("Discounts", new Size(480, 560))
		{
			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var discount in Discounts.List(null, itemsMode, receiptMode, true))
			{
				var btn = new Button { Text = discount.name, Size = new Size(440, 60), Font = new Font("Verdana", 12F), Tag = discount };
				btn.Click += (s, e) =>
				{
					var chosen = (Discounts)((Button)s).Tag;
					if (chosen.IsVipCardAndRequired)
					{
						var form = new ScanVipCardForm(chosen.name + ": Scan VIP Card", chosen, vipCard => Discounts.GetByVIPcard(null, vipCard));
						GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form);
						if (form.ResultEnt == null)
							return;
					}
					ResultDiscount = chosen;
					DialogResult = DialogResult.OK;
				};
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
