using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Scan (or type) a VIP card: the card is looked up with the caller's function; when an entity
	/// is required (a discount or price level), the card must belong to that one. ResultEnt is the
	/// entity found, null when cancelled. The optional popup button (e.g. a customer lookup)
	/// closes the form with ResultPopupClicked set instead.
	/// </summary>
	internal class ScanVipCardForm : DialogForm
	{
		public object ResultEnt { get; private set; }
		public bool ResultPopupClicked { get; private set; }

		public ScanVipCardForm(string title, object requiredEnt, Func<string, object> getByVipCard, bool showPopupButton = false, string popupButtonText = null)
			: base(title ?? "Scan VIP Card", new Size(460, 220))
		{
			var font = new Font("Verdana", 16F);
			var lInfo = new Label { Dock = DockStyle.Top, Height = 40, Font = font, Text = "Scan card:" };
			var tbCard = new TextBox { Dock = DockStyle.Top, Font = font, UseSystemPasswordChar = true };

			var btnOk = new Button { Text = "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnOk.Click += (s, e) =>
			{
				object ent = tbCard.Text.Trim().Length == 0 ? null : getByVipCard(tbCard.Text.Trim());
				if (ent == null || (requiredEnt != null && EntityHelper.GetId(ent as RawBaseEntity) != EntityHelper.GetId(requiredEnt as RawBaseEntity)))
				{
					lInfo.Text = "Card not valid!";
					lInfo.ForeColor = Color.Red;
					tbCard.Clear();
					return;
				}
				ResultEnt = ent;
				DialogResult = DialogResult.OK;
			};
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			if (showPopupButton)
			{
				var btnPopup = new Button { Text = popupButtonText ?? "Lookup", Size = new Size(140, 60), Dock = DockStyle.Right };
				btnPopup.Click += (s, e) => { ResultPopupClicked = true; DialogResult = DialogResult.OK; };
				bottom.Controls.Add(btnPopup);
			}
			Controls.Add(tbCard);
			Controls.Add(lInfo);
			Controls.Add(bottom);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}
	}
}
