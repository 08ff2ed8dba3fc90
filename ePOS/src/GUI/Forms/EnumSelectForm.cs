using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of one value of an enum list (value, display text): one button per entry;
	/// ResultInt is the value tapped and IsSuccess is set, unless cancelled.
	/// </summary>
	internal class EnumSelectForm : ChoiceForm
	{
		public bool IsSuccess { get; private set; }
		public int ResultInt { get; private set; }

		public EnumSelectForm(string title, IList<KeyValuePair<int, string>> items)
			: base(title, new Size(480, 560), new Size(440, 60), 12F)
		{
			foreach (var item in items)
				AddChoice(item.Value, () => { ResultInt = item.Key; IsSuccess = true; });
		}
	}
}
