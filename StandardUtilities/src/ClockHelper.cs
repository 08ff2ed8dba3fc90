using System;

namespace StandardUtilities
{
	public static class ClockHelper
	{
		/// <summary>
		/// differenza dell'ora.
		/// </summary>
		private static TimeSpan _differenceTime = TimeSpan.Zero;

		/// <summary>
		/// metodo per sincronizzare l'ora del client con l'ora sul server.
		/// </summary>
		private static void SynchronizeClocks(DateTime dbTime)
		{
			// Stores the offset of the server time from the local clock; later reads add it to the
			// current local time.
			_differenceTime = dbTime.Subtract(DateTime.Now);
		}

		/// <summary>
		/// Clock.
		/// </summary>
		public static DateTime Clock
		{
			get => DateTime.Now.Add(_differenceTime);
			set => SynchronizeClocks(value);
		}

		public static DateTime ClockUTC => Clock.ToUniversalTime();

		/// <summary>
		/// UTC time rounded to SQL datetime precision.
		/// </summary>
		public static DateTime ClockSqlUTC => DateHelper.ToSqlDateTimePrecision(ClockUTC, true);
	}
}
