/*
 * Fills one reward slot from a static table shared by all slots. Awake parses the GameObject name
 * as the row index, loads the table once from LoginReward.GetRewardIconValue, and writes that
 * row's sprite, amount text and reward id into the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoginRewardItem : MonoBehaviour
{
    /// <summary>
    /// Rows are laid out as [0] sprite name, [1] amount, [2] reward id. The table is loaded by the
    /// first slot that needs it and reused by the rest.
    /// </summary>
    public static List<List<object>> loginRwData;
    public int rewardId;
    public int index;
    public bool isAuto=true;
    void Awake()
    {
        if (isAuto)
        {
            InitData();
        }
    }
    public void InitData()
    {
        // A name that is not an integer makes Convert.ToInt32 throw a FormatException.
        index = Convert.ToInt32(transform.name);
        setUiInfo();
    }
    public void setUiInfo()
    {
        if (loginRwData == null)
        {
            loginRwData = LoginReward.GetRewardIconValue();
        }
        setIconName(loginRwData[index], index);
    }

    /// <summary>
    ///  图标设置
    /// </summary>
    public void setIconName(List<object> value, int index)
    {
        // The passed list is replaced by loginRwData[index].
        value = loginRwData[index];
        string spriteName = (string)value[0];
        double unitValue = Convert.ToDouble(value[1]);
        rewardId = Convert.ToInt32(value[2]);
        
        // A "CdTime" row hides the sprite, shows the CDTime child and puts the amount into Level
        // as a formatted time.
        if (spriteName == "CdTime")
        {
            transform.GetComponent<UISprite>().enabled = false;
            transform.FindChild("CDTime").gameObject.SetActive(true);
            transform.FindChild("Level").GetComponent<UILabel>().text = UtilMath.FormatCdTime((int)unitValue);
        }
        else
        {
            transform.GetComponent<UISprite>().enabled = true;
            transform.FindChild("CDTime").gameObject.SetActive(false);
            transform.GetComponent<UISprite>().spriteName = spriteName;
            transform.FindChild("Level").GetComponent<UILabel>().text = LoginReward.getRewardValue(unitValue);
        }
    }

}
