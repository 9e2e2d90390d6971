/*
 * Static hook methods that other code calls at game events. Most are empty. The ones with bodies
 * forward to the guide, audio and army-selection code. OnUIButtonClicked fans one button event out
 * to four listeners in a fixed order.
 */
using UnityEngine;
public class EventHook : MonoBehaviour
{
    public static void OnPayOk(string goodsId, int amount)
    {
    }

    public static void OnEnterFight()
    {
    }

    public static void OnOpenShop()
    {
    }

    public static void OnCloseShop()
    {
    }

    public static void OnClickBuyGoods(string goodsId)
    {
    }

    public static void OnShowShopGoodsByType(int type)
    {

    }

    public static void OnShopBackToTypes()
    {

    }

    public static void OnFightEnd()
    {
    }

    public static void OnFinishNewbieGuide()
    {
    }

    public static void OnJunyingUpgraded()
    {
    }


    public static void OnJiaochangUpgraded()
    {
    }

    public static void OnQimentongdingUpgraded()
    {
    }

    public static void OnAchieveBtnLightChange()
    {

    }

    public static void OnReturnHomeFromFight(int fightType)
    {
    }

    public static void OnShieldStatusChanged()
    {
    }

    public static void OnCreateBuilding()
    {
    }

    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        // A null sender is dropped before any listener is reached.
        if (evtSender == null)
        {
            return;
        }

        // The guide is told only when its instance exists; the other three listeners are static
        // and always called.
        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.OnUiButtonClicked(evtSender.transform);
        TrainSoldierTip.OnUiButtonClicked(evtSender.transform);
        SelectArmy.OnUIButtonClicked(evtSender);
        ArmyMenu.OnUIButtonClicked(evtSender);
    }

    public static void OnOpenFightEndWnd(Transform wndTransform)
    {
    }

    public static void OnBeginBuild()
    {
    }

    /// <summary>
    /// 显示了建造完成按钮
    /// </summary>
    public static void OnShowFinishBuildImmediate()
    {
    }

    public static void OnUpgradeBuilding()
    {
    }

    public static void OnClientClickAddTrain(string trainType)
    {
    }

    public static void OnServerAddTrain()
    {
    }
    public static void OnLoginSuccess()
    {
        // A successful login sets up the newbie guide controller.
        NewbieGuide.NewbieGuideCtrl.Init();
    }
    public static void OnOneSoldierTainFinished(string soldierType)
    {
        // The soldier type is passed on to choose the finish sound.
        AudioManager.PlaySoldierTrainFinishAudio(soldierType);
    }

    public static void OnSoldierStop(Soldier soldier)
    {
        NewbieGuide.NewbieGuideCtrl.OnSoldierStop(soldier);
    }
}
