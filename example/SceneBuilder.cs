/*
 * Builds the whole game scene in code and returns a Scene that gives the host and the tests
 * handles to its root, UI controller, screens, overlay and kicker. Build first makes an inactive
 * root and adds the game's controllers to it. It then makes one inactive panel per ScreenType
 * under the canvas, wiring each screen component's serialized fields and its buttons' click
 * handlers through the SceneParts helpers. Many screen components are added bare so their methods
 * can be bound to buttons, and their fields are filled later with Set. The screen list goes to
 * UIController and the root is switched on only after every panel exists, while the private
 * helpers build the repeated view groups such as match views, rating rows and player models.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.Pawn.Appearance;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage;
using Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.HUDScreen;
using Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch;
using Assets.Content.Scripts.Core.UI.Screens.NeedUpdate;
using Assets.Content.Scripts.Core.UI.Screens.NewGameWarning;
using Assets.Content.Scripts.Core.UI.Screens.NoInternet;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.QuickLoading;
using Assets.Content.Scripts.Core.UI.Screens.Quit;
using Assets.Content.Scripts.Core.UI.Screens.RestartMatch;
using Assets.Content.Scripts.Core.UI.Screens.SeasonCompletedScreen;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneParts;

namespace Example
{
    /// <summary>
    /// The built scene and the objects the host and the tests reach into.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Top object of the scene; Build keeps it inactive until everything under it is wired, and
        /// Host searches under it for the buttons and scroll views it presses or drags.
        /// </summary>
        public GameObject Root;
        public UIController UIController;
        /// <summary>
        /// One panel per ScreenType, filled by the Screen helper in Build; the restart view is not
        /// in it, so Show reaches that view only through Overlays.
        /// </summary>
        public Dictionary<ScreenType, GameObject> Screens = new Dictionary<ScreenType, GameObject>();
        /// <summary>
        /// Views that are not screens but can stand over the open one; Build sets it to the restart
        /// view alone, and Show lists each active one under its own name.
        /// </summary>
        public GameObject[] Overlays;
        public PawnController Kicker;
        public SplineWalker KickerSplineWalker;

        /// <summary>
        /// Null when the controller's open type has no panel here, which Show then skips through
        /// its null filter.
        /// </summary>
        public GameObject OpenScreen =>
            Screens.TryGetValue(UIController.OpenScreenType, out var screen) ? screen : null;
    }

    /// <summary>
    /// Builds the game's scene in code, under an inactive root that is switched on at the end, as
    /// Unity loads a scene: every object has its serialized fields before its Awake runs.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Material names for the body renderer, in order; Pawn passes the same three names to
        /// PawnAppearance as its skin, kit and boots names, so the two must change together.
        /// </summary>
        private static readonly string[] SkinMaterials = {"Skin", "Kit", "Boots"};
        // Gold, silver and bronze for the first three rows of a rating.
        private static readonly Color[] PodiumColors = {new Color(1, 0.84f, 0), new Color(0.75f, 0.75f, 0.75f), new Color(0.8f, 0.5f, 0.2f)};

        /// <summary>
        /// Every call makes a whole new object tree; each object hangs under the scene's root, and
        /// the root itself has no parent.
        /// </summary>
        public static Scene Build()
        {
            // Called before any object is made, so each build starts from a reset loop.
            EngineLoop.Reset();
            // The root starts inactive, so nothing below it is active in the hierarchy until the
            // SetActive(true) at the end of Build, even objects made with active left true.
            var scene = new Scene {Root = Object("Scene", null, false)};
            var root = scene.Root.transform;
            // Prefabs stays inactive: templates built under it, such as the match view, the rating
            // row and the team element, are only handed to screen fields and never become active
            // themselves.
            var prefabs = Object("Prefabs", root, false).transform;
            var world = Object("World", root).transform;
            var canvas = Object("Canvas", root).transform;

            // The controller is stored on the scene before any screen needs it; ui is a ready
            // name-value pair for the many components whose only set field is _uiController,
            // passed straight as the params array.
            var uiController = scene.UIController = Add<UIController>(Object("UIController", root));
            var ui = new object[] {"_uiController", uiController};
            Add<ApplicationController>(Object("ApplicationController", root), ui);
            Add<EventsHolder>(Object("EventsHolder", root));
            var inputHandler = Add<UIInputHandler>(Object("UIInputHandler", root), ui);
            Add<GameManager>(Object("GameManager", root), ui);
            Add<Cup>(Object("Cup", root));
            // Reporter and ReporterGUI share this one game object.
            var reporter = Object("Reporter", root);
            Add<Reporter>(reporter);
            Add<ReporterGUI>(reporter);

            // Templates under the inactive Prefabs object, passed later to the group stage screen
            // as its match template and to the start screen as its rating row.
            var matchView = MatchView(prefabs, "MatchView");
            var ratingRow = RatingRow(prefabs, "RatingRow");
            var screens = scene.Screens;
            // Makes an inactive panel under the canvas named after the type and records it in
            // screens; the indexer overwrites, so a second call for one type would leave only the
            // last panel registered.
            GameObject Screen(ScreenType type) => screens[type] = Object(type.ToString(), canvas, false);
            // Adds a button of that name on a screen with onClick as its listener; Build uses it
            // for every button wired this way, such as Refresh, Play or Confirm, not only for
            // going back.
            void Back(GameObject screen, string name, UnityEngine.Events.UnityAction onClick) => Button(screen.transform, name, onClick);

            // Loading, no internet, update
            var loading = Screen(ScreenType.QuickLoadingScreen);
            // The title is kept so it can also be listed as the one object hidden while loading.
            var loadingTitle = Text(loading.transform, "Title", "LOADING");
            Add<QuickLoadingScreen>(loading, "_uiController", uiController, "_circleBarIcon", Image(loading.transform, "CircleBar", Placeholder("Ball")),
                "_downloadStatus", Text(loading.transform, "Status"), "_hiddenWhenLoadingGameObjects", new[] {loadingTitle.gameObject});
            var noInternet = Screen(ScreenType.NoInternetScreen);
            Text(noInternet.transform, "Title", "NO INTERNET CONNECTION");
            // The screen component is added inline and its refresh method is bound as the button's
            // listener in the same step.
            Back(noInternet, "Refresh", Add<NoInternetScreen>(noInternet, ui).OnRefreshButtonClicked);
            var needUpdate = Screen(ScreenType.CriticalUpdateScreen);
            Text(needUpdate.transform, "Title", "PLEASE UPDATE THE GAME");
            Add<NeedUpdateScreen>(needUpdate);

            // Start
            var start = Screen(ScreenType.Start);
            // Added with no fields first so its click methods can be bound to the buttons below;
            // Set fills its fields once the views they point to exist, while the root is still
            // inactive.
            var startScreen = Add<StartScreen>(start);
            // Maps each button name to its handler, then ToDictionary makes each button and keeps
            // its game object under the same name, so the state lists below can pick buttons such
            // as Continue or Start.
            var startButtons = new Dictionary<string, UnityEngine.Events.UnityAction>
            {
                {"Left", startScreen.OnLeftTeamSelectionButtonClicked}, {"Right", startScreen.OnRightTeamSelectionButtonClicked},
                {"Start", startScreen.OnStartButtonClicked}, {"Continue", startScreen.OnContinueButtonClicked},
                {"NewGame", startScreen.OnStartNewGameButtonClicked}, {"Options", startScreen.OnOptionsButtonClicked},
                {"Rating", startScreen.OnRatingButtonClicked}, {"HallOfFame", startScreen.OnHallOfFameButtonClicked},
                {"AllTeams", startScreen.OnShowAllTeamsButtonClicked}
            }.ToDictionary(v => v.Key, v => Button(start.transform, v.Key, v.Value).gameObject);
            // A posing player model in the world, not under the canvas; its renderer, animator
            // manager and appearance are read from it for the start screen's fields.
            var startModel = Pawn(world, "StartPlayerModel", PawnRole.Posing);
            // Four ticker rows, TickerRow0 to TickerRow3; each TickerContentView is a plain object
            // whose _root points at its row game object, with an avatar image and country and
            // points texts under it.
            var tickerRows = Enumerable.Range(0, 4).Select(i =>
            {
                var row = Object($"TickerRow{i}", start.transform);
                return New<TickerContentView>("_root", row, "_avatarHolder", Image(row.transform, "Avatar"),
                    "_nameHolder", Text(row.transform, "Country"), "_pointsHolder", Text(row.transform, "Points"));
            }).ToArray();
            // The picked team views use names such as TeamName and TeamIcon, the saved team views
            // YourTeamName and YourTeamIcon, so both sets can sit on one screen without clashing.
            TeamInStartScreenView pickedTeam = TeamInStartScreen(start, ""), yourTeam = TeamInStartScreen(start, "Your");
            // The two state lists split the start buttons: Continue and NewGame go with the saved
            // team's name and icon, Start, Left and Right with the picked team's, and Options,
            // Rating, HallOfFame and AllTeams are in neither. The indicator sprites go in the
            // order Up, Same, Down, and the season view gets zero rating rows.
            Set(startScreen, "_uiController", uiController, "_ratingBarView", RatingBar(start),
                "_ratingIndicator", new[] {Placeholder("Up"), Placeholder("Same"), Placeholder("Down")},
                "_ratingContentHolder", Object("RatingTable", start.transform).transform, "_ratingElementPrefab", ratingRow,
                "_gameExistsStateObjects", new[] {startButtons["Continue"], startButtons["NewGame"], yourTeam.TeamNameHolder.gameObject, yourTeam.TeamIconHolder.gameObject},
                "_gameAbsendStateObjects", new[] {startButtons["Start"], startButtons["Left"], startButtons["Right"], pickedTeam.TeamNameHolder.gameObject, pickedTeam.TeamIconHolder.gameObject},
                "_ratingHighlightColors", PodiumColors,
                "_teamInStartScreen", pickedTeam, "_yourTeamInStartScrean", yourTeam,
                "_playerModelMeshRenderer", startModel.GetComponent<SkinnedMeshRenderer>(),
                "_pawnAnimatorControllerManager", startModel.GetComponent<PawnAnimatorControllerManager>(),
                "_pawnAppearance", startModel.GetComponent<PawnAppearance>(),
                "_seasonInfoView", SeasonInfo(start, "Season", prefabs, 0), "_seasonBackgroundHolder", Image(start.transform, "SeasonBackground"),
                "_normalBackground", Placeholder("NormalSeason"), "_urgentBackground", Placeholder("UrgentSeason"), "_criticalDaysNumber", 3,
                "_ticker", Add<Ticker>(Object("Ticker", start.transform), "_rows", tickerRows));

            // Options
            var options = Screen(ScreenType.Options);
            // Added bare, as with the start screen, so its NewGame method can be bound inside the
            // Set call before the fields are filled.
            var optionsScreen = Add<OptionsScreen>(options);
            // The three buttons are made first because their helper components are added onto
            // these same game objects inside the Set call below.
            var soundButton = Button(options.transform, "Sound");
            var noAdButton = Button(options.transform, "NoAds");
            var restoreButton = Button(options.transform, "Restore");
            // The sound icon is a child of the sound button, and SoundButton, RestoreButton and
            // NoAdButton each get the Button they sit on as _button.
            Set(optionsScreen, "_uiController", uiController, "_seasonInfoView", SeasonInfo(options, "Season", prefabs, 0),
                "_soundButton", Add<SoundButton>(soundButton.gameObject, "_button", soundButton, "_stateKey", "SOUND_STATE",
                    "_icon", Image(soundButton.transform, "SoundIcon"), "_soundOnSprite", Placeholder("SoundOn"), "_soundOffSprite", Placeholder("SoundOff")),
                "_restoreButton", Add<RestoreButton>(restoreButton.gameObject, "_button", restoreButton),
                "_noAdButton", Add<NoAdButton>(noAdButton.gameObject, "_button", noAdButton, "_noAdsItem", new ShopItem {ProductId = "no_ads"}),
                "_startNewGameButton", Button(options.transform, "NewGame", optionsScreen.OnStartNewGameButtonClicked),
                "_userInfoView", New<UserInfoView>("_countryFlagHolder", Image(options.transform, "Flag"),
                    "_countryNameHolder", Text(options.transform, "Country"), "_nameHolder", Text(options.transform, "Name")),
                "_ratingBarView", RatingBar(options));
            // These four buttons are not fields of the options screen, only listeners on its
            // methods.
            Back(options, "ChangeCountry", optionsScreen.OnChangeCountryButtonClicked);
            Back(options, "Rating", optionsScreen.OnRatingButtonClicked);
            Back(options, "HallOfFame", optionsScreen.OnHallOfFameButtonClicked);
            Back(options, "Back", optionsScreen.OnBackToStartScreen);

            // Team selection
            var selection = Screen(ScreenType.TeamSelection);
            // The TeamSelection component sits on the screen itself, while the slider sits on the
            // scroll view, where Host's drag looks for it under the ScrollRect.
            var teamSelection = Add<TeamSelection>(selection, ui);
            var scroll = Object("TeamsScroll", selection.transform);
            var content = Object("Content", scroll.transform);
            ((RectTransform) scroll.transform).sizeDelta = new Vector2(800, 300);
            ((RectTransform) content.transform).sizeDelta = new Vector2(0, 300);
            // Leaves a 20 point horizontal gap between team elements.
            Add<GridLayoutGroup>(content).spacing = new Vector2(20, 0);
            Add<ScrollRect>(scroll).content = (RectTransform) content.transform;
            // Template for one team, 200 by 300 to match the content height, with an icon, a name
            // and a hidden Selected mark.
            var teamElement = Object("TeamElement", prefabs);
            ((RectTransform) teamElement.transform).sizeDelta = new Vector2(200, 300);
            Image(teamElement.transform, "Icon");
            Text(teamElement.transform, "Name");
            Hidden(Image(teamElement.transform, "Selected", Placeholder("Selected")));
            // The slider gets the template, the content and the scroll view's transform; it needs
            // the selection screen too, so it is added after TeamSelection.
            var slider = Add<TeamSelectionSlider>(scroll, "_uiController", uiController, "teamSelectionScreen", teamSelection,
                "teamElement", teamElement, "content", content.transform, "scrollRectTransform", scroll.transform, "lerpSpeed", 10f);
            // The Select button needs the slider's method as its listener, so it is made after the
            // slider and then set into it hidden, as a GameObject.
            Set(slider, "selectButton", Hidden(Button(selection.transform, "Select", slider.OnSelectButtonClick)));
            Back(selection, "Back", teamSelection.Close);

            // Group stage
            var group = Screen(ScreenType.GroupStage);
            var groupScreen = Add<GroupStageScreen>(group);
            var table = Object("GroupTable", group.transform).transform;
            // Four rows, Row1 to Row4, go under GroupTable with the group label and match number;
            // the Next button gets no listener here, the shared match template comes from Prefabs,
            // and the current match view is built on the screen.
            Set(groupScreen, "_uiController", uiController, "_ratingBarView", RatingBar(group),
                "_groupView", New<GroupView>("_teamsInGroup", Enumerable.Range(1, 4).Select(i => TeamInGroup(table, $"Row{i}")).ToArray(),
                    "_groupLabel", Text(table, "Group"), "_currentGroupMatchNumber", Text(table, "MatchNumber")),
                "_groupStageMask", Image(group.transform, "GroupStageOver", Placeholder("GroupStageOver")).gameObject,
                "_startPlayOffButton", Button(group.transform, "Next"), "_matchesContentHolder", Object("Matches", group.transform).transform,
                "_matchViewTemplate", matchView, "_currentMatchView", MatchView(group.transform, "CurrentMatch"));
            Back(group, "Back", groupScreen.Close);

            // Play-off: the first stage on the 1/16 page, the later ones on the 1/8 page
            var playOff = Screen(ScreenType.PlayOff);
            var playOffScreen = Add<PlayOffScreen>(playOff);
            var page16 = Object("Page1_16", playOff.transform);
            var page8 = Object("Page1_8", playOff.transform);
            var indicators = Object("StageIndicators", playOff.transform);
            // Stage views by index: stage 0 gets 8 match views on the 1/16 page, and stages 1 to 3
            // get 4, 2 and 1 on the 1/8 page, named Stage1Match1 to Stage4Match1, 15 views in all.
            var stages = new[] {8, 4, 2, 1}.Select((count, stage) => New<PlayOffStageView>("_playOffStageMatchViews",
                Enumerable.Range(1, count).Select(i => MatchView((stage == 0 ? page16 : page8).transform, $"Stage{stage + 1}Match{i}")).ToArray())).ToArray();
            // Seven marker images share one StageMarker sprite; the two pages and the marker group
            // are handed over as game objects.
            Set(playOffScreen, "_uiController", uiController, "_ratingBarView", RatingBar(playOff),
                "_playOffView", New<PlayOffView>("_currentStageInfo", Text(playOff.transform, "Stage"),
                    "_playOffStageViewList", New<PlayOffStageViewList>("_playOffStageViews", stages)),
                "_stageIndicators", Enumerable.Range(1, 7).Select(i => Image(indicators.transform, $"Marker{i}", Placeholder("StageMarker")).gameObject).ToArray(),
                "view1_8", page8, "StageIndicatorsFor1_8", indicators, "view1_16", page16);
            Back(playOff, "Next", playOffScreen.OnNextMatchButtonClicked);
            Back(playOff, "Back", playOffScreen.OnBackButtonClicked);

            // Next match
            var next = Screen(ScreenType.NextMatch);
            var nextScreen = Add<NextMatchScreen>(next);
            // Two posing models whose renderer, animator manager and appearance become the home
            // and guest fields below.
            var home = Pawn(world, "HomePlayerModel", PawnRole.Posing);
            var guest = Pawn(world, "GuestPlayerModel", PawnRole.Posing);
            // The final title starts as FINAL while the common title starts empty, so Show lists
            // only the final one until something writes into the other.
            Set(nextScreen, "_uiController", uiController, "_currentMatchView", MatchView(next.transform, "Match"),
                "_homePlayerModelRenderer", home.GetComponent<SkinnedMeshRenderer>(), "_guestPlayerModelRenderer", guest.GetComponent<SkinnedMeshRenderer>(),
                "_homePawnAnimatorControllerManager", home.GetComponent<PawnAnimatorControllerManager>(),
                "_guestPawnAnimatorControllerManager", guest.GetComponent<PawnAnimatorControllerManager>(),
                "_homePawnAppearance", home.GetComponent<PawnAppearance>(), "_guestPawnAppearance", guest.GetComponent<PawnAppearance>(),
                "_cupIconHolder", Image(next.transform, "CupIcon", Placeholder("Cup")), "_commonMatchTitle", Text(next.transform, "Title"),
                "_finalMatchTitle", Text(next.transform, "FinalTitle", "FINAL"), "_ratingBarView", RatingBar(next));
            Back(next, "Play", nextScreen.OnPlayMatchButtonClicked);
            Back(next, "Back", nextScreen.Close);

            // The match: HUD, pause, restart view, ball, kicker
            var hud = Screen(ScreenType.HUDScreen);
            var hudScreen = Add<HUDScreen>(hud);
            // One ShotAbsent sprite is both the starting sprite of every shot image and the
            // _shotAbsend field, so each shot starts out shown as absent.
            var absent = Placeholder("ShotAbsent");
            // One image per turn for a side, named like UserShot1 and numbered up to
            // MatchLogic.TurnsPerMatch.
            Image[] Shots(string side) => Enumerable.Range(1, MatchLogic.TurnsPerMatch).Select(i => Image(hud.transform, $"{side}Shot{i}", absent)).ToArray();
            // The two match ball markers start hidden, each with its own icon child.
            var homeBall = Object("MatchBallHome", hud.transform, false);
            var guestBall = Object("MatchBallGuest", hud.transform, false);
            Set(hudScreen, "_uiController", uiController, "_userTeamName", Text(hud.transform, "UserTeam"), "_userTeamIcon", Image(hud.transform, "UserTeamIcon"),
                "_aiTeamName", Text(hud.transform, "AITeam"), "_aiTeamIcon", Image(hud.transform, "AITeamIcon"),
                "_userTeamShots", Shots("User"), "_aiTeamShots", Shots("AI"),
                "_shotInGoal", Placeholder("ShotInGoal"), "_shotMissed", Placeholder("ShotMissed"), "_shotAbsend", absent,
                "_matchBallHome", homeBall, "_matchBallGuest", guestBall, "_matchBallIconHome", Image(homeBall.transform, "MatchBallIcon"),
                "_matchBallIconGuest", Image(guestBall.transform, "MatchBallIcon"), "_animator", Add<Animator>(hud));
            // Pause has no screen method here; the button asks the controller to show the pause
            // screen directly.
            Back(hud, "Pause", () => uiController.ShowScreen(ScreenType.PauseScreen));
            var pause = Screen(ScreenType.PauseScreen);
            Add<PauseScreen>(pause, "_uiController", uiController, "UIMatchView", MatchView(pause.transform, "Match"));
            // Resume calls the controller's CloseScreen, with no pause screen method in between.
            Back(pause, "Resume", uiController.CloseScreen);
            // The restart view is made under the canvas like a screen but not through Screen, so
            // it is not in Screens or in UIController's list; it starts inactive and is reachable
            // only as the overlay.
            var restart = Object("RestartMatch", canvas, false);
            var restartScreen = Add<RestartMatchScreen>(restart, "_currentMatchView", MatchView(restart.transform, "Match"));
            Back(restart, "Close", restartScreen.Close);
            scene.Overlays = new[] {restart};

            // The ball is placed 10 units along z in the world.
            var ball = Add<Ball>(Object("Ball", world));
            ball.transform.position = new Vector3(0, 0, 10);
            // The kicker is a Forward player model; its spline walker and controller are added
            // onto the same object.
            var kicker = Pawn(world, "Kicker", PawnRole.Forward);
            var spline = Object("Spline", Object("SplineHolder", world).transform);
            // Four control points in a straight line along z, from 0 to 3.
            Add<BezierSpline>(spline, "_points", new[] {Vector3.zero, new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 3)});
            scene.KickerSplineWalker = Add<SplineWalker>(kicker, "_spline", spline.GetComponent<BezierSpline>());
            // The controller reuses the animator and appearance Pawn already put on the kicker and
            // the walker just added, which Scene also keeps for tests.
            scene.Kicker = Add<PawnController>(kicker, "_soccerPlayerType", PawnRole.Forward, "_animator", kicker.GetComponent<Animator>(),
                "_pawnAppearance", kicker.GetComponent<PawnAppearance>(), "_splineWalker", scene.KickerSplineWalker);
            // MatchLogic and StrikeController share one object at the root and both get the same
            // ball; MatchLogic also gets the HUD, the restart view and the kicker.
            var matchLogic = Object("MatchLogic", root);
            Add<MatchLogic>(matchLogic, "_uiController", uiController, "_hudScreen", hudScreen, "_restartMatchScreen", restartScreen,
                "_kicker", scene.Kicker, "_ball", ball);
            Add<StrikeController>(matchLogic, "_ball", ball);

            // Season completed and the screens the code opens but has no class for
            var season = Screen(ScreenType.SeasonCompletedScreen);
            // Two season views with three rating rows each, using the same podium colors as the
            // start screen.
            var seasonScreen = Add<SeasonCompletedScreen>(season, "_uiController", uiController,
                "_bestTeamsView", SeasonInfo(season, "Teams", prefabs, 3), "_bestPlayersView", SeasonInfo(season, "Players", prefabs, 3),
                "_ratingHighlightColors", PodiumColors);
            Back(season, "HallOfFame", seasonScreen.OnGoToHallOfFameButtonClicked);
            Back(season, "Options", seasonScreen.OnOptionsButtonClicked);
            Back(season, "Close", seasonScreen.Close);
            // These result panels have no component; each shows its type name in capitals, such as
            // VICTORY, and Continue shows the start screen.
            foreach (var type in new[] {ScreenType.Victory, ScreenType.SecondPlace, ScreenType.Defeat})
            {
                var panel = Screen(type);
                Text(panel.transform, "Title", type.ToString().ToUpper());
                Back(panel, "Continue", () => uiController.ShowScreen(ScreenType.Start));
            }

            var newGameWarning = Screen(ScreenType.NewGameWarningScreen);
            Text(newGameWarning.transform, "Title", "THE SAVED CUP WILL BE LOST");
            var newGameWarningScreen = Add<NewGameWarningScreen>(newGameWarning, ui);
            Back(newGameWarning, "Confirm", newGameWarningScreen.OnConfirmButtonClicked);
            Back(newGameWarning, "Back", newGameWarningScreen.Close);
            // Panels that only show a title and close through the controller.
            foreach (var type in new[] {ScreenType.RatingScreen, ScreenType.HallOfFameScreen, ScreenType.CountrySelectionScreen})
            {
                var panel = Screen(type);
                Text(panel.transform, "Title", type.ToString().ToUpper());
                Back(panel, "Back", uiController.CloseScreen);
            }

            // Must run after every Screen call, since it copies the dictionary as it stands; each
            // entry becomes a ScreenHolder of type and panel.
            Set(uiController, "_screens", screens.Select(v => new UIController.ScreenHolder {Type = v.Key, Screen = v.Value}).ToArray());
            // Switching the root on last makes the whole tree active at once, after every field is
            // set.
            scene.Root.SetActive(true);
            return scene;
        }

        /// <summary>
        /// Builds one match view under parent: team names, icons and scores, a hidden -:- text as
        /// the _unplayedStateObject, hidden masks, and a hidden highlight pair in home, guest
        /// order.
        /// </summary>
        private static MatchView MatchView(Transform parent, string name)
        {
            var view = Object(name, parent).transform;
            return Add<MatchView>(view.gameObject, "_homeTeamName", Text(view, "Home"), "_homeTeamIcon", Image(view, "HomeIcon"),
                "_homeScore", Text(view, "HomeScore"), "_unplayedStateObject", Hidden(Text(view, "Vs", "-:-")),
                "_guestScore", Text(view, "GuestScore"), "_guestTeamIcon", Image(view, "GuestIcon"), "_guestTeamName", Text(view, "Guest"),
                "_homeMask", Hidden(Image(view, "HomeMask", Placeholder("Mask"))), "_guestMask", Hidden(Image(view, "GuestMask", Placeholder("Mask"))),
                "_highlightedBackgrounds", new[] {Hidden(Image(view, "HomeLit", Placeholder("Highlight"))), Hidden(Image(view, "GuestLit", Placeholder("Highlight")))});
        }

        /// <summary>
        /// Deactivates the component's object and returns that object, which suits fields that take
        /// a GameObject.
        /// </summary>
        private static GameObject Hidden(Component component)
        {
            component.gameObject.SetActive(false);
            return component.gameObject;
        }

        /// <summary>
        /// A rating table row; its Highlight child is an empty inactive object, unlike the other
        /// parts, which are texts and images.
        /// </summary>
        private static ElementInRatingView RatingRow(Transform parent, string name)
        {
            var row = Object(name, parent).transform;
            return Add<ElementInRatingView>(row.gameObject, "_positionHolder", Text(row, "Position"), "_positionFrameHolder", Image(row, "Frame"),
                "_iconHolder", Image(row, "Icon"), "_nameHolder", Text(row, "Name"), "_pointsHolder", Text(row, "Points"),
                "_highlightedBackground", Object("Highlight", row, false), "_positionIndicatorHolder", Image(row, "Movement"),
                "_backgraundLight", Image(row, "Light"), "_backgraundDark", Image(row, "Dark"));
        }

        /// <summary>
        /// One row of the group table: position, icon, name, played, won, drawn, lost and points
        /// texts, and a hidden highlight.
        /// </summary>
        private static TeamInGroupView TeamInGroup(Transform parent, string name)
        {
            var row = Object(name, parent).transform;
            return Add<TeamInGroupView>(row.gameObject, "_position", Text(row, "Position"), "_icon", Image(row, "Icon"), "_name", Text(row, "Name"),
                "_matches", Text(row, "Played"), "_wins", Text(row, "Won"), "_draws", Text(row, "Drawn"), "_loses", Text(row, "Lost"),
                "_points", Text(row, "Points"), "_highlightedBackground", Hidden(Image(row, "UserLit", Placeholder("Highlight"))));
        }

        /// <summary>
        /// Each screen gets its own rating text named Rating.
        /// </summary>
        private static RatingBarView RatingBar(GameObject screen) =>
            New<RatingBarView>("_ratingValueHolder", Text(screen.transform, "Rating"));

        /// <summary>
        /// prefix keeps the two sets of team views on one screen apart by name.
        /// </summary>
        private static TeamInStartScreenView TeamInStartScreen(GameObject screen, string prefix) =>
            New<TeamInStartScreenView>("_teamNameHolder", Text(screen.transform, prefix + "TeamName"), "_teamIconHolder", Image(screen.transform, prefix + "TeamIcon"),
                "_currentTeamNumberHolder", Text(screen.transform, prefix + "TeamNumber"), "_totalTeamsNumberHolder", Text(screen.transform, prefix + "TeamsTotal"));

        /// <summary>
        /// rows sets how many rating rows the view holds, named Row1 upward; 0 gives an empty
        /// array.
        /// </summary>
        private static SeasonInfoView SeasonInfo(GameObject screen, string name, Transform prefabs, int rows)
        {
            var view = Object(name, screen.transform).transform;
            return New<SeasonInfoView>("_nameHolder", Text(view, "SeasonName"), "_daysLeftHolder", Text(view, "DaysLeft"),
                "_startDateHolder", Text(view, "StartDate"), "_endDateHolder", Text(view, "EndDate"),
                "_elementInRatingViews", Enumerable.Range(1, rows).Select(i => RatingRow(view, $"Row{i}")).ToArray());
        }

        /// <summary>
        /// A player model: body renderer with skin, kit and boots materials, one head, an animator.
        /// </summary>
        private static GameObject Pawn(Transform parent, string name, PawnRole role)
        {
            var pawn = Object(name, parent);
            var body = Add<SkinnedMeshRenderer>(pawn);
            // One new material per name in SkinMaterials, so the body's three material names match
            // those given to PawnAppearance below.
            body.sharedMaterials = SkinMaterials.Select(v => new Material(v)).ToArray();
            Add<Animator>(pawn);
            Add<PawnAnimatorControllerManager>(pawn, "_pawnRole", role);
            // Face and hair start inactive, each with one renderer and one material.
            var face = Object("Face", pawn.transform, false);
            var hair = Object("Hair", pawn.transform, false);
            var faceMesh = Add<SkinnedMeshRenderer>(face);
            faceMesh.sharedMaterials = new[] {new Material("Face")};
            var hairMesh = Add<SkinnedMeshRenderer>(hair);
            hairMesh.sharedMaterials = new[] {new Material("Hair")};
            // One head appearance, with a single 1x1 texture allowed for the face and one for the
            // hair.
            var head = New<HeadAppearance>("_faceGameObject", face, "_hairGameObject", hair, "_faceMesh", faceMesh, "_hairMesh", hairMesh,
                "_validFaceTextures", new[] {new Texture2D(1, 1) {name = "Face"}}, "_validHairTextures", new[] {new Texture2D(1, 1) {name = "Hair"}});
            Add<PawnAppearance>(pawn, "_headAppearances", new[] {head}, "_bodyMesh", body,
                "_skinMaterialName", "Skin", "_uniformMaterialName", "Kit", "_bootsMaterialName", "Boots");
            return pawn;
        }
    }
}
