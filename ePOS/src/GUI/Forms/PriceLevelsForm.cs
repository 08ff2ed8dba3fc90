using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a price level: one button per level; ResultPriceLevel is the one tapped, null
	/// when cancelled.
	/// </summary>
	internal class PriceLevelsForm : ChoiceForm
	{
		public PriceLevels ResultPriceLevel { get; private set; }

		public PriceLevelsForm(IList<PriceLevels> priceLevels, string title)
			: base(title, new Size(480, 560), new Size(440, 60), 12F)
		{
			foreach (var pl in priceLevels ?? new List<PriceLevels>())
				AddChoice(pl.name, () => ResultPriceLevel = pl);
		}
	}
}
