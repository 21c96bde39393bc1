/*
 * Drives the game through the Host from the GameTest base: Wait advances time for the given
 * seconds and returns what was shown, Tap presses a named control, and Run sends commands such as
 * turning the network off. Each test sets its condition (network, Application.version or a
 * PlayerPrefs key) before its first Wait. The assertions then check OpenScreen and the screen
 * objects in Scene.
 */
using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start: loading, the no-internet and update paths, the season's end, and the
    /// screens opening and closing.
    /// </summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void StartLoadsTheDataAndReachesTheStartScreen()
        {
            // Both loading statuses must appear within this half second.
            var shown = Host.Wait(0.5f);

            Assert.Contains("Status: loaddatabase", shown);
            Assert.Contains("Status: datasynchronization", shown);
            Assert.Equal(ScreenType.Start, OpenScreen);
            Assert.False(Scene.UIController.StartLoadingIsActive);
            Assert.Equal(64, Scene.UIController.GetData.TeamsList.Count);
            Assert.Equal("BRAZIL", Text(ScreenType.Start, "TeamName"));
            Assert.True(Scene.Screens[ScreenType.QuickLoadingScreen].transform.Find("Title").gameObject.activeSelf);
        }

        [Fact]
        public void WithoutNetworkTheNoInternetScreenOpensAndRefreshGoesOnOnceItIsBack()
        {
            Host.Run("network off");
            Host.Wait(0.5f);
            Assert.Equal(ScreenType.NoInternetScreen, OpenScreen);

            // Refresh while the network is still off leaves the no-internet screen open.
            Host.Tap("Refresh");
            Host.Wait(0.5f);
            Assert.Equal(ScreenType.NoInternetScreen, OpenScreen);

            Host.Run("network on");
            Host.Tap("Refresh");
            Host.Wait(0.5f);
            Assert.Equal(ScreenType.Start, OpenScreen);
        }

        [Fact]
        public void AnAppBelowTheLowestVersionOpensTheUpdateScreen()
        {
            // Set before the first Wait, this version makes the update screen the one that opens.
            Application.version = "0.9";

            Host.Wait(0.5f);

            Assert.Equal(ScreenType.CriticalUpdateScreen, OpenScreen);
        }

        [Fact]
        public void SeasonCompletedOpensOnceAfterASeasonEnded()
        {
            PlayerPrefs.SetInt("SEEN_FINISHED_SEASONS", 1);

            Host.Wait(0.5f);

            Assert.Equal(ScreenType.SeasonCompletedScreen, OpenScreen);
            Assert.Equal("SUMMER CUP", Text(ScreenType.SeasonCompletedScreen, "SeasonName"));
            Scene.UIController.CloseScreen();
            Assert.Equal(ScreenType.Start, OpenScreen);

            // Builds a new Host over a freshly built scene, then runs StartGame from the base
            // class.
            Host = new Example.Host(Example.SceneBuilder.Build());
            StartGame();
        }

        [Fact]
        public void ScreensOpenInPlaceOfEachOtherAndCloseBackToTheOneBefore()
        {
            StartGame();

            // Opening Options deactivates the start screen instead of leaving it visible
            // underneath.
            Host.Tap("Options");
            Assert.False(Scene.Screens[ScreenType.Start].activeSelf);
            Host.Tap("HallOfFame");
            Assert.Equal(ScreenType.HallOfFameScreen, OpenScreen);

            // Back goes one step, to Options and not to Start, and a further CloseScreen reaches
            // Start.
            Host.Tap("Back");
            Assert.Equal(ScreenType.Options, OpenScreen);
            Assert.True(Scene.Screens[ScreenType.Options].activeSelf);
            Assert.False(Scene.Screens[ScreenType.HallOfFameScreen].activeSelf);
            Scene.UIController.CloseScreen();
            Assert.Equal(ScreenType.Start, OpenScreen);
        }
    }
}
