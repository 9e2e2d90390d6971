using System.Collections.Generic;
using UnityEngine;

public partial class ArmyNatureData : ScriptableObject
{
    /// <summary>
    /// Static, so one table is shared by every instance of this asset.
    /// </summary>
    static Dictionary<object, object> data;
}
