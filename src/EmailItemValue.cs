/*
 * Fills one inbox row from a mail dictionary: the time since creation, a title chosen by type,
 * content lines, four attachment icons and an unread marker. The dictionary and mail key are kept,
 * so a click opens the full mail and the claim button sends the key. The claim button is enabled
 * only when an attachment amount is non-zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmailItemValue : MonoBehaviour
{
    public UILabel titleL;
    public UILabel beforTimeL;
    public UITextList contentL;
    public GridHelper iconListG;
    public UILabel statusL;

    /// <summary>
    /// Set by setValue before the click registration and the attachment icons use it.
    /// </summary>
    private string mailKey;
    /// <summary>
    /// 0 shows the unread marker; values up to 1 let non-zero attachments be written to their
    /// icons.
    /// </summary>
    private int status;
    private Dictionary<string, object> message;
   
    public void setValue(Dictionary<string, object> message)
    {
        this.message = message;
        mailKey = message["mailKey"] as string;
        // All of these keys must be present; a missing key throws KeyNotFoundException.
        int createTime = Convert.ToInt32(message["create_time"]);
        int expireTime = Convert.ToInt32(message["expire_time"]);
        status = Convert.ToInt32(message["status"]);
        int type = Convert.ToInt32(message["type"]);

        // Elapsed seconds are now minus the creation time; a mail created at 1000 and read at 4600
        // formats 3600.
        string leftTime = UtilMath.getLeftTime(UtilMath.UnixTimeStempNow() - createTime);
        beforTimeL.text = leftTime;
        Dictionary<string, object> details = message["details"] as Dictionary<string, object>;
        titleL.text = Email.getTitle(type);
        // Type 0 adds one content line; type 1 adds the question in green, then the answer in red,
        // through colour tags; any other type adds no content.
        if (type == 0)
        {
            string content = details["content"].ToString();  //发送
            contentL.Add(content);
        }
        else if (type == 1)
        {
            string answer = details["answer"].ToString(); //发送
            string question = details["question"].ToString();
            answer = "[ff0000]" + answer + "[-]";
            question = "[00ff00]" + question + "[-]";
            contentL.Add(question);
            contentL.Add(answer);
        }
        Dictionary<string, object> resource = message["resource"] as Dictionary<string, object>;
        SetAccessory(resource);
        setStatus();

    }

    private void setStatus()
    {
        if (status == 0)
        {
            statusL.gameObject.SetActive(true);
        }
        else
        {
            statusL.gameObject.SetActive(false);
        }
    }

    private void SetAccessory(Dictionary<string, object> resource)
    {
        int dark = Convert.ToInt32(resource["dark"]);
        int cash = Convert.ToInt32(resource["cash"]);
        int gold = Convert.ToInt32(resource["gold"]);
        int mine = Convert.ToInt32(resource["mine"]);
        OnSetAccessory("Dark", "暗物质", dark);
        OnSetAccessory("Cash", "军费", gold);
        OnSetAccessory("Gold", "水晶", cash);
        OnSetAccessory("Mine", "燃料", mine);
        // When all four amounts are 0, the claim button's collider is disabled.
        if (dark == 0 && gold == 0 && cash == 0 && mine == 0)
        {
            SetGetBtState(false);
        }
        else
        {
            SetGetBtState(true);
        }

    }


    private void SetGetBtState(bool isCanClick)
    {
        // The claim click is registered with the button's full path and the mail key, so the
        // handler knows which mail to claim.
        Transform trans = iconListG.transform.FindChild("GetBtn");
        if (isCanClick)
        {
            string fullPath = UtilUnity.GetFullPath(trans);
            System.Collections.Generic.List<object> param = new System.Collections.Generic.List<object>() { 
                fullPath,
                mailKey
            };
            UIEventManager.RegisterClickEvent(fullPath, EmailAccessory.GetAccessory, param);
        }
        BoxCollider bc = trans.GetComponent<BoxCollider>();
        // Toggling the collider is what blocks clicks on a row without attachments.
        bc.enabled = isCanClick;
    }

    private void OnSetAccessory(String childName, string childDetail, int amount)
    {
        EmailAccessory eac = iconListG.transform.FindChild(childName).GetComponent<EmailAccessory>();
        // A zero amount is always written so the icon shows 0; a non-zero amount is written only
        // when status is 1 or lower, and otherwise the icon keeps its earlier value.
        if (amount == 0)
        {
            eac.setValue(mailKey, childDetail, amount);
        }
        else
        {
            if (status <= 1)
            {
                eac.setValue(mailKey, childDetail, amount);
            }
        }
    }
    private void AddAccessory(string name, int amount)
    {
        string panelName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/EmailAccessory");
        Transform trans = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollParent/EmailAccessory",
            Email.GetEmailPrefabPath(panelName));
        EmailAccessory eac = trans.GetComponent<EmailAccessory>();
        eac.setValue(mailKey, name, amount);
        iconListG.AddItem(trans.gameObject);
    }

    private void Start()
    {
        // Links row dragging to the shared scroll camera, so dragging a row scrolls the whole
        // list.
        UIDragCamera dc = transform.GetComponent<UIDragCamera>();
        if (dc != null)
        {
            UIDraggableCamera dCamera = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/ContentLists/ScrollCamera").GetComponent<UIDraggableCamera>();
            dc.draggableCamera = dCamera;
        }
    }

    private void OnClick()
    {
        //点击查看邮件
        EmailRead.Show(message);
        // Only the marker is hidden; the status field keeps its value.
        statusL.gameObject.SetActive(false);
    }

    public string GetMailKey()
    {
        return mailKey;
    }
}
