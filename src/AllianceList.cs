/*
 * Shows a scrollable list of up to 20 alliances, with search, refresh and a click-through to an
 * info panel. The row objects are built once, by whichever comes second: the panel being enabled
 * or the first batch of data arriving through OnGetRandomAllianceReturn. isDataReady and
 * isViewInited track those two events. Later batches only call RefreshView, which sorts by rank
 * and fills the existing rows in place. isLoading blocks search and refresh while a request is
 * pending, and is cleared once the rows are filled.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AllianceList : MonoBehaviour
{
    /// <summary>
    /// Starts true, so search and refresh are ignored until the first rows appear.
    /// </summary>
    bool isLoading = true;
    UIDraggableCamera draggableCam;
    Transform loading;
    UIInput searchInput;
    Transform infoPanel;
    AllianceInfo allianceInfo;
    List<Transform> items = new List<Transform>();

    List<AllianceBrief> allianceSources = new List<AllianceBrief>();
    bool isDataReady;
    bool isViewInited;

    void Awake()
    {
        draggableCam = UIManager.GetUITransform(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List/DraggableCam").GetComponent<UIDraggableCamera>();
        loading = UIManager.GetUITransform(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List/Loading");
        searchInput = UIManager.GetUITransform(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/Search/Search Name").GetComponent<UIInput>();


        UIEventManager.RegisterClickEvent(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/Search/Search Name/SearchBtn", OnSearchBtnClick);
        UIEventManager.RegisterClickEvent(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/RefreshBtn", OnRefreshBtnClick);

        draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        infoPanel = UIManager.GetUITransform(
            "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance Info");
        // One AllianceInfo is added here and reused for every item click.
        allianceInfo = infoPanel.gameObject.AddComponent<AllianceInfo>();
    }

    void OnRefreshBtnClick(object args)
    {
        if (isLoading)
            return;

        AllianceDataStore.GetRandomNAlliance();
        isLoading = true;
        loading.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Once the rows exist, re-enabling the panel changes nothing; new data goes through
        // RefreshView instead.
        if (isViewInited) return;

        isLoading = true;
        loading.gameObject.SetActive(true);

        if (!isDataReady) return;

        SpwanAllianceItems();
        isLoading = false;
        loading.gameObject.SetActive(false);
    }

    void SpwanAllianceItems()
    {
        const int num = 20;

        for (int i = 0; i < num; i++)
        {
            Transform itemTransform = UIManager.InstantiateToParent("UI/Alliance/AllianceItem",
                "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart/Alliance List/List",
                string.Format("Alliance Item {0}", i + 1));
            itemTransform.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
            // Rows are stacked 65 units apart, so the twentieth row sits at y = -1235.
            itemTransform.localPosition = new Vector3(0, -65 * i, 0);

            itemTransform.gameObject.AddComponent<AllianceItem>();
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTransform), OnItemClick, itemTransform);
            // Rows start hidden; RefreshView shows only as many as there are alliances.
            itemTransform.gameObject.SetActive(false);
            items.Add(itemTransform);
        }

        RefreshView();
        isViewInited = true;
    }

    void OnItemClick(object args)
    {
        transform.gameObject.SetActive(false);
        infoPanel.gameObject.SetActive(true);
        allianceInfo.ApplyTransforms(transform, null, null);

        Transform t = (Transform)args;
        allianceInfo.UpdateView(t.GetComponent<AllianceItem>().Alliance);
    }

    void OnSearchBtnClick(object args)
    {
        if (isLoading)
            return;

        const int RPCID = 2020;
        List<object> l = new List<object> { searchInput.value };
        TcpRpc.Call(RPCID, l);
        isLoading = true;
        loading.gameObject.SetActive(true);
    }

    public void OnGetRandomAllianceReturn(List<AllianceBrief> alliances)
    {
        // The caller's list is kept by reference, and RefreshView sorts it in place.
        allianceSources = alliances;

        if (isViewInited)
        {
            RefreshView();
            return;
        }

        isDataReady = true;

        // If data arrives while the panel is hidden, OnEnable builds the rows later.
        if (!gameObject.activeInHierarchy) return;

        SpwanAllianceItems();
        isLoading = false;
        loading.gameObject.SetActive(false);
    }

    void RefreshView()
    {
        allianceSources.Sort((AllianceBrief a1, AllianceBrief a2) => { return a1.Rank.CompareTo(a2.Rank); } );

        foreach (Transform t in items) t.gameObject.SetActive(false);

        // Shows the smaller of the source count and the row count: 7 alliances fill rows 1 to 7,
        // while 30 alliances show only the 20 with the lowest Rank.
        int i = allianceSources.Count < items.Count ? allianceSources.Count : items.Count;

        for (int index = 0; index < i; index++)
        {
            Transform itemTransform = items[index];
            itemTransform.GetComponent<AllianceItem>().ApplyData(allianceSources[index]);
            itemTransform.gameObject.SetActive(true);
        }

        EnableDrag();
        isLoading = false;
        loading.gameObject.SetActive(false);
    }

    void EnableDrag()
    {
        // Dragging is enabled only with more than four alliances. With four or fewer, every row's
        // draggableCamera is null, overriding the value set at spawn.
        foreach (Transform t in items) t.GetComponent<UIDragCamera>().draggableCamera = (allianceSources.Count > 4) ? draggableCam : null;
    }
}
