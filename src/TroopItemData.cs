/*
 * Holds the data for one slot in TroopItem; each constructor fixes troopType and fills only the
 * soldier fields or the building reference.
 */
using UnityEngine;

public class TroopItemData
{
    public enum TroopType
    {
        SOLDIER,
        BUILDING
    }
    public TroopType troopType;

    public string sType;
    public int sMount;
    public int sLevel;

    public BuildingBase bBase;

    public TroopItemData(string sT,int sM,int sL)
    {
        this.troopType = TroopType.SOLDIER;
        this.sType = sT;
        this.sMount = sM;
        this.sLevel = sL;
    }

    public TroopItemData(BuildingBase bB)
    {
        this.troopType = TroopType.BUILDING;
        this.bBase = bB;
    }
}
