/*
 * Animates a ring of ten sprites by highlighting one at a time: Awake collects the children named
 * "0" to "9" at the default size. Update builds up a counter and, past 10, calls changeIcon, which
 * restores the previous sprite and enlarges the next one in turn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadingChangeIcon : MonoBehaviour
{
    /// <summary>
    /// 记录之前的改变状态
    /// </summary>
    private UISprite preSP;

    /// <summary>
    /// 光标偏移量
    /// </summary>
    private int delta = 0;
    public string enableSpriteName = "pve_coin2_1";
    public string disableSpriteName = "pve_coin4_2";
    public float speed = 1.0f;

    public int defualtSize = 50;
    public int indexSize = 70;

    private List<UISprite> items = new List<UISprite>();

    private float control = 1.0f;

    private void Awake()
    {
        // Exactly ten children named "0" to "9" must exist, or the lookup fails.
        for(int i=0; i < 10; i++)
        {
            UISprite item = transform.FindChild("" + i).GetComponent<UISprite>();
            item.height = defualtSize;
            item.width = defualtSize;      

            items.Add(item);
        }
    }

    void Update()
    {
        // With speed 1, the counter goes from 0 to 11 over eleven frames and the highlight moves
        // on the frame after, so about once every twelve frames.
        if (control > 10.0f)
        {
            changeIcon();
            control = 0.0f;
        }
        else
        {
            control += speed;
            // With a negative speed the counter is held at -1 and never passes 10, so the
            // highlight stops moving.
            if(control < 0)
            {
                control = -1f;
            }
        }
    }

    /// <summary>
    /// 改变进度条旋转方向
    /// </summary>
    private void changeIcon()
    {

        if (items.Count <= 0) return;
        if (delta > 9)
        {
            delta = 0;
        }
        // preSP holds the sprite highlighted last time; on the first call it is null, and
        // setEffect returns without change.
        setEffect(preSP, disableSpriteName, defualtSize);
        setEffect(items[delta], enableSpriteName, indexSize);
        delta++;
    }

    private void setEffect(UISprite sprite, string spName, int size)
    {
        if (sprite == null) return;
        sprite.spriteName = spName;
        sprite.height = size;
        sprite.width = size;
        preSP = sprite;
    }

}
