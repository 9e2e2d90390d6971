// The start's stand-in for the touch screen, the keys and the renderer: each line of the player's input acts on the
// game as the device and the plug-ins hand it on (NGUI's clicks, FingerGestures' gestures to FingerManager, a key for
// the next frame, the app going to the background), and `screen` prints what the screen shows, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	/// <summary>Acts on one input line; returns what it did, or why it could not.</summary>
	public static string Do(string line)
	{
		string rest;
		string[] w = Words(line, out rest);
		if (w.Length == 0)
			return string.Empty;
		try
		{
			switch (w[0])
			{
				case "click": return Click(w[1]);
				case "type": return Type(w[1], rest);
				case "tap": return Gesture(w, "tap");
				case "doubletap": return Gesture(w, "doubletap");
				case "press": return Gesture(w, "press");
				case "drag": return Drag(Point(w, 1), Point(w, 3));
				case "pinch": return Pinch(w.Length > 1 ? F(w[1]) : 50f);
				case "key": Input.PressKey(w[1]); return "key " + w[1];
				case "pause": Engine.Pause(true); return "paused";
				case "resume": Engine.Pause(false); return "resumed";
				case "screen": return Screen(w.Length > 1 ? w[1] : null);
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
		}
		return "not understood: " + line;
	}

	/// <summary>
	/// The line's words; a path with spaces is written in double quotes. rest is what follows the second word, as
	/// written (the text a `type` line types).
	/// </summary>
	static string[] Words(string line, out string rest)
	{
		List<string> words = new List<string>();
		int i = 0;
		rest = string.Empty;
		line = line.Trim();
		while (i < line.Length)
		{
			if (line[i] == ' ')
			{
				i++;
				continue;
			}
			int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
			if (end < 0)
				end = line.Length;
			words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
			i = Math.Min(line.Length, end + 1);
			if (words.Count == 2)
				rest = line.Substring(i).Trim();
		}
		return words.ToArray();
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Vector2 Point(string[] w, int at)
	{
		return new Vector2(F(w[at]), F(w[at + 1]));
	}

	/// <summary>The object at the path, or why it can't be used.</summary>
	static GameObject Find(string path, out string why)
	{
		GameObject go = GameObject.Find(path);
		why = go == null ? "no such object: " + path : !go.activeInHierarchy ? "hidden: " + path : null;
		return why == null ? go : null;
	}

	/// <summary>An NGUI click on the object, as NGUI delivers a touch on it: pressed, released, clicked.</summary>
	public static string Click(string path)
	{
		string why;
		GameObject go = Find(path, out why);
		if (go == null)
			return why;
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
		return "clicked " + path;
	}

	/// <summary>The text into the object's input field, or the choice of its popup list.</summary>
	public static string Type(string path, string text)
	{
		string why;
		GameObject go = Find(path, out why);
		if (go == null)
			return why;
		UIInput input = go.GetComponent<UIInput>();
		UIPopupList list = go.GetComponent<UIPopupList>();
		UISlider slider = go.GetComponent<UISlider>();
		float v;
		if (input != null)
			input.value = text;
		else if (list != null && list.items.Contains(text))
			list.value = text;
		else if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
		{
			// The thumb dragged to v and let go.
			slider.value = v;
			if (slider.onDragFinished != null)
				slider.onDragFinished();
		}
		else
			return list != null || slider != null ? "no choice " + text + " at " + path : "no input at " + path;
		return "typed into " + path;
	}

	/// <summary>The screen point of a scene object, through the main camera.</summary>
	public static Vector2 ScreenPoint(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	static string Gesture(string[] w, string kind)
	{
		Vector2 at;
		if (w.Length > 2)
			at = Point(w, 1);
		else
		{
			string why;
			GameObject go = Find(w[1], out why);
			if (go == null)
				return why;
			at = ScreenPoint(go);
		}
		if (kind == "tap")
			Tap(at);
		else if (kind == "doubletap")
			DoubleTap(at);
		else
			LongPress(at);
		return kind + " at " + at.x.ToString("0", CultureInfo.InvariantCulture) + " " + at.y.ToString("0", CultureInfo.InvariantCulture);
	}

	static FingerGestures.Finger Finger(int index, Vector2 at)
	{
		return new FingerGestures.Finger { Index = index, Position = at };
	}

	/// <summary>A message of FingerGestures to FingerManager, as its recognizers send it.</summary>
	static void Send(string message, object gesture)
	{
		GameObject manager = GameObject.Find("/FingerManager");
		if (manager != null)
			manager.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
	}

	static void Down(Vector2 at)
	{
		Send("OnFingerDown", new FingerDownEvent { Finger = Finger(0, at), Position = at });
	}

	static void Up(Vector2 at)
	{
		Input.LiftFinger();
		Send("OnFingerUp", new FingerUpEvent { Finger = Finger(0, at), Position = at });
	}

	static T One<T>(Vector2 at) where T : global::Gesture, new()
	{
		return new T { Fingers = new FingerGestures.FingerList(Finger(0, at)), Position = at };
	}

	/// <summary>A tap: the finger goes down and up, then the tap is recognised.</summary>
	public static void Tap(Vector2 at)
	{
		Down(at);
		Up(at);
		Send("OnTap", One<TapGesture>(at));
	}

	public static void DoubleTap(Vector2 at)
	{
		Down(at);
		Up(at);
		Send("OnDoubleTap", One<TapGesture>(at));
	}

	/// <summary>A long press: the finger goes down, stays, and is lifted.</summary>
	public static void LongPress(Vector2 at)
	{
		Down(at);
		Send("OnLongPress", One<LongPressGesture>(at));
		Up(at);
	}

	/// <summary>A drag from one screen point to another in a few moves.</summary>
	public static string Drag(Vector2 from, Vector2 to)
	{
		const int Moves = 5;
		Down(from);
		Vector2 at = from;
		for (int i = 0; i <= Moves + 1; i++)
		{
			Vector2 next = i == 0 ? from : Vector2.Lerp(from, to, Math.Min(i, Moves) / (float)Moves);
			DragGesture drag = One<DragGesture>(next);
			drag.Phase = i == 0 ? ContinuousGesturePhase.Started : i <= Moves ? ContinuousGesturePhase.Updated : ContinuousGesturePhase.Ended;
			drag.DeltaMove = next - at;
			at = next;
			Send("OnDrag", drag);
		}
		Up(to);
		return "dragged";
	}

	/// <summary>Two fingers moving apart (a positive delta) or together, in a few moves.</summary>
	public static string Pinch(float delta)
	{
		Vector2 center = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		foreach (ContinuousGesturePhase phase in new[] { ContinuousGesturePhase.Started, ContinuousGesturePhase.Updated, ContinuousGesturePhase.Ended })
		{
			PinchGesture pinch = new PinchGesture
			{
				Fingers = new FingerGestures.FingerList(Finger(0, center - new Vector2(50f, 0f)), Finger(1, center + new Vector2(50f, 0f))),
				Position = center,
				Phase = phase,
				Delta = phase == ContinuousGesturePhase.Started ? 0f : delta / 2f,
			};
			Send("OnPinch", pinch);
		}
		return "pinched " + delta.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>The renderer's stand-in: each active object below the path (by default the UI roots) that shows a widget or a mesh.</summary>
	public static string Screen(string path)
	{
		StringBuilder text = new StringBuilder();
		foreach (string root in path != null ? new[] { path } : new[] { UIHierarchy.PATH_ROOT, UIHierarchy.PATH_TOP_ROOT, UIHierarchy.PATH_NOTICE_ROOT })
		{
			GameObject go = GameObject.Find(root);
			if (go != null && go.activeInHierarchy)
				Show(go.transform, text);
		}
		return text.Length > 0 ? text.ToString().TrimEnd('\n') : "nothing on the screen";
	}

	static void Show(Transform t, StringBuilder text)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		string shown = Shown(t.gameObject);
		if (shown != null)
			text.Append(UtilUnity.GetFullPath(t)).Append(shown).Append('\n');
		foreach (Transform child in t)
			Show(child, text);
	}

	static string Shown(GameObject go)
	{
		UIInput input = go.GetComponent<UIInput>();
		if (input != null)
			return " [" + input.value + "]";
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
			return " \"" + label.text + "\"";
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null)
			return " " + bar.value.ToString("0.##", CultureInfo.InvariantCulture);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null)
			return " (" + sprite.spriteName + ")";
		MeshRenderer mesh = go.GetComponent<MeshRenderer>();
		if (mesh != null)
			return " mesh " + mesh.material.color;
		return null;
	}
}
