/// <summary>
/// Holds one request's data. Each instance takes the next shared id, and Jungong is Level times
/// 999.
/// </summary>
public class AllianceRequest
{
    static int id = 1;

    public AllianceRequest()
    {
        Id = id++;
        Name = "人参长恨水泥";
        Level = UnityEngine.Random.Range(1, 99);
        Jungong = Level * 999;
    }

    public int Id { get;  set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int Jungong { get; set; }
}
