/*
 * A MonoBehaviour singleton that runs in-city guides; MoveBuilding is the only type with
 * behaviour. While guiding, it forwards taps and move-begin events to MoveBuildingGuide. Awake
 * stores the instance, and OnEnable and OnDisable add and remove a tap handler with FingerManager.
 * StartGuide starts MoveBuildingGuide but turns isGuiding on only at the end of the frame. Until
 * then OnTap and OnBuildingMoveBegin ignore input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CityGuide : MonoBehaviour
{
    public enum CityGuideType : byte
    {
        None                = 0,
        MoveBuilding        = 1,	//建筑物移动
    }

    private static CityGuide instance = null;

    private bool isGuiding = false;
    private CityGuideType currentType = CityGuideType.None;

    public static CityGuide Instance { get { return instance; } }
    public bool IsGuiding { get { return isGuiding; } }

    void OnEnable()
    {
        // The same 500 value is passed to UnregisterEvent in OnDisable.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 500, OnTap);
    }
    void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 500);
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns MoveBuildingGuide's result. It returns false when not guiding or for any other type.
    /// </summary>
    bool OnTap(object param)
    {
        if (!isGuiding)
        {
            return false;
        }
        switch (currentType)
        {
            case CityGuideType.MoveBuilding:
                return MoveBuildingGuide.OnTap(param);
        }
        return false;
    }

    public void StartGuide(CityGuideType type)
    {
        // A new guide is ignored while one is active, and None never starts.
        if (isGuiding == true)
        {
            return;
        }
        if (type == CityGuideType.None)
        {
            return;
        }
        currentType = type;
        switch (type)
        {
            case CityGuideType.MoveBuilding:
                MoveBuildingGuide.Start();
                break;
            default:
                break;
        }
        StartCoroutine(SetGuideState());
    }

    IEnumerator SetGuideState()
    {
        yield return new WaitForEndOfFrame();
        // Set only after WaitForEndOfFrame, so taps handled earlier in the starting frame are not
        // forwarded.
        isGuiding = true;
    }

    /// <summary>
    /// Clears the flag and hides the hand but leaves currentType unchanged. The next StartGuide
    /// overwrites it.
    /// </summary>
    public void StopGuide()
    {
        isGuiding = false;
        GuideUtil.HideHand();
    }

    public void OnBuildingMoveBegin()
    {
        if (!isGuiding)
        {
            return;
        }
        switch (currentType)
        {
            case CityGuideType.MoveBuilding:
                MoveBuildingGuide.OnBuildingMoveBegin();
                break;
            default:
                break;
        }
    }

    public void Clear()
    {
        StopGuide();
    }
}
