/*
 * Shows the no-connection screen. Its refresh button reruns the server provider's setup and then
 * closes this screen through the UI controller.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NoInternet {
    public class NoInternetScreen : MonoBehaviour, IScreen {
        [SerializeField] private UIController _uiController;

        
        public void Initialize () {
            return;
        }

        public void Close () {
            _uiController.CloseScreen();
        }

        public void OnRefreshButtonClicked () {
            _uiController.GetServerProviderSystemLogick.Initialize();
            Close();
        }
    }
}
