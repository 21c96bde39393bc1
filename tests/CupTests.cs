/*
 * Each test drives the cup through the host the way a player would, by tapping the start screen
 * and storing results with PlayUserMatch. It then checks either the live Cup.Instance or the
 * binary save file that the cup writes. Every test starts from an empty saves folder, so the draw,
 * the save and the cup marker all come from this run alone.
 */
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using Example;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The cup as the program runs it, on the shipped data.
    /// </summary>
    public class CupTests : GameTest
    {
        /// <summary>
        /// Each access loads the save file again, so the assertions see what is on disk and not the
        /// cup held in memory.
        /// </summary>
        private CupData Save => DataManagingUtility<CupData>.LoadDataWithBinarryFormatter("/Cup_save.binary");

        [Fact]
        public void NewWorldCupDrawsTwelveGroupsAndPlaysAllButTheUsersGroup()
        {
            StartCup();

            var groups = Save.Groups;
            Assert.Equal(12, groups.Length);
            Assert.All(groups, v => Assert.Equal(4, v.Teams.Length));
            // Twelve groups of four give 48 slots, and 48 distinct ids means every team was drawn
            // exactly once.
            Assert.Equal(48, groups.SelectMany(v => v.Teams).Select(v => v.TeamId).Distinct().Count());
            Assert.Equal("abcdefghijkl", new string(groups.Select(v => v.GroupChar).ToArray()));
            var userGroup = groups.Single(v => v.Teams.Any(t => t.TeamId == Cup.UserTeam.TeamId));
            // Only the user's group waits for play: its matches still hold None, while every other
            // group's matches already have a result.
            Assert.All(userGroup.Matches, v => Assert.Equal(MatchResult.None, v.Result));
            Assert.All(groups.Where(v => v != userGroup).SelectMany(v => v.Matches), v => Assert.NotEqual(MatchResult.None, v.Result));
            // The current user match is the first match in the group list that involves the user's
            // team.
            Assert.Same(Cup.UserGroupMatches.First(v => v.HomeTeam == Cup.UserTeam || v.GuestTeam == Cup.UserTeam), Cup.CurrentUserMatch);
            // StartCup starts with the team the picker shows first, which here is team 0.
            Assert.Equal(0, Cup.UserTeam.TeamId);
            // The marker is 1 while a cup runs and 0 once it ends or is deleted.
            Assert.Equal(1, Cup.CupMarker);
        }

        [Fact]
        public void ContinueAppliesTheStoredResultAndPlaysTheOtherPairOfTheDay()
        {
            StartCup();
            var first = Cup.CurrentUserMatch;
            // Matches are listed two per day, so the other pair of day one is whichever of the
            // first two matches shares no team with the user's match.
            var otherPair = Cup.UserGroupMatches.Single(v => new[] {v.HomeTeam, v.GuestTeam}.All(t => t != first.HomeTeam && t != first.GuestTeam) &&
                                                              Cup.UserGroupMatches.ToList().IndexOf(v) < 2);

            PlayUserMatch(true);

            // A stored win gives 3 points and one win.
            Assert.Equal(3, Cup.UserTeam.Points);
            Assert.Equal(1, Cup.UserTeam.Won);
            Assert.Equal(1, Cup.CurrentGroupMatchNumber);
            var played = Cup.UserGroupMatches.Where(v => v.Result != MatchResult.None).ToArray();
            Assert.Equal(2, played.Length);
            Assert.Contains(played, v => v.HomeTeam.TeamId == otherPair.HomeTeam.TeamId && v.GuestTeam.TeamId == otherPair.GuestTeam.TeamId);
            Assert.Equal(MatchResult.None, Cup.CurrentUserMatch.Result);
            Assert.Same(Cup.UserTeam, Cup.UserTeamGroup.Teams[0]);
            // Continue resets the stored result to None after applying it, so a second Continue
            // cannot apply the same match again.
            Assert.Equal(MatchResult.None, (MatchResult) UnityEngine.PlayerPrefs.GetInt(CupParameters.LastMatchResultSaveKey));
        }

        [Fact]
        public void ContinueWithoutAStoredResultChangesNothing()
        {
            StartCup();
            var match = Cup.CurrentUserMatch;

            Scene.UIController.ShowScreen(ScreenType.Start);
            // No result is stored at this point, so Continue leaves the match number at 0 and
            // every group match unplayed.
            Host.Tap("Continue");

            Assert.Equal(0, Cup.CurrentGroupMatchNumber);
            Assert.Equal(match.HomeTeam.TeamId, Cup.CurrentUserMatch.HomeTeam.TeamId);
            Assert.All(Cup.UserGroupMatches, v => Assert.Equal(MatchResult.None, v.Result));
        }

        [Fact]
        public void LastOfTheGroupIsKnockedOutAndTheCupEnds()
        {
            StartCup();
            // Three losses leave the user's team with 0 points, last in its group, so the play-off
            // start ends the cup with a defeat.
            for (var i = 0; i < 3; i++) PlayUserMatch(false);

            Cup.StartPlayOff();

            Assert.False(Cup.IsActive);
            Assert.Equal(ScreenType.Defeat, OpenScreen);
            Assert.Equal(0, Cup.CupMarker);
        }

        [Fact]
        public void LostFinalIsSecondPlaceAndAnEarlierLossADefeat()
        {
            StartCup();
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Cup.StartPlayOff();
            // The three play-off wins take the cup to the final, so the loss that follows is a
            // lost final and is stored as Silver.
            for (var stage = 1; stage < 4; stage++) PlayUserMatch(true);

            PlayUserMatch(false);

            Assert.Equal(ScreenType.SecondPlace, OpenScreen);
            Assert.Equal(TournamentResult.Silver, TournamentsStorage.Instance.GetCupFeature(Tournament.WorldCup).LasTournamentResult);

            Host.Tap("Continue");
            // Continue from the second-place screen and Start begin a new cup, where a loss in the
            // first play-off match gives no medal.
            Host.Tap("Start");
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Cup.StartPlayOff();
            PlayUserMatch(false);

            Assert.Equal(ScreenType.Defeat, OpenScreen);
            Assert.False(Cup.IsActive);
            Assert.Equal(TournamentResult.None, TournamentsStorage.Instance.GetCupFeature(Tournament.WorldCup).LasTournamentResult);
        }

        [Fact]
        public void SavedCupIsRestoredByTheNextRun()
        {
            StartCup();
            PlayUserMatch(true);
            var userTeam = Cup.UserTeam.TeamId;
            var match = Cup.CurrentUserMatch;
            var teams = Cup.UserTeamGroup.Teams.Select(v => v.TeamId).ToArray();

            // A new host on the same saves folder stands for the next run, and StartGame loads the
            // saved cup from there.
            Host = new Host(SceneBuilder.Build());
            StartGame();

            Assert.Equal(userTeam, Cup.UserTeam.TeamId);
            Assert.Equal(teams, Cup.UserTeamGroup.Teams.Select(v => v.TeamId));
            Assert.Equal(match.HomeTeam.TeamId, Cup.CurrentUserMatch.HomeTeam.TeamId);
            Assert.Equal(match.GuestTeam.TeamId, Cup.CurrentUserMatch.GuestTeam.TeamId);
            // The restored user team is the same object as the one in its group, not a separate
            // copy.
            Assert.Same(Cup.UserTeam, Cup.UserTeamGroup.Teams.First(v => v.TeamId == userTeam));
            Assert.True(Cup.IsActive);
        }

        [Fact]
        public void ACupOfFewerGroupsThanThePotsFillStillDrawsTheUserTeam()
        {
            StartGame();
            // The World Cup features are copied with a single group, and the loop repeats because
            // the draw is random.
            var features = new CupFeatures(Scene.UIController.GetCupFeatures(Tournament.WorldCup)) {GroupsCount = 1};

            for (var i = 0; i < 5; i++)
            {
                Cup.InitializeCompetition(features);
                Cup.SelectUserTeam(0);
                Cup.StartNewCup();
                Assert.Contains(Cup.UserTeam, Cup.UserTeamGroup.Teams);
            }
        }

        [Fact]
        public void DeleteCompetitionLeavesNoSave()
        {
            StartCup();

            Cup.DeleteCompetition();

            // Deleting removes the save file, clears the marker and the game's saves flag
            // together.
            Assert.False(DataManagingUtility<CupData>.DataExists("/Cup_save.binary"));
            Assert.Equal(0, Cup.CupMarker);
            Assert.False(GameManager.Instance.CupGameSavesExist);
        }
    }
}
