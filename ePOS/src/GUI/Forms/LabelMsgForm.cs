using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a label of one label group: one button per label; ResultLabelArticle is the one
	/// tapped (null when cancelled) and ResultLabelReceiptName the name typed for it, null when
	/// none was typed.
	/// </summary>
	internal class LabelMsgForm : DialogForm
	{
		public Articles ResultLabelArticle { get; private set; }
		public string ResultLabelReceiptName { get; private set; }

		public LabelMsgForm(Groups labelGroup, IList<Articles> labels, string title = null, string caption = null)
			: base(title ?? (labelGroup?.name ?? "Labels"), new Size(720, 560))
		{
			var font = new Font("Verdana", 11F);
			var lCaption = new Label { Dock = DockStyle.Top, Height = 30, Font = font, Text = caption ?? "Select Label (name optional):" };
			var tbName = new TextBox { Dock = DockStyle.Top, Font = font };
			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8) };
			foreach (var label in labels)
			{
				var btn = new Button { Text = label.name, Size = new Size(160, 80), Font = font, Tag = label };
				btn.Click += (s, e) =>
				{
					ResultLabelArticle = (Articles)((Button)s).Tag;
					ResultLabelReceiptName = tbName.Text.Trim().Length > 0 ? tbName.Text.Trim() : null;
					DialogResult = DialogResult.OK;
				};
				list.Controls.Add(btn);
			}
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Controls.Add(list);
			Controls.Add(tbName);
			Controls.Add(lCaption);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
