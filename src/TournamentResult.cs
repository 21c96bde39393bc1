/// <summary>
/// Final placing in a tournament; None when neither gold nor silver.
/// </summary>
public enum TournamentResult
{
    Gold,
    Silver,
    None
}
