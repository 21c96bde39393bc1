using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// The menus' choices: the cup tournament, the team that starts it, and play.
    /// </summary>
    public class UIInputHandler : MonoBehaviour
    {
        [SerializeField] private UIController _uiController;

        private Tournament _selectedTournament;

        public static UIInputHandler Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void OnCupTournamentSelectButtonClicked(int tournament)
        {
            _selectedTournament = (Tournament) tournament;
        }

        /// <summary>
        /// Starts a new cup of the selected tournament with this team, in place of any saved one.
        /// </summary>
        public void OnTeamSelectButtonClicked(int teamId)
        {
            var cup = _uiController.GetCup;
            cup.InitializeCompetition(_uiController.GetCupFeatures(_selectedTournament));
            cup.SelectUserTeam(teamId);
            cup.DeleteCompetition();
            cup.StartNewCup();
            PlayerStatisticsHandler.IncrementParticipations();
            _uiController.ShowScreen(ScreenType.GroupStage);
        }

        public void OnPlayMatchButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.NextMatch);
        }
    }
}
