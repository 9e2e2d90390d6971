/*
 * One user marker on the star system map: it stores the user id, name and position, moves itself
 * there, and on click opens StarUserInfo for that user.
 */
using UnityEngine;

/** 
 * 星系地图上的单个item元素
 **/
public class StarSystemItem:MonoBehaviour {
	private UILabel userNameL;
	private int mUid =0;
	private string mUserName=null;
	private Vector2 myPos;

	void Awake(){
		userNameL=transform.FindChild("Name").GetComponent<UILabel>();
	}
	
	/** 设置数据 **/
	public void setValue(int uid,string userName,Vector2 myPos){
		mUid =uid; mUserName=userName;
		this.myPos=myPos;
		//已经实例化
		if(userNameL){
			userNameL.text=userName;
		}

		transform.localPosition=new Vector3(myPos.x,myPos.y,0);
	}

	/** 设置数据 **/
	public void setValue(StarSystemMap.ItemBean bean){
		setValue(bean.uid,bean.name,bean.pos);
	}

	public void OnClick(){
		StarUserInfo.Show(mUid,myPos);
	}
}
