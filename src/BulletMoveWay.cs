/// <summary>
/// Byte-backed bullet movement kinds numbered 1 to 3, so the default zero names no member.
/// </summary>
public enum BulletMoveWay : byte
{
    StraightLine = 1,
    Laser = 2,
    CurveLine = 3,
}
