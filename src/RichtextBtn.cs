/*
 * On "Do", sets Main/Label to the click param's text before the first "|" and replaces the click
 * handler; a param without "|" makes Substring throw.
 */
using UnityEngine;

public class RichtextBtn : MonoBehaviour {
	
	public void Do() {
		
		RichTextParam param = gameObject.GetComponent<RichTextParam>();
		if(param)
		{
			string clickParam = param.GetClickParam();
			
			string firstname = clickParam.Substring(0,clickParam.IndexOf("|"));
			gameObject.transform.Find("Main/Label").gameObject.GetComponent<UILabel>().text = firstname;

			
			UIEventListener.Get(gameObject).onClick = Chat.OnMutualMsgBtnClicked;
		}
	}
	
}
