// Stand-in for NGUI's TypewriterEffect (in the form the game uses, with its text in mText): types mText
// into the UILabel on its object, charsPerSecond characters a second of game time, then turns itself off.
// If mText is not set before its first frame, it types the label's own text.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	public string mText;

	UILabel mLabel;
	float mElapsed;

	protected void Update()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mText == null) mText = mLabel.text;

		mElapsed += Time.deltaTime;
		int shown = charsPerSecond > 0 ? (int)(mElapsed * charsPerSecond) : mText.Length;
		if (shown >= mText.Length)
		{
			mLabel.text = mText;
			enabled = false;
			return;
		}
		mLabel.text = mText.Substring(0, shown);
	}
}
