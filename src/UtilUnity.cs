using UnityEngine;

/// <summary>
/// Scene-object helpers.
/// </summary>
public static class UtilUnity
{
	/// <summary>
	/// The object's path from its scene root, each name after a "/" (UIHierarchy.SEP):
	/// "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel". It is the same form as the path
	/// constants of the UI* tables, so it keys both the fixed click tables and the runtime
	/// UIEventManager registrations. No object gives "" (an event with no path is dropped).
	/// </summary>
	public static string GetFullPath(this Transform transform)
	{
		if (transform == null)
		{
			return string.Empty;
		}
		string path = UIHierarchy.SEP + transform.name;
		for (Transform parent = transform.parent; parent != null; parent = parent.parent)
		{
			path = UIHierarchy.SEP + parent.name + path;
		}
		return path;
	}

	/// <summary>
	/// Shows or hides a GameObject, or the GameObject of a component. An unset (null) object is
	/// skipped, since the guide steps often leave one of their two objects empty.
	/// </summary>
	public static void ActiveObject(Object obj, bool active)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go == null)
		{
			Component component = obj as Component;
			if (component != null)
			{
				go = component.gameObject;
			}
		}
		if (go != null)
		{
			go.SetActive(active);
		}
	}

	/// <summary>
	/// Puts the object and everything below it on the layer; a missing object (null) is skipped.
	/// </summary>
	public static void SetLayerRecursive(Transform transform, int layer)
	{
		if (transform == null)
		{
			return;
		}
		transform.gameObject.layer = layer;
		for (int i = 0; i < transform.childCount; i++)
		{
			SetLayerRecursive(transform.GetChild(i), layer);
		}
	}
}
