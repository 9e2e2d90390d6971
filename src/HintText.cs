/*
 * Fades a hint label out over its lifetime and hands itself back to HintMsg for removal when the
 * time runs out; it needs a UILabel on the same GameObject.
 */
using UnityEngine;

/// <summary>
/// 自动消失的信息
/// </summary>
public class HintText : MonoBehaviour
{
	
	public const float LIFE_TIME = 5f;
	

	private float restLifeTime;
	

	private UILabel labelLogic;
		
	
	
	private void Awake()
	{
		restLifeTime = LIFE_TIME;
		
		labelLogic = gameObject.GetComponent<UILabel>();
		
		labelLogic.overflowMethod = UILabel.Overflow.ResizeFreely;
		
	}
	
	
	public void SetText(string  text)
	{
		labelLogic.text = text;
	}
	
	public void SetTextPos(int x, int y)
	{
		Vector3 pos = new Vector3(x, y, 0);
		transform.localPosition = pos;
	}
	
	private void Update()
	{
		restLifeTime -= Time.deltaTime;
		
		if(restLifeTime <= 0)
		{
			HintMsg.OnTextDie(this);
			return;
		}
		
		// Alpha falls linearly; for example, 2.5 seconds into a 5-second life it is 0.5.
		labelLogic.alpha = restLifeTime / LIFE_TIME;
	}
}
