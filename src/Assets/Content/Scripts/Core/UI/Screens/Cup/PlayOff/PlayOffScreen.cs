/*
 * Draws the play-off bracket for the current cup: one row of match views per play-off stage,
 * filled up to the current stage, plus a stage label, stage indicators and the rating bar.
 * Initialize rebuilds the list of stage rows from the play-off view and resets every match view.
 * It then fills rows 0 through CurrentPlayOffStage. A PlayerPrefs flag chooses between a first
 * 1/16 page and the 1/8 page. OnNextMatchButtonClicked sets that flag, then either switches to the
 * 1/8 page or starts the next match through UIInputHandler.
 */
using Assets.Content.Scripts.Core.UI.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff
{
    public class PlayOffScreen : MonoBehaviour, IScreen
    {
        void ResetStageIndicators()
        {
            // Turns every indicator off so UpdateStageIndicators can light only the ones for the
            // current stage.
            for (int i = 0; i < _stageIndicators.Length; i++)
                _stageIndicators[i].SetActive(false);
        }

        #region Fields
        // References
        [SerializeField]
        private UIController _uiController;

        // Rating Bar Header
        [Space]
        [SerializeField]
        private RatingBarView _ratingBarView;

        // PlayOff
        [Space]
        [SerializeField]
        private PlayOffView _playOffView;
        [Space]
        [SerializeField]
        private GameObject[] _stageIndicators;
        /// <summary>
        /// view1_8 with StageIndicatorsFor1_8, and view1_16, are toggled as two pages: the 1/16
        /// page alone, or the 1/8 page with its indicators.
        /// </summary>
        [SerializeField]
        private GameObject view1_8;
        [SerializeField]
        private GameObject StageIndicatorsFor1_8;
        [SerializeField]
        private GameObject view1_16;


        // Main Par
        List<MatchView[]> _playOffStageMatchViews = new List<MatchView[]>(CupParameters.PlayOffStages);

        // Csd Model Access
        private global::Cup _cup;
        #endregion


        #region Initialize
        public void Initialize()
        {
            _cup = _uiController.GetCup;

            // A fresh list is allocated before SetPlayOffStageViews adds to it, so repeated
            // Initialize calls do not append the same rows again.
            FillPlayOffMatchesList(); // Set Representation View Collecttion
            SetPlayOffStageViews();
            // Every view is reset first, so stages after the current one stay blank;
            // UpdatePlayOffView only fills stages up to the current one.
            ResetPlayOffStageViews();

            UpdateCurrentStage();
            UpdatePlayOffView();
            UpdateStageIndicators();
            UpdateRatingBar();
            // Runs after UpdateCurrentStage, so on the 1/16 page its label replaces the one just
            // set.
            SetStartPlayOffView();
        }
        #endregion


        #region Close
        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnBackButtonClicked()
        {
            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }
        #endregion


        #region Representation Upadate
        void UpdateRatingBar()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        void SetStartPlayOffView()
        {
            // Only the exact stored value "false" shows the 1/16 page. Any other value, or a
            // missing key, shows the 1/8 page.
            if (PlayerPrefs.GetString("1/16ResultAlreadySeen") == "false") 
            {
                view1_16.SetActive(true);
                view1_8.SetActive(false);
                StageIndicatorsFor1_8.SetActive(false);
                _playOffView.SetCurrentStageInfo("PLAY OFF 1 / 16");
            }
            else
            {
                view1_16.SetActive(false);
                view1_8.SetActive(true);
                StageIndicatorsFor1_8.SetActive(true);
            }
        }

        void UpdateCurrentStage()
        {
            // Stage 0 gives 2^3, "PLAY OFF 1 / 8"; stage 1 gives "1 / 4"; stage 2 gives "1 / 2".
            if (_cup.NextMatchIsFinal)
                _playOffView.SetCurrentStageInfo("FINAL");
            else
                _playOffView.SetCurrentStageInfo(string.Format("PLAY OFF 1 / {0}",
                Mathf.Pow(2f, (3 - _cup.CurrentPlayOffStage))));
        }

        void ResetPlayOffStageViews()
        {
            for (int stageId = 0; stageId < _playOffStageMatchViews.Count; stageId++)
                for (int i = 0; i < _playOffStageMatchViews[stageId].Length; i++)
                    _playOffStageMatchViews[stageId][i].Reset();
        }

        void UpdatePlayOffView()
        {
            // The bound is inclusive, so the current stage is filled along with all earlier ones.
            for (int j = 0; j <= _cup.CurrentPlayOffStage; j++)
                UpdatePlayOffStageView(_playOffStageMatchViews[j], _cup.PlayOffStages[j].Matches, j);
        }

        void UpdatePlayOffStageView(IList<MatchView> matchViews, IList<global::Match<Team>> matchModels, int currentStage)
        {
            // Views and models are paired by index, so each stage needs at least as many matches
            // as views. A stage with a single match is treated as the final.
            for (int i = 0; i < matchViews.Count; i++)
                UpdateMatchInPlayOffView(matchViews[i], matchModels[i], currentStage, matchModels.Count == 1);
        }



        void UpdateMatchInPlayOffView(MatchView matchView, global::Match<Team> matchModel, int currentStage, bool isFinal)
        {
            if (isFinal)
                matchView.Initialize(matchModel, true);
            else
            {
                matchView.Initialize(matchModel, true);
                // Scores are set here only for stages already behind the current one.
                if (currentStage != _cup.CurrentPlayOffStage)
                {
                    matchView.SetHomeScore(matchModel.HomeScore);
                    matchView.SetGuestScore(matchModel.GuestScore);
                }
                // The user's team is highlighted in every non-final match, finished or not.
                HighlightUserTeamInMatch(matchView, matchModel);
            }

            matchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModel.HomeTeam.TeamId));
            matchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModel.GuestTeam.TeamId));
            matchView.SetMatchResult(matchModel.Result);
            matchView.SetMask(matchModel.Result);
        }

        void HighlightUserTeamInMatch(MatchView matchView, global::Match<Team> match)
        {
            // Both checks run, so each side whose team id equals the user's is highlighted; 0
            // marks home and 1 marks guest.
            if (match.HomeTeam.TeamId == _cup.UserTeam.TeamId)
                matchView.HighlightBackground(0);

            if (match.GuestTeam.TeamId == _cup.UserTeam.TeamId)
                matchView.HighlightBackground(1);
        }
        #endregion


        #region Initialize Individual PlayOff Matchesh
        void SetPlayOffStageViews()
        {
            for (int j = 0; j < _playOffView.PlayOffStageViewList.PlayOffStageViews.Length; j++)
                _playOffStageMatchViews.Add(_playOffView.PlayOffStageViewList.PlayOffStageViews[j].PlayOffStageMatchViews);

            ActivatePlayOffMatchViews();
        }

        void ActivatePlayOffMatchViews()
        {
            // ToList only copies each array so ForEach can be used; the views themselves are the
            // ones activated.
            _playOffStageMatchViews.ForEach(v => v.ToList().ForEach(k => k.SetActive(true)));
        }

        /// <summary>
        /// Fills list blank. Just allocate List.
        /// </summary>
        void FillPlayOffMatchesList()
        {
            _playOffStageMatchViews = new List<MatchView[]>(_cup.CupFeatures.PlayOffStagesCount);
        }
        #endregion


        #region Indicators
        void UpdateStageIndicators()
        {
            ResetStageIndicators();

            // With seven indicators and stage 1, for example, indicators 1 and 7 - 1 - 2 = 4
            // light, one on each side of the bracket. A stage beyond the array leaves all
            // indicators off.
            int stageIndex = _cup.CurrentPlayOffStage;
           
            if (stageIndex > _stageIndicators.Length - 1)
                return;

            // The last play-off stage lights only the final indicator.
            if (stageIndex == _cup.PlayOffStages.Length - 1)
            {
                _stageIndicators[_stageIndicators.Length - 1].SetActive(true);
                return;
            }
            
            _stageIndicators[stageIndex].SetActive(true);
            _stageIndicators[_stageIndicators.Length - stageIndex - 2].SetActive(true);
        }
        #endregion

        public void OnNextMatchButtonClicked() // button container trigger
        {
            // проверяем, какая это сейчас стадия, если она минимальная - едем дальше, если нет то показываем экран с текущим плейоффом (1 для 16, 2 для второго и тд)
            UnityEngine.Debug.Log(_cup.CurrentPlayOffStage);
            // At stage 0 the match starts at once, with no page switch.
            if (_cup.CurrentPlayOffStage == 0) // если сейчас показан первый слой - сыграем в первой стадии сразу
                UIInputHandler.Instance.OnPlayMatchButtonClicked();
            else if (_cup.CurrentPlayOffStage > 0) // если это не первая стадия
            {
                // The flag is stored before branching, so the next Initialize opens straight on
                // the 1/8 page.
                PlayerPrefs.SetString("1/16ResultAlreadySeen", "true");
                // A second press, with the 1/8 page already shown, starts the match. The first
                // press only swaps pages and relabels.
                if (view1_8.activeSelf) // если мы уже видели страницу первой стадии
                    UIInputHandler.Instance.OnPlayMatchButtonClicked();
                else
                {
                    view1_16.SetActive(false);
                    view1_8.SetActive(true);
                    StageIndicatorsFor1_8.SetActive(true);
                    UpdateCurrentStage(); // меняем тэг для первой акшал стадии 
                }
                
            }
        }
    }


}
