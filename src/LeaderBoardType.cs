/// <summary>
/// Two values numbered from 0: Endless first, then Levels.
/// </summary>
public enum LeaderBoardType
{
    Endless,
    Levels
}
