using System;
using System.IO;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets its own saves folder and the game's scene as the host builds it.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        protected Host Host;
        private readonly System.Collections.Generic.List<string> _exceptions = new System.Collections.Generic.List<string>();

        protected GameTest()
        {
            Application.persistentDataPath = DataPath;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.version = "1.0";
            Application.logMessageReceived += OnLogMessageReceived;
            Host = new Host(SceneBuilder.Build());
        }

        protected Scene Scene => Host.Scene;
        protected Cup Cup => Cup.Instance;
        protected ScreenType OpenScreen => Scene.UIController.OpenScreenType;

        /// <summary>
        /// Runs the start until the start screen.
        /// </summary>
        protected void StartGame()
        {
            Host.Wait(0.5f);
            Assert.Equal(ScreenType.Start, OpenScreen);
        }

        /// <summary>
        /// The start screen's Start with the team the picker shows first.
        /// </summary>
        protected void StartCup()
        {
            StartGame();
            Host.Tap("Start");
            Assert.Equal(ScreenType.GroupStage, OpenScreen);
        }

        protected string Text(ScreenType screen, string name) =>
            Scene.Screens[screen].GetComponentsInChildren<UnityEngine.UI.Text>().First(v => v.name == name).text;

        /// <summary>
        /// Stores the user's result from the user's side and applies it as the start screen's
        /// Continue does.
        /// </summary>
        protected void PlayUserMatch(bool userWins, int userScore = 2, int aiScore = 1)
        {
            var match = Cup.CurrentUserMatch;
            var userIsHome = match.HomeTeam == Cup.UserTeam;
            var winnerScore = Math.Max(userScore, aiScore);
            var loserScore = Math.Min(userScore, aiScore);
            var homeWins = userWins == userIsHome;
            Cup.SaveCurrentMatchResult(homeWins ? MatchResult.Won : MatchResult.Lose,
                homeWins ? winnerScore : loserScore, homeWins ? loserScore : winnerScore);
            Scene.UIController.ShowScreen(ScreenType.Start);
            Host.Tap("Continue");
        }

        private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) _exceptions.Add(condition + "\n" + stackTrace);
        }

        /// <summary>
        /// The engine logs what a script throws, as Unity does; here that fails the test.
        /// </summary>
        public void Dispose()
        {
            Application.logMessageReceived -= OnLogMessageReceived;
            Assert.Empty(_exceptions);
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
