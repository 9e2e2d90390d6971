using UnityEngine;

/// <summary>
/// Touch feedback on the map: a short marker at the tapped ground point, tinted with the order's
/// colour (yellow for a move, red for an attack).
/// </summary>
public static class TapEffect
{
	/// <summary>
	/// The marker prefab, in the effect folder beside "Effect/HPBar.prefab". When it is not in the
	/// build the tap shows nothing.
	/// </summary>
	const string TAP_EFFECT_PATH = "Effect/TapEffect.prefab";
	/// <summary>
	/// Seconds the marker stays before it is removed.
	/// </summary>
	const float TAP_EFFECT_TIME = 0.5f;

	public static void ShowTapEffect(Vector2 screenPos, Color color)
	{
		GameObject prefab = AssetManager.GetAsset(TAP_EFFECT_PATH) as GameObject;
		if (prefab == null)
		{
			return;
		}
		MainCamera mainCamera = MainCamera.Instance;
		if (mainCamera == null)
		{
			return;
		}
		// The point where the tap's ray meets the ground plane.
		Vector3 groundPos = mainCamera.GetEyesightPos(screenPos);
		GameObject effect = Object.Instantiate(prefab, groundPos, Quaternion.identity) as GameObject;
		foreach (Renderer r in effect.GetComponentsInChildren<Renderer>())
		{
			r.material.color = color;
		}
		TimeManager.RunAfterTime(TAP_EFFECT_TIME, OnEffectEnd, effect);
	}

	static void OnEffectEnd(object param)
	{
		GameObject effect = (GameObject)param;
		// Already gone when the scene was left in between.
		if (effect == null)
		{
			return;
		}
		Object.Destroy(effect);
	}
}
