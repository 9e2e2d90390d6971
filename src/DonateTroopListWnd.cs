/*
 * Sets up and refreshes a donation window whose children under "Icons" each carry a
 * DonateTroopListItem. Start binds the return button and gives every item its soldier type, taken
 * from the child's GameObject name, and the receiver uid. Each frame, Update rewrites every item's
 * count label and icon sprite and the window's "Time" label. The return button calls Chat's
 * GetChatTroopActive with false.
 */
using UnityEngine;
using System.Collections;

public class DonateTroopListWnd : MonoBehaviour 
{
	
	public int recvUid;
	
	private int MAX_DONATE_TROOPS = 5;
	
	private Transform soldierListTr;
	
	void Start () 
	{
		InitDonateTroopListWnd();
	}
	
	void Update () 
	{
		UpdateDonateTroopListWnd();
	}
	
	private void InitDonateTroopListWnd()
	{
		Transform btnTr = transform.Find("returnBtn");
    	UIEventListener.Get(btnTr.gameObject).onClick += CloseDonateTroopListWnd;
		
		soldierListTr = transform.Find("Icons");
		for (int i = 0; i < soldierListTr.childCount; i++) {
			
			int type = i + 1;
            Transform itemTr = soldierListTr.GetChild(i);
			
			DonateTroopListItem itemScript = itemTr.GetComponent<DonateTroopListItem>();
			itemScript.soldierType = itemTr.gameObject.name;
			// The uid is copied once, at Start, so recvUid must be set before then; later changes
			// don't reach the items.
			itemScript.recvUid = recvUid;
		}
	}
	
    public void CloseDonateTroopListWnd(GameObject go)
    {
        Chat.Instance().GetChatTroopActive(false);
    }
	
	private void UpdateDonateTroopListWnd() 
	{
		for (int i = 0; i < soldierListTr.childCount; i++) {
			
            Transform itemTr = soldierListTr.GetChild(i);
			
            UILabel numLogic = itemTr.Find("Num").GetComponent<UILabel>();
			UILabel starLogic = itemTr.Find("Star").GetComponent<UILabel>();
			UISprite iconSprite = itemTr.Find("Icon").GetComponent<UISprite>();
			
			string type = string.Empty;
			
			int soldierNum = 0;
			Hashtable myStock = null;

			if (myStock != null && myStock.ContainsKey(type)) {
				soldierNum = (int)myStock[type];
				iconSprite.spriteName = itemTr.gameObject.name;
			} else {
				soldierNum = 0;
				iconSprite.spriteName = itemTr.gameObject.name+"_1";
			}
            numLogic.text = soldierNum.ToString();
        }
		// Shows the count Chat returns for recvUid over the limit, e.g. 3 with MAX_DONATE_TROOPS 5
		// gives "3/5".
		transform.Find("Time").GetComponent<UILabel>().text = Chat.Instance().GetGiveTroopsCnt(recvUid)+"/"+MAX_DONATE_TROOPS;
	}
	
}
