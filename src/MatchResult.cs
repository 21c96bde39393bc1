/// <summary>
/// Outcome of one match, or None when there is no result.
/// </summary>
public enum MatchResult
{
    Won,
    Lose,
    Draw,
    None
}
