/// <summary>
/// 兵种状态 in the research and training lists.
/// </summary>
public enum SoldierState
{
	UnActive,	// 研究所等级不够，不能研究
	Locked,		// 未解锁
	UnLocked,	// 已解锁，可训练
	Top,		// 已满级
}
