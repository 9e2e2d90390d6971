// Stand-in for NGUI's UIGrid: lays its active children out in a row or a column of fixed cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Places the active children in child order: horizontally at x = i * cellWidth, vertically at
	/// y = -i * cellHeight, keeping each child's z.
	/// </summary>
	public void Reposition()
	{
		int slot = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Vertical
				? new Vector3(0f, -cellHeight * slot, z)
				: new Vector3(cellWidth * slot, 0f, z);
			++slot;
		}
	}
}
