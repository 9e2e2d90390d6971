/*
 * Builds and drives the pop-up action menu shown over a selected city building. Init creates one
 * hidden button for each entry in the button data, places it under the menu container and wires
 * its click to the handler in BuildingButtonCallbacks. Every other member reads the static buttons
 * dictionary, so Init must run first. Show and ShowVisit pick the buttons for the current
 * selection, lay them out centred in a row and play their entry effects. Hide and IHideVisit
 * switch the menu off at once, while DelayHide and HideVisit play exit effects instead. The
 * isOpening flag, set by Show and cleared by Hide and DelayHide, decides whether Refresh rebuilds
 * the menu.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建筑菜单UI
/// </summary>
public class BuildingMenu
{
	/// <summary>
	/// 建筑按钮点击回调
	/// </summary>
	public delegate void BuildingButtonCallback(object args);

	/// <summary>
	/// 按钮回调
	/// </summary>
	public static Dictionary<string, UIEventManager.UIEventCallback> BuildingButtonCallbacks = new Dictionary<string, UIEventManager.UIEventCallback> {
		{ "btn01", Info },
		{ "btn02", Upgrade },
		{ "btn03", CancelUpgrade },
		{ "btn04", FinishImmediately },
		{ "btn05", Train },
		{ "btn06", Collect },
		{ "btn07", Unlock },
		{ "btn08", Research },
		{ "btn09", CreateLeague },
		{ "btn10", LeagueList },
		{ "btn11", League },
		{ "btn12", AskForHelp },
		{ "btn13", NormalRecovery },
		{ "btn14", FastRecovery },
		{ "btn15", StationTroops },
		{ "btn16", Dismiss },
		{ "btn17", StopResearch },
		{ "btn18", SetMassPoint },
		{ "btn19", ConfirmSetMassPoint },
		{ "btn20", CancelSetMassPoint },
		{ "btn21", Train },
		{ "btn22", Train },
		{ "btn23", Exercise },
		{ "btn24", SearchPvp },
		{ "btn25", OpenChat },
		{ "btn26", Production },
		{ "btn27", MoveGuide },
		{ "btn28", AllianceEvent },
	};

	/// <summary>
	/// 建筑菜单按钮数据
	/// </summary>
	static Dictionary<string, BuildingButton> buttons;
	/// <summary>
	/// 建筑菜单预设
	/// </summary>
	static Transform buildingMenu;
	/// <summary>
	/// 建筑菜单容器
	/// </summary>
	static Transform buildingMenuContainer;
	/// <summary>
	/// 建筑名称节点
	/// </summary>
	static UILabel buildingName;
	/// <summary>
	/// 建筑名称动画
	/// </summary>
	static BuildingButtonNameEffect buildingnameeffect;
    /// <summary>
    /// 宽度
    /// </summary>
	static float width = 64;
    /// <summary>
    /// 间隔
    /// </summary>
	static float interval = 6;

	/// <summary>
	/// 建筑菜单位置到达值
	/// </summary>
	static Vector3 to;
	static TweenPosition tp;

	/// <summary>
	/// 建筑菜单是否正在打开
	/// </summary>
	static bool isOpening = false;

	/// <summary>
	/// 升级按钮
	/// </summary>
	public static Transform UpgradeButton {
		// Each of these accessors indexes the buttons dictionary built in Init, so it throws
		// before Init has run, or when its key was skipped for lack of a prefab or is absent from
		// the button data.
		get { return buttons["btn01"].transform; }
	}
	/// <summary>
	/// 立刻完成按钮
	/// </summary>
	public static Transform FinishImmediatelyButton {
		get { return buttons["btn04"].transform; }
	}
	/// <summary>
	/// 领取按钮
	/// </summary>
	public static Transform CollectButtonTransform {
		get { return buttons["btn06"].transform; }
	}
    /// <summary>
    /// 领取按钮
    /// </summary>
    public static BuildingButton CollectButton
    {
        get { return buttons["btn06"]; }
    }
	/// <summary>
	/// 建造按钮
	/// </summary>
	public static Transform TrainButton {
		get { return buttons["btn05"].transform; }
	}
    /// <summary>
    /// 空中制空新建兵按钮
    /// </summary>
    public static Transform AirTrainButton
    {
        get { return buttons["btn22"].transform; }
    }
    /// <summary>
    /// 空中保护新建兵按钮
    /// </summary>
    public static Transform WarTrainButton
    {
        get { return buttons["btn21"].transform; }
    }

    /// <summary>
    /// 研究按钮
    /// </summary>
    public static Transform ResearchButton {
		get { return buttons["btn08"].transform; }
	}
	/// <summary>
	/// 确认设置集结点按钮
	/// </summary>
	public static Transform ConfirmSetMassPointButton {
		get { return buttons["btn19"].transform; }
	}

    /// <summary>
    /// 得到训练按钮
    /// </summary>
    /// <param name="buildType">空中保护"b1013",空警"b1012",军营"b1006"</param>
    public static Transform GetTrainButton(string buildType)
    {
        // Building type b1013 maps to btn21 and b1012 to btn22; any other type, including null,
        // falls through to the shared btn05.
        if (buildType == "b1013")
        {
            return buttons["btn21"].transform;
        }
        else if (buildType == "b1012")
        {
            return buttons["btn22"].transform;
        }
        return buttons["btn05"].transform;
    }


	/// <summary>
	/// 初始化建筑菜单
	/// </summary>
	public static void Init()
	{
		// The same path is split into its last segment, used as the object name and prefab lookup,
		// and its parent path, under which the menu is found or created.
		string buildingName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu");
		buildingMenu = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu"), buildingName,
			BuildingUtil.GetBuildingUIPrefabPath(buildingName));
		// On either early return the buttons dictionary stays unassigned, and every other member
		// depends on it.
		if (buildingMenu == null) {
			UtilLog.LogWarning("Cannot initiate building menu");
			return;
		}

		buildingMenuContainer = buildingMenu.Find("Container");
		if (buildingMenuContainer == null) {
			UtilLog.LogWarning("Cannot initiate building menu");
			return;
		}

		// The container must have a child named Name with a UILabel, which Show and ShowVisit
		// write the title into.
		BuildingMenu.buildingName = buildingMenuContainer.Find("Name").GetComponent<UILabel>();

		//按钮初始化
		buttons = new Dictionary<string, BuildingButton>();
		var allButtonDat = BuildingButtonData.GetData();
		foreach (string btnKey in allButtonDat.Keys) {
			//取按钮预设
			GameObject prefab = UIManager.GetUIPrefab(BuildingUtil.GetBuildingUIPrefabPath("BuildingButton"));
			if (!prefab) {
				continue;
			}
			GameObject buildingButton = (GameObject)Object.Instantiate(prefab);
			buildingButton.transform.parent = buildingMenuContainer;
			buildingButton.transform.localScale = Vector3.one;
			buildingButton.transform.localPosition = Vector3.zero;

			//设置按钮的数据
			buildingButton.name = btnKey;
			// width takes each new button's collider width in turn, so the layout in Show uses the
			// last created button's value rather than the default of 64.
			width = buildingButton.GetComponent<BoxCollider>().size.x;
			var button = buildingButton.AddComponent<BuildingButton>();
			button.Id = btnKey;
			// Each data entry must be a Dictionary<object, object> holding string Text and Icon
			// values, or these casts throw.
			button.Text = (string)((Dictionary<object, object>)allButtonDat[btnKey])["Text"];
			button.Icon = (string)((Dictionary<object, object>)allButtonDat[btnKey])["Icon"];
			//放入按钮列表
			buttons.Add(btnKey, button);

			//隐藏按钮
			buildingButton.SetActive(false);

			//实现按钮点击事件
			string path = UtilUnity.GetFullPath(buildingButton.transform);
			// Every key in the button data needs an entry in BuildingButtonCallbacks; otherwise
			// this indexer throws KeyNotFoundException and the remaining buttons are not created.
			UIEventManager.RegisterClickEvent(path, BuildingButtonCallbacks[btnKey]);
		}

		//隐藏建筑菜单容器
		buildingMenuContainer.gameObject.SetActive(false);
		//名称到达位置
		buildingnameeffect = buildingMenuContainer.gameObject.GetComponent<BuildingButtonNameEffect>();
	}

	/// <summary>
	/// 清除菜单
	/// </summary>
	public static void Clear()
	{
		if (buildingMenu) {
      Object.DestroyImmediate(buildingMenu.gameObject);
		}
	}

	/// <summary>
	/// 显示建筑菜单
	/// </summary>
	public static void Show()
	{
		if (CityBuildingCtrl.Instance == null) {
			return;
		}

		BuildingBase building = CityBuildingCtrl.Instance.SelectedBuilding;
		// With no selection, or with a building still marked unconfirmed, nothing is shown and
		// isOpening keeps its old value.
		if (!building || building.IsUnconfirmed) {
			return;
		}

		//设置为打开动画开关
		isOpening = true;
		//隐藏菜单导致动画被打断
		MainInfo.HideMainCtrl();

		//所有按钮设为不显示
		foreach (BuildingButton button in buttons.Values) {
			// Every button starts hidden, so only the ones listed for this building reappear
			// below.
			button.gameObject.SetActive(false);
		}

		//建筑名称
		buildingName.text = string.Format("[FF0000]{0} Lv[-][00FF00] {1}[-]", BuildingInfo.GetName(building.Id),
			building.Level == 0 ? building.Level + 1 : building.Level);

		//根据建筑类型，等级获取按钮ID
		string id = UtilString.GetIdFromTypeLevel(building.Type, System.Convert.ToInt32(building.State));
		// The lookup key combines the building type with its State converted to int, so the button
		// set follows the building's state. A missing entry logs a warning and returns with
		// isOpening already true and the main controls already hidden.
		object[] buttonIdArr = (object[])BuildingMenuData.GetValueByKey(id, "Buttons");
		if (buttonIdArr == null) {
			UtilLog.LogWarning(string.Format("Cannot not find key {0} in building menu data", id));
			return;
		}

		//得到这次显示的各个按钮
		List<object> showButtonIdList = new List<object>();
		// The ids are copied into a new list, so removing btn02 leaves the array from the menu
		// data untouched.
		foreach (object btnId in buttonIdArr) {
      showButtonIdList.Add(btnId);
    }
		// btn02 is dropped at max grade and again while a military building is training; Remove
		// does nothing when btn02 is absent, so both checks together are harmless.
		if (building.Level == BuildingInfo.GetMaxGrade(building.Id)) {
			//如果已经满级，去掉升级按钮
			showButtonIdList.Remove("btn02");
		}

		if (building is MilitaryBuilding && ((MilitaryBuilding)building).IsInTraining()) {
			//如果军营正在训练，去掉升级按钮
			showButtonIdList.Remove("btn02");
		}

		//设置菜单位置
		buildingMenuContainer.localPosition = to;

		//显示菜单
		buildingMenuContainer.gameObject.SetActive(true);

		int n = showButtonIdList.Count;
		// The row is centred on 0. With n = 3, width 64 and interval 6, the total is 3*64 + 2*6 =
		// 204, and x = -(102 - 32) = -70, giving centres -70, 0 and 70. With n = 1, x is 0.
		float x = -((n * width + (n - 1) * interval) / 2 - width / 2);

        for (int i = 0; i < n; i++)
        {
            BuildingButton button = buttons[(string)showButtonIdList[i]];
            // The Main graphic and the BoxCollider centre share the same x, so the click area
            // moves with the button; the collider sits at y 60 while the graphic stays at 0.
            button.transform.Find("Main").localPosition = new Vector3(x + i * (width + interval), 0, 0);
            button.gameObject.GetComponent<BoxCollider>().center = new Vector3(x + i * (width + interval), 60, 0);
            button.gameObject.SetActive(true);
            // Effects are staggered by index. Button 0 gets 0 and 1, and button 2 gets 0.1 and 3.
            button.PlayEffect(i * 0.05f, 1 + i * 1f);
        }

        buildingnameeffect.PlayEffect(true);

        // Only for resource buildings that collect resources, the collect button's visibility is
        // then set from CanCollect, overriding what the loop switched on.
        if (!(building is ResourceBuilding) || !((ResourceBuilding)building).IsResourceCollectBuilding) return;
        CollectButton.SetActive(((ResourceBuilding)building).CanCollect);
    }

    /// <summary>
    /// 显示来访者建筑菜单
    /// </summary>
    public static void ShowVisit()
    {
        if (VisitCtrl.Instance == null) return;
        // A visit selection counts only when its name is non-empty.
        if (VisitCtrl.Instance.GetSelectedName() == string.Empty) return;

        //所有按钮设为不显示
        foreach (BuildingButton button in buttons.Values)
        {
            button.gameObject.SetActive(false);
        }

        //建筑名称
        buildingName.text = VisitCtrl.Instance.GetSelectedName();

        //得到这次显示的各个按钮
        object[] obj = new[] {"btn02" };
        // The visit menu always holds the single btn02, so n is 1 and x works out to 0, centring
        // it.
        List<object> showButtonIdList = new List<object>();
        foreach (var o in obj)
        {
            showButtonIdList.Add(o);
        }
        //设置菜单位置
        buildingMenuContainer.localPosition = to;

        //显示菜单
        buildingMenuContainer.gameObject.SetActive(true);

        int n = showButtonIdList.Count;

        float x = -((n * width + (n - 1) * interval) / 2 - width / 2);

        for (int i = 0; i < n; i++)
        {
            BuildingButton button = buttons[(string)showButtonIdList[i]];
            // Unlike Show, this loop does not move the collider centre and ShowVisit never sets
            // isOpening, so Refresh ignores the visit menu.
            button.transform.Find("Main").localPosition = new Vector3(x + i * (width + interval), 0, 0);
            button.gameObject.SetActive(true);
            button.PlayEffect(i * 0.05f, 1 + i * 1f);
        }

        buildingnameeffect.PlayEffect(true);
    }

	/// <summary>
	/// 暂停建筑菜单的动画
	/// </summary>
    public static void StopTweenPosition(GameObject go)
    {
      // Destroying the TweenPosition component stops the tween at once, leaving the object
      // wherever it was; an object without one is left alone.
      var tween = go.GetComponent<TweenPosition>();
      if (tween == null) {
        return;
      }

      Object.DestroyImmediate(tween);
    }

	/// <summary>
	/// 隐藏建筑菜单
	/// </summary>
	public static void Hide()
	{
		// Without a selected building Hide does nothing, so the menu and isOpening stay as they
		// are.
		if (!CityBuildingCtrl.Instance || !CityBuildingCtrl.Instance.SelectedBuilding) {
			return;
		}

        buildingName.gameObject.SetActive(false);
        // Deactivating the container removes the menu at once, without the exit effects that
        // DelayHide plays.
        buildingMenuContainer.gameObject.SetActive(false);
        //重置状态
        isOpening = false;
	}

    /// <summary>
    /// 隐藏建筑菜单
    /// </summary>
    public static void DelayHide()
    {
      if (!CityBuildingCtrl.Instance || !CityBuildingCtrl.Instance.SelectedBuilding) {
        return;
      }

			// Only visible buttons play their exit effect, and the container stays active, unlike
			// in Hide.
			foreach (BuildingButton button in buttons.Values) {
				if (button.gameObject.activeSelf) {
					button.DePlayEffect();
				}
			}

			buildingnameeffect.PlayEffect(false);

      isOpening = false;
    }
    /// <summary>
    /// 播放收起动作
    /// </summary>
    public static void HideVisit()
    {
        // Plays the same exit effects as DelayHide, but with no selection guard and without
        // touching isOpening.
        foreach (BuildingButton button in buttons.Values)
        {
            if (button.gameObject.activeSelf)
            {
                button.DePlayEffect();
            }
        }
        buildingnameeffect.PlayEffect(false);
    }

    /// <summary>
    /// 立即隐藏菜单
    /// </summary>
    public static void IHideVisit()
    {
        // The immediate counterpart of HideVisit; isOpening is left unchanged.
        buildingName.gameObject.SetActive(false);
        buildingMenuContainer.gameObject.SetActive(false);
    }

	/// <summary>
	/// 刷新菜单
	/// </summary>
	public static void Refresh()
	{
		// Refresh does nothing unless Show last got past its guards and no hide method has run
		// since.
		if (!isOpening) {
			return;
		}

		// Hide then Show rebuilds the button list from the building's current state. Show sets
		// isOpening back to true when it passes its guards.
		Hide();
		Show();
	}

    /// <summary>
    /// 刷新显示能不能领取选项
    /// </summary>
    public static  void UpdateCancollectStatus(ResourceBuilding building)
    {
        // Only the currently selected building may change the collect button, so updates from
        // other buildings are ignored.
        if (!CityBuildingCtrl.Instance || !CityBuildingCtrl.Instance.SelectedBuilding || building != CityBuildingCtrl.Instance.SelectedBuilding)
        {
            return;
        }

        CollectButton.SetActive(building.CanCollect);
    }

	#region 按钮点击回调

	/// <summary>
	/// These handlers are registered in Init under their keys in BuildingButtonCallbacks; btn05,
	/// btn21 and btn22 all share Train.
	/// </summary>
	private static void Info(object args)
	{
		BuildingInfoCtrl.Show();
		//点击一级菜单按钮音效
		AudioManager.PlayFirstLevelBtnAudio();
	}
	private static void Upgrade(object args)
	{
		//点击一级菜单按钮音效
		AudioManager.PlayFirstLevelBtnAudio();
		// When VisitCtrl has no instance, only the sound plays.
		if(VisitCtrl.Instance)
		{
			VisitCtrl.Instance.ShowInfo();
		}
	}
	private static void CancelUpgrade(object args)
	{
		AudioManager.PlayCancelCreateAudio();
        // Dereferences the selection without a check and depends on Show, which needs a selected
        // building before any button becomes visible.
        CityBuildingCtrl.Instance.SelectedBuilding.TryCancelUpgrade();
    }
    private static void FinishImmediately(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        CityBuildingCtrl.Instance.SelectedBuilding.TryFinishImmediately();
    }
    private static void Train(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        TrainArmyCtrl.Open();
    }
    private static void Collect(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();

        // The cast throws for any other building type, so btn06 works only for buttons configured
        // on resource buildings.
        ResourceBuilding building = (ResourceBuilding)CityBuildingCtrl.Instance.SelectedBuilding;
        building.Collect(true);
    }
    private static void Unlock(object args)
    {
        ArmyResearchCtrl.Show();
    }
    private static void Research(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        ArmyResearchCtrl.Show();
    }
    private static void CreateLeague(object args)
    {
        AllianceCtrl.OpenCreation();
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
    }
    private static void LeagueList(object args)
    {
        AllianceCtrl.OpenList();
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
    }
    private static void League(object args)
    {
        AllianceCtrl.OpenMainPanel();
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
    }
    private static void AllianceEvent(object args)
    {
        AllianceCtrl.OpenEventPanel();
        AudioManager.PlayFirstLevelBtnAudio();
    }

	private static void AskForHelp(object args)
	{
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("求援");
		// Each of these handlers logs its label and then shows the NotFunctional dialog.
		NotFunctional();
    }
    private static void NormalRecovery(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("普通回复");
		NotFunctional();
    }
    private static void FastRecovery(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("快速回复");
		NotFunctional();
    }
    private static void StationTroops(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("驻兵");
		NotFunctional();
    }
    private static void Dismiss(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("解散");
		NotFunctional();
    }
    private static void StopResearch(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("停止研究");
		NotFunctional();
    }
    private static void SetMassPoint(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        // Dragging stays off while the mass point is being placed and is turned back on by confirm
        // or cancel. Refresh then rebuilds the menu for the new state if it is open.
        CityBuildingCtrl.Instance.DisableDrag = true;
        MassPointCtrl.OnBeginSetPoint();
        Refresh();
    }
    private static void ConfirmSetMassPoint(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        CityBuildingCtrl.Instance.DisableDrag = false;
        MassPointCtrl.OnConfirmSetPoint();
        Refresh();
    }
    public static void CancelSetMassPoint(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        CityBuildingCtrl.Instance.DisableDrag = false;
        MassPointCtrl.OnCancelSetPoint();
        Refresh();
    }
    private static void Production(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        UtilLog.LogNormal("军械生产");
		NotFunctional();
    }
    private static void OpenChat(object args)
    {
        //点击一级菜单按钮音效
        AudioManager.PlayFirstLevelBtnAudio();
        MainInfo.OnChatBtnClicked(null);
    }
    private static void SearchPvp(object args)
    {
      AudioManager.PlayFirstLevelBtnAudio();

      // When the player may not fight, the handler returns silently after the sound.
      if (!StarUserInfo.IsCanFight()) {
        return;
      }

      // Any value other than the no-shield text means a shield is active, so the player is asked
      // first; OnIntoPvp goes on only on confirmation.
      if (MainInfo.GetDefendCdTime() != "没有护盾") {
      AlertDialog.ShowDialog(OnIntoPvp, null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？",
        new[] {"确定", "取消"}, AlertDialog.Style.UnEnough);
      }
      else
      {
        IntoPvpChoose();
      }
    }
    /// <summary>
    /// 开启演习
    /// </summary>
    private static void Exercise(object args)
    {
      //点击一级菜单按钮音效
      AudioManager.PlayFirstLevelBtnAudio();
      FightCtrl.StartExercise();
    }
    private static void MoveGuide(object args)
    {
        // Starts the city guide in its move-building mode; this handler plays no button sound.
        CityGuide.Instance.StartGuide(CityGuide.CityGuideType.MoveBuilding);
    }

	private static void NotFunctional()
	{
		// Has no callback, so closing the dialog changes nothing else.
		AlertDialog.ShowDialog(null, null, "提示", "功能未开放", new string[]{"确定"}, AlertDialog.Style.Error);
	}
    private static void OnIntoPvp(bool isSure, object args)
    {
      if (isSure) {
        IntoPvpChoose();
      }
    }

    private static void IntoPvpChoose()
    {
      // Hides the main controls and the building menu, then shows the PVP choice panel; Hide acts
      // only while a building is still selected.
      MainInfo.JustUnActive();
      Hide();
      PvpFightChoose.Instance().SetDynamicVisible(true);
      PvpFightChoose.Instance().SetCloseOpenFightChoose(false);
    }
	#endregion
}
