using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NewGameWarning {
    /// <summary>
    /// Warns that a new game loses the saved cup. On confirmation the saved cup is deleted and the
    /// start screen opens, with its team picker and Start in place of Continue.
    /// </summary>
    public class NewGameWarningScreen : MonoBehaviour, IScreen {
        [SerializeField] private UIController _uiController;

        public void Initialize() {
            return;
        }

        public void Close() {
            _uiController.CloseScreen();
        }

        public void OnConfirmButtonClicked() {
            _uiController.GetGameManager.CurrentCompetition.DeleteCompetition();
            _uiController.ShowScreen(ScreenType.Start);
        }
    }
}
