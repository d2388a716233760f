/// <summary>
/// The match rule: how long a match lasts, in seconds.
/// </summary>
[System.Serializable]
public class GameRule
{
    public int DefaultMatchTime;
}
