//士兵类型
public class SoldierType
{
    /// <summary>
    /// Type codes; a soldier id is one of these followed by three more characters.
    /// </summary>
    public const string MARINE  = "s001"; //陆战队
    public const string MEDIC   = "s002"; //医疗兵
    public const string FIREBAT = "s003"; //火毒兵
    public const string BOMBBOT = "s004"; //爆弹兵
    public const string SNIPER  = "s005"; //狙击兵
}
