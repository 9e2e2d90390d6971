/// <summary>
/// Byte-sized; Null means no command given and picks position defence and a wider sensor for
/// defenders.
/// </summary>
public enum SoldierCommandState : byte {
    Null,
    Defense, //防守
    Attack, //肆无忌惮
}
