/*
 * Groups the field views of the personal statistics panel. Each field pairs an icon, a title and a
 * value text, and only the value is written at runtime. PersonalStatisticsView exposes one
 * read-only field per statistic, so a caller can pass each one its string through Initialize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating {
    [Serializable]
    public class PersonalStatisticsFieldView {
        /// <summary>
        /// Icon and title are still serialized but hidden from the Inspector, so their scene
        /// references stay as set and nothing here writes to them.
        /// </summary>
        [HideInInspector] [SerializeField] private Image _iconHolder;
        [HideInInspector] [SerializeField] private Text _titleHolder;
        [SerializeField] private Text _valueHolder;

        /// <summary>
        /// Takes text that is already formatted; number formatting is left to the caller.
        /// </summary>
        public void Initialize(string value) {
            _valueHolder.text = value;
        }
    }
    /// <summary>
    /// The field views are plain serialized objects rather than components, so they are set up
    /// inline on this component.
    /// </summary>
    public class PersonalStatisticsView : MonoBehaviour {
        [SerializeField] private PersonalStatisticsFieldView _tournamentParticipationsView;
        [SerializeField] private PersonalStatisticsFieldView _tournamentVictoriesView;
        [SerializeField] private PersonalStatisticsFieldView _secondPlaceTournamentView;
        [SerializeField] private PersonalStatisticsFieldView _matchVictoriesView;
        [SerializeField] private PersonalStatisticsFieldView _shotsView;
        [SerializeField] private PersonalStatisticsFieldView _goalsView;
        [SerializeField] private PersonalStatisticsFieldView _missesView;
        [SerializeField] private PersonalStatisticsFieldView _accuracyView;
        [SerializeField] private PersonalStatisticsFieldView _pointsView;

        public PersonalStatisticsFieldView TournamentParticipationsView {
            get { return _tournamentParticipationsView; }
        }
        public PersonalStatisticsFieldView TournamentVictoriesView {
            get { return _tournamentVictoriesView; }
        }
        public PersonalStatisticsFieldView SecondPlaceTournamentView {
            get { return _secondPlaceTournamentView; }
        }
        public PersonalStatisticsFieldView MatchVictoriesView {
            get { return _matchVictoriesView; }
        }
        public PersonalStatisticsFieldView ShotsView {
            get { return _shotsView; }
        }
        public PersonalStatisticsFieldView GoalsView {
            get { return _goalsView; }
        }
        public PersonalStatisticsFieldView MissesView {
            get { return _missesView; }
        }
        public PersonalStatisticsFieldView AccuracyView {
            get { return _accuracyView; }
        }
        public PersonalStatisticsFieldView PointsView {
            get { return _pointsView; }
        }
    }
}
