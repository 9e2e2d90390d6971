// Stand-in for NGUI's UISprite: a widget showing one named image of an atlas. It keeps the name and the
// atlas it is given.
using UnityEngine;

public class UISprite : UIWidget
{
	string mSpriteName;
	UIAtlas mAtlas;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}
}
