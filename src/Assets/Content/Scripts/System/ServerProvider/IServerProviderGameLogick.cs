/*
 * Game-facing server operations: linking two account ids, changing the player's country,
 * submitting team rankings and player statistics, and reloading the season-final data.
 */
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using System.Collections.Generic;
using Assets.Content.Scripts.System.ServerProvider.SQLite;

namespace Assets.Content.Scripts.System.ServerProvider
{
    public interface IServerProviderGameLogick
    {
        void AddNewId(string facebookId, string mobileId);
        void ChangeCountry(int countryId);
        void SetRankings(List<TeamRanking> teamRanking);
        void SetPlayerStatistic(PlayerStatistic data);
        void ReloadSeasonFinalData();
    }
}
