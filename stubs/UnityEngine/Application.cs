// Stand-in for the Unity engine: Application, Screen, Input, PlayerPrefs, Debug and SystemInfo on a desktop machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		internal static bool s_quitRequested;

		/// <summary>The desktop player of the machine's OS (never a phone, so phone-only code is skipped).</summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool isEditor { get { return false; } }

		/// <summary>The folder "persistent" under the working directory, created when asked for.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Frames per second Engine.Run paces to (30 when not set).</summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>At the end of this frame the scripts get OnApplicationQuit and Engine.Run returns.</summary>
		public static void Quit()
		{
			s_quitRequested = true;
		}
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		AutoRotation = 5,
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public enum TouchPhase
	{
		Ended = 3,
	}

	public struct Touch
	{
		TouchPhase m_phase;

		internal Touch(TouchPhase phase)
		{
			m_phase = phase;
		}

		public TouchPhase phase { get { return m_phase; } }
	}

	/// <summary>
	/// Nothing is pressed and there are no touches unless the host or a test presses a key with
	/// PressKey: the press is down during the next frame and released (Up) in the
	/// frame after it. A finger lifted from the screen (LiftFinger) is a touch in its Ended phase
	/// during the next frame.
	/// </summary>
	public static class Input
	{
		static bool queuedLift;
		static bool lifted;
		static readonly HashSet<string> queuedKeys = new HashSet<string>();
		static readonly HashSet<string> keysDown = new HashSet<string>();
		static readonly HashSet<string> keysUp = new HashSet<string>();

		/// <summary>Presses a key by Unity's key name ("escape", "space", "tab", ...) for the next frame.</summary>
		public static void PressKey(string name)
		{
			queuedKeys.Add(name.ToLowerInvariant());
		}

		/// <summary>A finger lifted from the screen, seen as an ended touch in the next frame.</summary>
		public static void LiftFinger()
		{
			queuedLift = true;
		}

		internal static void BeginFrame()
		{
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
			keysDown.UnionWith(queuedKeys);
			queuedKeys.Clear();
			lifted = queuedLift;
			queuedLift = false;
		}

		internal static void Reset()
		{
			queuedLift = false;
			lifted = false;
			queuedKeys.Clear();
			keysDown.Clear();
			keysUp.Clear();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyUp(string name)
		{
			return keysUp.Contains(name.ToLowerInvariant());
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static int touchCount { get { return lifted ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !lifted)
				throw new ArgumentOutOfRangeException("index", "Index out of bounds: there are no touches.");
			return new Touch(TouchPhase.Ended);
		}
	}

	/// <summary>
	/// Key-value settings kept in persistentDataPath/PlayerPrefs.json, read on first use and written
	/// on each Set. A key holds one int, float or string; asking for another type gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string[]>();
					string path = FilePath;
					if (File.Exists(path))
					{
						try
						{
							prefs = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? prefs;
						}
						catch (JsonException e)
						{
							Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message);
						}
					}
				}
				return prefs;
			}
		}

		static void Set(string key, string type, string value)
		{
			Prefs[key] = new string[] { type, value };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}

		static string Get(string key, string type)
		{
			string[] v;
			if (Prefs.TryGetValue(key, out v) && v != null && v.Length == 2 && v[0] == type) return v[1];
			return null;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, "string", value ?? "");
		}

		public static int GetInt(string key)
		{
			string v = Get(key, "int");
			return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key)
		{
			string v = Get(key, "float");
			return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			return Get(key, "string") ?? "";
		}

		/// <summary>Forgets every key and deletes the file (Engine.Reset).</summary>
		internal static void Reset()
		{
			prefs = null;
			string path = FilePath;
			if (File.Exists(path)) File.Delete(path);
		}
	}

	/// <summary>Writes to the console: messages to standard output, warnings and errors to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	/// <summary>The machine as .NET reports it; no graphics device is known, so those are plain values.</summary>
	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		/// <summary>Megabytes of memory available to the process.</summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "Unknown"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " PC"; } }
	}
}
