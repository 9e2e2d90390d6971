/*
 * Fills one list row holding two UI slots, Item0 and Item1, from TroopItemData entries. Each slot
 * is either a soldier or a building. UpdateOneItem picks the case from troopType, fills labels and
 * icon, hides the slot when its data is empty, and registers click handlers keyed by the node's
 * full path. The click handlers temporarily deactivate TroopReview and open a training or info
 * screen. The info screens' callbacks reopen TroopReview when they close.
 */
using System;
using System.Collections;
using UnityEngine;

public class TroopItem : MonoBehaviour
{
    public Transform itemTr0;
    public Transform itemTr1;

    public string soldierId;

    public TroopItemData itemData0;
    public TroopItemData itemData1;

    void Start()
    {

    }

    public void InitData(TroopItemData data0,TroopItemData data1)
    {
        itemData0 = data0;
        itemData1 = data1;

        itemTr0 = this.transform.Find("Item0");
        itemTr1 = this.transform.Find("Item1");

        UpdateOneItem(itemTr0,data0);
        UpdateOneItem(itemTr1, data1);
    }

    public void InitSecondItem(TroopItemData data)
    {
        // Refills only the Item1 slot; Item0 and the stored itemData fields are left unchanged.
        itemTr1 = this.transform.Find("Item1");
        UpdateOneItem(itemTr1, data);
    }

    private void UpdateOneItem(Transform itemTr,TroopItemData data)
    {
        UILabel name = itemTr.Find("Title/Name").GetComponent<UILabel>();
        UILabel level = itemTr.Find("Title/Level").GetComponent<UILabel>();
        UILabel Lv = itemTr.Find("Title/Lv").GetComponent<UILabel>();
        UILabel num = itemTr.Find("Got/Num").GetComponent<UILabel>();
        UILabel have = itemTr.Find("Got/Have").GetComponent<UILabel>();
        UILabel trainLabel = itemTr.Find("TrainBtn/Label").GetComponent<UILabel>();
        UISprite sprite = itemTr.Find("Soldier/Icon").GetComponent<UISprite>();
        
        // Click handlers are registered by full hierarchy path, so these paths are computed once
        // per slot before branching.
        string trainBtnPath = UtilUnity.GetFullPath(itemTr.Find("TrainBtn"));

        string soldierBtnPath = UtilUnity.GetFullPath(itemTr.Find("Soldier"));

        if (data.troopType == TroopItemData.TroopType.SOLDIER)
        {
            // An empty soldier type means the slot has no content, so it is hidden and no handlers
            // are registered.
            if (data.sType == String.Empty)
            {
                itemTr.gameObject.SetActive(false);
                return;

            }
            itemTr.gameObject.SetActive(true);
            // The display name always comes from the level-1 id of the soldier type, regardless of
            // sLevel.
            name.text = ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(data.sType, 1));
            level.text = string.Empty;
            Lv.text = string.Empty;
            num.text = data.sMount + string.Empty;
            have.text = "当前拥有：";
            trainLabel.text = "训练";

            sprite.spriteName = data.sType;
            itemTr.Find("TrainBtn").gameObject.SetActive(true);
            // Both soldier buttons receive the soldier type wrapped in an ArrayList, which the
            // handlers unpack at index 0.
            UIEventManager.RegisterClickEvent(trainBtnPath, OnTrainBtnClicked, new ArrayList() {data.sType});
            UIEventManager.RegisterClickEvent(soldierBtnPath, OnSoldierInfoBtnClicked, new ArrayList() { data.sType});
        }
        else
        {
            if (data.bBase == null)
            {
                itemTr.gameObject.SetActive(false);
                return;
            }
            itemTr.gameObject.SetActive(true);

            name.text = BuildingInfo.GetName(data.bBase.Id);
            level.text = data.bBase.Level + string.Empty;
            Lv.text = "Lv";
            num.text = string.Empty;
            have.text = string.Empty;
            sprite.spriteName = UtilString.GetTypeFromId(data.bBase.Id);
            itemTr.Find("TrainBtn").gameObject.SetActive(false);
            // For buildings only the icon is clickable, and its argument is the building Uid as a
            // plain string, not an ArrayList.
            UIEventManager.RegisterClickEvent(soldierBtnPath, OnBuildingInfoBtnClicked, data.bBase.Uid);
        }
    }

    public void OnTrainBtnClicked(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ArrayList _args = args as ArrayList;
        
        string sType = (string)_args[0];
        string buildType = SoldierBuildInfo.GetBuildType(sType);
        string buildName = BuildingInfo.GetName(UtilString.GetIdFromTypeLevel(buildType, 1));
        // The soldier can only be trained if at least one building of the training type exists in
        // the city.
        if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(buildType))
        {
            TinyTip.Instance().SetTip(string.Format("[FF0000]无法研究，请建造{0}[-]", buildName));
            return;
        }
        // Only the first entry of the upgrading list is compared with the training building type.
        if (CityBuildingCtrl.Instance.GetUpgradingBuildings().Count > 0 && CityBuildingCtrl.Instance.GetUpgradingBuildings()[0].Type == buildType)
        {
            TinyTip.Instance().SetTip(string.Format("[FF0000]{0}所正在建造中[-]", buildName));
            return;
        }
        TroopReview.JustUnActive();
        CityBuildingCtrl.RandomSelectOneBuilding(buildType);
        TrainArmyCtrl.Open();
    }

    public void OnSoldierInfoBtnClicked(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ArrayList _args = args as ArrayList;
        string type = (string) _args[0];
        string uid = UtilString.GetIdFromTypeLevel(type,
            UserData.Instance.GetSoldierLevel(type) > 0
                ? UserData.Instance.GetSoldierLevel(type)
                : 1);
        TroopReview.JustUnActive();
        SoldierInfoCtrl.Open(uid, OnSoldierInfoCallback);
    }

    public static void OnSoldierInfoCallback(object args)
    {
        TroopReview.Open();
    }

    public void OnBuildingInfoBtnClicked(object args)
    {

        AudioManager.PlaySecondLevelBtnAudio();
        TroopReview.JustUnActive();
        string uid = (string) args;
        BuildingBase info = CityBuildingCtrl.GetBuildingLogicByUid(uid);
        // Closing the building info calls BuildngInfoCallback, which reopens TroopReview, just as
        // OnSoldierInfoCallback does for soldiers.
        BuildingInfoCtrl.Show(info.gameObject, info.Type, info.Level, BuildngInfoCallback);
    }

    void BuildngInfoCallback()
    {
        TroopReview.Open();
    }
}
