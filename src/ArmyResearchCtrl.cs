/*
 * Runs the army research panel as a single shared instance. Show creates the panel prefab the
 * first time it is needed, and the added component's Awake registers itself as the instance,
 * caches the scroll camera, the left content and the FightChooseEffect children, then builds one
 * ArmyResearchItem per army category. Items are keyed by category string in ArmyResearchItems and
 * refreshed from UserData's unlocked-soldier map. BeginResearch and DoneResearch go through every
 * item: the matching item changes its layout, and the rest re-check their research button. Opening
 * and closing run timed effects, and the chosen close callback decides whether the main info and
 * building menu come back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArmyResearchCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared by Clear(true). Hide, OnCloseBtnClicked and CloseFromotheModule
    /// read it directly, so they expect Show to have run first.
    /// </summary>
    private static ArmyResearchCtrl instance;

    private FightChooseEffect[] effects;
    private Transform midPartTr;

    public UIDraggableCamera ScrollCamera;
    public Dictionary<string, ArmyResearchItem> ArmyResearchItems;
    public ArmyResearchItem CurrentProcessingItem;
    public BuildingBase FusionResearcher;

    public ArmyResearchCtrl()
    {
    }

    public static ArmyResearchCtrl Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Show goes on to use instance right after this returns, so it relies on the added component's
    /// Awake having already set it.
    /// </summary>
    private static void Init()
    {
        Transform transform = UIManager.InstantiateToParent("UI/Panels/ArmyResearchPanel", "/UIRoot/Camera/Stretch/StretchPanel", "ArmyResearchPanel");
        transform.gameObject.AddComponent<ArmyResearchCtrl>();
    }

    /// <summary>
    /// Hides the main info and building menu first; OnHideDone brings them back when the panel
    /// closes.
    /// </summary>
    public static void Show()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (!instance)
        {
            ArmyResearchCtrl.Init();
        }
        // Resets the list scroll to the same fixed start position every time the panel is shown.
        if (instance.ScrollCamera != null)
            instance.ScrollCamera.transform.localPosition = new Vector3(3080f, 1.708012f, 0f);

        instance.gameObject.SetActive(true);
        instance.StartOpenEffect();
    }

    /// <summary>
    /// Skips the close animation and calls OnHideDone at once, so the main UI is restored
    /// immediately.
    /// </summary>
    public static void Hide()
    {
        instance.OnHideDone(null);
    }

    /// <summary>
    /// Animated close; the main UI is restored only when the 0.5 s callback from StartCloseEffect
    /// fires.
    /// </summary>
    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        instance.StartCloseEffect(new ScheduleCallback(instance.OnHideDone));
    }

    /// <summary>
    /// Animated close that only deactivates the panel and leaves the main info and building menu
    /// hidden, as used by ArmyResearchItem.OnShowArmyInfo before it opens soldier info.
    /// </summary>
    public static void CloseFromotheModule()
    {
        instance.StartCloseEffect(new ScheduleCallback(instance.OnHideSecond));
    }

    public static void RefreshResearchStatus()
    {
        if (!instance)
            return;

        // Only categories that are both in the unlock map and in the item dictionary are
        // refreshed; other unlock entries are skipped.
        foreach (KeyValuePair<string, int> iter in UserData.Instance.unlockSoldierMap)
        {
            if (!instance.ArmyResearchItems.ContainsKey(iter.Key))
                continue;

            instance.ArmyResearchItems[iter.Key].Refresh(iter.Value);
        }
    }

    public static bool IsOpened()
    {
        return instance && instance.IsWindowOpening;
    }

    public bool IsWindowOpening
    {
        get
        {
            return base.gameObject.activeInHierarchy;
        }
    }

    /// <summary>
    /// Reads CityBuildingCtrl.Instance.FusionResearcher, so that building must exist the first time
    /// the panel is shown; every item built below reads it as well.
    /// </summary>
    private void Awake()
    {
        instance = this;
        this.FusionResearcher = CityBuildingCtrl.Instance.FusionResearcher;
        this.ScrollCamera = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/ScrollCamera").GetComponent<UIDraggableCamera>();
        this.midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent");
        this.effects = instance.GetComponentsInChildren<FightChooseEffect>();

        UIViewport viewport = this.ScrollCamera.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

        this.InitResearchItems();
    }

    private void InitResearchItems()
    {
        this.ArmyResearchItems = new Dictionary<string, ArmyResearchItem>();

        // Sorting keeps the row order stable. Each row sits 100 units below the previous one, so
        // the third sorted category (i = 2) is placed at y = -200.
        List<string> l = ArmyCategoryInfo.GetArmyCategory();
        l.Sort();

        for (int i = 0; i < l.Count; i++)
        {
            string type = l[i];
            Transform t = UIManager.InstantiateToParent("UI/ArmyResearch/ArmyResearchItem", "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists", type);
            t.localPosition = new Vector3(0f, (float)(-100 * i), 0f);

            // Drags on a row are passed to the scroll camera, so the list scrolls from anywhere on
            // it.
            t.GetComponent<UIDragCamera>().draggableCamera = this.ScrollCamera;

            ArmyResearchItem item = t.gameObject.AddComponent<ArmyResearchItem>();
            item.ArmyId = type;
            item.CurrentLevel = UserData.Instance.GetSoldierLevel(type);
            // Init must come before Refresh, because Refresh writes to the labels and sprites that
            // Init looks up.
            item.Init();
            item.Refresh(item.CurrentLevel);
            // Dictionary.Add throws on a duplicate key, so each category string must be unique.
            this.ArmyResearchItems.Add(type, item);
        }

        // Once all rows exist, marks the researcher's current target as in progress, so a research
        // that is already running shows its progress view when the panel opens.
        BeginResearch(FusionResearcher.ResearchTarget);
    }

    /// <summary>
    /// The item whose key equals target switches to its progress layout and becomes
    /// CurrentProcessingItem; every other item only re-checks its button. If no key matches, every
    /// button is simply refreshed.
    /// </summary>
    public void BeginResearch(string target)
    {
        foreach (KeyValuePair<string, ArmyResearchItem> iter in this.ArmyResearchItems)
        {
            string type = iter.Key;
            ArmyResearchItem item = iter.Value;
            if (target == type)
            {
                item.BeginResearch();
            }
            else
            {
                item.RefreshResearchButton();
            }
        }
    }

    /// <summary>
    /// Requires CurrentProcessingItem, which an earlier BeginResearch set. It is cleared after the
    /// loop, and then RefreshResearchStatus re-reads levels from UserData so the finished row shows
    /// its new level.
    /// </summary>
    public void DoneResearch()
    {
        foreach (KeyValuePair<string, ArmyResearchItem> iter in this.ArmyResearchItems)
        {
            string type = iter.Key;
            ArmyResearchItem item = iter.Value;

            if (this.CurrentProcessingItem.ArmyId == type)
            {
                item.DoneResearch();
            }
            else
            {
                item.RefreshResearchButton();
            }
        }
        this.CurrentProcessingItem = null;

        RefreshResearchStatus();
    }

    public void FocusOnItem(string soldierType)
    {
        if (!this.ArmyResearchItems.ContainsKey(soldierType))
            return;

        ArmyResearchItem item = this.ArmyResearchItems[soldierType];

        // An item at y = -100 gives remainTop = 100, which is above 0, so the camera goes to y =
        // 0. An item at y = -500 gives -300, so the camera moves to y = -300, which is 200 units
        // above the item.
        float remainTop = item.transform.localPosition.y + 200f;
        float y = remainTop > 0f ? 0f : remainTop;
        this.ScrollCamera.transform.localPosition = new Vector3(ScrollCamera.transform.localPosition.x, y, ScrollCamera.transform.localPosition.z);
    }

    public void Clear(bool isDelete)
    {
        // With false the panel stays alive. With true it is destroyed and instance is cleared, so
        // the next Show builds it again.
        if (!isDelete)
            return;

        Destroy(base.gameObject);
        ArmyResearchCtrl.instance = null;
    }

    private void OnHideDone(object param)
    {
        base.gameObject.SetActive(false);
        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    private void OnHideSecond(object param)
    {
        base.gameObject.SetActive(false);
    }

    private void StartOpenEffect()
    {
        foreach (FightChooseEffect iter in effects)
            iter.DelayShow(true);

        // Fades the left content to full alpha over 0.5 s; the roll-in end sound is scheduled for
        // the moment the fade ends.
        TweenAlpha ta = TweenAlpha.Begin(midPartTr.gameObject, 0.5f, 1f);
        ta.method = UITweener.Method.EaseInOut;
        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.5f, new ScheduleCallback(this.PlayRollInEndAudio), null);
    }

    private void PlayRollInEndAudio(object param)
    {
        AudioManager.PlayRollInEndAudio();
    }

    private void StartCloseEffect(ScheduleCallback callback)
    {
        foreach (FightChooseEffect iter in effects)
            iter.DelayShow(false);

        // At 0.25 s the left content starts a 0.25 s fade-out, so the caller's callback at 0.5 s
        // runs just as the fade finishes.
        TimeManager.RunAfterTime(0.25f, new ScheduleCallback(this.DelayHideMiddle), null);
        TimeManager.RunAfterTime(0.5f, callback, null);
        AudioManager.PlayRollOutAudio();
    }

    private void DelayHideMiddle(object args)
    {
        TweenAlpha ta = TweenAlpha.Begin(midPartTr.gameObject, 0.25f, 0f);
        ta.method = UITweener.Method.EaseInOut;
    }
}
