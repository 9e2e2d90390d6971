using System;

/// <summary>
/// Helpers over the server clock (TimeManager.GetServerTime, Unix seconds). Dates are in the
/// device's local time zone, so "today" and "10:00" are the player's own.
/// </summary>
public static class UtilTime
{
	static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Now, by the server clock, as a local date and time.
	/// </summary>
	public static DateTime GetServerDateTime()
	{
		return UNIX_EPOCH.AddSeconds(GetTimeStamp()).ToLocalTime();
	}

	/// <summary>
	/// Now, by the server clock, in Unix seconds.
	/// </summary>
	public static int GetTimeStamp()
	{
		return TimeManager.GetServerTime();
	}

	/// <summary>
	/// The timestamp of today's hour:minute:second, e.g. GetTimeOfDay(10, 0, 0) is today 10:00.
	/// </summary>
	public static int GetTimeOfDay(int hour, int minute, int second)
	{
		return ToTimeStamp(GetDateTimeOfDay(hour, minute, second));
	}

	/// <summary>
	/// The next hour:minute:second after now: today's if it is still ahead, else tomorrow's.
	/// GetNextTimeStamp(0, 0, 0) is the coming midnight.
	/// </summary>
	public static int GetNextTimeStamp(int hour, int minute, int second)
	{
		return ToTimeStamp(GetNextDateTime(hour, minute, second));
	}

	public static DateTime GetNextDateTime(int hour, int minute, int second)
	{
		DateTime time = GetDateTimeOfDay(hour, minute, second);
		if (ToTimeStamp(time) <= GetTimeStamp())
		{
			time = time.AddDays(1);
		}
		return time;
	}

	/// <summary>
	/// Whole seconds from 'from' to 'to' (negative when 'to' is earlier).
	/// </summary>
	public static int DeltaSeconds(DateTime to, DateTime from)
	{
		return (int)(to - from).TotalSeconds;
	}

	static DateTime GetDateTimeOfDay(int hour, int minute, int second)
	{
		return GetServerDateTime().Date.AddHours(hour).AddMinutes(minute).AddSeconds(second);
	}

	static int ToTimeStamp(DateTime time)
	{
		return (int)(time.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
	}
}
