using System.Collections.Generic;

public static class UtilCollections
{
	/// <summary>
	/// One element picked at random, or the default (null) for an empty list, so a caller can test
	/// the result for "nothing to choose from".
	/// </summary>
	public static T RandomChoice<T>(List<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		// The integer Range excludes its maximum, so every index 0..Count-1 can be drawn.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
