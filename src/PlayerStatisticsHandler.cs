using UnityEngine;

/// <summary>
/// The player's own record, kept in PlayerPrefs: the cup tournament being played and the number
/// of tournaments taken part in.
/// </summary>
public static class PlayerStatisticsHandler
{
    private const string CurrentCupTournamentSaveKey = "CURRENT_CUP_TOURNAMENT";
    private const string ParticipationsSaveKey = "TOURNAMENT_PARTICIPATIONS";

    public static void SetCurrentCupTournament(Tournament tournament)
    {
        PlayerPrefs.SetInt(CurrentCupTournamentSaveKey, (int) tournament);
    }

    public static void IncrementParticipations()
    {
        PlayerPrefs.SetInt(ParticipationsSaveKey, PlayerPrefs.GetInt(ParticipationsSaveKey) + 1);
    }
}

/// <summary>
/// Counts the user's played matches in PlayerPrefs.
/// </summary>
public static class MatchesCounter
{
    private const string MatchesSaveKey = "MATCHES_PLAYED";

    public static void IncrementMatches()
    {
        PlayerPrefs.SetInt(MatchesSaveKey, PlayerPrefs.GetInt(MatchesSaveKey) + 1);
    }
}
