/// <summary>
/// Why an ad is shown: to restart a match or earn coins.
/// </summary>
public enum WatchAdReason
{
    MatchRestart,
    FreeCoins
}
