/// <summary>
/// Kind of a Command; no kind is named yet.
/// </summary>
public enum CommandType
{
}
