/// <summary>
/// Shop good categories numbered 1 to 5, leaving the default zero unnamed.
/// </summary>
public enum ShopGoodTypeKey
{
    ArmyFee = 1,
    ResGood = 2,
    Protect = 3,
    Times = 4,
    Random = 5,
}
