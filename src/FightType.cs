/// <summary>
/// Kind of fight an InitData describes; no kind is named yet.
/// </summary>
public enum FightType
{
}
