using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a kitchen note: one button per active kitchen note; ResultKitchenNoteArticle is
	/// the one tapped, null when cancelled.
	/// </summary>
	internal class KitchenMsgForm : ChoiceForm
	{
		public Articles ResultKitchenNoteArticle { get; private set; }

		public KitchenMsgForm()
			: base("Kitchen Notes", new Size(720, 560), new Size(160, 80), 11F, true)
		{
			foreach (var note in Articles.ListKitchenNotes(null, true))
				AddChoice(note.name, () => ResultKitchenNoteArticle = note);
		}
	}
}
