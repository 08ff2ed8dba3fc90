using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the void reason: one button per active delete code; ResultDeleteCode is the one
	/// tapped, null when cancelled.
	/// </summary>
	internal class DeleteCodesForm : ChoiceForm
	{
		public DeleteCodes ResultDeleteCode { get; private set; }

		public DeleteCodesForm()
			: base("Void Reason", new Size(480, 560), new Size(440, 60), 12F)
		{
			foreach (var code in DeleteCodes.List(null, true))
				AddChoice(code.name, () => ResultDeleteCode = code);
		}
	}
}
