/*
 * Drives a whole cup through the scene's screens. StartCup opens the group stage,
 * PlayUserMatch(true) plays the user's next match (treated as a win by these tests), and Host.Tap
 * presses a button by name. After each step the tests read which screen is open and check texts,
 * sprites and active flags on objects found by path under that screen. Later tests replay the
 * earlier steps to reach the play-off, the final and the following cup, so each test depends on
 * the whole sequence before its own checks.
 */
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The group stage, play-off and next match screens, and where the cup's events lead.
    /// </summary>
    public class CupScreenTests : GameTest
    {
        /// <summary>
        /// Paths are relative to the screen's own object, such as "GroupTable/Row1/Points"; a
        /// missing path makes Find return null, and reading a component from it then fails the test
        /// with a NullReferenceException rather than an assertion.
        /// </summary>
        private Transform Find(ScreenType screen, string path) => Scene.Screens[screen].transform.Find(path);

        private string TextAt(ScreenType screen, string path) => Find(screen, path).GetComponent<Text>().text;

        [Fact]
        public void GroupStageShowsTheUsersGroupUnplayedWithSixMatches()
        {
            StartCup();

            // Row1 to Row4 are the four teams of the user's group, all still at 0 points and 0
            // played.
            var rows = Enumerable.Range(1, 4).Select(i => $"GroupTable/Row{i}").ToArray();
            Assert.All(rows, v => Assert.Equal("0", TextAt(ScreenType.GroupStage, v + "/Points")));
            Assert.All(rows, v => Assert.Equal("0", TextAt(ScreenType.GroupStage, v + "/Played")));
            // Exactly one row has its UserLit marker active, and that row's name reads BRAZIL.
            Assert.Equal(1, rows.Count(v => Find(ScreenType.GroupStage, v + "/UserLit").gameObject.activeSelf));
            Assert.Equal("BRAZIL", TextAt(ScreenType.GroupStage, rows.First(v => Find(ScreenType.GroupStage, v + "/UserLit").gameObject.activeSelf) + "/Name"));
            Assert.Equal("1", TextAt(ScreenType.GroupStage, "GroupTable/MatchNumber"));
            Assert.Equal(Cup.UserTeamGroup.GroupChar.ToString().ToUpper(), TextAt(ScreenType.GroupStage, "GroupTable/Group"));
            // Four teams meeting each other once give 4 × 3 / 2 = 6 matches, one child each under
            // Matches.
            Assert.Equal(6, Find(ScreenType.GroupStage, "Matches").childCount);
            Assert.Equal(Cup.CurrentUserMatch.GuestTeam.Name, TextAt(ScreenType.GroupStage, "CurrentMatch/Guest"));

            // Next opens the next-match screen, which shows short team names, icons whose sprites
            // are named by team id, and no cup icon in the group stage.
            Host.Tap("Next");
            Assert.Equal(ScreenType.NextMatch, OpenScreen);
            Assert.Equal("GROUP - MATCH 1", TextAt(ScreenType.NextMatch, "Title"));
            Assert.False(Find(ScreenType.NextMatch, "CupIcon").gameObject.activeSelf);
            Assert.Equal(Cup.CurrentUserMatch.HomeTeam.ShortName, TextAt(ScreenType.NextMatch, "Match/Home"));
            Assert.Equal(Cup.CurrentUserMatch.HomeTeam.TeamId.ToString(), Find(ScreenType.NextMatch, "Match/HomeIcon").GetComponent<Image>().sprite.name);
            Assert.Equal(Cup.CurrentUserMatch.GuestTeam.TeamId.ToString(), Find(ScreenType.NextMatch, "Match/GuestIcon").GetComponent<Image>().sprite.name);
            // The guest player model in the world is dressed for the guest team: its second
            // material's texture is named by the team id, and its animator is in warm-up.
            var guestModel = Scene.Root.transform.Find("World/GuestPlayerModel");
            Assert.Equal(Cup.CurrentUserMatch.GuestTeam.TeamId.ToString(), guestModel.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture.name);
            Assert.True(guestModel.GetComponent<Animator>().GetBool("isWarmUp"));
        }

        [Fact]
        public void GroupStageOverTheButtonStartsThePlayOffWithTheUserLit()
        {
            StartCup();
            // Three wins play every group match of the user's team, after which the group-over
            // panel is shown.
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Assert.True(Find(ScreenType.GroupStage, "GroupStageOver").gameObject.activeSelf);

            Host.Tap("Next");

            Assert.Equal(ScreenType.PlayOff, OpenScreen);
            // The bracket labels this stage "1 / 16" with spaces, while the next-match title below
            // reads "1/8" without them.
            Assert.Equal("PLAY OFF 1 / 16", TextAt(ScreenType.PlayOff, "Stage"));
            Assert.True(Find(ScreenType.PlayOff, "Page1_16").gameObject.activeSelf);
            var matches = Enumerable.Range(1, 8).Select(i => Find(ScreenType.PlayOff, $"Page1_16/Stage1Match{i}")).ToArray();
            Assert.All(matches, v => Assert.NotEqual("", v.Find("Home").GetComponent<Text>().text));
            // Across the eight matches exactly one Home or Guest marker is lit, the user's team.
            Assert.Equal(1, matches.Sum(v => (v.Find("HomeLit").gameObject.activeSelf ? 1 : 0) + (v.Find("GuestLit").gameObject.activeSelf ? 1 : 0)));
            var stage = Cup.PlayOffStages[0].Matches;
            // The first stage holds 16 different team ids, so no team appears twice.
            Assert.Equal(16, stage.SelectMany(v => new[] {v.HomeTeam.TeamId, v.GuestTeam.TeamId}).Distinct().Count());
            Assert.Equal(4, stage.Count(v => v.HomeTeam.TeamId >= 48) + stage.Count(v => v.GuestTeam.TeamId >= 48));

            Host.Tap("Next");
            Assert.Equal(ScreenType.NextMatch, OpenScreen);
            Assert.Equal("PLAY OFF 1/8", TextAt(ScreenType.NextMatch, "Title"));
        }

        [Fact]
        public void AWonStageMovesTheBracketOnToTheOneEightPage()
        {
            StartCup();
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Host.Tap("Next");

            // Winning the first play-off match returns to the bracket, still on the 1 / 16 stage,
            // with a score in every match of the page.
            PlayUserMatch(true);

            Assert.Equal(ScreenType.PlayOff, OpenScreen);
            Assert.Equal("PLAY OFF 1 / 16", TextAt(ScreenType.PlayOff, "Stage"));
            Assert.All(Enumerable.Range(1, 8), i => Assert.NotEqual("", TextAt(ScreenType.PlayOff, $"Page1_16/Stage1Match{i}/HomeScore")));
            // The user's match moves into the next stage on Page1_8; the objects are numbered from
            // 1, so index 0 in PlayOffStages[1] is Stage2Match1.
            Assert.Equal(Cup.CurrentUserMatch.HomeTeam.ShortName, TextAt(ScreenType.PlayOff, $"Page1_8/Stage2Match{Cup.PlayOffStages[1].Matches.ToList().IndexOf(Cup.CurrentUserMatch) + 1}/Home"));
            // The stage markers are hidden while this stage is shown, and appear on the next one.
            Assert.False(Find(ScreenType.PlayOff, "StageIndicators").gameObject.activeSelf);

            Host.Tap("Next");
            Assert.Equal(ScreenType.PlayOff, OpenScreen);
            Assert.Equal("PLAY OFF 1 / 4", TextAt(ScreenType.PlayOff, "Stage"));
            Assert.True(Find(ScreenType.PlayOff, "Page1_8").gameObject.activeSelf);
            Assert.Equal(new[] {2, 5}, Enumerable.Range(1, 7).Where(i => Find(ScreenType.PlayOff, $"StageIndicators/Marker{i}").gameObject.activeSelf));
            Host.Tap("Next");
            Assert.Equal(ScreenType.NextMatch, OpenScreen);
        }

        [Fact]
        public void TheFinalShowsItsTitleAndAWonFinalEndsInVictory()
        {
            StartCup();
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Host.Tap("Next");
            // After the group, three play-off wins take the user through the stages of 16, 8 and 4
            // teams, so the next stage shown is the final.
            for (var i = 0; i < 3; i++) PlayUserMatch(true);

            Host.Tap("Next");
            Assert.Equal("FINAL", TextAt(ScreenType.PlayOff, "Stage"));
            // The next-match screen is opened directly to check the final's own title and cup
            // icon.
            Scene.UIController.ShowScreen(ScreenType.NextMatch);
            Assert.True(Find(ScreenType.NextMatch, "CupIcon").gameObject.activeSelf);
            Assert.True(Find(ScreenType.NextMatch, "FinalTitle").gameObject.activeSelf);
            Assert.False(Find(ScreenType.NextMatch, "Title").gameObject.activeSelf);

            PlayUserMatch(true);

            Assert.Equal(ScreenType.Victory, OpenScreen);
            // A won final is stored as a gold result for the World Cup.
            Assert.Equal(TournamentResult.Gold, TournamentsStorage.Instance.GetCupFeature(Tournament.WorldCup).LasTournamentResult);
            Host.Tap("Continue");
            Assert.Equal(ScreenType.Start, OpenScreen);
            Assert.True(Find(ScreenType.Start, "Start").gameObject.activeSelf);

            // The next cup's bracket keeps no finalist of this one.
            Host.Tap("Start");
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Host.Tap("Next");
            // Stage4 holds the final and Stage3 the semi-finals; after only the group stage of the
            // new cup both are still empty, with no name and no sprite.
            Assert.Equal("", TextAt(ScreenType.PlayOff, "Page1_8/Stage4Match1/Home"));
            Assert.Null(Find(ScreenType.PlayOff, "Page1_8/Stage3Match1/HomeIcon").GetComponent<Image>().sprite);
        }

        [Fact]
        public void PlayOffBackReturnsToTheStartScreen()
        {
            StartCup();
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Host.Tap("Next");

            // Back on the bracket leaves the cup for the start screen.
            Host.Tap("Back");

            Assert.Equal(ScreenType.Start, OpenScreen);
        }
    }
}
