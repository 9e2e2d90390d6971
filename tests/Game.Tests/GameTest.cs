using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// The game keeps static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on a clean engine, and feeds the client's real entry points with frames made
/// as the server makes them.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		// TimeManager's schedules are the game's static state: a callback left by one test must not run in the next.
		foreach (string table in new[] { "frameSchedule", "timeSchedule" })
			((IDictionary)typeof(TimeManager).GetField(table, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		// So are FingerManager's gesture handlers: one left by a destroyed object would take the next test's taps.
		typeof(FingerManager).GetField("eventTable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>A server-to-client frame body: zlib of the UTF-8 JSON, as TcpRpc.OnRpcClient reads it.</summary>
	public static byte[] Frame(object message)
	{
		byte[] json = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(message));
		MemoryStream output = new MemoryStream();
		using (ZLibStream zlib = new ZLibStream(output, CompressionLevel.Fastest))
			zlib.Write(json, 0, json.Length);
		return output.ToArray();
	}

	/// <summary>A web-proxy reply `[2,[msgId,data,serverTime]]` through TcpRpc.OnRpcClient.</summary>
	public static void Reply(int msgId, object data, long serverTime = 1000000)
	{
		TcpRpc.OnRpcClient(Frame(new List<object> { (long)TcpRpc.RPC_TYPE_WEB_PROXY, new List<object> { (long)msgId, data, serverTime } }));
	}

	/// <summary>A JSON list as MiniJSON gives it: whole numbers as long.</summary>
	public static List<object> L(params object[] items)
	{
		List<object> list = new List<object>();
		foreach (object i in items)
			list.Add(i is int n ? (long)n : i);
		return list;
	}

	/// <summary>A JSON object as MiniJSON gives it: D("key", value, ...), whole numbers as long.</summary>
	public static Dictionary<string, object> D(params object[] pairs)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2)
			d[(string)pairs[i]] = pairs[i + 1] is int n ? (long)n : pairs[i + 1];
		return d;
	}

	/// <summary>An engine, NGUI or game type by its name.</summary>
	public static Type TypeNamed(string name)
	{
		foreach (Assembly a in new[] { typeof(GameObject).Assembly, typeof(UILabel).Assembly, typeof(Main).Assembly })
			foreach (string full in new[] { name, "UnityEngine." + name })
				if (a.GetType(full) != null)
					return a.GetType(full);
		throw new ArgumentException(name);
	}

	/// <summary>
	/// Finds or creates the objects along a path ("/A/B" from the scene root, "A/B" below from), then adds the
	/// components of each spec "child/path:Comp,Comp" below the last one.
	/// </summary>
	public static GameObject Node(string path, Transform from = null, params string[] specs)
	{
		Transform t = from;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform c = t != null ? t.Find(name) : GameObject.Find("/" + name) ? GameObject.Find("/" + name).transform : null;
			if (c == null)
			{
				c = new GameObject(name).transform;
				c.parent = t;
			}
			t = c;
		}
		foreach (string spec in specs)
		{
			string[] parts = spec.Split(':');
			GameObject child = parts[0].Length > 0 ? Node(parts[0], t) : t.gameObject;
			if (parts.Length > 1)
				foreach (string comp in parts[1].Split(','))
					child.AddComponent(TypeNamed(comp));
		}
		return t.gameObject;
	}

	/// <summary>The host's main scene (MainScene.Load); Main's start (the version check and login) runs only where asked.</summary>
	public static Main LoadScene(bool start = false)
	{
		Main main = MainScene.Load();
		main.enabled = start;
		return main;
	}

	/// <summary>A click as the host delivers it (Player.Click): the object must be there and shown.</summary>
	public static void PlayerClick(string path)
	{
		Assert.Equal("clicked " + path, Player.Click(path));
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step();
	}
}
