using System;

namespace prironor.Shared.Extensions
{
	public static class DateTimeExtensions
	{
		/// <summary>
		/// The short date, then the short time, in the current culture.
		/// </summary>
		public static string ToShortDateTimeString(this DateTime value)
		{
			return $"{value.ToShortDateString()} {value.ToShortTimeString()}";
		}
	}
}
