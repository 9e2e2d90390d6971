/*
 * One day cell in the sign-in grid. setValue stores the day's data and assigns IsSigned, whose
 * setter shows the Checked mark and redraws the icon, day number and amount. A click on the next
 * unsigned day sends the sign request while today is still unsigned, and later days show a tip.
 * Other methods send the re-sign request with signCnt and the claim request with rewardId.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoginSignedRewardItem : MonoBehaviour {
    public int signCnt;
    public int rewardId;
    private bool _isSigned;
    private List<object> iconInfo;
    private int day;
    public bool IsSigned
    {
        get
        {
            return _isSigned;
        }

        set
        {
            // Both branches show Checked when signed and hide it otherwise. Redrawing the icon
            // needs iconInfo, so setValue must run first.
            _isSigned = value;
            if (_isSigned)
            {
                transform.FindChild("Checked").gameObject.SetActive(_isSigned);
            }
            else
            {
                transform.FindChild("Checked").gameObject.SetActive(_isSigned);
            }
            setIconName(iconInfo);
        }
    }
    public void setValue(int signCnt,int rewardId,bool isSigned,List<object> iconInfo,int day)
    {
        this.iconInfo = iconInfo;
        this.signCnt = signCnt;
        this.rewardId = rewardId;
        this.day = day;
        // The item takes the list's draggable camera so dragging over it scrolls the grid.
        transform.GetComponent<UIDragCamera>().draggableCamera = LoginSignedReward.GetListCamera();

        // Assigned last because the setter draws the icon from the fields set above.
        IsSigned = isSigned;
    }

    /// <summary>
    ///  图标设置
    /// </summary>
    public void setIconName(List<object> value)
    {
        string spriteName = (string)value[0];
        double unitValue = Convert.ToDouble(value[1]);
        // The reward id from the icon row replaces the one passed to setValue, and
        // GetSignRewardC2S sends this value.
        rewardId = Convert.ToInt32(value[2]);
        UISprite mSprite = transform.GetComponent<UISprite>();
        // A "CdTime" row shows the amount as a formatted cooldown in place of the sprite.
        if (spriteName == "CdTime")
        {
            mSprite.enabled = false;
            transform.FindChild("CDTime").gameObject.SetActive(true);
            transform.FindChild("Level").GetComponent<UILabel>().text = UtilMath.FormatCdTime((int)unitValue);
        }
        else
        {
            mSprite.enabled = true;
            transform.FindChild("CDTime").gameObject.SetActive(false);
            mSprite.spriteName = spriteName;
            transform.FindChild("Level").GetComponent<UILabel>().text = LoginReward.getRewardValue(unitValue);
        }
        transform.FindChild("Day").GetComponent<UILabel>().text = day + "";
    }

    public void ShowFlag()
    {
        transform.FindChild("Flag").gameObject.SetActive(true);
    }
    public void HideDouble()
    {
        transform.FindChild("Double").gameObject.SetActive(false);
    }
    public void ShowDouble(int minVip)
    {
        transform.FindChild("Double").gameObject.SetActive(true);
        transform.FindChild("Double").FindChild("Label").GetComponent<UILabel>().text = "v"+minVip+"双倍";
    }

    /// <summary>
    /// Already signed cells ignore clicks. For example, with signedCount 3, only day 4 can send a
    /// sign request, and only if today's entry in sign_day is 0. Days after 4 show the once-a-day
    /// tip.
    /// </summary>
    private void OnClick()
    {
        if (!IsSigned)//如果未签到
        {
            int nowDay = UtilMath.GetNowDateTime().Day;
            if (day == (LoginSignedRewardCtr.Instance.signedCount + 1))
            {
                
                if ((!LoginSignedRewardCtr.GetOneDayStatus(nowDay)))//如果当天未签到
                {
                    SignC2S();
                }
                else
                {
                    TinyTip.Instance().SetTip("每天只能签一次！");
                }
            }
            else if (day > (LoginSignedRewardCtr.Instance.signedCount + 1))
            {
                TinyTip.Instance().SetTip("每天只能签一次！");
            }
        }
    }

    /// <summary>
    /// Runs as a dialog callback. Only a confirmed result sends the re-sign request.
    /// </summary>
    public void BuySigned(bool isOk,object obj)
    {
        if (isOk)
        {
            GetResignC2S();
        }
    }
    /// <summary>
    /// 补签
    /// </summary>
    public void GetResignC2S()
    {
        List<object> parameterList = new List<object>
        {
            signCnt
        };
        // The server receives the cell's signCnt as its only parameter.
        TcpRpc.Call(1040,parameterList);
    }

    /// <summary>
    /// 签到
    /// </summary>
    public void SignC2S()
    {
        List<object> parameterList = new List<object>();
        // The sign request carries no parameters.
        TcpRpc.Call(1039, parameterList);
    }


    /// <summary>
    /// 签到领取当月奖励
    /// </summary>
    public void GetSignRewardC2S()
    {
        List<object> parameterList = new List<object>
        {
            rewardId
        };
        TcpRpc.Call(1041, parameterList);
    }
}
