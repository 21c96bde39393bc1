/*
 * Shows the user's current match in the pause menu: team icons, names and scores are looked up by
 * team id and pushed into the match view. The refresh runs from Initialize and again each time the
 * object is enabled. The match is read from the game manager's current competition.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Quit {
    public class PauseScreen : MonoBehaviour {
        [SerializeField] private LocalisationController[] _localisationTexts;
        [SerializeField] private UIController _uiController;
        [SerializeField] private MatchView UIMatchView;

        public void Initialize() {
            UpdateMatchView();
        }

        private void SetLocalisationText() {
            // A null array means there are no texts to localise; each controller's own Initialize
            // does the work.
            if (_localisationTexts == null) {
                return;
            }
            for (var i = 0; i < _localisationTexts.Length; i++) {
                _localisationTexts[i].Initialize();
            }
        }

        private void OnEnable() {
            UpdateMatchView();
        }
        private void UpdateMatchView() {
            var match = GameManager.Instance.CurrentCompetition.CurrentUserMatch;
            UIMatchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(match.HomeTeam.TeamId));
            UIMatchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(match.GuestTeam.TeamId));
            UIMatchView.SetHomeTeamName(_uiController.GetContentProvider.GetTeamName(match.HomeTeam.TeamId));
            UIMatchView.SetGuestTeamName(_uiController.GetContentProvider.GetTeamName(match.GuestTeam.TeamId));
            UIMatchView.SetHomeScore(match.HomeScore);
            UIMatchView.SetGuestScore(match.GuestScore);
        }
    }
}
