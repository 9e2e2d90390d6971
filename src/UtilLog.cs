using System;
using UnityEngine;

/// <summary>
/// Logging facade of the game over UnityEngine.Debug. The callers pass text, numbers and engine
/// values alike, so each level takes an object and logs its text form.
/// </summary>
public static class UtilLog
{
	public static void LogNormal(object message)
	{
		Debug.Log(ToText(message));
	}

	public static void LogDebug(object message)
	{
		Debug.Log(ToText(message));
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(ToText(message));
	}

	public static void LogError(object message)
	{
		Debug.LogError(ToText(message));
	}

	/// <summary>
	/// Logged at error level; used for failures the caller recovers from.
	/// </summary>
	public static void LogException(string message)
	{
		Debug.LogError(message);
	}

	/// <summary>
	/// Logs the exception with its stack trace.
	/// </summary>
	public static void LogException(Exception e)
	{
		Debug.LogError(ToText(e));
	}

	static string ToText(object message)
	{
		return message == null ? "Null" : message.ToString();
	}
}
