using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves a guide trail round a rectangle: from corner Index along the corners of Coordinate (in the
/// parent's local space), one side at a time, round and round.
/// </summary>
public class GuideTweener : MonoBehaviour
{
	public List<Vector2> Coordinate = null;

	public int Index = 0;

	/// <summary>
	/// Seconds to run one side.
	/// </summary>
	public float sideTime = 0.5f;

	private float elapsed = 0f;
	private bool running = false;

	public void StartTween()
	{
		if (Coordinate == null || Coordinate.Count == 0)
		{
			running = false;
			return;
		}
		Index = Index % Coordinate.Count;
		elapsed = 0f;
		running = true;
		SetPosition(Coordinate[Index]);
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		elapsed += Time.deltaTime;
		while (elapsed >= sideTime)
		{
			elapsed -= sideTime;
			Index = (Index + 1) % Coordinate.Count;
		}
		Vector2 from = Coordinate[Index];
		Vector2 to = Coordinate[(Index + 1) % Coordinate.Count];
		SetPosition(Vector2.Lerp(from, to, elapsed / sideTime));
	}

	private void SetPosition(Vector2 pos)
	{
		transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
	}
}
