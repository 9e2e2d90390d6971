using UnityEngine;

/// <summary>
/// Shared constants.
/// </summary>
public static class CommonMacro
{
	/// <summary>
	/// "No position": returned where a table has no entry. No real position reaches it.
	/// </summary>
	public static readonly Vector3 INVALID_VECTOR3 = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

	/// <summary>
	/// A collectable resource.
	/// </summary>
	public enum ResourceType : byte
	{
		Mineral,
		Gas,
	}
}
