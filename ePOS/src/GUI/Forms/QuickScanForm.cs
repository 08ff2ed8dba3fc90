using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Quick creation of an article for an unknown barcode: a copy of a chosen master article
	/// with its own name, the barcode and (when given) a price, saved at once. From the till the
	/// new article can also be bought straight away ("Save and Buy").
	/// </summary>
	internal class QuickScanForm : DialogForm
	{
		public bool IsSaveSuccess { get; private set; }
		public bool IsBuyButtonPressed { get; private set; }
		public Articles ResultArticle { get; private set; }

		public QuickScanForm(string barcode, decimal? price, IList<Articles> masters, bool isAdmin)
			: base("New Article for Barcode " + barcode, new Size(520, 560))
		{
			var font = new Font("Verdana", 12F);
			var lbMasters = new ListBox { Dock = DockStyle.Fill, Font = font, IntegralHeight = false, DisplayMember = "name" };
			foreach (var master in masters.OrderBy(a => a.name))
				lbMasters.Items.Add(master);
			var tbName = new TextBox { Dock = DockStyle.Top, Font = font };
			var tbPrice = new TextBox { Dock = DockStyle.Top, Font = font, Text = price?.ToString("0.00") };
			var lInfo = new Label { Dock = DockStyle.Top, Height = 30, Font = font, Text = "Master article, name, price:" };

			var btnSave = new Button { Text = "Save", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnSave.Click += (s, e) => Save(lbMasters.SelectedItem as Articles, tbName.Text.Trim(), barcode, tbPrice.Text, false, lInfo);
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnSave);
			bottom.Controls.Add(btnCancel);
			if (!isAdmin)
			{
				var btnBuy = new Button { Text = "Save and Buy", Size = new Size(160, 60), Dock = DockStyle.Right };
				btnBuy.Click += (s, e) => Save(lbMasters.SelectedItem as Articles, tbName.Text.Trim(), barcode, tbPrice.Text, true, lInfo);
				bottom.Controls.Add(btnBuy);
			}
			Controls.Add(lbMasters);
			Controls.Add(tbPrice);
			Controls.Add(tbName);
			Controls.Add(lInfo);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}

		private void Save(Articles master, string name, string barcode, string strPrice, bool buy, Label lInfo)
		{
			if (master == null || name.Length == 0)
				return;
			var article = master.ShallowCopyNoId(false);
			article.ismaster = false;
			article.name = name;
			article.barcode = long.TryParse(barcode, out long code) ? code : (long?)null;
			// A price typed here replaces the master's price on every price level.
			if (decimal.TryParse(strPrice, out decimal newPrice))
				foreach (var p in article.prices)
					p.brutto = newPrice;
			var rr = article.Save(null);
			if (rr.IsNotOk())
			{
				lInfo.Text = rr.GetMessage();
				lInfo.ForeColor = Color.Red;
				return;
			}
			IsSaveSuccess = true;
			IsBuyButtonPressed = buy;
			ResultArticle = article;
			DialogResult = DialogResult.OK;
		}
	}
}
