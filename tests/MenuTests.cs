/*
 * Checks the menus against the shipped data by reading texts, sprite names and active flags of
 * named objects in the built screens. Some tests change saves, data or private fields before or
 * after StartGame and then show a screen again. Others build a new host on the same saves folder
 * to check what a later run keeps.
 */
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start screen, team selection, options and the season's end, on the shipped data.
    /// </summary>
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Each path is looked up under the given screen's own transform.
        /// </summary>
        private Transform Find(ScreenType screen, string path) => Scene.Screens[screen].transform.Find(path);

        private bool Active(ScreenType screen, string name) =>
            Scene.Screens[screen].transform.Find(name).gameObject.activeInHierarchy;

        /// <summary>
        /// These are the Country texts of the first four ticker rows.
        /// </summary>
        private string[] TickerCountries() =>
            Enumerable.Range(0, 4).Select(i => Find(ScreenType.Start, $"TickerRow{i}/Country").GetComponent<Text>().text).ToArray();

        [Fact]
        public void StartScreenShowsTheTeamTableTickerAndSeason()
        {
            StartGame();

            Assert.Equal("1", Text(ScreenType.Start, "TeamNumber"));
            Assert.Equal("48", Text(ScreenType.Start, "TeamsTotal"));
            // The user's team is first of 48 with a rating of 1250.
            Assert.Equal("1250", Text(ScreenType.Start, "Rating"));
            var table = Scene.Screens[ScreenType.Start].transform.Find("RatingTable");
            Assert.Equal(4, table.childCount);
            // The table's second row is Germany, with an unchanged arrow.
            Assert.Equal("GERMANY", table.GetChild(1).Find("Name").GetComponent<Text>().text);
            Assert.Equal("Same", table.GetChild(1).Find("Movement").GetComponent<Image>().sprite.name);
            Assert.Equal("AUTUMN CUP", Text(ScreenType.Start, "SeasonName"));
            // The twelve days match the shipped season end time.
            Assert.Equal("12 DAYS LEFT", Text(ScreenType.Start, "DaysLeft"));
            Assert.Equal("NormalSeason", Scene.Screens[ScreenType.Start].transform.Find("SeasonBackground").GetComponent<Image>().sprite.name);
            Assert.Equal("BRAZIL", Text(ScreenType.Start, "Country"));
            Assert.False(Active(ScreenType.Start, "Continue"));
            // The start model's second material shows the user's team texture, named "0".
            Assert.Equal("0", Scene.Root.transform.Find("World/StartPlayerModel").GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture.name);

            Host.Wait(4);

            // After four seconds the ticker has moved on to these four countries.
            Assert.Equal(new[] {"ARGENTINA", "FRANCE", "SPAIN", "ENGLAND"}, TickerCountries());
        }

        [Fact]
        public void TheTickerGoesOnOneCountryAStepHoweverOftenTheStartScreenIsShown()
        {
            StartGame();
            // Options returns through ShowScreen, All teams through CloseScreen.
            foreach (var screen in new[] {"Options", "AllTeams"})
            {
                // Each visit leaves the start screen and returns to it by one of the two routes.
                Host.Tap(screen);
                Host.Tap("Back");
            }

            Host.Wait(2.1f);

            // With less waiting, the rows are one country behind the four-second case, so showing
            // the screen again has not added steps.
            Assert.Equal(new[] {"GERMANY", "ARGENTINA", "FRANCE", "SPAIN"}, TickerCountries());
        }

        [Fact]
        public void RatingArrowsShowMovesSinceTheLastSavedOrder()
        {
            // Saving the order 0, 2, 1, 3 means teams 1 and 2 have swapped places since then.
            var teams = SavedOrder(0, 2, 1, 3);
            DataManagingUtility<TeamsRankings[]>.SaveDataWithBinarryFormatter(teams, "LastRating.binary");

            StartGame();

            var table = Scene.Screens[ScreenType.Start].transform.Find("RatingTable");
            string Movement(int row) => table.GetChild(row).Find("Movement").GetComponent<Image>().sprite.name;
            // This expects the rows to hold teams 0 to 3 in order: team 1 moved up, team 2 moved
            // down and the two ends kept their places.
            Assert.Equal(new[] {"Same", "Up", "Down", "Same"}, Enumerable.Range(0, 4).Select(Movement));
        }

        /// <summary>
        /// Names are indexed by team id, so each entry matches the team it stands for.
        /// </summary>
        private static TeamsRankings[] SavedOrder(params int[] ids) =>
            ids.Select(v => new TeamsRankings {TeamId = v, Name = new[] {"Brazil", "Germany", "Argentina", "France"}[v]}).ToArray();

        [Fact]
        public void PickerWrapsOverTheFortyEightTeamsAndKeepsTheChoice()
        {
            StartGame();

            Host.Tap("Left");
            // Left from the first team wraps to the 48th.
            Assert.Equal("SLOVAKIA", Text(ScreenType.Start, "TeamName"));
            Assert.Equal("48", Text(ScreenType.Start, "TeamNumber"));
            Host.Tap("Right");
            Host.Tap("Right");
            // Two Rights go from the 48th team to the first and then to the second, which is
            // Germany, team id 1.
            Assert.Equal("GERMANY", Text(ScreenType.Start, "TeamName"));

            Host = new Host(SceneBuilder.Build());
            StartGame();
            // The new host shows the same choice, so the picker's selection is kept across runs.
            Assert.Equal("GERMANY", Text(ScreenType.Start, "TeamName"));
            Host.Tap("Start");
            Assert.Equal(1, Cup.UserTeam.TeamId);
        }

        [Fact]
        public void ContinueAndNewGameShowOnlyWhileACupIsSaved()
        {
            StartCup();
            Scene.UIController.ShowScreen(ScreenType.Start);

            Assert.True(Active(ScreenType.Start, "Continue"));
            // While a cup is saved, Continue replaces Start and the user's team name is shown.
            Assert.False(Active(ScreenType.Start, "Start"));
            Assert.Equal("BRAZIL", Text(ScreenType.Start, "YourTeamName"));
            Host.Tap("Options");
            Assert.True(Scene.Screens[ScreenType.Options].transform.Find("NewGame").GetComponent<Button>().interactable);
            Host.Tap("NewGame");
            Assert.Equal(ScreenType.NewGameWarningScreen, OpenScreen);
            Host.Tap("Back");
            // Backing out of the new-game warning keeps the cup running.
            Assert.Equal(1, Cup.CupMarker);
        }

        [Fact]
        public void ConfirmingANewGameDeletesTheSavedCupAndOffersStart()
        {
            StartCup();
            Scene.UIController.ShowScreen(ScreenType.Start);
            Host.Tap("NewGame");

            // Confirming deletes the save and returns to the start screen, which then offers Start
            // again.
            Host.Tap("Confirm");

            Assert.Equal(ScreenType.Start, OpenScreen);
            Assert.True(Active(ScreenType.Start, "Start"));
            Assert.False(Active(ScreenType.Start, "Continue"));
            Assert.False(Active(ScreenType.Start, "YourTeamName"));
            Assert.False(DataManagingUtility<CupData>.DataExists("/Cup_save.binary"));
        }

        [Fact]
        public void AutoWorkStartsTheCupWithoutLeavingTheStartScreen()
        {
            // The private flag is set before the first start screen is shown.
            SceneParts.Set(Scene.UIController, "_isAutoWork", true);
            StartGame();
            // The first team drops in the rating, so the picker's first place goes to the next one.
            Scene.UIController.GetData.TeamsList[0].Ranking = 0;
            Scene.UIController.ShowScreen(ScreenType.Start);
            var shown = Text(ScreenType.Start, "TeamName");

            Host.Tap("Start");

            Assert.Equal(ScreenType.Start, OpenScreen);
            // The cup starts with the team the picker showed, and the start screen stays open.
            Assert.Equal(shown, Cup.UserTeam.Name);
            Assert.Equal(Scene.UIController.GetData.TeamsList[0].TeamId, Cup.UserTeam.TeamId);
            // Starting a cup raises the participation count from 0 to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("TOURNAMENT_PARTICIPATIONS"));
        }

        [Fact]
        public void TeamSelectionSnapsToTheDraggedTeamAndStartsTheCupWithIt()
        {
            StartGame();
            Host.Tap("AllTeams");
            Assert.False(Active(ScreenType.TeamSelection, "Select"));

            // A drag of -660 snaps onto the fourth entry of the list, France; Select stays hidden
            // until a snap happens.
            Host.Drag("TeamsScroll", -660);

            Assert.True(Active(ScreenType.TeamSelection, "Select"));
            Host.Tap("Select");
            // Select marks the snapped entry and opens the group stage with that team.
            Assert.True(Find(ScreenType.TeamSelection, "TeamsScroll/Content").GetChild(3).Find("Selected").gameObject.activeSelf);
            Assert.Equal(ScreenType.GroupStage, OpenScreen);
            Assert.Equal("France", Cup.UserTeam.Name);
            Assert.Equal(7, PlayerPrefs.GetInt("CURRENT_CUP_TOURNAMENT"));
        }

        [Fact]
        public void TeamSelectionKeepsTheSnapInsideTheList()
        {
            StartGame();
            Host.Tap("AllTeams");

            // A drag far past the end snaps to the last team, Slovakia, instead of running outside
            // the list.
            Host.Drag("TeamsScroll", -20000);
            Host.Tap("Select");

            Assert.Equal("Slovakia", Cup.UserTeam.Name);
        }

        [Fact]
        public void OptionsShowTheUserAndTheirSoundAndPurchaseButtons()
        {
            StartGame();
            Host.Tap("Options");

            // The options screen shows the stored player's name and country.
            Assert.Equal("player4821", Text(ScreenType.Options, "Name"));
            Assert.Equal("France", Text(ScreenType.Options, "Country"));
            Assert.Equal("SoundOn", Scene.Screens[ScreenType.Options].transform.Find("Sound/SoundIcon").GetComponent<Image>().sprite.name);
            Assert.False(Scene.Screens[ScreenType.Options].transform.Find("NewGame").GetComponent<Button>().interactable);

            Host.Tap("Sound");
            // The sound tap stores 1 and swaps the icon to SoundOff.
            Assert.Equal(1, PlayerPrefs.GetInt("SOUND_STATE"));
            Assert.Equal("SoundOff", Scene.Screens[ScreenType.Options].transform.Find("Sound/SoundIcon").GetComponent<Image>().sprite.name);
            Host.Tap("NoAds");
            Host.Tap("Restore");
            // Neither purchase button writes the no-ads key in this run.
            Assert.False(PlayerPrefs.HasKey("no_ads"));

            Host = new Host(SceneBuilder.Build());
            StartGame();
            // A player who has chosen no country yet.
            Scene.UIController.GetData.PlayerInformation.CountryId = -1;
            Host.Tap("Options");
            // After the rebuild the sound stays off, read back from the stored state.
            Assert.Equal("SoundOff", Scene.Screens[ScreenType.Options].transform.Find("Sound/SoundIcon").GetComponent<Image>().sprite.name);
            // With no country chosen, the country text is empty.
            Assert.Equal("", Text(ScreenType.Options, "Country"));
            Assert.Equal("AUTUMN CUP", Text(ScreenType.Options, "SeasonName"));
        }

        [Fact]
        public void SeasonCompletedListsTheLastSeasonsFinalistsInPositionOrder()
        {
            StartGame();

            Scene.UIController.ShowScreen(ScreenType.SeasonCompletedScreen);

            var teams = Scene.Screens[ScreenType.SeasonCompletedScreen].transform.Find("Teams");
            var players = Scene.Screens[ScreenType.SeasonCompletedScreen].transform.Find("Players");
            string Row(Transform view, int row, string field) => view.Find($"Row{row}/{field}").GetComponent<Text>().text;
            Assert.Equal("06-01", teams.Find("StartDate").GetComponent<Text>().text);
            Assert.Equal("08-31", teams.Find("EndDate").GetComponent<Text>().text);
            // Team finalists are listed by position, whatever order the data holds them in.
            Assert.Equal(new[] {"SPAIN", "GERMANY", "FRANCE"}, Enumerable.Range(1, 3).Select(i => Row(teams, i, "Name")));
            Assert.Equal(new[] {"KAISER", "COQ", "LION"}, Enumerable.Range(1, 3).Select(i => Row(players, i, "Name")));
            Assert.Equal("1", Row(players, 1, "Position"));
            // The first row's name is drawn in gold, (1, 0.84, 0).
            Assert.Equal(new Color(1, 0.84f, 0), teams.Find("Row1/Name").GetComponent<Text>().color);
        }

        [Fact]
        public void TooFewFinalistsLeaveTheRowsUnfilled()
        {
            StartGame();
            // This removes one team finalist from the entry keyed 2.
            Scene.UIController.GetData.SeasonTeamsFinalists[2].RemoveAt(0);

            Scene.UIController.ShowScreen(ScreenType.SeasonCompletedScreen);

            var teams = Scene.Screens[ScreenType.SeasonCompletedScreen].transform.Find("Teams");
            // With too few team finalists no team row is filled, while the player rows still are.
            Assert.Equal("", teams.Find("Row1/Name").GetComponent<Text>().text);
            Assert.Equal("KAISER", Scene.Screens[ScreenType.SeasonCompletedScreen].transform.Find("Players/Row1/Name").GetComponent<Text>().text);
        }

        [Fact]
        public void AnEmptyCountryListLeavesTheTickerEmpty()
        {
            // The handler is added before StartGame, so the country list is cleared right after
            // the database load and before the ticker is filled.
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += v =>
            {
                if (v == ServerDataUpdateStatus.LoadDataBase) Scene.UIController.GetData.CountrysRankings.Clear();
            };

            StartGame();
            Host.Wait(3);

            // With no countries, even the first ticker row stays hidden.
            Assert.False(Active(ScreenType.Start, "TickerRow0"));
        }

        [Fact]
        public void ATeamIdNotInTheDataCannotBeTheUsersTeam()
        {
            StartGame();
            Cup.InitializeCompetition(Scene.UIController.GetCupFeatures(Tournament.WorldCup));

            // Id 999 is not in the data, so selecting it throws instead of starting a cup.
            Assert.Throws<System.InvalidOperationException>(() => Cup.SelectUserTeam(999));
        }
    }
}
