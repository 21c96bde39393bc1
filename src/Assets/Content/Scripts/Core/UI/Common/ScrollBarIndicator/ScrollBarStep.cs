/*
 * Marks a scroll step as current by making its fill image fully opaque or fully transparent while
 * keeping its color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator
{
    public class ScrollBarStep : MonoBehaviour
    {
        [SerializeField] private Image _fillImage;
        public void SetFillState(bool state)
        {
            _fillImage.color = new Color(_fillImage.color.r, _fillImage.color.g, _fillImage.color.b, state ? 1 : 0);
        }
    }
}
