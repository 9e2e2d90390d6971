using System;
using System.Text;

/// <summary>
/// String helpers: the config id codec, UI hierarchy paths, NGUI colour markup, name checks and
/// the byte codecs of the TCP protocol.
/// </summary>
public static class UtilString
{
	/// <summary>
	/// Nickname length bounds in display units (see GetTextLength): at most 10 Chinese characters
	/// or 20 Latin ones; the lower bound is the 4 characters Login asks for.
	/// </summary>
	const int NICKNAME_MIN_LEN = 4;
	const int NICKNAME_MAX_LEN = 20;

	#region config ids
	/// <summary>
	/// A config id is the type, an underscore and the level in at least two digits, e.g. "b1001"
	/// and 1 give "b1001_01", "s001" and 10 give "s001_10".
	/// </summary>
	public static string GetIdFromTypeLevel(string type, int level)
	{
		return string.Format("{0}_{1:D2}", type, level);
	}

	/// <summary>
	/// The part before the last underscore: "s415_01" gives "s415".
	/// </summary>
	public static string GetTypeFromId(string id)
	{
		return id.Substring(0, id.LastIndexOf('_'));
	}

	/// <summary>
	/// The number after the last underscore: "s415_01" gives 1.
	/// </summary>
	public static int GetLevelFromId(string id)
	{
		return int.Parse(id.Substring(id.LastIndexOf('_') + 1));
	}
	#endregion

	#region UI paths
	/// <summary>
	/// The last name of a path: "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel" gives
	/// "LoginPanel".
	/// </summary>
	public static string GetChildName(string path)
	{
		int index = path.LastIndexOf(UIHierarchy.SEP, StringComparison.Ordinal);
		return path.Substring(index + UIHierarchy.SEP_LEN);
	}

	/// <summary>
	/// The path without its last name: "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel" gives
	/// "/UIRoot/Camera/Stretch/StretchPanel".
	/// </summary>
	public static string GetParentPath(string path)
	{
		int index = path.LastIndexOf(UIHierarchy.SEP, StringComparison.Ordinal);
		return index < 0 ? string.Empty : path.Substring(0, index);
	}

	/// <summary>
	/// The path below its root object, for Transform.Find on the root:
	/// "/UIRoot/Camera/Stretch/StretchPanel" gives "Camera/Stretch/StretchPanel", and "/UIRoot"
	/// alone gives "".
	/// </summary>
	public static string GetChildPath(string path)
	{
		string rest = path.StartsWith(UIHierarchy.SEP, StringComparison.Ordinal) ? path.Substring(UIHierarchy.SEP_LEN) : path;
		int index = rest.IndexOf(UIHierarchy.SEP, StringComparison.Ordinal);
		return index < 0 ? string.Empty : rest.Substring(index + UIHierarchy.SEP_LEN);
	}
	#endregion

	#region NGUI colour markup
	public static string FormatRed(string text)
	{
		return FormatColor(text, "FF0000");
	}

	public static string FormatGreen(string text)
	{
		return FormatColor(text, "00FF00");
	}

	public static string FormatBlue(string text)
	{
		return FormatColor(text, "0000FF");
	}

	/// <summary>
	/// NGUI colour markup: "[rrggbb]text[-]".
	/// </summary>
	public static string FormatColor(string text, string color)
	{
		return string.Format("[{0}]{1}[-]", color, text);
	}
	#endregion

	#region text checks
	/// <summary>
	/// Display length of a text: an ASCII character counts 1, any other (Chinese) character 2, so
	/// a limit of 60 allows 30 Chinese characters.
	/// </summary>
	public static int GetTextLength(string text)
	{
		int length = 0;
		foreach (char c in text)
		{
			length += c < 0x80 ? 1 : 2;
		}
		return length;
	}

	/// <summary>
	/// Negative when the name is too short, positive when too long, 0 when its display length is
	/// within the nickname bounds.
	/// </summary>
	public static int CheckNickNameLen(string name)
	{
		int length = GetTextLength(name);
		if (length < NICKNAME_MIN_LEN)
		{
			return -1;
		}
		if (length > NICKNAME_MAX_LEN)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// True when every character is in 0-9, a-z, A-Z (the characters allowed in an account name
	/// and a password).
	/// </summary>
	public static bool isManualPwd(string text)
	{
		foreach (char c in text)
		{
			bool ok = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
			if (!ok)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A time of day "h:mm:ss" (the shop tables' "0:00:00" .. "23:59:59") as the server timestamp
	/// of that time today, the same unit as UtilTime.GetTimeOfDay, so the two compare directly.
	/// </summary>
	public static int TimeToSeconds(string time)
	{
		string[] parts = time.Split(':');
		int hour = int.Parse(parts[0]);
		int minute = int.Parse(parts[1]);
		int second = int.Parse(parts[2]);
		return UtilTime.GetTimeOfDay(hour, minute, second);
	}

	/// <summary>
	/// True when both arrays hold the same strings in the same order (two nulls are equal).
	/// </summary>
	public static bool CompareStrs(string[] a, string[] b)
	{
		if (a == b)
		{
			return true;
		}
		if (a == null || b == null || a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}
	#endregion

	#region protocol codecs
	public static byte[] StringToBytes(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	public static string BytesToString(byte[] data)
	{
		return Encoding.UTF8.GetString(data);
	}

	/// <summary>
	/// The 4-byte length prefix of a TCP frame, big-endian (network order): 300 gives 00 00 01 2C.
	/// </summary>
	public static byte[] IntToBytes(int value)
	{
		return new byte[] {
			(byte)(value >> 24),
			(byte)(value >> 16),
			(byte)(value >> 8),
			(byte)value
		};
	}

	/// <summary>
	/// Reads the first 4 bytes as a big-endian int, the inverse of IntToBytes.
	/// </summary>
	public static int BytesToInt(byte[] data)
	{
		return (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
	}

	public static byte[] ConcatByteArray(byte[] first, byte[] second)
	{
		byte[] result = new byte[first.Length + second.Length];
		Buffer.BlockCopy(first, 0, result, 0, first.Length);
		Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
		return result;
	}
	#endregion
}
