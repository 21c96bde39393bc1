/*
 * Plays kick-by-kick matches through the HUD, with every goal decided in advance. The handlers on
 * MatchLogic's turn events write the ball's private _goalChance as 1 or 0 before each kick. The
 * value comes from a per-side delegate indexed by how many kicks that side has taken. PlayMatch
 * swipes until the HUD closes, and the tests then read the stored result, the shot sprites and the
 * views that follow. The static event handlers are removed in Dispose so they do not reach later
 * tests.
 */
using System;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Matches of kicks, from Play to the result back in the cup. The ball's goal chance is set
    /// for each side's kicks, so the score is known.
    /// </summary>
    public class MatchTests : GameTest, IDisposable
    {
        /// <summary>
        /// By default the user scores every kick and the AI misses every kick, so a full match ends
        /// 5-0 to the user.
        /// </summary>
        private Func<int, bool> _userScores = _ => true;
        private Func<int, bool> _aiScores = _ => false;
        /// <summary>
        /// Each counter is passed to its delegate before it is incremented, so index 0 is that
        /// side's first kick.
        /// </summary>
        private int _userKicks;
        private int _aiKicks;

        public MatchTests()
        {
            MatchLogic.OnUserTurn += OnUserTurn;
            MatchLogic.OnAITurn += OnAITurn;
        }

        private Ball Ball => Scene.Root.GetComponentsInChildren<Ball>().Single();

        /// <summary>
        /// SceneParts.Set writes the field by name, and a chance of 1 or 0 fixes whether the kick
        /// goes in.
        /// </summary>
        private void OnUserTurn() => SceneParts.Set(Ball, "_goalChance", _userScores(_userKicks++) ? 1f : 0f);

        private void OnAITurn(float delay) => SceneParts.Set(Ball, "_goalChance", _aiScores(_aiKicks++) ? 1f : 0f);

        private string Shot(string side, int slot) =>
            Scene.Screens[ScreenType.HUDScreen].transform.Find($"{side}Shot{slot}").GetComponent<Image>().sprite.name;

        /// <summary>
        /// Swipes up on each of the user's turns until the match has ended.
        /// </summary>
        private void PlayMatch()
        {
            // The loop takes at most 20 turns and stops once the HUD is no longer open. Swipes
            // rotate through up, left and right, with 7 seconds of waiting after each turn.
            for (var i = 0; i < 20 && OpenScreen == ScreenType.HUDScreen; i++)
            {
                Host.Swipe(i % 3 == 0 ? "up" : i % 3 == 1 ? "left" : "right");
                Host.Wait(7);
            }
        }

        /// <summary>
        /// From a new cup through Next and Play to the end of the first round of kicks.
        /// </summary>
        private void StartMatchAndKickOnce()
        {
            StartCup();
            // From the group stage, Next and Play open the HUD for the current user match.
            Host.Tap("Next");
            Host.Tap("Play");
            Host.Swipe("up");
            Host.Wait(7);
        }

        private MatchResult StoredResult => (MatchResult) PlayerPrefs.GetInt(CupParameters.LastMatchResultSaveKey);

        [Fact]
        public void AWonMatchIsStoredFromTheHomeSideAndContinueShowsItInTheTable()
        {
            StartCup();
            Host.Tap("Next");
            Host.Tap("Play");
            Assert.Equal(ScreenType.HUDScreen, OpenScreen);
            var userIsHome = Cup.CurrentUserMatch.HomeTeam == Cup.UserTeam;
            var goals = Cup.Statistics.Goals;

            PlayMatch();

            Assert.Equal(ScreenType.Start, OpenScreen);
            // Five kicks a side with no draw means the match ended after the regular round.
            Assert.Equal(5, _userKicks);
            Assert.Equal(5, _aiKicks);
            // The result is stored from the home side, so a 5-0 user win is Won only when the user
            // is at home; otherwise it is Lose with a home score of 0.
            Assert.Equal(userIsHome ? MatchResult.Won : MatchResult.Lose, StoredResult);
            Assert.Equal(userIsHome ? 5 : 0, PlayerPrefs.GetInt(CupParameters.LastMatchHomeScoreSaveKey));
            // The statistics count the user's five goals.
            Assert.Equal(goals + 5, Cup.Statistics.Goals);
            Host.Tap("Continue");
            Assert.Equal("BRAZIL", Text(ScreenType.GroupStage, "Name"));
            // After Continue, the group table shows the user's team, Brazil, with the 3 points of
            // a win.
            Assert.Equal("3", Text(ScreenType.GroupStage, "Points"));
        }

        [Fact]
        public void TheUserAsGuestWinningIsStoredAsAHomeLoss()
        {
            StartCup();
            var match = Cup.UserGroupMatches.First(v => v.GuestTeam == Cup.UserTeam);
            Scene.UIController.ShowScreen(ScreenType.HUDScreen);
            // Starting the HUD directly lets the test pick a match in which the user is the guest.
            MatchLogic.Instance.StartMatch(match);

            PlayMatch();

            Assert.Equal(MatchResult.Lose, StoredResult);
            Assert.Equal(0, PlayerPrefs.GetInt(CupParameters.LastMatchHomeScoreSaveKey));
            // The user's 5-0 win as guest is stored as a home loss of 0-5.
            Assert.Equal(5, PlayerPrefs.GetInt(CupParameters.LastMatchGuestScoreSaveKey));
        }

        [Fact]
        public void AGroupMatchCanEndDrawnAfterFiveKicksASide()
        {
            // With both sides scoring every kick, five kicks each give 5-5, which a group match
            // keeps as a draw.
            _aiScores = _ => true;
            StartMatchAndKickOnce();
            Assert.Equal("ShotInGoal", Shot("User", 1));
            Assert.Equal("ShotInGoal", Shot("AI", 1));
            // After one round each side's first slot shows a goal, and the user's second slot is
            // still empty.
            Assert.Equal("ShotAbsent", Shot("User", 2));

            PlayMatch();

            Assert.Equal(5, _aiKicks);
            Assert.Equal(MatchResult.Draw, StoredResult);
            Assert.Equal(ScreenType.Start, OpenScreen);
        }

        [Fact]
        public void APlayOffDrawGoesOnToSuddenDeath()
        {
            // The AI scores its first five kicks, indices 0 to 4, and misses its sixth. The user
            // scores every kick, so the first five each end 5-5 and the sixth kick decides the
            // match 6-5.
            _aiScores = kick => kick < 5;
            StartCup();
            for (var i = 0; i < 3; i++) PlayUserMatch(true);
            Host.Tap("Next");
            Host.Tap("Next");
            Host.Tap("Play");

            PlayMatch();

            Assert.Equal(6, _userKicks);
            Assert.Equal(6, _aiKicks);
            Assert.Equal(6, MatchLogic.Instance.CountGoalMe);
            Assert.Equal(5, MatchLogic.Instance.CountGoalAi);
            // The AI's first slot shows a miss although its first kick scored.
            Assert.Equal("ShotMissed", Shot("AI", 1));
            Assert.Equal(Cup.CurrentUserMatch.HomeTeam == Cup.UserTeam ? MatchResult.Won : MatchResult.Lose, StoredResult);
        }

        [Fact]
        public void ALostMatchShowsTheRestartViewWhoseCloseGoesOnToTheStartScreen()
        {
            _userScores = _ => false;
            _aiScores = _ => true;
            StartMatchAndKickOnce();
            Host.Tap("Pause");
            // After one round in which the user misses and the AI scores, the pause screen shows 1
            // on the AI's side, which is the guest side when the user is at home.
            Assert.Equal("1", Text(ScreenType.PauseScreen, Cup.CurrentUserMatch.HomeTeam == Cup.UserTeam ? "GuestScore" : "HomeScore"));
            Host.Tap("Resume");

            PlayMatch();

            // A lost match opens one overlay, the restart view, instead of returning straight to
            // the start screen.
            var restart = Scene.Overlays.Single();
            Assert.True(restart.activeSelf);
            Assert.Equal("5", restart.transform.Find("Match/GuestScore").GetComponent<Text>().text);
            Host.Tap("Close");
            Assert.Equal(ScreenType.Start, OpenScreen);
        }

        [Fact]
        public void OnTheUsersTurnTheKickerStandsBesideTheBallAndFacesIt()
        {
            StartCup();
            var kicker = Scene.Kicker.transform;
            var ball = new Vector3(0, 0, 10);
            // The ball sits at (0, 0, 10) and the kicker's start is (-1.1, 0, 5.568), about 4.57
            // away from it.
            var start = new Vector3(-1.1f, 0, 5.568f);

            Host.Tap("Next");
            Host.Tap("Play");

            var offset = kicker.position - ball;
            Assert.Equal(0, kicker.position.y, 3);
            // On the user's turn the kicker stays on the circle of that radius around the ball, on
            // the ground.
            Assert.Equal((start - ball).magnitude, offset.magnitude, 3);
            // This is the difference between the kicker's and the start's bearings from the ball,
            // measured in the x-z plane.
            var angle = MathF.Atan2(offset.x, offset.z) - MathF.Atan2(start.x - ball.x, start.z - ball.z);
            Assert.Equal(13.3f, angle * Mathf.Rad2Deg, 1);
            var facing = kicker.rotation * Vector3.forward;
            // A dot product above 0.99 means the kicker faces within about 8 degrees of the ball.
            Assert.True(Vector3.Dot(facing.normalized, (ball - kicker.position).normalized) > 0.99f);
            // The spline the kicker walks shares the kicker's rotation, so the run-up follows the
            // way the kicker faces.
            Assert.Equal(kicker.rotation.y, Scene.KickerSplineWalker.Spline.transform.rotation.y, 4);

            Host.Swipe("up");
            Host.Wait(2.5f);

            Assert.True(kicker.GetComponent<Animator>().GetBool("KickStateMachine"));
            Assert.Equal(0, (Scene.KickerSplineWalker.Spline.GetPoint(1) - kicker.position).magnitude, 3);
            // After the swipe the kicker has reached the spline's end and is in the kick state.
            // The spline's start lies 3 units back from there.
            Assert.Equal(3, (Scene.KickerSplineWalker.Spline.GetPoint(0) - kicker.position).magnitude, 1);
        }

        /// <summary>
        /// MatchTests lists IDisposable again, so this method, and not the base one, is called
        /// through the interface. It therefore calls base.Dispose itself after removing the
        /// handlers.
        /// </summary>
        public new void Dispose()
        {
            MatchLogic.OnUserTurn -= OnUserTurn;
            MatchLogic.OnAITurn -= OnAITurn;
            base.Dispose();
        }
    }
}
