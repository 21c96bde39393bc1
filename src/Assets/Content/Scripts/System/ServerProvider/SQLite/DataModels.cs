using System;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    /// <summary>
    /// A team with its difficulty and ranking points.
    /// </summary>
    [Serializable]
    public class TeamsRankings
    {
        public int TeamId;
        public string Name;
        public int Difficulty;
        public int Ranking;
    }

    /// <summary>
    /// A country's ranking points.
    /// </summary>
    [Serializable]
    public class CountryRankings
    {
        public string Name;
        public int Ranking;
    }

    [Serializable]
    public class CountryInfo
    {
        public int countryId;
        public string name;
    }

    /// <summary>
    /// The player's name, country and ranking points.
    /// </summary>
    [Serializable]
    public class PlayerInformation
    {
        public string Name;
        public int CountryId;
        public int Ranking;
    }

    /// <summary>
    /// A season with its dates as text, e.g. "2021-06-14".
    /// </summary>
    [Serializable]
    public class AllSeasonsInfo
    {
        public int SeasonId;
        public string Name;
        public string Start;
        public string End;
    }
}
