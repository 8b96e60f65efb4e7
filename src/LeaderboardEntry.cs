/// <summary>
/// Plain data holder with four public fields and no logic, marked serializable so Unity's
/// serializer can store it.
/// </summary>
[System.Serializable]
public class LeaderboardEntry
{
    public string user;
    public int score;
    public int rank;
    public bool isUser;
}
