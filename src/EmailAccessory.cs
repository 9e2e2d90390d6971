using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One attachment icon of a mail row (dark matter, gold, crystal or fuel) and the pick-up of a
/// mail's attachments.
/// </summary>
public class EmailAccessory : MonoBehaviour
{
	public UILabel nameL;
	public UILabel amountL;

	/// <summary>
	/// An attachment of 0 is not shown.
	/// </summary>
	public void setValue(string mailKey, string name, int amount)
	{
		nameL.text = name;
		amountL.text = UtilMath.FormatDouHao(amount);
		gameObject.SetActive(amount > 0);
	}

	/// <summary>
	/// Click on a mail's pick-up button; args is [button full path, mailKey]. The button is turned
	/// off at once so the attachments are asked for only once; the server answers with the mail
	/// list again, where the mail has status 2 (attachments taken).
	/// </summary>
	public static void GetAccessory(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		List<object> param = (List<object>)args;
		string fullPath = (string)param[0];
		string mailKey = (string)param[1];

		Transform btnTr = UIManager.GetUITransform(fullPath);
		if (btnTr && btnTr.GetComponent<BoxCollider>())
		{
			btnTr.GetComponent<BoxCollider>().enabled = false;
		}

		TcpRpc.Call(RpcDispatch.RPC_SERVER_EMAIL_ACCESSORY, new List<object>() { mailKey });
	}
}
