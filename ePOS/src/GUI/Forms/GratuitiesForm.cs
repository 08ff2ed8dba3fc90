using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a gratuity: one button per active gratuity; ResultGratuity is the one tapped,
	/// null when cancelled.
	/// </summary>
	internal class GratuitiesForm : ChoiceForm
	{
		public Gratuities ResultGratuity { get; private set; }

		public GratuitiesForm()
			: base("Gratuities", new Size(480, 560), new Size(440, 60), 12F)
		{
			foreach (var gratuity in Gratuities.List(null, true))
				AddChoice(gratuity.name, () => ResultGratuity = gratuity);
		}
	}
}
