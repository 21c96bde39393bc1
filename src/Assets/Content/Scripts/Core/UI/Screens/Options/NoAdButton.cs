/*
 * Wires the button so that each click asks Purchaser to buy the no-ads shop item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    /// <summary>
    /// Buys the no-ads item.
    /// </summary>
    public class NoAdButton : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private ShopItem _noAdsItem;

        public void SetListeners()
        {
            // Clearing first keeps repeated SetListeners calls from stacking, so each click sends
            // only one Buy.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => Purchaser.Instance.Buy(_noAdsItem));
        }
    }
}
