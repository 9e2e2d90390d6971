/*
 * Handles one soldier card in the training panel. UpdateUI caches the soldier type, state, level,
 * gas cost and the building's logic, then fills in the card. Pressing the card adds soldiers
 * locally through TrainArmyCtrl: a short press adds one on release, and holding past
 * START_CONTINUOUS_CLICK_DELAY makes Update add one every CLICK_INTERVAL. Soldiers added during a
 * press are counted in addedNum and sent as one training request when the press ends, and train
 * info syncing is paused for the whole press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoTrainItem : MonoBehaviour
{
    public string soldierType;
    public int soldierLevel = -1;
    public SoldierState soldierState;
    public string buildKey = string.Empty;

    /// <summary>
    /// Soldiers added during the current press; sent in one request on release and then reset to 0.
    /// </summary>
    private int addedNum;
    private float pressDownTime;
    private float pressUpTime;
    private float nextClickTime;
    /// <summary>
    /// Cleared by OnDrag, which stops continuous adding; releasing the press still sends whatever
    /// addedNum holds.
    /// </summary>
    private bool curIsDown;

    MilitaryBuilding curBuildLogic;
    /// <summary>
    /// Gas for one soldier at the level read in UpdateUI; it stays 0 until UpdateUI runs.
    /// </summary>
    int gasCost = 0;

    void Update()
    {
        this.DoClickContinuously();
    }

    private void DoClickContinuously()
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
            return;

        if (this.curIsDown)
        {
            float curTime = Time.realtimeSinceStartup;
            // Uses real time, so timeScale has no effect. For a delay D, a press at t = 0 adds its
            // first soldier at t = D and then one every CLICK_INTERVAL while the press is held.
            if (curTime - this.pressDownTime >= TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY && curTime >= this.nextClickTime)
            {
                this.nextClickTime = curTime + TrainArmyCtrl.CLICK_INTERVAL;
                this.DoAddSoldier();
            }
        }
    }

    private void OnPress(bool isDown)
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
            return;

        bool wasDown = this.curIsDown;
        this.curIsDown = isDown;

        if (isDown)
        {
            this.pressDownTime = Time.realtimeSinceStartup;
            TrainArmyCtrl.SetCanSyncTrainInfo(false);
        }
        else
        {
            this.pressUpTime = Time.realtimeSinceStartup;
            // A press shorter than the delay counts as one tap; a longer press has already added
            // soldiers through Update and adds none here. After a drag, wasDown is false, so no
            // tap is added.
            if (wasDown && this.pressUpTime - this.pressDownTime < TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY)
            {
                this.DoAddSoldier();
            }

            if (this.addedNum > 0)
            {
                this.TrainSoldier(this.addedNum);
                this.addedNum = 0;
            }
            TrainArmyCtrl.SetCanSyncTrainInfo(true);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (this.curIsDown)
        {
            this.curIsDown = false;
        }
    }

    private void DoAddSoldier()
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
            return;

        // curNum is the count including the soldier about to be added, so with a gasCost of 50 and
        // 3 already added, the fourth needs 200 gas.
        int curNum = this.addedNum + 1;
        if (this.soldierState != SoldierState.UnLocked)
        {
            this.OnSoldierLocked();
        }
        else if (curBuildLogic.isTrainListFull())
        {
            OnTrainListFull();
        }
        else if (gasCost * curNum > UserData.Instance.GetGas())
        {
            this.OnLessRes();
        }
        else
        {
            string tempSoldierKey = UtilString.GetIdFromTypeLevel(this.soldierType, 1);
            // The population check uses the level-1 id for this type and includes the population
            // already queued, as reported by TrainArmyCtrl.GetCostPopulation.
            if ((UserData.Instance.GetCurPopulation() + TrainArmyCtrl.GetCostPopulation() + ArmyNatureInfo.GetPopulation(tempSoldierKey)) > UserData.Instance.GetMaxPopulation())
            {
                OnLessPopulation();
            }
            else
            {
                // addedNum grows only when every check passes, and each added soldier is passed to
                // TrainArmyCtrl as level 1.
                this.addedNum++; 
                TrainArmyCtrl.AddNewTrainInfo(new SoldierInfo(this.soldierType, 1));
            }
        }
    }

    private void OnSoldierLocked()
    {
        // The message depends on whether the city has any building of that type.
        string message = CityBuildingCtrl.Instance.GetCurBuildNumByType("b1014") == 0 ? "请先建造聚变研究所" : "请到聚变研究所中解锁兵种";

        AlertDialog.ShowDialog(null, null, "提示", message,
                               new string[] { "确定" },
                               AlertDialog.Style.UnEnough);
    }

    private void OnTrainListFull()
    {
        AudioManager.PlayWarningAudio();
        AlertDialog.ShowDialog(null, null, "提示", "生产训练队列已满，\n请指挥官先完成现有生产训练！",
                               new string[] { "确定" },
                               AlertDialog.Style.UnEnough);
    }

    private void OnLessRes()
    {
        AudioManager.PlayLessGasAudio();
        AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoShop), null, "提示", "你的天然气不足！",
                               new string[] { "去商城", "取消" },
                               AlertDialog.Style.Error);
        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.Stop();
    }

    /// <summary>
    /// Static because it uses no card state; it closes only the training panel before opening the
    /// resource shop.
    /// </summary>
    private static void OnGotoShop(bool isSure, object args)
    {
        if (isSure)
        {
            TrainArmyCtrl.CloseOnly();
            CashShop.OpenResShop();
        }
    }

    private void OnLessPopulation()
    {
        AudioManager.PlayLessPopulationAudio();
        TinyTip.Instance().SetTip("人口不足，需要更多的补给站！");

        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.OnLessPopulation(this.soldierType);
    }

    private void TrainSoldier(int num)
    {
        // Request arguments are the building key, the soldier type and the number of soldiers
        // added during the press.
        List<object> args = new List<object>();
        args.Add(this.buildKey);
        args.Add(this.soldierType);
        args.Add(num);

        TcpRpc.Call(1012, args);
    }

    /// <summary>
    /// Must run before any press is handled, because DoAddSoldier reads curBuildLogic, soldierState
    /// and gasCost set here.
    /// </summary>
    public void UpdateUI(string sType, string bldKey)
    {
        this.soldierType = sType;
        this.soldierState = UserData.Instance.GetCustSoldierState(sType);
        this.soldierLevel = UserData.Instance.GetSoldierLevel(sType);

        this.buildKey = bldKey;

        this.gasCost = ArmyNatureInfo.GetTrainCost(UtilString.GetIdFromTypeLevel(this.soldierType, this.soldierLevel));

        curBuildLogic = TrainArmyCtrl.curbuildLogic;

        UISprite soldierIcon = this.transform.Find("SoldierIcon").GetComponent<UISprite>();
        UILabel numLabel = this.transform.Find("Num").GetComponent<UILabel>();

        UILabel nameLabel = this.transform.Find("Name").GetComponent<UILabel>();
        UISprite add = this.transform.Find("icon").GetComponent<UISprite>();

        UILabel gramLabel = this.transform.Find("Tip").GetComponent<UILabel>();

        gramLabel.text = ArmyNatureInfo.GetGrams(UtilString.GetIdFromTypeLevel(sType, 1));

        nameLabel.text = ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(this.soldierType, 1));

        // Cards that are not unlocked show no cost and set the add icon and its background to the
        // "None" sprite.
        if (this.soldierState == SoldierState.UnLocked)
        {
            soldierIcon.spriteName = this.soldierType;
            numLabel.text = UtilMath.FormatDouHao(this.gasCost);
        }
        else
        {
            soldierIcon.spriteName = string.Format("{0}_1", this.soldierType);
            numLabel.text = string.Empty;

            add.spriteName = "None";
            add.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "None";
        }

        Transform infoBtn = this.transform.Find("InfoBtn");

        // 未研究时显示兵种信息为1级的属性
        int tempLevel = this.soldierLevel <= 0 ? 1 : this.soldierLevel;

        // The id is fixed in the click args when the handler is registered, so a later level
        // change shows the old id until UpdateUI runs again.
        string idStr = UtilString.GetIdFromTypeLevel(this.soldierType, tempLevel);
        string path = UtilUnity.GetFullPath(infoBtn);
        ArrayList arrayList = new ArrayList();
        arrayList.Add(idStr);
        UIEventManager.RegisterClickEvent(path, new UIEventManager.UIEventCallback(this.ShowSoldierinfo), arrayList);
    }

    public void ShowSoldierinfo(object args)
    {
        ArrayList argsArray = (ArrayList)args;
        string soldierTypeLevel = (string)argsArray[0];

        // Closes the training panel before soldier info opens; OnCloseSoldierInfo reopens it when
        // soldier info closes.
        TrainArmyCtrl.CloseOnly();
        SoldierInfoCtrl.Open(soldierTypeLevel, new SoldierInfoCtrl.CloseCallBack(OnCloseSoldierInfo), null);
    }

    public void OnCloseSoldierInfo(object args)
    {
        TrainArmyCtrl.Open();
    }

}
