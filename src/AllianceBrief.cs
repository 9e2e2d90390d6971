/// <summary>
/// Summary record for one alliance, read by list rows. The constructor sets each field from a
/// random range or a constant, and derives the experience fields from the rolled level.
/// </summary>
public class AllianceBrief
{
    public AllianceBrief()
    {
        Id = 1;
        Rank = UnityEngine.Random.Range(1, 99);
        Name = "人参长恨水泥";
        Level = UnityEngine.Random.Range(1, 50);
        CurrentMember = UnityEngine.Random.Range(1, 50);
        MaxMember = 50;
        
        // With Level 10, BattleExp and DonateExp are 9990 each, Exp is 19980 and NextExp is 20979.
        BattleExp = Level * 999;
        DonateExp = Level * 999;
        Exp = BattleExp + DonateExp;
        
        NextExp = Exp + 999;
        Announcement = string.Empty;
        // The integer Range excludes its upper bound, so this rolls only 0 or 1.
        Limitation = UnityEngine.Random.Range(0, 2);
        JungongLimit = UnityEngine.Random.Range(1, 9999);
    }

    public int Id { get; set; }

    public int Rank { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int CurrentMember { get; set; }

    public int MaxMember { get; set; }

    public int Exp { get; set; }

    public string Announcement { get; set; }

    public int NextExp { get; set; }

    public int Limitation { get; set; }

    public int JungongLimit { get; set; }

    public int BattleExp { get; set; }

    public int DonateExp { get; set; }
}
