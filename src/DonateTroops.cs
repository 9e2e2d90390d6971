/*
 * Drives one troop-request chat message. Init reads "uid|maxPop" from the object's RichTextParam
 * and registers this transform under the uid in Chat.jieBingMsgTrTable. It also hides the donate
 * button when the uid equals ClientStore's user id. Each frame, the progress label and slider are
 * refreshed from the population Chat.recvTroopsTable holds for that uid. The donate button passes
 * true and the uid to Chat's GetChatTroopActive and GetChatTroopRecId.
 */
using UnityEngine;

public class DonateTroops : MonoBehaviour {
	
	int recvUid;
	int maxRecvTroopPop;
	
	Transform jieBingProgressBar;
	
	void Start () {
	    Init();
	}
	
	void Update () {
	    UpdateDonateProgress();
	}
	
	public void Init(){
		jieBingProgressBar = transform.Find("JieBingProgressBar");
		Transform donateBtn = transform.Find("DonateBtn");
		
    	UIEventListener.Get(donateBtn.gameObject).onClick += OpenDonateTroopListWnd;
		
		string clickParam = this.gameObject.GetComponent<RichTextParam>().GetClickParam();
		string sep = "|";
		// Both fields are required: a param without "|" leaves one element, and paramList[1]
		// throws.
		string[] paramList = clickParam.Split(sep.ToCharArray());
		
		recvUid = UtilMath.ToInt(paramList[0]);
		maxRecvTroopPop  = UtilMath.ToInt(paramList[1]);
		if (!Chat.jieBingMsgTrTable.ContainsKey(recvUid)) {
			Chat.jieBingMsgTrTable.Add(recvUid, transform);
		} else {
			
			// Only the newest message per uid stays registered; an older one's parent RichTextItem
			// is first removed from the troop group channel.
			Transform deadTr = Chat.jieBingMsgTrTable[recvUid] as Transform;
			if (deadTr != null) {
				Chat.Instance().GetTroopGroupChannelRichText().RemoveContent( deadTr.parent.GetComponent<RichTextItem>() );
			}
			
			Chat.jieBingMsgTrTable[recvUid] = transform;
		}
		
		if (recvUid.ToString() == ClientStore.GetUserId()) {
			transform.Find("DonateBtn").gameObject.SetActive(false);
		}
	}
	
	public void UpdateDonateProgress() 
	{
		
		if (Chat.recvTroopsTable.ContainsKey(recvUid)) {
			
			
			// The transform comes from the table, so every instance with this uid writes to the
			// most recently registered message.
			Transform selfTr = Chat.jieBingMsgTrTable[recvUid] as Transform;
			if (selfTr == null) {
				return;
			}
			int donateSoldPop =  (int)Chat.recvTroopsTable[recvUid];
			selfTr.Find("DonateProgress").GetComponent<UILabel>().text = string.Format("{0:d}/{1:d}", donateSoldPop, maxRecvTroopPop);
			// Float division, e.g. 12 donated of 30 gives "12/30" and slider 0.4.
			selfTr.Find("JieBingProgressBar").GetComponent<UISlider>().sliderValue = donateSoldPop / UtilMath.ToFloat(maxRecvTroopPop);
		}
	}
	
    public void OpenDonateTroopListWnd(GameObject go)
    {
		Chat.Instance().GetChatTroopActive(true);
		Chat.Instance().GetChatTroopRecId(recvUid);
	}
}
