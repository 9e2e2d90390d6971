// Stand-in for NGUI's UIWidget: a UI element with a colour, an alpha and a size in pixels. Nothing is
// drawn; the widget keeps its state for the code that reads it back.
using UnityEngine;

public class UIWidget : UIRect
{
	Color mColor = new Color(1f, 1f, 1f, 1f);
	int mWidth = 100;
	int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>The widget's alpha is the alpha of its colour.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	/// <summary>
	/// Snaps the widget to whole pixels: its local position is rounded (size is already in whole
	/// pixels). With no art here there is no source image size to take.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = (float)System.Math.Round(pos.x);
		pos.y = (float)System.Math.Round(pos.y);
		transform.localPosition = pos;
	}

	/// <summary>Fits the widget's BoxCollider, if it has one, to the widget's size around its centre.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		box.center = new Vector3(0f, 0f, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}
