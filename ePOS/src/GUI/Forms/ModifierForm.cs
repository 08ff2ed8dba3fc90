using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Common.Popup;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Modifier choice for one article: the items of the template's categories, each checked or
	/// not. The form is kept per template and re-initialised (ReinitAll) for each article; the
	/// checked items start from the template's defaults, or from the item's existing modifiers.
	/// </summary>
	internal class ModifierForm : DialogForm
	{
		private readonly ModifTemplates modifTemplate;
		private readonly Label lTitle;
		private readonly CheckedListBox clbItems;
		private readonly List<ModifItemActs> itemActs = new List<ModifItemActs>();

		public bool IsSuccess { get; private set; }
		public bool OutOfStockApproved { get; private set; }
		public IList<(ModifItemActs, decimal?)> ResultModifItemActs { get; private set; }

		/// <summary>
		/// True when a default item of the template is out of stock, so the choice cannot be made
		/// silently from the defaults.
		/// </summary>
		public bool HasUnsellableDefaults => itemActs.Any(ia => ia.isselected && IsOutOfStock(ia));

		public ModifierForm(ModifTemplates modTemp)
			: base(modTemp.name, new Size(560, 600))
		{
			modifTemplate = modTemp;

			lTitle = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Verdana", 12F, FontStyle.Bold) };
			clbItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Font = new Font("Verdana", 12F), IntegralHeight = false };
			var btnOk = new Button { Text = "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left };
			btnOk.Click += (s, e) => Ok();
			btnCancel.Click += (s, e) => { IsSuccess = false; DialogResult = DialogResult.Cancel; };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			Controls.Add(clbItems);
			Controls.Add(lTitle);
			Controls.Add(bottom);

			// Categories in their display order, then the items in grid order (row, column).
			foreach (var cat in modTemp.modifcats.Where(c => c.IsInit()).OrderBy(c => c.displayweight))
				foreach (var mi in EntityHelper.GetInitOrEmpty(cat.modifitems).Where(m => m.IsInit()).OrderBy(m => m.posy).ThenBy(m => m.posx))
					foreach (var ia in EntityHelper.GetInitOrEmpty(mi.modifitemacts).Where(a => a.isactive))
					{
						itemActs.Add(ia);
						clbItems.Items.Add(cat.name + ": " + ia.DisplayName + (IsOutOfStock(ia) ? " (Out of Stock)" : ""));
					}
		}

		private static bool IsOutOfStock(ModifItemActs ia) => ia.ModifItemArticle?.IsOutOfStock == true;

		/// <summary>
		/// Sets the form up for one article: the title and the checked items (the modifiers the
		/// item already has, else the template's defaults).
		/// </summary>
		public void ReinitAll(string articleName, Receipts receipt, PriceLevels ritemPriceLevel, decimal parentOneBrutto, decimal totalMeasure, IList<RItems> existingModifRItems)
		{
			IsSuccess = false;
			OutOfStockApproved = false;
			ResultModifItemActs = null;
			lTitle.Text = articleName;
			var existing = existingModifRItems?.Where(i => i.modifitemactid != null).Select(i => i.modifitemactid.Value).ToList();
			for (int i = 0; i < itemActs.Count; i++)
				clbItems.SetItemChecked(i, existing.IsNotNOE() ? existing.Contains(itemActs[i].id) : itemActs[i].isselected);
		}

		/// <summary>Takes the checked items as the result (each with the parent's quantity).</summary>
		public void GetCheckedItems()
		{
			ResultModifItemActs = clbItems.CheckedIndices.Cast<int>().Select(i => (itemActs[i], (decimal?)null)).ToList();
		}

		private void Ok()
		{
			GetCheckedItems();
			// A category takes from its minselected to its maxselected items (a max of 0: no limit).
			foreach (var cat in modifTemplate.modifcats.Where(c => c.IsInit()).OrderBy(c => c.displayweight))
			{
				var count = ResultModifItemActs.Count(r => r.Item1.ModifCatId == cat.id);
				if (count < cat.minselected || cat.maxselected > 0 && count > cat.maxselected)
				{
					MsgForm.ShowPopup(cat.name + ": select " + (count < cat.minselected ? "at least " + cat.minselected : "at most " + cat.maxselected), true);
					return;
				}
			}
			var outOfStock = ResultModifItemActs.Select(r => r.Item1).Where(IsOutOfStock).ToList();
			if (outOfStock.Count > 0)
			{
				if (YesNoForm.ShowPopup(string.Join(", ", outOfStock.Select(ia => ia.DisplayName)) + " Out Of Stock!\nSell anyway?", Color.Red) != true)
					return;
				OutOfStockApproved = true;
			}
			IsSuccess = true;
			DialogResult = DialogResult.OK;
		}
	}
}
