using System;

namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    /// <summary>
    /// A team among a finished season's finalists.
    /// </summary>
    [Serializable]
    public class SeasonTeamsFinalistsData
    {
        public int teamId;
        public int ranking;
        public int position;
    }

    /// <summary>
    /// A player among a finished season's finalists.
    /// </summary>
    [Serializable]
    public class SeasonPlayersFinalistsData
    {
        public int countryId;
        public string playerName;
        public int ranking;
        public int position;
    }

    /// <summary>
    /// Named by IServerProviderGameLogick's requests only.
    /// </summary>
    public class TeamRanking
    {
    }

    /// <summary>
    /// Named by IServerProviderGameLogick's requests only.
    /// </summary>
    public class PlayerStatistic
    {
    }
}
