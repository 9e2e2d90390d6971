using UnityEngine;

/// <summary>
/// Makes the selected building glow: its materials pulse between their own colour and a lighter
/// one until it is deselected. Only one building glows at a time.
/// </summary>
public class BuildingTweenColor : MonoBehaviour
{
	private static BuildingTweenColor current = null;

	/// <summary>
	/// Seconds of one pulse from the own colour to the lightest and back.
	/// </summary>
	private const float PULSE_TIME = 1.2f;

	/// <summary>
	/// How far the colour moves toward white at the lightest.
	/// </summary>
	private const float MAX_LIGHTEN = 0.4f;

	private Renderer[] renderers = null;
	private Color[] colors = null;
	private float elapsed = 0f;

	public static void AddShow(BuildingBase building)
	{
		Clear();
		current = building.gameObject.AddComponent<BuildingTweenColor>();
		current.renderers = building.GetComponentsInChildren<Renderer>();
		current.colors = new Color[current.renderers.Length];
		for (int i = 0; i < current.renderers.Length; i++)
		{
			current.colors[i] = current.renderers[i].material.color;
		}
	}

	/// <summary>
	/// Gives the glowing building its own colours back.
	/// </summary>
	public static void Clear()
	{
		if (current)
		{
			current.SetLighten(0f);
			DestroyImmediate(current);
		}
		current = null;
	}

	/// <summary>
	/// A copy of a building (Instantiate) copies the glow too: the copy's materials get the own
	/// colours back and its glow is removed.
	/// </summary>
	public static void CloneClear(BuildingBase clone)
	{
		BuildingTweenColor copy = clone.GetComponent<BuildingTweenColor>();
		if (!copy)
		{
			return;
		}
		if (current && current != copy)
		{
			Renderer[] cloneRenderers = clone.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < cloneRenderers.Length && i < current.colors.Length; i++)
			{
				cloneRenderers[i].material.color = current.colors[i];
			}
		}
		DestroyImmediate(copy);
	}

	void Update()
	{
		if (renderers == null)
		{
			return;
		}
		elapsed += Time.deltaTime;
		SetLighten(Mathf.PingPong(elapsed * 2f / PULSE_TIME, 1f) * MAX_LIGHTEN);
	}

	private void SetLighten(float k)
	{
		if (renderers == null)
		{
			return;
		}
		for (int i = 0; i < renderers.Length; i++)
		{
			// A renderer may be gone when the model was switched while selected.
			if (!renderers[i])
			{
				continue;
			}
			Color c = colors[i];
			renderers[i].material.color = new Color(c.r + (1f - c.r) * k, c.g + (1f - c.g) * k, c.b + (1f - c.b) * k, c.a);
		}
	}
}
