/// <summary>
/// Copies share the same LoseCounts array, because only the reference is copied.
/// </summary>
public struct StageData2
{
    public int Highscore;

    public int Stars;

    public int[] LoseCounts;
}
