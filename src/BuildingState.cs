/// <summary>
/// 建筑状态. BuildingMenu looks its buttons up in BuildingMenuData with the state number as the
/// two-digit suffix (type + "_" + state, e.g. "b1014_06"), so each number must match those keys.
/// </summary>
public enum BuildingState
{
	Normal = 1,						// 正常
	SetMassPoint = 2,				// 设置集结点中
	NormalAndLeagueEntered = 3,		// 联盟太空站，已加入联盟
	Upgrading = 5,					// 升级（建造）中
	Researching = 6,				// 研究中
	NormalAndLeagueNotEntered = 7,	// 联盟太空站，未加入联盟
}
