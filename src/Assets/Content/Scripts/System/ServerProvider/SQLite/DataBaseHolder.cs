/*
 * Loads the bundled JSON text asset into the public lists and maps, then reads a second text asset
 * of main team ids to pick a subset of the teams. LoadDataBase must run before any property is
 * read; until then the reference properties are null and SeasonEndTime is zero. The properties
 * hold the deserialized objects themselves, so every caller shares the same lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    /// <summary>
    /// The game's database as the server hands it out. The server is not rebuilt: the shipped
    /// DataBase data file stands for its answers.
    /// </summary>
    public class DataBaseHolder
    {
        private const string DataBaseResourcePath = "DataBase";
        /// <summary>
        /// A text asset of integers separated by spaces or line breaks, such as "3 12" on one line
        /// and "40" on the next.
        /// </summary>
        private const string MainTeamIdsResourcePath = "TournamentTeamsList/MainTeamIds";

        public List<TeamsRankings> TeamsList { get; private set; }
        /// <summary>
        /// The main (Euro League) teams: those the MainTeamIds list names, in TeamsList order.
        /// </summary>
        public List<TeamsRankings> EuroLeagueTeamsList { get; private set; }
        public List<CountryInfo> CountrysList { get; private set; }
        public List<CountryRankings> CountrysRankings { get; private set; }
        public PlayerInformation PlayerInformation { get; private set; }
        public List<AllSeasonsInfo> AllSeasonsInfo { get; private set; }
        public TimeSpan SeasonEndTime { get; private set; }
        public IDictionary<int, SeasonPlayersFinalistsData[]> SeasonPlayersFinalists { get; private set; }
        public IDictionary<int, List<SeasonTeamsFinalistsData>> SeasonTeamsFinalists { get; private set; }
        public string MinimalAppVersion { get; private set; }

        public void LoadDataBase()
        {
            var data = JsonUtility.FromJson<DataBaseData>(
                DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(DataBaseResourcePath).text);
            // Splitting on CRLF, LF and spaces and dropping empty entries turns "3 12\n40" into 3,
            // 12 and 40; any other token, such as one with a tab, makes int.Parse throw.
            var mainTeamIds = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(MainTeamIdsResourcePath)
                .text.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            TeamsList = data.Teams;
            // FindAll keeps TeamsList order and skips listed ids that have no team.
            EuroLeagueTeamsList = data.Teams.FindAll(v => mainTeamIds.Contains(v.TeamId));
            CountrysList = data.Countries;
            CountrysRankings = data.CountryRankings;
            PlayerInformation = data.Player;
            AllSeasonsInfo = data.Seasons;
            // TimeSpan.Parse accepts text such as "23:59:00" or "1.02:00:00". Bad text throws
            // here, after the earlier properties have been set but before the later ones are.
            SeasonEndTime = TimeSpan.Parse(data.SeasonEndTime);
            SeasonPlayersFinalists = data.SeasonPlayersFinalists;
            SeasonTeamsFinalists = data.SeasonTeamsFinalists;
            MinimalAppVersion = data.MinimalAppVersion;
        }

        /// <summary>
        /// JsonUtility maps JSON keys to fields by name, so these field names must match the keys
        /// in the data file.
        /// </summary>
        [Serializable]
        public class DataBaseData
        {
            public string MinimalAppVersion;
            public List<TeamsRankings> Teams;
            public List<CountryInfo> Countries;
            public List<CountryRankings> CountryRankings;
            public PlayerInformation Player;
            public List<AllSeasonsInfo> Seasons;
            public string SeasonEndTime;
            public Dictionary<int, SeasonPlayersFinalistsData[]> SeasonPlayersFinalists;
            public Dictionary<int, List<SeasonTeamsFinalistsData>> SeasonTeamsFinalists;
        }
    }
}
