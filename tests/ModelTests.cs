/*
 * Tests the cup's model types directly, with no scene. Teams(count) builds teams with ids 0 to
 * count - 1 and a fourth argument of i % 4. Results are set through SimulateMatch or by building
 * stages, then checked against standings, brackets and the shipped database.
 */
using System.Linq;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Assets.Content.Scripts.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the cup rests on: standings, results, the round robin, the bracket, the data.
    /// </summary>
    public class ModelTests
    {
        private static Team[] Teams(int count) =>
            Enumerable.Range(0, count).Select(i => new Team(i, $"Team {i}", $"T{i}", i % 4)).ToArray();

        [Fact]
        public void RoundRobinPlaysEachPairOnceWithTheDaysMatchesDisjoint()
        {
            // The second group is built right after the first and still gets the char 'a'.
            var group = new Group<Team>(Teams(4), 4);
            var nextDraw = new Group<Team>(Teams(4), 4);

            Assert.Equal('a', nextDraw.GroupChar);
            // Four teams form 6 pairs, and 6 distinct pairs means each pair plays once.
            Assert.Equal(6, group.Matches.Length);
            Assert.Equal(6, group.Matches.Select(v => (System.Math.Min(v.HomeTeam.TeamId, v.GuestTeam.TeamId), System.Math.Max(v.HomeTeam.TeamId, v.GuestTeam.TeamId))).Distinct().Count());
            for (var day = 0; day < 3; day++)
            {
                // Matches 2d and 2d + 1 make up day d, and the four distinct ids show that no team
                // plays twice on that day.
                var ids = new[] {group.Matches[2 * day], group.Matches[2 * day + 1]}.SelectMany(v => new[] {v.HomeTeam.TeamId, v.GuestTeam.TeamId});
                Assert.Equal(4, ids.Distinct().Count());
            }
        }

        [Fact]
        public void StandingsOrderByPointsThenWinsThenFewerLosses()
        {
            var teams = Teams(4);
            new Match<Team>(teams[0], teams[1]).SimulateMatch(MatchResult.Draw, 1, 1);
            new Match<Team>(teams[2], teams[3]).SimulateMatch(MatchResult.Lose, 0, 2);
            // Team 0 draws twice for 2 points, team 3 wins for 3, and teams 1 and 2 reach 1 point
            // each.
            new Match<Team>(teams[0], teams[2]).SimulateMatch(MatchResult.Draw, 0, 0);
            var group = new Group<Team>(teams, 4);

            group.Sort();

            // Teams 1 and 2 tie on points and wins, but team 2's one loss puts it last.
            Assert.Equal(new[] {3, 0, 1, 2}, group.Teams.Select(v => v.TeamId));
            Assert.Equal(new[] {3, 2, 1, 1}, group.Teams.Select(v => v.Points));
            Assert.Equal(1, teams[2].Lose);
        }

        [Fact]
        public void APlayOffMatchNeverEndsDrawn()
        {
            var teams = Teams(2);
            // Two hundred simulated play-off matches each end with a winner whose side matches the
            // result.
            for (var i = 0; i < 200; i++)
            {
                var match = new Match<Team>(teams[0], teams[1]);
                match.SimulateMatch(true);
                Assert.NotEqual(match.HomeScore, match.GuestScore);
                Assert.Equal(match.HomeScore > match.GuestScore ? MatchResult.Won : MatchResult.Lose, match.Result);
            }

            Assert.Equal(200, teams[0].Won + teams[1].Won);
            // Every match gives 3 points to its winner, so 200 matches give 600 points.
            Assert.Equal(600, teams[0].Points + teams[1].Points);
        }

        [Fact]
        public void FirstStagePairsTheStrongestWithTheWeakestAndLaterStagesFollowTheBracket()
        {
            var teams = Teams(8);

            var first = new PlayOffStage<Team>(teams, true);
            var next = new PlayOffStage<Team>(teams.Take(4).ToArray(), false);

            // The first stage pairs team i with team 7 - i, and later stages pair neighbours in
            // order.
            Assert.Equal(new[] {(0, 7), (1, 6), (2, 5), (3, 4)}, first.Matches.Select(v => (v.HomeTeam.TeamId, v.GuestTeam.TeamId)));
            Assert.Equal(new[] {(0, 1), (2, 3)}, next.Matches.Select(v => (v.HomeTeam.TeamId, v.GuestTeam.TeamId)));
        }

        [Fact]
        public void UniqueRandomStackGivesEveryIndexOnceBeforeRepeating()
        {
            var stack = new UniqueRandomStack(5);

            var first = Enumerable.Range(0, 5).Select(_ => stack.GetIndex()).ToArray();
            var second = Enumerable.Range(0, 5).Select(_ => stack.GetIndex()).ToArray();

            // Each run of five calls is a full permutation of 0 to 4.
            Assert.Equal(Enumerable.Range(0, 5), first.OrderBy(v => v));
            Assert.Equal(Enumerable.Range(0, 5), second.OrderBy(v => v));
        }

        [Fact]
        public void ShippedDataHoldsFortyEightMainTeamsAboveTheAdditionalOnes()
        {
            var data = new DataBaseHolder();

            data.LoadDataBase();

            Assert.Equal(Enumerable.Range(0, 48), data.EuroLeagueTeamsList.Select(v => v.TeamId));
            Assert.Equal(24, data.EuroLeagueTeamsList.Count(v => v.Difficulty <= 1));
            // Every additional team's Ranking is smaller than any main team's.
            Assert.True(data.TeamsList.Where(v => v.TeamId >= 48).Max(v => v.Ranking) < data.EuroLeagueTeamsList.Min(v => v.Ranking));
            // Player finalists exist for the first two seasons only.
            Assert.Equal(data.SeasonPlayersFinalists.Keys, data.AllSeasonsInfo.Take(2).Select(v => v.SeasonId));
            Assert.Equal(12, data.SeasonEndTime.Days);
        }
    }
}
