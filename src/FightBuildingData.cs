using System.Collections.Generic;
using UnityEngine;

public partial class FightBuildingData : ScriptableObject
{
    /// <summary>
    /// Static, so one table is shared by every FightBuildingData asset; starts null.
    /// </summary>
    private static Dictionary<object, object> data = null;
}
