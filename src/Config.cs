/// <summary>
/// The build's settings: the channel it is built for and the addresses of the game's server.
/// This build is the own-account channel (no phone SDK) and talks to the server on this machine.
/// </summary>
public static class Config
{
	public static readonly ConfigDef.ChanelId chanelId = ConfigDef.ChanelId.SolsaVo;
	public static readonly ConfigDef.SubChanelId subChanelId = ConfigDef.SubChanelId.SolsaVo;
	/// <summary>
	/// The game's id on the account platform, sent with the server-list request.
	/// </summary>
	public static readonly long gameId = 1;

	/// <summary>
	/// Shown on the login and loading screens and sent at login.
	/// </summary>
	public static readonly string version = "1.0.0";
	/// <summary>
	/// The version check passes while versionCode >= the server's version_code; a lower code asks
	/// for an update.
	/// </summary>
	public static readonly int versionCode = 1;

	/// <summary>
	/// {0} is the channel (chanelId).
	/// </summary>
	public static readonly string versionURLFormat = "http://127.0.0.1:18080/version?channel={0}";
	public static readonly string umsURL = "http://127.0.0.1:18080/ums/login";
	public static readonly string thirdPlatformURL = "http://127.0.0.1:18080/auth";
	public static readonly string serverListURL = "http://127.0.0.1:18080/serverlist";
	public static readonly string deviceStatsURL = "http://127.0.0.1:18080/devstats";
	/// <summary>
	/// The host the platform sign-in is retried on after a failed first try.
	/// </summary>
	public static readonly string verifyRetryHost = "http://127.0.0.1";
	/// <summary>
	/// Replay server used until the chosen server's list entry names one.
	/// </summary>
	public static readonly string defaultReplayURL = "http://127.0.0.1:18080";
}
