/*
 * Fills the next-match screen from the cup held by the UI controller: the user's upcoming match
 * with team icons, two player models posed for warm-up and textured per team, and either a stage
 * title or a final title with a cup icon. Initialize caches the cup first, because every helper
 * reads _cup. It then updates the match view, the models and the titles. The rating bar is set
 * only on the non-final path, because the final branch returns before it. Close hands control back
 * to the UI controller, and the play button asks the game manager to start the match.
 */
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.Pawn.Appearance;
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch {
    public class NextMatchScreen : MonoBehaviour, IScreen {
        [SerializeField] private UIController _uiController;
        [Space]
        [SerializeField] private MatchView _currentMatchView;
        
        [Header("Player Models")]
        [SerializeField] private Renderer _homePlayerModelRenderer;
        [SerializeField] private Renderer _guestPlayerModelRenderer;
        [SerializeField] private PawnAnimatorControllerManager _homePawnAnimatorControllerManager;
        [SerializeField] private PawnAnimatorControllerManager _guestPawnAnimatorControllerManager;
        [SerializeField] private PawnAppearance _homePawnAppearance;
        [SerializeField] private PawnAppearance _guestPawnAppearance;
        
        [Header("Changable Objects")]
        [SerializeField] private Image _cupIconHolder;
        [SerializeField] private Text _commonMatchTitle;
        [SerializeField] private Text _finalMatchTitle;
        [SerializeField] private RatingBarView _ratingBarView;

        /// <summary>
        /// Cached by Initialize and null until then, so the private helpers only work after
        /// Initialize has set it.
        /// </summary>
        private global::Cup _cup;
 
        public void Initialize() {
            _cup = _uiController.GetCup;

            UpdateCurrentUserMatchView();
            InitializePlayerModelAnimations();
            UpdatePlayerModels();
            // The final path returns here, so a final leaves the rating bar below untouched.
            if (_cup.NextMatchIsFinal) {
                UpdateFinalMatchObjects();
                return;
            }
            else {
                UpdateCommonMatchObjects();
            }

            // The rating is skipped when the bar has no value holder assigned.
            if (_ratingBarView.RatingValueHolder != null) {
                _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
            }
        }
        public void Close() {
            _uiController.CloseScreen();
        }

        private void UpdateCurrentUserMatchView() {
            UpdateCurrentUserMatchView(_cup.CurrentUserMatch);
        }
        /// <summary>
        /// The view is initialised with the match first, then each side's icon is looked up by its
        /// TeamId through the content provider.
        /// </summary>
        private void UpdateCurrentUserMatchView(global::Match<Team> match) {
            _currentMatchView.Initialize(match, false);
            _currentMatchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(match.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(match.GuestTeam.TeamId));
        }

        private void UpdatePlayerModels() {
            UpdateHomePlayerModelTexture();
            UpdateGuestPlayerModelTexture();
            
            _homePawnAppearance.GenerateAppearance();
            _guestPawnAppearance.GenerateAppearance();
        }
        private void InitializePlayerModelAnimations() {
            _homePawnAnimatorControllerManager.Initialize();
            _guestPawnAnimatorControllerManager.Initialize();

            _homePawnAnimatorControllerManager.SetPosingAction(PawnPosingType.WarmUp);
            _guestPawnAnimatorControllerManager.SetPosingAction(PawnPosingType.WarmUp);
        }
        private void UpdateHomePlayerModelTexture() {
            // Writes material slot 1, so the model renderer needs at least two materials or the
            // index throws; the texture is chosen by the home team's id.
            _homePlayerModelRenderer.materials[1].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_cup.CurrentUserMatch.HomeTeam.TeamId);
        }
        private void UpdateGuestPlayerModelTexture() {
            _guestPlayerModelRenderer.materials[1].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_cup.CurrentUserMatch.GuestTeam.TeamId);
        }

        private void UpdateCommonMatchObjects() {
            SetCommonMatchTitle();
            ChangeFinalMatchIconActiveState(false);
        }
        private void UpdateFinalMatchObjects() {
            SetFinalMatchTitle();
            ChangeFinalMatchIconActiveState(true);
        }

        /// <summary>
        /// The cup icon is visible only for the final: UpdateFinalMatchObjects passes true and
        /// UpdateCommonMatchObjects passes false.
        /// </summary>
        private void ChangeFinalMatchIconActiveState(bool state) {
            _cupIconHolder.gameObject.SetActive(state);
        }
        /// <summary>
        /// Reads the stage text from the Cup singleton rather than from the cached _cup.
        /// </summary>
        private void SetStageInfo()
        {
        	_commonMatchTitle.text = global::Cup.Instance.CurrentStageInfo;
        }            

        private void SetCommonMatchTitle() {
            SetStageInfo();
            _commonMatchTitle.gameObject.SetActive(true);
            _finalMatchTitle.gameObject.SetActive(false);
        }
        /// <summary>
        /// The final title's text is not changed here; only which of the two title objects is
        /// visible switches.
        /// </summary>
        private void SetFinalMatchTitle() {
            _commonMatchTitle.gameObject.SetActive(false);
            _finalMatchTitle.gameObject.SetActive(true);
        }

        /// <summary>
        /// Wired to the play button; starting the match is left to the game manager.
        /// </summary>
        public void OnPlayMatchButtonClicked() {
            _uiController.GetGameManager.StartMatch();
        }
    }
}
