/*
 * Hooks the button to the purchaser's restore call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    /// <summary>
    /// Restores what was bought before.
    /// </summary>
    public class RestoreButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        public void SetListeners()
        {
            _button.onClick.RemoveAllListeners();
            // Purchaser.Instance is read now, when SetListeners runs, not at click time.
            _button.onClick.AddListener(Purchaser.Instance.RestorePurchases);
        }
    }
}
