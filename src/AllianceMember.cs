/// <summary>
/// Holds one member's data. Each construction takes the next id from a counter shared by all
/// instances, and rolls level, title and rank.
/// </summary>
public class AllianceMember
{
    static int id = 1;

    public AllianceMember()
    {
        Id = id++;
        Name = "人参长恨水泥";
        Level = UnityEngine.Random.Range(1, 99);
        int k = UnityEngine.Random.Range(0, 4);
        // A k of 0, 1, 2 or 3 gives a title value of 0, 16, 32 or 64.
        Title = (AllianceConsts.AllianceTitle)((k == 3 ? 4 : k) * 16);
        Exp = Level * 999;
        Rank = UnityEngine.Random.Range(1, 99);
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public AllianceConsts.AllianceTitle Title { get; set; }

    public int Exp { get; set; }

    public int Rank { get; set; }

    public int OfflineTime { get; set; }
}
