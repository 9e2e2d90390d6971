using UnityEngine;

/// <summary>
/// 复仇
/// </summary>

public class PvpUi : FightUi
{
    /// <summary>
    /// Adds nothing to FightUi.
    /// </summary>
    public PvpUi() : base()
    {
    }
}
