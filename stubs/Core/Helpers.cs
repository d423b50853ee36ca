// Stand-in for the host platform (not part of the scheduling module): core helpers.
using System;
using System.Globalization;

namespace Welririx.Core
{
	/// <summary>Conversions that never throw.</summary>
	public static class Converter
	{
		/// <summary>The value as an int, with blanks trimmed; 0 when it is not a whole number.</summary>
		public static int CastToInt(object value)
		{
			if (value == null) return 0;
			if (value is int) return (int)value;
			if (value is IConvertible && !(value is string))
			{
				try { return System.Convert.ToInt32(value, CultureInfo.InvariantCulture); }
				catch (Exception) { return 0; }
			}
			int result;
			return int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}
	}

	/// <summary>The "no value" sentinels.</summary>
	public static class NullDefault
	{
		public static DateTime DateTimeDefault { get { return DateTime.MinValue; } }
	}

	/// <summary>The server's settings and clock.</summary>
	public static class ServerApplication
	{
		private static readonly SystemConfiguration s_Config = new SystemConfiguration();

		/// <summary>Today at midnight.</summary>
		public static DateTime GetDateToday()
		{
			return DateTime.Today;
		}

		public static SystemConfiguration SysConfig { get { return s_Config; } }
	}

	/// <summary>Formatting settings of the installation.</summary>
	public class SystemConfiguration
	{
		public string FormatToShortTimeString(DateTime value)
		{
			return value.ToString("HH:mm", CultureInfo.InvariantCulture);
		}
	}
}
