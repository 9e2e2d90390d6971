/// <summary>
/// 建筑分类. The numbers are the "build_type" values of BuildingData, read back through a byte
/// (BuildingInfo.GetCategory); a missing value reads as 0, Decoration.
/// </summary>
public enum BuildingCategory : byte
{
	Decoration = 0,	// 装饰
	Normal = 1,		// 功能建筑
	Military = 2,	// 兵营类，可训练士兵
	Resource = 3,	// 资源生产、仓库、补给站
	Defense = 4,	// 防御塔
}
