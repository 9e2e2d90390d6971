// Stand-in for the FingerGestures input library: its fingers (Finger), finger lists (IFingerList) and
// the fingers now on the screen (Touches). There is no touch screen here, so no finger is ever down
// and Touches stays empty; gestures reach scripts only when a caller sends them (e.g. a test's
// SendMessage("OnTap", gesture)).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures
{
	public class Finger
	{
		public int Index { get; set; }
		public Vector2 Position { get; set; }
		/// <summary>Seconds the finger has stayed still.</summary>
		public float TimeStationary { get; set; }
	}

	public interface IFingerList : IEnumerable<Finger>
	{
		Finger this[int index] { get; }
		int Count { get; }
	}

	public class FingerList : IFingerList
	{
		readonly List<Finger> mFingers;

		public FingerList(params Finger[] fingers)
		{
			mFingers = new List<Finger>(fingers);
		}

		public Finger this[int index] { get { return mFingers[index]; } }

		public int Count { get { return mFingers.Count; } }

		public IEnumerator<Finger> GetEnumerator()
		{
			return mFingers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	static readonly FingerList touches = new FingerList();

	/// <summary>The fingers touching the screen now: none.</summary>
	public static IFingerList Touches
	{
		get { return touches; }
	}
}
