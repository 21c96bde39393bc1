/// <summary>
/// Difficulty levels offered for a friendly match.
/// </summary>
public enum FriendlyMatchDifficulty
{
    Easy,
    Medium,
    Hard
}
