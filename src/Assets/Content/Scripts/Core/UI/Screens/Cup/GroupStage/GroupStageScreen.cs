/*
 * Fills the group-stage screen from the cup model held by the UI controller. It shows the
 * standings table with the user's team highlighted, the user's next match, the list of the user's
 * group matches and the player's rating. Initialize is the only entry point and reads the cup
 * afresh on each call. Outside auto-work mode it runs the four update passes, and the group table
 * pass also decides what the start-play-off button does. Match views are created on the first fill
 * and reused afterwards; the flag and array fields carry that state between calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage
{
    public class GroupStageScreen : MonoBehaviour, IScreen
    {
        #region Fields
        // References
        [SerializeField]
        private UIController _uiController;

        // Rating Bar Header
        [Space]
        [SerializeField]
        private Assets.Content.Scripts.Core.UI.Common.RatingBarView _ratingBarView;

        // Group Representation
        [Header("Group")]
        [SerializeField]
        private GroupView _groupView;
        /// <summary>
        /// Shown when the group stage is complete, hidden while it is still running.
        /// </summary>
        [SerializeField]
        private GameObject _groupStageMask;

        // Essential Buttons
        [Header("Essential Buttons")]
        [SerializeField]
        private Button _startPlayOffButton;

        // Matches
        [Header("Matches")]
        [SerializeField]
        private Transform _matchesContentHolder;
        /// <summary>
        /// Copied once per user group match into _matchesContentHolder the first time the table is
        /// filled.
        /// </summary>
        [SerializeField]
        private MatchView _matchViewTemplate;
        /// <summary>
        /// Scene view filled with the names and icons of the user's current match; unlike the
        /// template, it is never copied.
        /// </summary>
        [SerializeField]
        private MatchView _currentMatchView;

        // This view will be instantiated, due to quantity of information
        private MatchView[] _matchViews;

        // Indicates whether table arrangement was done or not
        private bool _matchesViewsAreInitialized;

        // Csd Model Access
        private global::Cup _cup;
        #endregion


        #region Initialize
        public void Initialize()
        {
            // The cup is read on every Initialize, so a cup replaced on the controller is picked
            // up the next time the screen opens.
            _cup = _uiController.GetCup;

            // In auto-work mode none of the views are filled, and the button only leads to the
            // next-match screen.
            if (!_uiController.IsAutoWork)
            {
                UpdateGroupTable();
                UpdateCurrentMatch();
                UpdateMatches();
                UpdateRatingBarView();
            }
            else
                _startPlayOffButton.onClick.AddListener(() => _uiController.ShowScreen(ScreenType.NextMatch)); // Auto work mode
        }
        #endregion


        #region Close
        public void Close()
        {
            _uiController.CloseScreen();
        }
        #endregion


        #region Main Update Functions
        void UpdateGroupTable()
        {
            UpdateGroupView();

            // This branch sets the button's click handler, so the group table has to be updated
            // before the user can press the button.
            if (_cup.GroupStageIsCompleted)
                ConcludeGroupStage();
            else
                ResetGroupStageMode();
        }

        void UpdateMatches()
        {
            UpdateMatchesTable(_cup.UserGroupMatches);
        }

        void UpdateCurrentMatch()
        {
            SetCurrentMatchView(_cup.CurrentUserMatch);
        }

        void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }
        #endregion


        #region Individual Update Functions
        void UpdateGroupView()
        {
            // Rows follow the order of the group's Teams list, so row i shows the team at index i
            // with position i + 1. Both the view list and Teams need at least TeamsInGroupCount
            // entries.
            for (int i = 0; i < _cup.CupFeatures.TeamsInGroupCount; i++)
            {
                TeamInGroupView teamView = _groupView.TeamsInGroup[i];
                Team teamModel = _cup.UserTeamGroup.Teams[i];

                // Teams are matched by TeamId. Other rows are unhighlighted only when flagged,
                // which clears a row that held the user's team on an earlier fill.
                if (teamModel.TeamId == _cup.UserTeam.TeamId)
                    UIUtil.HighlightTarget(teamView); // on
                else
                    if (teamView.IsHighlighted)
                        UIUtil.UnHighlightTarget(teamView); // off

                UpdateTeamInGroupView(teamView, teamModel, i + 1);
            }

            _groupView.GroupLabel.text = _cup.UserTeamGroup.GroupChar.ToString().ToUpper();
            // The match counter is zero-based in the model, so 0 is shown as "1".
            _groupView.CurrentGroupMatchNumber.text = (_cup.CurrentGroupMatchNumber + 1).ToString();

            UpdateChangeTeamFunctionAvailability();
        }

        void UpdateChangeTeamFunctionAvailability()
        {
            UpdateChangeTeamFunctionAvailability(_cup.UserTeam);
        }

        void UpdateTeamInGroupView(TeamInGroupView teamView, Team teamModel, int position)
        {
            teamView.SetDraws(teamModel.Draw);
            teamView.SetIcon(_uiController.GetContentProvider.GetTeamIcon(teamModel.TeamId));
            teamView.SetLoses(teamModel.Lose);
            teamView.SetMatches(teamModel.Matches);
            teamView.SetName(teamModel.Name.ToUpper());
            teamView.SetPoints(teamModel.Points);
            teamView.SetPosition(position);
            teamView.SetWins(teamModel.Won);
        }

        void ActivateGroupStageMask()
        {
            _groupStageMask.SetActive(true);
        }

        void DeactivateGroupStageMask()
        {
            _groupStageMask.SetActive(false);
        }

        void UpdateChangeTeamFunctionAvailability(Team userTeamModel)
        {
            
        }
        #endregion


        #region Group Stage Central Logic
        void ConcludeGroupStage()
        {
            ActivateGroupStageMask();
            // Clearing first keeps a reopened screen from stacking handlers. RemoveAllListeners
            // clears only handlers added from script, not ones set in the inspector.
            _startPlayOffButton.onClick.RemoveAllListeners();
            _startPlayOffButton.onClick.AddListener(_cup.StartPlayOff);
        }

        void ResetGroupStageMode()
        {
            DeactivateGroupStageMask();
            _startPlayOffButton.onClick.RemoveAllListeners();
            // While the group stage is running, the button moves on to the next-match screen
            // instead of the play-off.
            _startPlayOffButton.onClick.AddListener(() => _uiController.ShowScreen(ScreenType.NextMatch));
        }
        #endregion


        #region Matches Arangement and Update
        void UpdateMatchesTable(global::Match<Team>[] matchModels)
        {
            // The first call's match count fixes how many views exist. Later calls reuse those
            // views, so later match arrays need at least as many entries.
            if (!_matchesViewsAreInitialized) // Initialize Matches View Array Globals
                InitializeMatchesTable(matchModels.Length);

            InitializeMatchViews(matchModels);
        }

        /// <summary>
        /// One view is made per match.
        /// </summary>
        void InitializeMatchesTable(int numberOfMatches)
        {
            InitializeMatchViewsArray(numberOfMatches);
            InstantiateMatchViews(numberOfMatches);
            _matchesViewsAreInitialized = true;
        }

        /// <summary>
        /// Walks the views rather than the models, writing icons, scores and result state from the
        /// match at the same index.
        /// </summary>
        void InitializeMatchViews(global::Match<Team>[] matchModels)
        {
            for (int i = 0; i < _matchViews.Length; i++)
            {
                _matchViews[i].SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].HomeTeam.TeamId));
                _matchViews[i].SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].GuestTeam.TeamId));
                _matchViews[i].SetHomeScore(matchModels[i].HomeScore);
                _matchViews[i].SetGuestScore(matchModels[i].GuestScore);
                _matchViews[i].SetMatchViewDependingOnResult(matchModels[i].Result);
            }
        }

        void InstantiateMatchViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _matchViews[i] = ObjectCreator<MatchView>.CreateObjectWithComponent( // Instantiate Match Objects
                    _matchViewTemplate, _matchesContentHolder);
                // Each copy is switched on so it shows whatever the template's own active state
                // is.
                _matchViews[i].gameObject.SetActive(true);
            }
        }

        void InitializeMatchViewsArray(int length)
        {
            _matchViews = new MatchView[length];
        }

        void SetCurrentMatchView(global::Match<Team> match)
        {
            _currentMatchView.SetHomeTeamName(match.HomeTeam.Name);
            _currentMatchView.SetGuestTeamName(match.GuestTeam.Name);
            // Names come from the match argument and icons from the cup's current user match;
            // UpdateCurrentMatch passes that same match.
            _currentMatchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(_cup.CurrentUserMatch.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(_cup.CurrentUserMatch.GuestTeam.TeamId));
        }
        #endregion
    }
}
