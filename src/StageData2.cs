/// <summary>
/// Copies share the same Scores array, because only the reference is copied.
/// </summary>
public struct StageData2
{
    public int Id;

    public int Rank;

    public int[] Scores;
}
