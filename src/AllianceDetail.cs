/*
 * Full record for one alliance, including its member and request lists. The constructor fills the
 * scalar fields from random ranges or constants and starts both lists empty. CurrentMember has no
 * setter and returns Members.Count, so it changes only as the Members list changes.
 */
using System.Collections.Generic;

public class AllianceDetail
{
    public AllianceDetail()
    {
        Id = 1;
        Rank = UnityEngine.Random.Range(1, 99);
        Name = "人参长恨水泥";
        Level = UnityEngine.Random.Range(1, 50);
        MaxMember = 50;
        BattleExp = Level * 999;
        DonateExp = Level * 999;
        Exp = BattleExp + DonateExp;

        NextExp = Exp + 999;
        Announcement = string.Empty;
        // Rolls 0 or 1 only, because the upper bound is excluded.
        Limitation = UnityEngine.Random.Range(0, 2);
        JungongLimit = UnityEngine.Random.Range(1, 9999);
        Members = new List<AllianceMember>();
        Requests = new List<AllianceRequest>();
    }

    public int Id { get; set; }

    public int Rank { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int CurrentMember
    {
        get { return Members.Count; }
    }

    public int MaxMember { get; set; }

    public int Exp { get; set; }

    public string Announcement { get; set; }

    public int NextExp { get; set; }

    public int Limitation { get; set; }

    public int JungongLimit { get; set; }

    public List<AllianceMember> Members { get; set; }

    public List<AllianceRequest> Requests { get; set; }

    public int BattleExp { get; set; }

    public int DonateExp { get; set; }
}
