/*
 * Walks the player through buying a building: press the create button, open the shop category tab,
 * pick the shop item, confirm placement, then wait for the server. Each valid click adds one to
 * step and Execute dispatches on it. A value past WaitForServerConfirm finishes the guide. The
 * guide also finishes when OnNewBuildingCreated reports the mission's building type. Missing UI
 * elements are retried under forced guidance and stop the guide otherwise.
 */
using UnityEngine;

// 建造指导类
public class CreateBuildingGuide : BaseMissionGuide
{
    /// <summary>
    /// The values are in step order, because OnUiButtonClicked and the tab skip both add 1.
    /// </summary>
    private enum Step : byte
    {
        Invalid                 = 0,
        MainScene               = 1,
        ShopCategory            = 2,
        ShopItem                = 3,
        ConfirmPurchase         = 4,
        WaitForServerConfirm    = 5,
    }

    private string              buildingType = string.Empty;
    private Step                step = Step.Invalid;

    public CreateBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily)
        : base(missionId, parent, isDaily)
    {}

    override protected void Init()
    {
        base.Init();

        buildingType = MissionInfo.GetBuildingType(MissionId);
        step = Step.MainScene;

        Execute();
    }
    override public void Execute()
    {
        switch (step)
        {
            case Step.MainScene:
                ExecMainScene();
                break;
            case Step.ShopCategory:
                ExecShopCategory();
                break;
            case Step.ShopItem:
                ExecShopItem();
                break;
            case Step.ConfirmPurchase:
                ExecConfirmPurchase();
                break;
            case Step.WaitForServerConfirm:
                WaitForServerConfirm();
                break;
            default:
                Finish();
                break;
        }
    }

    private void ExecMainScene()
    {
        UtilLog.LogWarning("ExecMainScene");
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn");
    }
    private void ExecShopCategory()
    {
        UtilLog.LogWarning("ExecShopCategory");

        // Category keys 1, 2 and 3 select the ResBtn, ArmyBtn or DefendBtn tab. Any other key
        // leaves uiPath empty.
        int category = BuildGoodInfo.GetGoodTypeKey(BuildGoodInfo.GetBuildGoodId(buildingType));
        string  uiPath = string.Empty;
        switch (category)
        {
            case 1:
                uiPath = "/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/ResBtn";
                break;
            case 2:
                uiPath = "/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/ArmyBtn";
                break;
            case 3:
                uiPath = "/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/DefendBtn";
                break;
        }

        FindWaitingTransformToBeClicked(uiPath);
    }
    private void ExecShopItem()
    {
        UtilLog.LogWarning("ExecShopItem");
        string goodId = BuildGoodInfo.GetBuildGoodId(buildingType);

        FindWaitingShopItemToBeClicked(goodId);
    }
    private void ExecConfirmPurchase()
    {
        UtilLog.LogWarning("ExecConfirmPurchase");
        FindWaitingTransformToBeClicked("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud/Create");
    }
    private void WaitForServerConfirm()
    {
        UtilLog.LogWarning("WaitForServerConfirm");
        // With nothing awaited, IsUiClickValid rejects every click. Only OnNewBuildingCreated can
        // end this step with Finish.
        WaitingTransformToBeClicked = null;
    }

    private void OnServerTimeout(object param)
    {
        // Stops only if the guide is still waiting for the server, so a late callback after a step
        // change does nothing.
        if (step == Step.WaitForServerConfirm)
        {
            Stop();
        }
    }

    override public void OnUiButtonClicked(Transform transform)
    {
        if (!IsUiClickValid(transform)) return;

        // Example: a valid click at ShopCategory (2) moves to ShopItem (3) and runs its lookup.
        step = (Step)((byte)step + 1);
        Execute();
    }
    override public void OnNewBuildingCreated(string buildType)
    {
        // Creations of other building types are ignored.
        if (buildType == buildingType)
        {
            Finish();
        }
    }

    // 内部辅助接口
    private void FindWaitingTransformToBeClicked(object param)
    {
        WaitingTransformToBeClicked = null;
        string uiPath = param.ToString();
        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(uiPath);

        if (!WaitingTransformToBeClicked)
        {
            // Under forced guidance the same path is looked up again through
            // TimeManager.RunAfterFrame with 10. Otherwise the guide stops.
            if (IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, new ScheduleCallback(FindWaitingTransformToBeClicked), param);
            }
            else
            {
                Stop();
            }
            return;
        }

        // If the target tab is already the current one, the step is skipped without a click.
        // Example: the army tab is already open, so the guide goes straight to ShopItem.
        if (WaitingTransformToBeClicked == BuildingShop.CurTabBtnTr)
        {
            step = (Step)((byte)step + 1);
            Execute();
            return;
        }
        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }


    private void FindWaitingShopItemToBeClicked(object param)
    {
        WaitingTransformToBeClicked = null;
        string uiPath = param.ToString();
        WaitingTransformToBeClicked = BuildingShop.GetItemTransformByGoodId(uiPath);

        if (!WaitingTransformToBeClicked)
        {
            if (IsForceGuide())
            {
                // Shop items may not exist yet, so the lookup by good id is retried under forced
                // guidance.
                TimeManager.RunAfterFrame(10, new ScheduleCallback(FindWaitingShopItemToBeClicked), param);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
        // Scrolls the shop so the guided item is centred after the guide marker is placed.
        BuildingShop.ShowItemCentered(uiPath);
    }
}
