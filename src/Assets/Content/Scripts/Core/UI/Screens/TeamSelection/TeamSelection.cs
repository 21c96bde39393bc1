using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.TeamSelection
{
    /// <summary>
    /// All teams in a slider; the selected one starts the cup as the start screen's Start does.
    /// </summary>
    public class TeamSelection : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        public void Initialize()
        {
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnTeamSelected(int teamId)
        {
            UIInputHandler.Instance.OnTeamSelectButtonClicked(teamId);
        }
    }
}
