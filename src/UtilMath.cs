using System;
using System.Globalization;

/// <summary>
/// Number helpers: JSON number readers, display formats, times by the server clock, gold prices
/// and the player's rank.
/// </summary>
public static class UtilMath
{
	/// <summary>
	/// Gold prices. No price curve is in the tables or the code, so the plainest linear rates are
	/// taken, rounded up so a non-zero amount never costs 0: one gold per started minute left on a
	/// build, research or training; one gold per started 1000 mineral or 100 gas (the shop's
	/// supply packs hold ten times as much mineral as gas). Nothing left costs 0.
	/// </summary>
	const int SECONDS_PER_GOLD = 60;
	const int MINERAL_PER_GOLD = 1000;
	const int GAS_PER_GOLD = 100;

	#region JSON numbers
	/// <summary>
	/// A MiniJSON number (long or double) or numeric string as int; null gives 0.
	/// </summary>
	public static int GetJsonInt(object value)
	{
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A MiniJSON value as text (numbers in invariant form); null stays null.
	/// </summary>
	public static string GetJsonString(object value)
	{
		return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Drops the fraction (toward zero), like a cast.
	/// </summary>
	public static int ToInt(float value)
	{
		return (int)value;
	}

	public static int ToInt(string value)
	{
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	public static float ToFloat(int value)
	{
		return (float)value;
	}

	/// <summary>
	/// The largest int not above the value: 2.7 gives 2, -0.5 gives -1.
	/// </summary>
	public static int FloorToInt(float value)
	{
		return (int)Math.Floor(value);
	}
	#endregion

	#region formats
	/// <summary>
	/// Thousands separated by commas: 1234567 gives "1,234,567".
	/// </summary>
	public static string FormatDouHao(int value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Short form for narrow labels: below 10,000 the plain number; above, thousands (K),
	/// millions (M) or billions (B) with at most one decimal, cut rather than rounded so the label
	/// never shows more than there is: 12345 gives "12.3K", 2000000 gives "2M".
	/// </summary>
	public static string FormatScience(int value)
	{
		long abs = Math.Abs((long)value);
		if (abs < 10000)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
		long unit = 1000;
		string suffix = "K";
		if (abs >= 1000000000)
		{
			unit = 1000000000;
			suffix = "B";
		}
		else if (abs >= 1000000)
		{
			unit = 1000000;
			suffix = "M";
		}
		long tenths = abs * 10 / unit;
		string number = (tenths / 10).ToString(CultureInfo.InvariantCulture);
		if (tenths % 10 != 0)
		{
			number += "." + (tenths % 10).ToString(CultureInfo.InvariantCulture);
		}
		return (value < 0 ? "-" : string.Empty) + number + suffix;
	}

	/// <summary>
	/// A count-down in seconds as "hh:mm:ss" (hours go past 24: a day is "24:00:00"); a time
	/// already run out shows "00:00:00".
	/// </summary>
	public static string FormatCdTime(int seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>
	/// FormatCdTime in an NGUI colour: colour is the opening tag, e.g. "[00FF00]".
	/// </summary>
	public static string FormatColourCdTime(int seconds, string colour)
	{
		return colour + FormatCdTime(seconds) + "[-]";
	}

	/// <summary>
	/// A Unix timestamp as local date and time in the given format, e.g. "yyyy.MM.dd HH:mm:ss".
	/// </summary>
	public static string FormatTime(int timeStamp, string format)
	{
		return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime.ToString(format, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// How long ago, from an age in seconds: "2天前", "1小时前" (3600), "5分钟前", or "刚刚" under a
	/// minute.
	/// </summary>
	public static string getLeftTime(int seconds)
	{
		if (seconds >= 86400)
		{
			return string.Format("{0}天前", seconds / 86400);
		}
		if (seconds >= 3600)
		{
			return string.Format("{0}小时前", seconds / 3600);
		}
		if (seconds >= 60)
		{
			return string.Format("{0}分钟前", seconds / 60);
		}
		return "刚刚";
	}
	#endregion

	#region time
	/// <summary>
	/// Now by the server clock, in Unix seconds.
	/// </summary>
	public static int UnixTimeStempNow()
	{
		return TimeManager.GetServerTime();
	}

	public static DateTime GetNowDateTime()
	{
		return UtilTime.GetServerDateTime();
	}

	/// <summary>
	/// Days in the current month by the server clock.
	/// </summary>
	public static int GetDaysInMonth()
	{
		DateTime now = GetNowDateTime();
		return DateTime.DaysInMonth(now.Year, now.Month);
	}
	#endregion

	#region gold prices
	public static int ConvertBuildTimeToGold(int seconds)
	{
		return CeilDiv(seconds, SECONDS_PER_GOLD);
	}

	public static int ConvertResearchTimeToGold(int seconds)
	{
		return CeilDiv(seconds, SECONDS_PER_GOLD);
	}

	public static int ConvertTrainArmyTimeToGold(int seconds)
	{
		return CeilDiv(seconds, SECONDS_PER_GOLD);
	}

	public static int ConvertMineralToGold(int mineral)
	{
		return CeilDiv(mineral, MINERAL_PER_GOLD);
	}

	public static int ConvertGasToGold(int gas)
	{
		return CeilDiv(gas, GAS_PER_GOLD);
	}

	static int CeilDiv(int amount, int perGold)
	{
		if (amount <= 0)
		{
			return 0;
		}
		return (int)(((long)amount + perGold - 1) / perGold);
	}
	#endregion

	#region rank
	/// <summary>
	/// The player's rank (RankData key) for their merit.
	/// </summary>
	public static int GetCurrentJungongId()
	{
		return RankInfo.GetLevelByJungong(UserData.Instance.Jungong);
	}

	public static string GetCurrentJungongName()
	{
		return RankInfo.GetNameByJungong(UserData.Instance.Jungong);
	}
	#endregion
}
