/*
 * Shows an integer on a UILabel, counting from the shown value to a new one over about one second
 * and replaying the Icon animation as a shake. SetValue, an unchanged value and an inactive object
 * all jump straight to the value instead.
 */
using UnityEngine;
using System.Collections;

public class NumScrollingIconShaking : MonoBehaviour {
	public UILabel Text;
    public UILabel Text2;
	public Animation Icon;
	public bool isscience = false;
	int mCurValue = 0;
	int mValue = 0;

	public void ShowEffect(int value) {
		if(mValue == value) {
			mCurValue = mValue;
			RefleshValue();
			return;
		} 

		// Coroutines cannot start on an inactive GameObject, so the value is set at once.
		if(!gameObject.activeInHierarchy) {
			mValue = mCurValue = value;
			RefleshValue();
			return;
		}

		mValue = value;
		// Stopping first makes the count restart from whatever value is shown now.
		StopCoroutine("RefreshText");

		StartCoroutine("RefreshText");

		if(Icon != null) {
			ShakeIcon();
		}
	}

	/// <summary>
	/// Setting it counts up to the new amount and shakes the icon, as ShowEffect does.
	/// </summary>
	public int Amount {
		get { return mValue; }
		set { ShowEffect(value); }
	}

	public void SetValue(int value) {
		mValue = mCurValue = value;
		RefleshValue();
	}

	IEnumerator RefreshText() {
		int loops = 30;
		float curValue = UtilMath.ToFloat(mCurValue);
		float unit = (UtilMath.ToFloat(mValue) - curValue) / loops;

		// Thirty steps of unit run 31 times, so 0 to 300 climbs by 10 to 310 and the assignment
		// after the loop lands on 300; values below 0 are clamped on the way.
		for(int i = 0; i <= loops; i++) {
			curValue += unit;
			if(curValue <= 0) curValue = 0;
			mCurValue = UtilMath.ToInt(curValue);
			RefleshValue();
			yield return new  WaitForSeconds(0.033f);
		}

		mCurValue = mValue;
		RefleshValue();
	}

	void ShakeIcon() {
		Icon.Stop();
		Icon.Play();
	}

	void RefleshValue() 
	{
        if (isscience)
        {
		    Text.text = UtilMath.FormatScience(mCurValue);
        }
        else
        {
            Text.text = UtilMath.FormatDouHao(mCurValue);
        }
        if(Text2 != null)
        {
            Text2.text = UtilMath.FormatDouHao(mCurValue);
        }
	}
}
