/// <summary>
/// 资源建筑的容量类型. The numbers are the "CapacityType" values of BuildingData, read back through
/// a byte (BuildingInfo.GetCapacityType); buildings that hold nothing have no value and read as 0.
/// The *Capacity members key a building's stored resources (BuildingUtil maps "cash", "mine" and
/// "dark" to them).
/// </summary>
public enum CapacityType : byte
{
	Mineral = 1,		// 生产水晶
	Gas = 2,			// 生产天然气
	DarkMatter = 3,		// 生产暗物质
	Population = 4,		// 人口
	CashCapacity = 5,	// 水晶仓库
	MineCapacity = 6,	// 天然气仓库
	DarkCapacity = 7,	// 暗物质仓库
}
