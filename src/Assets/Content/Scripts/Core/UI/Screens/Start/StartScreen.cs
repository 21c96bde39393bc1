/*
 * Runs the start screen: the running season's name and time left, a four-row table of the top
 * teams with arrows against the previous showing, a ticker of country rankings, and a team picker
 * with a 3D model wearing the picked team's texture. Initialize wires the ticker event, selects
 * the World Cup, sorts the team and country lists descending by ranking, then restores the saved
 * picker index before the buttons, model and team view read it. The picker index goes to
 * PlayerPrefs on each arrow click, and the table order goes to a binary file after each fill for
 * the next comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.Pawn.Appearance;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    public class StartScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField]
        private RatingBarView _ratingBarView;

        /// <summary>
        /// Arrow sprites: index 0 when a team's previous index was greater than its current one, 1
        /// when unchanged, 2 when it was smaller.
        /// </summary>
        [SerializeField] private Sprite[] _ratingIndicator;

        [Header("Scroll Content Holders")]
        [SerializeField]
        private Transform _ratingContentHolder;
        [SerializeField] private Transform _teamSelectionContentHolder;

        [Header("Scroll Element Prefabs")]
        [SerializeField]
        private ElementInRatingView _ratingElementPrefab;

        [Header("Activity Changable Objects")]
        [SerializeField]
        private GameObject[] _gameExistsStateObjects;
        [SerializeField]
        private GameObject[] _gameAbsendStateObjects;

        [Header("Highlight Colors")]
        [SerializeField]
        private Color[] _ratingHighlightColors;

        [Space]
        [SerializeField]
        private TeamInStartScreenView _teamInStartScreen;
        [SerializeField] private TeamInStartScreenView _yourTeamInStartScrean;

        [Header("Player Model")]
        [SerializeField]
        private SkinnedMeshRenderer _playerModelMeshRenderer;
        [SerializeField]
        private PawnAnimatorControllerManager _pawnAnimatorControllerManager;
        [SerializeField]
        private PawnAppearance _pawnAppearance;

        [Space]
        [SerializeField]
        private SeasonInfoView _seasonInfoView;

        [SerializeField] private Image _seasonBackgroundHolder;
        [SerializeField] private Sprite _normalBackground;
        [SerializeField] private Sprite _urgentBackground;

        /// <summary>
        /// When the whole days left are at or below this number, the urgent background is shown.
        /// </summary>
        [SerializeField] private int _criticalDaysNumber;

        [Space]
        [SerializeField]
        private Ticker.Ticker _ticker;

        /// <summary>
        /// Table order from the previous fill, loaded from LastRating.binary and compared by name
        /// to pick each row's arrow.
        /// </summary>
        private TeamsRankings[] _lastRatingList;
        private ElementInRatingView[] _teamInRatingViews;
        /// <summary>
        /// Rows are instantiated once; later fills reuse them.
        /// </summary>
        private bool _ratingViewsAreInitialized;
        private List<CountryRankings> _playersInfo;
        /// <summary>
        /// Zero-based index into TeamsList for the picker; LoadCurrentTeamNumberInfo replaces the
        /// starting 1 before anything reads it.
        /// </summary>
        private int _currentTeamNumber = 1;
        private List<TeamsRankings> _teamsInfo;

        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";
        /// <summary>
        /// The picker's wrap bounds come from this constant, not from the length of TeamsList, so
        /// it cycles through indices 0 to 47.
        /// </summary>
        private const int EuroLeagueTeamsCount = 48;
        /// <summary>
        /// Next CountryRankings entry to push into the ticker; it keeps counting across showings.
        /// </summary>
        private int _playersInfoTickerIndex;
        private int TeamsNumber
        {
            get { return EuroLeagueTeamsCount; }
        }

        /// <summary>
        /// Set after the first fill so later showings skip re-sorting and refilling the ticker.
        /// </summary>
        private bool _playersRatingDataIsInitialized;
        private bool _teamsRatingDataIsInitialized;

        public void Initialize()
        {
            // Subscribes before the ticker is filled and initialized, so the handler is in place
            // when the ticker first asks for content.
            SignTickerEvent();

            UIInputHandler.Instance.OnCupTournamentSelectButtonClicked((int) Tournament.WorldCup);

            // The rating table sorts TeamsList, so it comes before the picker reads the list.
            InitializeTeamsRatingData();
            InitializePlayersRatingData();
            UpdateCurrentSeasonInfo();

            // Must run before the buttons, model and team view, which all index TeamsList with
            // _currentTeamNumber.
            LoadCurrentTeamNumberInfo();
            UpdateButtonsState();

            InitializePlayerModelAppearance();
            InitializePlayerModelAnimation();
            UpdatePlayerModel();

            UpdateTeamInStartScreenView();
            UpdateRatingBarView();
        }

        public void Close()
        {
            // Pairs with SignTickerEvent, so a closed screen no longer receives ticker requests.
            UnSignTickerEvent();
            _ticker.Deactivate();
            _uiController.CloseScreen();
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void UpdateCurrentSeasonInfo()
        {
            List<AllSeasonsInfo> seasonsInfos = _uiController.GetData.AllSeasonsInfo;
            int daysLeft = _uiController.GetData.SeasonEndTime.Days;
            int hoursLeft = _uiController.GetData.SeasonEndTime.Hours;

            // The running season is the one after the completed ones: with two finalist entries
            // this reads index 2, one past the season the completed screen shows.
            _seasonInfoView.NameHolder.text = seasonsInfos[_uiController.GetData.SeasonPlayersFinalists.Count].Name.ToUpper();
            _seasonInfoView.DaysLeftHolder.text = $"{daysLeft} DAYS LEFT";
            // Labels: 3 days gives "3 DAYS LEFT", 1 gives "1 DAY LEFT", and 0 falls back to hours,
            // e.g. "5 HOURS LEFT".
            if (daysLeft == 1)
            {
                _seasonInfoView.DaysLeftHolder.text = $"{daysLeft} DAY LEFT";
            }
            else if (daysLeft < 1)
            {
                _seasonInfoView.DaysLeftHolder.text = $"{hoursLeft} HOURS LEFT";
            }

            // With _criticalDaysNumber at 3, two days left shows the urgent sprite and four shows
            // the normal one.
            _seasonBackgroundHolder.sprite = daysLeft <= _criticalDaysNumber ? _urgentBackground : _normalBackground;
        }

        public void OnShowAllTeamsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.TeamSelection);
        }

        public void OnStartButtonClicked()
        {
            // In auto mode the cup is set up directly: the competition is built from World Cup
            // features, the user team picked, any previous competition deleted, then a new cup
            // started and the participation count raised; otherwise the choice goes through the
            // input handler.
            if (_uiController.IsAutoWork)
            {
                _uiController.GetCup.InitializeCompetition(_uiController.GetCupFeatures(Tournament.WorldCup));
                _uiController.GetCup.SelectUserTeam(_uiController.GetData.TeamsList[_currentTeamNumber].TeamId);
                _uiController.GetCup.DeleteCompetition();
                _uiController.GetCup.StartNewCup();
                PlayerStatisticsHandler.IncrementParticipations();
            }
            else
            {
                UIInputHandler.Instance.OnTeamSelectButtonClicked(_uiController.GetData.TeamsList[_currentTeamNumber].TeamId);
            }
        }

        public void OnStartNewGameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.NewGameWarningScreen);
        }

        public void OnContinueButtonClicked()
        {
            _uiController.GetCup.ContinueCup();

            // In the play-off no screen is opened here.
            if (!_uiController.GetCup.InPlayOff)
            {
                _uiController.ShowScreen(ScreenType.GroupStage);
            }
        }

        public void OnOptionsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.Options);
        }

        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        public void OnHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        private void InitializePlayersRatingData()
        {
            // The ticker is filled once; a later show restarts it where it was.
            if (_playersRatingDataIsInitialized)
            {
                _ticker.Initialize();
                return;
            }
            _playersRatingDataIsInitialized = true;
            _playersInfo = _uiController.GetData.CountrysRankings;
            // Subtracting c1 from c2 sorts descending, so the highest-ranked country feeds the
            // ticker first; the list from the data is reordered in place.
            _playersInfo.Sort((c1, c2) => (c2.Ranking - c1.Ranking));
            UpdateTickerFirstTime();
        }

        private void InitializeTeamsRatingData()
        {
            _teamsInfo = _uiController.GetData.TeamsList;
            // Sorted descending on every showing, so the top four teams take the table rows.
            _teamsInfo.Sort((c1, c2) => (c2.Ranking - c1.Ranking));
            FillRatingTable();
        }

        private void FillRatingTable()
        {
            UpdateRatingTable(_teamsInfo, _uiController.GetCup.UserTeam);
        }

        private void UpdateRatingTable(IList<TeamsRankings> teamModels, Team userTeamModel)
        {
            if (!_ratingViewsAreInitialized)
            {
                // Four rows are built on the first fill only; teams must hold at least four
                // entries because each row reads teams[i].
                InitializeRatingTable(4);
            }

            InitializeTeamInRatingViews(teamModels, userTeamModel);
        }

        private void InitializeRatingTable(int numberOfTeams)
        {
            InitializeTeamInRatingViewsArray(numberOfTeams);
            InstantiateTeamInRatingViews(numberOfTeams);
            _ratingViewsAreInitialized = true;
        }

        private void InitializeTeamInRatingViews(IList<TeamsRankings> teams, Team userTeamModel)
        {
            if ((teams == null))
            {
                Debug.LogError($"[{GetType().Name}][CheckErrors]ERROR: TeamsRankings is null");
                return;
            }

            HighlightRatingElements(_teamInRatingViews);
            // With no saved file the current list is compared against itself, so every row gets
            // the unchanged arrow.
            _lastRatingList = DataManagingUtility<TeamsRankings[]>.DataExists("LastRating.binary")
                ? DataManagingUtility<TeamsRankings[]>.LoadDataWithBinarryFormatter("LastRating.binary")
                : null;
            if (_lastRatingList == null)
            {
                _lastRatingList = teams.ToArray();
            }

            for (int i = 0; i < _teamInRatingViews.Length; i++)
            {
                _teamInRatingViews[i].PositionHolder.text = (i + 1).ToString();

                // Looked up by name; a result of -1 leaves the row's arrow as it was.
                int lastIndex = GetLastIndex(_lastRatingList, teams[i]);

                if (lastIndex >= 0 && _lastRatingList[lastIndex] != null)
                {
                    // A team now at index 0 that was at index 2 gets sprite 0, one that stays at 0
                    // gets sprite 1, and one that was at 0 and is now at 1 gets sprite 2.
                    if (lastIndex >= 0 && lastIndex > i)
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[0]);
                    }
                    else if (lastIndex >= 0 && lastIndex == i)
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[1]);
                    }
                    else
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[2]);
                    }
                }

                _teamInRatingViews[i].NameHolder.text = teams[i].Name.ToUpper();
                _teamInRatingViews[i].PointsHolder.text = teams[i].Ranking.ToString();

                // Icons are set only outside auto mode.
                if (!_uiController.IsAutoWork)
                {
                    _teamInRatingViews[i].IconHolder.sprite =
                        _uiController.GetContentProvider.GetTeamIcon(teams[i].TeamId);
                }

                // With no user team the row backgrounds are left as they were.
                if (userTeamModel != null)
                {
                    _teamInRatingViews[i].SetHighlightedBackgroundState(userTeamModel.TeamId == teams[i].TeamId);
                }
            }

            // The order is saved after every fill, so a second showing with unchanged rankings
            // puts the unchanged arrow on every row.
            _lastRatingList = teams.ToArray();
            DataManagingUtility<TeamsRankings[]>.SaveDataWithBinarryFormatter(_lastRatingList, "LastRating.binary");
        }

        private void HighlightRatingElements(ElementInRatingView[] ratingElements)
        {
            if (ratingElements.Length < _ratingHighlightColors.Length)
            {
                return;
            }
            for (int i = 0; i < _ratingHighlightColors.Length; i++)
            {
                ratingElements[i].SetTextColor(_ratingHighlightColors[i]);
                ratingElements[i].SetPositionFrame(_ratingHighlightColors[i]);
            }
        }

        private void InstantiateTeamInRatingViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _teamInRatingViews[i] =
                    ObjectCreator<ElementInRatingView>.CreateObjectWithComponent(
                        _ratingElementPrefab,
                        _ratingContentHolder);
                // (i + 1) % 2 is zero for i = 1 and 3, so the second and fourth rows get the
                // alternate background.
                _teamInRatingViews[i].SetBackGraund(((i + 1) % 2) == 0);
            }
        }

        private void InitializeTeamInRatingViewsArray(int numberOfTeams)
        {
            _teamInRatingViews = new ElementInRatingView[numberOfTeams];
        }

        public void OnLeftTeamSelectionButtonClicked()
        {
            DecrementCurrentTeamNumber();
            UpdateTeamInStartScreenView();
            UpdatePlayerModel();
            SaveCurrentTeamNumberInfo();
        }

        public void OnRightTeamSelectionButtonClicked()
        {
            IncrementCurrentTeamNumber();
            UpdateTeamInStartScreenView();
            UpdatePlayerModel();
            SaveCurrentTeamNumberInfo();
        }

        private void IncrementCurrentTeamNumber()
        {
            _currentTeamNumber++;

            // From 47 the next click goes to 0.
            if (_currentTeamNumber > (TeamsNumber - 1))
            {
                _currentTeamNumber = 0;
            }
        }

        private void DecrementCurrentTeamNumber()
        {
            _currentTeamNumber--;

            // From 0 the previous click goes to 47.
            if (_currentTeamNumber < 0)
            {
                _currentTeamNumber = (TeamsNumber - 1);
            }
        }

        private void UpdateTeamInStartScreenView()
        {
            if (_uiController.IsAutoWork)
            {
                Debug.Log(_currentTeamNumber);
                // Auto mode shows the team's plain name; like the other modes, it indexes the list
                // by position.
                _teamInStartScreen.TeamNameHolder.text =
                    _uiController.GetData.TeamsList[_currentTeamNumber].Name;
            }
            else
            {
                // Without saves the picker view shows the team; with saves the name and icon go to
                // the your-team view instead, while the counter below still updates the picker
                // view.
                if (!GameManager.Instance.CupGameSavesExist)
                {
                    _teamInStartScreen.TeamNameHolder.text =
                        _uiController.GetContentProvider.GetTeamName(
                            _uiController.GetData.TeamsList[_currentTeamNumber].TeamId)
                            .ToUpper();
                    _teamInStartScreen.TeamIconHolder.sprite =
                        _uiController.GetContentProvider.GetTeamIcon(
                            _uiController.GetData.TeamsList[_currentTeamNumber].TeamId);
                }
                else
                {
                    _yourTeamInStartScrean.TeamNameHolder.text =
                        _uiController.GetContentProvider.GetTeamName(
                                _uiController.GetData.TeamsList[_currentTeamNumber].TeamId)
                            .ToUpper();
                    _yourTeamInStartScrean.TeamIconHolder.sprite =
                        _uiController.GetContentProvider.GetTeamIcon(
                            _uiController.GetData.TeamsList[_currentTeamNumber].TeamId);
                }
            }

            // Shown 1-based: index 0 shows as "1".
            _teamInStartScreen.CurrentTeamNumberHolder.text = (_currentTeamNumber + 1).ToString();
            _teamInStartScreen.TotalTeamsNumberHolder.text = TeamsNumber.ToString();
        }

        private void SaveCurrentTeamNumberInfo()
        {
            PlayerPrefs.SetInt(CurrentTeamNumberSaveKey, _currentTeamNumber);
        }

        private void LoadCurrentTeamNumberInfo()
        {
            // Without a stored value the picker starts at the first team.
            if (!PlayerPrefs.HasKey(CurrentTeamNumberSaveKey))
            {
                _currentTeamNumber = 0;
                return;
            }
            _currentTeamNumber = PlayerPrefs.GetInt(CurrentTeamNumberSaveKey);
        }

        private void InitializePlayerModelAppearance()
        {
            _pawnAppearance.GenerateAppearance();
        }

        private void InitializePlayerModelAnimation()
        {
            _pawnAnimatorControllerManager.Initialize();
            _pawnAnimatorControllerManager.SetAction(PawnStatus.Idle, PawnFinalStatus.Default);
        }

        private void UpdatePlayerModel()
        {
            // The team texture goes on the model's second material slot.
            _playerModelMeshRenderer.materials[1].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_uiController.GetData.TeamsList[_currentTeamNumber].TeamId);
        }

        private void UpdateButtonsState()
        {
            bool gameSavesExist = GameManager.Instance.CupGameSavesExist;

            for (int i = 0; i < _gameExistsStateObjects.Length; i++)
            {
                _gameExistsStateObjects[i].SetActive(gameSavesExist);
            }

            for (int i = 0; i < _gameAbsendStateObjects.Length; i++)
            {
                _gameAbsendStateObjects[i].SetActive(!gameSavesExist);
            }
        }

        private void SignTickerEvent()
        {
            // Removing first means repeated Initialize calls leave a single subscription; removing
            // a handler that is not attached does nothing.
            UnSignTickerEvent();
            _ticker.OnUpdateTickerContentView += UpdateTickerContent;
        }

        private void UnSignTickerEvent()
        {
            _ticker.OnUpdateTickerContentView -= UpdateTickerContent;
        }

        private void UpdateTickerContent()
        {
            // Once every entry has been pushed, further ticker requests change nothing.
            if (_playersInfoTickerIndex > _playersInfo.Count - 1)
            {
                return;
            }
            TickerContent content = ConvertPlayerInfoToTickerContent(_playersInfo[_playersInfoTickerIndex++]);
            _ticker.UpdateContentInfoWithStep(content);
        }

        private void UpdateTickerFirstTime()
        {
            int length = _ticker.TickerDataCount;
            // Fills at most TickerDataCount slots: with 5 slots and 3 countries, 3 items are sent
            // and the index ends at 3, so UpdateTickerContent has nothing left to add.
            if (_playersInfo.Count < _ticker.TickerDataCount)
            {
                length = _playersInfo.Count;
            }
            TickerContent[] content = new TickerContent[length];
            for (int i = 0; i < length; i++)
            {
                content[i] = ConvertPlayerInfoToTickerContent(_playersInfo[i]);
                _playersInfoTickerIndex++;
            }
            _ticker.UpdateContentInfo(content);
            _ticker.Initialize();
        }

        /// <summary>
        /// A null entry logs an error and yields null content instead of throwing.
        /// </summary>
        private TickerContent ConvertPlayerInfoToTickerContent(CountryRankings playerInfo)
        {
            if (playerInfo == null)
            {
                Debug.LogError($"[{GetType().Name}][CheckErrors]ERROR: CountryRankings is null");
                return null;
            }

            return new TickerContent { Avatar = null, Name = playerInfo.Name, Points = playerInfo.Ranking };
        }

        private int GetLastIndex(TeamsRankings[] lastTeams, TeamsRankings curentTeam)
        {
            // Matches on Name, not TeamId, and returns the first match.
            for (int i = 0; i < lastTeams.Length; i++)
            {
                if (lastTeams[i].Name == curentTeam.Name)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
