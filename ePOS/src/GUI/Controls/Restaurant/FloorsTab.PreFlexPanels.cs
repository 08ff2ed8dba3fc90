/*
 * Adds to FloorsTab two static fields shared by every instance: a cache version marker and a list
 * of flex panels that starts as null.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using StandardUtilities;
using GUIs.Raw;
using Krypton.Toolkit;
using System.Collections;
using GUIs.Manager;
using GUIs;
using ePOS.Properties;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb;
using StandardPure;
using StandardDataDb.Provider;

namespace ePOS.GUI.Controls.Restaurant
{
	public partial class FloorsTab : UserControl
	{
		/// <summary>
		/// Public, so code outside this class can read or replace the marker.
		/// </summary>
		public static CacheVid PreFlexPanelsListVid = new CacheVid(-65535L, new Guid());
		private static IList<FlexPanels>? PreFlexPanelsList = null;
	}
}
