/*
 * Moves this object between random points of a 3 by 3 grid with a TweenPosition. Every speed-th
 * frame it picks new random start and end points from posList and replays the tween. RandomSort
 * returns a shuffled copy of any ArrayList.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class RewardRandomBox : MonoBehaviour
{
    private TweenPosition tPos;
    /// <summary>
    /// The points are 150 apart horizontally and 90 apart vertically, with the origin at the top
    /// left.
    /// </summary>
    public ArrayList posList =new ArrayList{
        new Vector3(0,0,0),new Vector3(150,0,0),new Vector3(300,0,0),
        new Vector3(0,-90,0),new Vector3(150,-90,0),new Vector3(300,-90,0),
        new Vector3(0,-180,0),new Vector3(150,-180,0),new Vector3(300,-180,0)
    };
    /// <summary>
    /// Must stay above 0, since the modulo in RandowPos divides by it.
    /// </summary>
    public int speed=5;
    void Awake()
    {
        tPos = transform.GetComponent<TweenPosition>();
        RandowPos();
    }
    void Update()
    {
        RandowPos();
    }
    /// <summary>
    /// 随机位置
    /// </summary>
    public void RandowPos()
    {
        if (posList != null && tPos && Time.frameCount % speed == 0)
        {
            // The start and end are drawn on their own, so they can be the same point, which gives
            // a tween with no movement.
            int index = UnityEngine.Random.Range(0, posList.Count);
            tPos.from = (Vector3)posList[index];
            index = UnityEngine.Random.Range(0, posList.Count);
            tPos.to = (Vector3)posList[index];
            tPos.PlayForward();
        }
    }
    ///<summary>
    ///随机排序算法
    ///</summary>
    ///<param name="array">被排序的数组</param>
    ///<returns>排序后的数组</returns>
    public static ArrayList RandomSort(ArrayList array)
    {
        // Keeps drawing random indices and skips any already used until every index has been taken
        // once. The input list is left unchanged, and an empty list returns an empty list at once.
        int maxCount = array.Count;
        List<int> used = new List<int>();
        ArrayList newList = new ArrayList();

        while (used.Count < maxCount)
        {
            int randomPos = UnityEngine.Random.Range(0, maxCount);
            if (used.Contains(randomPos) == false)//如果不包含
            {
                used.Add(randomPos);
                newList.Add(array[randomPos]);
            }
        }
        return newList;

    }


}
