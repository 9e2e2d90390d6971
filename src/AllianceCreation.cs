/*
 * Drives a form that either creates an alliance or edits the current one, depending on which
 * buttons exist under it. Awake caches the child widgets, registers handlers only for the buttons
 * that are present, seeds defaultValue and calls Reset, which copies defaultValue into the inputs.
 * UpdateDefaultValue swaps in an existing alliance and the panel to return to; the back and update
 * handlers rely on that panel. Create sends RPC 2011 and update sends RPC 2022, and
 * OnModifyAllianceSuccess then writes the form's values into AllianceDataStore.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AllianceCreation : MonoBehaviour
{
    string name = string.Empty;
    string announcement = string.Empty;
    int jungongLimit = 1000;

    AllianceDetail defaultValue;
    /// <summary>
    /// Index into AllianceConsts.LimitationList, also sent as two flags: the first is false only
    /// for 2, and the second is true only for 1.
    /// </summary>
    int limitation;

    UIInput inputName;
    UIInput inputAnnouncement;
    UILabel labelLimitation;
    UIInput inputJungongLimit;
    UILabel labelPrice;

    Transform allianceInfoPanel;

    void Awake()
    {
        inputName = transform.Find("Inputs/Name").GetComponent<UIInput>();
        inputAnnouncement = transform.Find("Inputs/Announcement").GetComponent<UIInput>();

        Transform limitationTransform = transform.Find("Inputs/Limitation");
        labelLimitation = limitationTransform.Find("Value").GetComponent<UILabel>();
        Transform left = limitationTransform.Find("Left");
        Transform right = limitationTransform.Find("Right");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(left), OnLimitationLeft);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(right), OnLimitationRight);

        Transform jungongLimitTransform = transform.Find("Inputs/JungongLimit");
        inputJungongLimit = jungongLimitTransform.GetComponent < UIInput>();
        Transform leftJungongLimit = jungongLimitTransform.Find("Left");
        Transform rightJungongLimit = jungongLimitTransform.Find("Right");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(leftJungongLimit), OnJungongLimitLeft);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rightJungongLimit), OnJungongLimitRight);


        Transform createBtn = transform.Find("CreateBtn");
        if (createBtn != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(createBtn), OnCreateBtnClick);
            labelPrice = createBtn.Find("Price").GetComponent<UILabel>();
        }

        Transform resetBtn = transform.Find("ResetBtn");
        if (resetBtn != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(resetBtn), OnResetBtnClick);
        }

        Transform updateBtn = transform.Find("UpdateBtn");
        if (updateBtn != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(updateBtn), OnUpdateBtnClick);
        }

        Transform backBtn = transform.Find("BackBtn");
        if (backBtn != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(backBtn), OnBackBtnClick);
        }

        // The name accepts typing only when the form has no UpdateBtn, so in edit mode the
        // existing name stays fixed.
        inputName.GetComponent<BoxCollider>().enabled = updateBtn == null;

        // In create mode the name is empty, and the create check compares the typed name against
        // it, so an untouched empty field is rejected.
        defaultValue = new AllianceDetail
        {
            Id = 1,
            Rank = UnityEngine.Random.Range(1, 99),
            Name = string.Empty,
            Level =  UnityEngine.Random.Range(1, 50),
            MaxMember = 50
        };

        defaultValue.Exp = defaultValue.Level * 999;
        defaultValue.NextExp = defaultValue.Exp + 999;
        defaultValue.Announcement = string.Empty;
        defaultValue.Limitation = 0;
        defaultValue.JungongLimit = 1000;

        Reset();
    }

    void OnBackBtnClick(object args)
    {
        gameObject.SetActive(false);
        allianceInfoPanel.gameObject.SetActive(true);
    }

    void OnUpdateBtnClick(object args)
    {
        if (UtilString.GetTextLength(inputAnnouncement.value) > 60)
        {
            TinyTip.Instance().SetTip("[FF0000]公告过长[-]");
            return;
        }

        // A negative entry is sent as 0, and the clamped value is kept for
        // OnModifyAllianceSuccess.
        jungongLimit = Convert.ToInt32(inputJungongLimit.value) < 0 ? 0 : Convert.ToInt32(inputJungongLimit.value);
        // Flags are sent as booleans here but as 0/1 by the create RPC: limitation 0 gives
        // true,false; 1 gives true,true; 2 gives false,false.
        List<object> list = new List<object> { 
            limitation != 2, 
            limitation == 1, 
            jungongLimit, 
            inputAnnouncement.value 
        };
        TcpRpc.Call(2022, list);
        gameObject.SetActive(false);
        allianceInfoPanel.gameObject.SetActive(true);// back to alliance info
    }

    public void UpdateDefaultValue(AllianceDetail detail, Transform infoPanel)
    {
        defaultValue = detail;
        allianceInfoPanel = infoPanel;
        Reset();
    }

    void OnCreateBtnClick(object args)
    {
        // After UpdateDefaultValue, this check rejects the unchanged existing name instead of an
        // empty one.
        if (inputName.value == defaultValue.Name)
        {
            TinyTip.Instance().SetTip("[FF0000]名字不能为空[-]");
            return;
        }

        // The name length from UtilString.GetTextLength must be between 3 and 14: a length of 2
        // fails and 14 passes.
        if (UtilString.GetTextLength(inputName.value) < 3)
        {
            TinyTip.Instance().SetTip("[FF0000]名称过短[-]");
            return;
        }

        if (UtilString.GetTextLength(inputName.value) > 14)
        {
            TinyTip.Instance().SetTip("[FF0000]名称过长[-]");
            return;
        }

        if (UtilString.GetTextLength(inputAnnouncement.value) > 60)
        {
            TinyTip.Instance().SetTip("[FF0000]公告过长[-]");
            return;
        }

        // Creation needs at least 80000 mineral, the same threshold OnEnable uses to colour the
        // price. The dialog's confirm choice leads to OnGotoShop.
        if (UserData.Instance.GetMineral() < 80000)
        {
            AlertDialog.ShowDialog(OnGotoShop, null, "提示", "[FF0000]您的资源不足![-]", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
            return;
        }

        List<object> list = new List<object> { 
            inputName.value, 
            limitation == 2 ? 0 : 1, 
            limitation == 1 ? 1 : 0, 
            Convert.ToInt32(inputJungongLimit.value) < 0 ? 0 : Convert.ToInt32(inputJungongLimit.value), 
            inputAnnouncement.value == defaultValue.Announcement ? defaultValue.Announcement : inputAnnouncement.value, 
            string.Empty 
        };
        TcpRpc.Call(2011, list);

        AllianceCtrl.CloseCreationAndList(null);
        // The form is reset 0.4 seconds after the panels close, not at once.
        TimeManager.RunAfterTime(0.4f, OnResetBtnClick);
    }

    void OnGotoShop(bool isSure, object args)
    {
        if (isSure)
        {
            AllianceCtrl.HideCreationAndList();
            CashShop.OpenResShop();
        }
    }

    void OnResetBtnClick(object args)
    {
        Reset();
    }

    void OnJungongLimitRight(object args)
    {
        // Clamping happens before the increment, so -5 becomes 1 and 0 becomes 1.
        jungongLimit = Convert.ToInt32(inputJungongLimit.value);

        if (jungongLimit < 0)
        {
            jungongLimit = 0;
        }

        jungongLimit++;
        
        inputJungongLimit.value = jungongLimit.ToString();
    }

     void OnJungongLimitLeft(object args)
    {
        jungongLimit = Convert.ToInt32(inputJungongLimit.value);

        // Decrementing before clamping keeps 0 at 0 and turns -5 into 0.
        jungongLimit--;

        if (jungongLimit < 0)
        {
            jungongLimit = 0;
        }

        inputJungongLimit.value = jungongLimit.ToString();
    }

    void OnLimitationRight(object args)
    {
        // Wraps around: with three entries, stepping right from 2 gives 0, and stepping left from
        // 0 gives 2.
        limitation++;

        if (limitation >= AllianceConsts.LimitationList.Count)
        {
            limitation = 0;
        }
        labelLimitation.text = AllianceConsts.LimitationList[limitation];
    }

    void OnLimitationLeft(object args)
    {
        limitation--;

        if (limitation < 0)
        {
            limitation = AllianceConsts.LimitationList.Count - 1;
        }
        labelLimitation.text = AllianceConsts.LimitationList[limitation];
    }

    void Reset()
    {
        name = string.Empty;
        inputName.value = defaultValue.Name;

        announcement = string.Empty;
        inputAnnouncement.value = defaultValue.Announcement;

        // The inputs, the limitation index and the limit all come from defaultValue, so after
        // UpdateDefaultValue a reset restores the edited alliance's values.
        limitation = defaultValue.Limitation;
        labelLimitation.text = AllianceConsts.LimitationList[limitation];

        jungongLimit = defaultValue.JungongLimit;
        inputJungongLimit.text = jungongLimit.ToString();
    }

    public void OnModifyAllianceSuccess()
    {
        // Uses the values this form last held, which OnUpdateBtnClick set just before sending RPC
        // 2022.
        AllianceDataStore.Alliance.Limitation = limitation;
        AllianceDataStore.Alliance.JungongLimit = jungongLimit;
        AllianceDataStore.Alliance.Announcement = inputAnnouncement.value;
        AllianceCtrl.UpdateAllianceInfo(AllianceDataStore.Alliance);
    }

    void OnEnable()
    {
        // labelPrice exists only when the form has a CreateBtn.
        if (labelPrice)
            labelPrice.text = UserData.Instance.GetMineral() >= 80000 ? "[00FFFF]80000[-]" : "[FF0000]80000[-]";    
    }
}
