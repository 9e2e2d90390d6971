/*
 * Holds check-in data; the empty constructor leaves both lists null until a caller assigns them.
 */
using System.Collections.Generic;

public class AllianceCheckinInfo
{
    public AllianceCheckinInfo()
    {
    }
    
    public List<string> Members { get; set; }

    public List<int> PickLevel { get; set; }

    public int RewardLevel { get; set; }

    public bool Checked { get; set; }
}
