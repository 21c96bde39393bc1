/*
 * Holds the localisation text controllers for the quit screen. Initialize does nothing, and
 * SetLocalisationText initialises each controller when the array is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Quit {
    public class QuitScreen : MonoBehaviour {
        [SerializeField] private LocalisationController[] _localisationTexts;

        public void Initialize() {
            return;
        }
        private void SetLocalisationText() {
            if (_localisationTexts == null) {
                return;
            }
            for (var i = 0; i < _localisationTexts.Length; i++) {
                _localisationTexts[i].Initialize();
            }
        }
    }
}
