/*
 * Contract for a competition the user plays in: activating and deleting it, its user team and
 * current match, and saving match results, features, statistics and the final placing.
 */
using UnityEngine;

public interface ICompetition
{
    bool IsActive { get;}
    Team UserTeam { get; }
    Match<Team> CurrentUserMatch { get; }
    CompetitionFeatures Features { get; }
    CompetitionStatistics Statistics { get; }
    void Activate();
    void Deactivate();
    void DeleteCompetition();
    void SetCompetitionResult(TournamentResult tournamentResult);
    void SaveCurrentMatchResult(MatchResult matchResult, int homeScore, int guestScore);
    void SaveCompetitionFeatures();
    void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics);
}
