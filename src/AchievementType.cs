/// <summary>
/// Kinds of achievement progress: score, match wins and tournament wins.
/// </summary>
public enum AchievementType
{
    Score,
    MatchVictories,
    TournamentVictories
}
