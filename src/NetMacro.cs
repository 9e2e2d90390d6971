/// <summary>
/// Holds the string keys used for cookie headers and the success marker, plus the integer chat
/// channel ids and chat result codes. A result of 1 means success, and each negative value marks a
/// distinct failure.
/// </summary>
public static class NetMacro
{
    public static string UMS_RETURN_SUCCESS = "success";
    public static string RESPONSE_COOKIE = "SET-COOKIE";
    public static string RESPONSE_COOKIE_SEP = ";";
    public static string REQUEST_COOKIE = "COOKIE";

    public static int CHAT_CHANNEL_WORLD = 0;
    public static int CHAT_CHANNEL_ALLIANCE = 1;
    public static int CHAT_CHANNEL_SPEAKER = 2;
    public static int CHAT_CHANNEL_SYSTEM = 3;

    public static int CHAT_RESULT_OK = 1;
    public static int CHAT_RESULT_UNKNOWN = -1;
    public static int CHAT_RESULT_UNKNOWN_CHANNEL = -2;
    public static int CHAT_RESULT_TOO_LONG = -3;
    public static int CHAT_RESULT_TIME_LIMIT = -4;
    public static int CHAT_RESULT_RESOURCE_LACK = -5;
}
