/*
 * Handles resource buildings of two kinds. Collectors, with a positive CollectInterval, become
 * collectable in CustomUpdate once the interval has passed since LastCollectTime; Collect then
 * checks storage room, sends an RPC with Uid, shows the top-up effect and restarts the timer.
 * Storages keep isFull and light one capacity indicator in UpdateCapacityState. Their IsFull backs
 * the static checks that every warehouse of a type is full. Before an upgrade, pending resources
 * are collected first and ContinueUpgradeRequest retries the upgrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceBuilding : BuildingBase 
{
	private bool canCollect = false;
	private static Dictionary<CapacityType, string> capacitySprite = new Dictionary<CapacityType, string>()
	{
		{CapacityType.Mineral, "jingkuang"},
		{CapacityType.Gas, "qikuang"},
		{CapacityType.Population, ""}
	};

	private string mineralColor = "00D6FF";
	private string gasColor = "00FF00";
	
	/// <c>List</c> class that represents the capacity indicators.
	private List<GameObject> capacityIndicators;
	/// <summary>
	/// Set when an upgrade attempt collected first; ContinueUpgradeRequest consumes it once.
	/// </summary>
	private bool isWaitingCollectFeedback = false;
	/// <summary>
	/// Storage flag written by UpdateCapacityState and read by IsMineralFull, IsGasFull and
	/// IsDarkMatterFull.
	/// </summary>
	private bool isFull = false;
	/// <summary>
	/// Amount gained per CollectInterval; set in Init only for gas or mineral collectors, otherwise
	/// 0.
	/// </summary>
	private int producity = 0;

	public bool IsPopulationResource
	{
		get
		{
			return CapacityType == CapacityType.Population;
		}
	}
	
	public bool IsGasOrMineral
	{
		get
		{
			return CapacityType == CapacityType.Gas || CapacityType == CapacityType.Mineral;
		}
	}

	public bool IsResourceCollectBuilding
	{
		get
		{
			return CollectInterval > 0;
		}
	}
	public bool CanCollect
	{
		get
		{
			return canCollect;
		}
	}
	public bool IsFull
	{
		get
		{
			return isFull;
		}
	}

	public int Producity
	{
		get
		{
			return producity;
		}
	}
	
	protected override void CustomUpdate()
	{
		base.CustomUpdate();
		
		if(State == BuildingState.Upgrading)
		{
			//在升级状态时收集图标为收集过状态。
			ResourceCollectionIcon.gameObject.SetActive(false);
			FullIndicator.gameObject.SetActive(false);
			canCollect = false;
			BuildingMenu.UpdateCancollectStatus(this);
			return;
		}


		if(!IsResourceCollectBuilding)
		{
			// Non-collectors only mirror IsFull on FullIndicator.
			if (FullIndicator)
			{
				FullIndicator.gameObject.SetActive(IsFull);
			}

			return;
		}

		if(!canCollect)
		{
			// E.g. last collect 1000, interval 60: at 1059 it still waits, and from 1060 it is
			// collectable.
			int timeInterval = TimeManager.GetServerTime() - LastCollectTime;
			if (timeInterval < CollectInterval)
			{
				return;
			}
			// 获取上次的收集时间跟当前时间差，差值大于CollectInterval，则表示可以收集。
			
			canCollect = true;
			// The menu hears of the change once, when canCollect turns true.
			BuildingMenu.UpdateCancollectStatus(this);
			
			//显示资源收集图标。
			if(ResourceCollectionIcon)
			{
				ResourceCollectionIcon.gameObject.SetActive(true);
			}
		}
	
		// Re-checked each frame: the icon background switches sprite once every warehouse for its
		// resource is full.
		if(CapacityType == CapacityType.Mineral)//晶矿，资源可收集指示
		{
			if(ResourceCollectionIcon)
			{
				ResourceCollectionIcon.Find("res_mineral").Find("Bg").GetComponent<UISprite>().spriteName = IsMineralFull(false) ? "sj2" : "sj1";
			}
		}
		else if (CapacityType == CapacityType.Gas)//气矿，资源可收集指示
		{
			if(ResourceCollectionIcon)
			{
				ResourceCollectionIcon.Find("res_gas").Find("Bg").GetComponent<UISprite>().spriteName = IsGasFull(false) ? "trq2" : "trq1";
			}
		}

	}
	
	public void Collect(bool isShowDialog)
	{
		if(!canCollect)
		{
			TinyTip.Instance().SetTip("资源生产中...");
			return;
		}
		
		// Collection is refused, with a tip if isShowDialog, when every warehouse of the matching
		// type is full; other types skip the check.
		switch(CapacityType)
		{
			case CapacityType.Mineral:
				if(IsMineralFull(isShowDialog))
				{
					return ;
				}
				break;
			case CapacityType.Gas:
				if(IsGasFull(isShowDialog))
				{
					return ;
				}
				break;
			case CapacityType.DarkMatter:
				if (IsDarkMatterFull(isShowDialog))
				{
					return;
				}
				break;
			default:
				break;
		}

		List<object> param = new List<object>(){Uid};
		TcpRpc.Call(1008, param);

		// The effect runs before LastCollectTime is reset, because ShowCollectEffect measures the
		// time since the previous collection.
		ResourceCollectionIcon.gameObject.SetActive(false);
		
		// 收集效果
		ShowCollectEffect();

		// 计时重置，重新开始计算收集时间。
		LastCollectTime = TimeManager.GetServerTime();
		canCollect = false;
		
		BuildingMenu.UpdateCancollectStatus(this);
	}
	
	private void ShowCollectEffect()
	{
		// Whole intervals elapsed, at least 1, times producity, capped at Capacity: e.g. 250 s
		// with interval 60 gives 4, and producity 30 gives 120 unless Capacity is lower.
		int timeInterval = TimeManager.GetServerTime() - LastCollectTime;
		int multi = timeInterval / CollectInterval;
		if(multi == 0) multi = 1;
		int resource =  multi * producity > Capacity ? Capacity : multi * producity;
		
		// Any type other than Mineral shows as gas; the effect starts at CountDown's position.
		ResourceTopupEffect.Show(resource, CapacityType == CapacityType.Mineral ? CommonMacro.ResourceType.Mineral : CommonMacro.ResourceType.Gas, CountDown.position);
	}
	
	/*
	 *  Updates the capacity state of a gas or mineral storage.
	 * */
	public void UpdateCapacityState()
	{
		// Only storage buildings go on; collectors and population buildings keep their state.
		if (IsResourceCollectBuilding || IsPopulationResource)
		{
			return;
		}
		
		//只要资源达到了限值，则不再继续采集，同时显示达到上限态，例如矿场，矿达到了限值，则显示矿场已满态。
		isFull = Resources[CapacityType] >= Capacity;
	
		// capacityIndicators is built in Init only for gas or mineral, so other types must stop
		// here.
		if (!IsGasOrMineral)
		{
			return;
		}
		
		// With three indicators unit is 1/3: ratio 0.5 lights only the second (0.5 is above 1/3
		// but at most 2/3), ratio 0 lights none, and a full store lights the last.
		float ratio = Resources[CapacityType] / (Capacity * 1.0f);		// 当前填充比例
		
		//烧杯状态为index数量
		float unit = 1.0f/ capacityIndicators.Count;	// 单位（等分）区域所含比例
		bool found = false;								// 是否是本次
		ratio = Mathf.Clamp01(ratio);
		for (int i = 0; i < capacityIndicators.Count; i++)
		{
			// 如果充盈度低到0位，则不显示0个组件，采用颜色描述
			if(System.Math.Abs(ratio)<float.Epsilon)
			{
				capacityIndicators[i].SetActive(false);
			}
			else if (ratio <= unit * (i + 1) && !found)
			{// 开启是否满足“<=区间上限”
				capacityIndicators[i].SetActive(true);
				found = true;
			}
			else
			{
				capacityIndicators[i].SetActive(false);
			}
		}
	}
	
	public void ContinueUpgradeRequest()
	{
		if (!isWaitingCollectFeedback)
		{
			return;
		}
		
		// 置为false是必须的，否则会无限循环
		isWaitingCollectFeedback = false;
		// 必须再次尝试升级，因为TryUpgrade会判断是否满足条件
		TryUpgrade();
	}
	
	/// <summary>
	/// If resources are ready and the matching storage has room, the upgrade is held back: Collect
	/// runs first, the flag is set and false is returned so ContinueUpgradeRequest can retry. In
	/// every other case the base rules decide.
	/// </summary>
	protected override bool IsFixUpgradeRequirement()
	{
		if (!canCollect)
		{
			return base.IsFixUpgradeRequirement();
		}
		
		switch(CapacityType)
		{
			case CapacityType.Mineral:
				if(IsMineralFull(false))
				{
					return base.IsFixUpgradeRequirement();
				}
				break;
			case CapacityType.Gas:
				if(IsGasFull(false))
				{
					return base.IsFixUpgradeRequirement();
				}
				break;
			case CapacityType.DarkMatter:
				if (IsDarkMatterFull(false))
				{
					return base.IsFixUpgradeRequirement();
				}
				break;
			default:
				break;
		}
		
		// 当前显示不是可以收集的时候
		Collect(false);
		isWaitingCollectFeedback = true;
		
		return false;
	}
	public override void Init()
	{
		base.Init();
		
		// 仅用于设置资源收集建筑上面的状态。
		if(IsPopulationResource)
		{
			return;
		}
		
		// The collect icon shows only the child matching mineral or gas, and forwards its events
		// to this object, whose OnClick collects.
		if(ResourceCollectionIcon)
		{
			ResourceCollectionIcon.Find("res_mineral").gameObject.SetActive(CapacityType == CapacityType.Mineral);
			ResourceCollectionIcon.Find("res_gas").gameObject.SetActive(CapacityType == CapacityType.Gas);
			ResourceCollectionIcon.GetComponent<UIForwardEvents>().target = gameObject;
		}
		
		if (!IsGasOrMineral)
		{
			return ;
		}
		capacityIndicators = new List<GameObject>();
		// Every transform here whose name ends in a, b or c becomes an indicator, this one
		// included. They are kept in hierarchy order, which is the fill order UpdateCapacityState
		// uses.
		foreach(Transform child in GetComponentsInChildren<Transform>())
		{
			if(child.name.EndsWith("a") || child.name.EndsWith("b") || child.name.EndsWith("c"))
			{
				capacityIndicators.Add(child.gameObject);
			}
		}
		
		// Storages stop here; for collectors, Mineral takes GetCashProducity and every other type
		// GetMineProducity.
		if(!IsResourceCollectBuilding)
		{
			return;
		}

		// 仅收集型建筑
		// 取得生产速度
		producity = CapacityType == CapacityType.Mineral ? BuildingInfo.GetCashProducity(Id) : 
			BuildingInfo.GetMineProducity(Id);
	}

	public override void InitStaticProperties()
	{
		base.InitStaticProperties();
		// A value of 0 or less makes IsResourceCollectBuilding false, so the building acts as
		// storage.
		CollectInterval = BuildingInfo.GetInterval(Id);
	}
	
	/// <summary>
	/// True only when CityBuildingCtrl exists, its TypedBuildings has a b1004 (MINERAL_WAREHOUSE)
	/// entry and no listed building is below full; an empty list counts as full. Only then is the
	/// tip shown. Each listed building is cast to ResourceBuilding.
	/// </summary>
	public static bool IsMineralFull(bool isShowDialog)
	{
		if(!CityBuildingCtrl.Instance)
		{
			return false;
		}
		if(!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1004"))
		{
			return false;
		}
		List<BuildingBase> wareHouses = CityBuildingCtrl.Instance.TypedBuildings["b1004"];
		foreach(ResourceBuilding wareHouse in wareHouses)
		{
			if(!wareHouse.IsFull)
			{
				return false;
			}
		}
		if(isShowDialog)
		{
			TinyTip.Instance().SetTip("晶体仓库已满!");
		}
		
		return true;
	}
	
	/// <summary>
	/// Same rule as IsMineralFull, applied to b1005, GAS_WAREHOUSE.
	/// </summary>
	public static bool IsGasFull(bool isShowDialog)
	{
		if(!CityBuildingCtrl.Instance)
		{
			return false;
		}
		
		if(!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1005"))
		{
			return false;
		}
		
		List<BuildingBase> gasStorages = CityBuildingCtrl.Instance.TypedBuildings["b1005"];
		foreach(ResourceBuilding gasStorage in gasStorages)
		{
			if(!gasStorage.IsFull)
			{
				return false;
			}
		}
		
		if(isShowDialog)
		{	
			TinyTip.Instance().SetTip("天然气仓库已满!");
		}
		
		return true;
	}

    /// <summary>
    /// Same rule as IsMineralFull, applied to b1006, DARK_MATTER_WAREHOUSE.
    /// </summary>
    public static bool IsDarkMatterFull(bool isShowDialog)
    {
        if (!CityBuildingCtrl.Instance)
        {
            return false;
        }

        if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1006"))
        {
            return false;
        }

        List<BuildingBase> wareHouses = CityBuildingCtrl.Instance.TypedBuildings["b1006"];
        foreach (ResourceBuilding wareHouse in wareHouses)
        {
            if (!wareHouse.IsFull)
            {
                return false;
            }
        }

        if (isShowDialog)
        {
            TinyTip.Instance().SetTip("暗物质仓库已满!");
        }

        return true;
    }

	/// <summary>
	/// An NGUI click on the building or on its forwarded collect icon collects, with tips shown.
	/// </summary>
	void OnClick()
	{
		Collect(true);
	}
}
