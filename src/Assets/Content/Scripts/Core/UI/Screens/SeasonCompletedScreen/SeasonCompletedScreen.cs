/*
 * Fills a summary screen for the last finished season. The season's name and trimmed start and end
 * strings go into the teams view, and that season's top finalists go into a teams view and a
 * players view. Initialize takes the season list and both finalist dictionaries from the
 * controller's data. It picks the season one index below the count of player-finalist entries and
 * uses its SeasonId as the key into both dictionaries. Each rating view is coloured by row, then
 * its data is sorted by position and written row by row, while the button handlers only hand off
 * to the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.SeasonCompletedScreen
{
    public class SeasonCompletedScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [SerializeField] private SeasonInfoView _bestTeamsView;
        [SerializeField] private SeasonInfoView _bestPlayersView;

        [Header("Highlight Colors")]
        [SerializeField] private Color[] _ratingHighlightColors;

        private List<AllSeasonsInfo> _allSeasonsInfos;
        private IDictionary<int, List<SeasonTeamsFinalistsData>> _teamsFinalistses;
        private IDictionary<int, SeasonPlayersFinalistsData[]> _playersFinalists;
        /// <summary>
        /// Number of seasons with player finalists; the last finished season sits one index below
        /// it in the season list.
        /// </summary>
        private int _activeSeasonsDelta;
        public void Initialize()
        {
            InitializeSeeasonInfos();
            InitializeFinilists();

            // With three finalist entries the shown season is _allSeasonsInfos[2], while the start
            // screen reads index 3 of the same list as the running season; zero entries would give
            // index -1, so at least one is needed.
            _activeSeasonsDelta = _uiController.GetData.SeasonPlayersFinalists.Count;

            InitializeSeasonsInfo(_bestTeamsView, _allSeasonsInfos[_activeSeasonsDelta - 1]);
            // Both dictionaries must hold the chosen SeasonId, or the indexer throws
            // KeyNotFoundException.
            InitializeSeasonInfoViewRatingElementsWithTeams(_bestTeamsView, _teamsFinalistses[_allSeasonsInfos[_activeSeasonsDelta - 1].SeasonId]);
            InitializeSeasonInfoViewRatingElementsWithPlayers(_bestPlayersView, _playersFinalists[_allSeasonsInfos[_activeSeasonsDelta - 1].SeasonId]);
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnGoToHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        public void OnOptionsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.Options);
        }

        private void InitializeSeeasonInfos()
        {
            _allSeasonsInfos = _uiController.GetData.AllSeasonsInfo;
        }

        private void InitializeFinilists()
        {
            _playersFinalists = _uiController.GetData.SeasonPlayersFinalists;
            _teamsFinalistses = _uiController.GetData.SeasonTeamsFinalists;
        }

        private void InitializeSeasonsInfo(SeasonInfoView seasonInfoView, AllSeasonsInfo seasonsInfo)
        {
            seasonInfoView.NameHolder.text = seasonsInfo.Name.ToUpper();
            seasonInfoView.StartDateHolder.text = ConvertDate(seasonsInfo.Start);
            seasonInfoView.EndDateHolder.text = ConvertDate(seasonsInfo.End);
        }

        private string ConvertDate(string date)
        {
            // Drops the first five characters and shows the rest; a string of exactly five
            // characters gives an empty label, and a shorter one makes Substring throw.
            return date.Substring(5);
        }

        private void InitializeSeasonInfoViewRatingElementsWithTeams(SeasonInfoView seasonInfoView, List<SeasonTeamsFinalistsData> seasonFinalists)
        {
            // Colours are applied before the data check, so rows keep their highlight even when
            // the method returns early.
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);
            // Subtracting positions sorts ascending, e.g. positions 3 and 1 compare as 2, so
            // position 1 moves first; this reorders the list stored in the dictionary in place.
            seasonFinalists.Sort((c1, c2) => (c1.position - c2.position));
            // Every view row needs a finalist; with fewer, no row is filled and only the error is
            // logged.
            if (seasonFinalists.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError($"[{GetType().Name}][Teams finalists data is not valid!");
                return;
            }
            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                // Row i gets the finalist with the i-th lowest position, so the first rows show
                // the leading teams.
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(seasonFinalists[i].teamId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = _uiController.GetContentProvider.GetTeamName(seasonFinalists[i].teamId).ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = seasonFinalists[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = seasonFinalists[i].position.ToString();
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithPlayers(SeasonInfoView seasonInfoView, IList<SeasonPlayersFinalistsData> seasonFinalists)
        {
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);
            // Copies the array into a new list so sorting leaves the dictionary's array in its
            // original order.
            List<SeasonPlayersFinalistsData> data = seasonFinalists.ToList();
            data.Sort((c1, c2) => (c1.position - c2.position));
            if (data.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError($"[{GetType().Name}][Players finalists data is not valid!");
                return;
            }
            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(data[i].countryId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = data[i].playerName.ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = data[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = data[i].position.ToString();
            }
        }

        private void HighlightRatingElements(IList<ElementInRatingView> ratingElements)
        {
            // Nothing is coloured when there are fewer rows than colours.
            if (ratingElements.Count < _ratingHighlightColors.Length)
            {
                return;
            }
            // Colour i goes to row i, so with two colours only the first two rows change and later
            // rows keep their prefab look.
            for (int i = 0; i < _ratingHighlightColors.Length; i++)
            {
                ratingElements[i].SetTextColor(_ratingHighlightColors[i]);
                ratingElements[i].SetPositionFrame(_ratingHighlightColors[i]);
            }
        }
    }
}
