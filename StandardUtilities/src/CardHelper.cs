/*
 * Returns the text of the input up to its first Environment.NewLine when that appears after
 * position 0; otherwise it returns the input unchanged, and it returns null after logging an
 * exception.
 */
using System;
using StandardPure;

namespace StandardUtilities
{
	/// <summary>
	/// Card Helper Class.
	/// </summary>
	public static class CardHelper
	{
		public static string Read1Track(string data)
		{
			try
			{
				if (!string.IsNullOrEmpty(data))
				{
					var indexOf = data.IndexOf(Environment.NewLine);
					
					if (indexOf > 0)
					{
						return data.Substring(0, indexOf);
					}
				}

				return data;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(CardHelper), false, false);

				return null;
			}
		}
	}
}
