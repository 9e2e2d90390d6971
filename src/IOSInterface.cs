#if UNITY_IPHONE && !UNITY_EDITOR
using System.Runtime.InteropServices;
#endif

/// <summary>
/// Bridge to the iOS native plug-in (the counterpart of AndroidPlugin). The native side exists
/// only in an iOS player build; on every other platform the calls do nothing.
/// </summary>
public static class IOSInterface
{
#if UNITY_IPHONE && !UNITY_EDITOR
	[DllImport("__Internal")]
	private static extern void _InitSDK();

	[DllImport("__Internal")]
	private static extern void _ShowFloatUI(string show);
#endif

	/// <summary>
	/// Starts the channel SDK; Main calls it at every start.
	/// </summary>
	public static void InitSDK()
	{
#if UNITY_IPHONE && !UNITY_EDITOR
		_InitSDK();
#endif
	}

	/// <summary>
	/// Shows ("0") or hides ("1") the channel SDK's floating button.
	/// </summary>
	public static void ShowFloatUI(string show)
	{
#if UNITY_IPHONE && !UNITY_EDITOR
		_ShowFloatUI(show);
#endif
	}
}
