using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Move of a table (all its orders) or of a tab. The form stays alive while the user picks
	/// the source and then the destination on the floor: "Select on Floor" closes it with
	/// ResultEnableMoveMode set, and the floor hands the picks back through SetSource and
	/// SetDestinationTable before showing it again. A table can also go to a new tab by name.
	/// </summary>
	internal class MoveTableTabForm : DialogForm
	{
		public bool IsMoveTable { get; private set; }

		public bool ResultEnableMoveMode { get; set; }
		public bool ResultSuccess { get; private set; }
		public Desks ResultDeskFrom { get; private set; }
		public List<Receipts> ResultDeskReceiptsFrom { get; private set; }
		public Receipts ResultReceiptFrom { get; private set; }
		public Desks ResultDeskTo { get; private set; }
		public string ResultReceiptDescrTo { get; private set; }
		public Users ResultAuditTrailExeUser { get; private set; }

		private readonly Label lFrom;
		private readonly Label lTo;
		private readonly TextBox tbTabTo;

		public MoveTableTabForm(bool moveTableMode)
			: base(moveTableMode ? "Move Table" : "Move Tab", new Size(520, 320))
		{
			IsMoveTable = moveTableMode;

			var font = new Font("Verdana", 12F);
			lFrom = new Label { Dock = DockStyle.Top, Height = 50, Font = font, TextAlign = ContentAlignment.MiddleLeft };
			lTo = new Label { Dock = DockStyle.Top, Height = 50, Font = font, TextAlign = ContentAlignment.MiddleLeft };
			tbTabTo = new TextBox { Dock = DockStyle.Top, Font = font, Visible = moveTableMode };
			var lTabTo = new Label { Dock = DockStyle.Top, Height = 30, Font = font, Text = "or to new Tab:", Visible = moveTableMode };

			var btnPick = new Button { Text = "Select on Floor", Size = new Size(160, 60), Dock = DockStyle.Left };
			var btnOk = new Button { Text = "Move", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right };
			btnPick.Click += (s, e) => { ResultEnableMoveMode = true; ResultSuccess = false; DialogResult = DialogResult.OK; };
			btnOk.Click += (s, e) => Ok();
			btnCancel.Click += (s, e) => { ResultEnableMoveMode = false; ResultSuccess = false; DialogResult = DialogResult.Cancel; };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnPick);
			bottom.Controls.Add(btnCancel);
			bottom.Controls.Add(btnOk);

			Controls.Add(tbTabTo);
			Controls.Add(lTabTo);
			Controls.Add(lTo);
			Controls.Add(lFrom);
			Controls.Add(bottom);
			ShowState();
		}

		/// <summary>
		/// The picked source: for a table move the table of the order (with its orders), for a
		/// tab move the tab itself.
		/// </summary>
		public void SetSource(Receipts receipt)
		{
			if (IsMoveTable)
			{
				ResultDeskFrom = receipt.desk;
				ResultDeskReceiptsFrom = null;
				ResultReceiptFrom = null;
			}
			else
				ResultReceiptFrom = receipt;
			ShowState();
		}

		/// <summary>The picked destination table (receiptTo is its order, null when free).</summary>
		public void SetDestinationTable(Desks desk, Receipts receiptTo)
		{
			ResultDeskTo = desk;
			ShowState();
		}

		private void ShowState()
		{
			lFrom.Text = "From: " + (ResultDeskFrom != null ? "Table " + ResultDeskFrom.nr : ResultReceiptFrom != null ? "Tab '" + ResultReceiptFrom.descr + "'" : "-");
			lTo.Text = "To: " + (ResultDeskTo != null ? "Table " + ResultDeskTo.nr : "-");
		}

		private void Ok()
		{
			ResultReceiptDescrTo = IsMoveTable && ResultDeskTo == null && tbTabTo.Text.Trim().Length > 0 ? tbTabTo.Text.Trim() : null;
			if ((ResultDeskFrom == null && ResultReceiptFrom == null) || (ResultDeskTo == null && ResultReceiptDescrTo == null))
				return;
			ResultEnableMoveMode = false;
			ResultSuccess = true;
			DialogResult = DialogResult.OK;
		}
	}
}
