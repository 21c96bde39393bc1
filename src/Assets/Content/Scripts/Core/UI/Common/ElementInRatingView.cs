/*
 * One row of a rating list: it exposes its text and icon holders and offers styling helpers for
 * text color and size, an optional position indicator sprite and a light or dark background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public class ElementInRatingView : MonoBehaviour
    {
        [SerializeField] private Text _positionHolder;
        [SerializeField] private Image _positionFrameHolder;
        [SerializeField] private Image _iconHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;
        [SerializeField] private GameObject _highlightedBackground;
        [SerializeField] private Image _positionIndicatorHolder;
        [SerializeField] private Image _backgraundLight;
        [SerializeField] private Image _backgraundDark;

        public Text PositionHolder => _positionHolder;
        public Image IconHolder => _iconHolder;
        public Text NameHolder => _nameHolder;
        public Text PointsHolder => _pointsHolder;

        public void SetHighlightedBackgroundState(bool state)
        {
            // Only true has an effect, turning the text blue; false leaves the current color as it
            // is.
            if (state)
            {
                SetTextColor(Color.blue);
            }
        }
        public void SetTextColor(Color color)
        {
            // Position, name and points always share one color.
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }
        public void SetTextFont(int fontSize)
        {
            _positionHolder.fontSize = fontSize;
            _nameHolder.fontSize = fontSize;
            _pointsHolder.fontSize = fontSize;
        }
        public void SetPositionFrame(Color color)
        {
        }
        public void SetActiveState(bool state)
        {
            gameObject.SetActive(state);
        }
        public void SetPositionInmdicator(Sprite indicator)
        {
            // A missing holder or a null sprite leaves the current sprite in place instead of
            // clearing it.
            if(_positionIndicatorHolder != null && indicator != null)_positionIndicatorHolder.sprite = indicator;
        }
        public void SetBackGraund(bool isDark)
        {
            // Exactly one background is active afterward: light when isDark is false, dark when
            // true.
            _backgraundLight.gameObject.SetActive(!isDark);
            _backgraundDark.gameObject.SetActive(isDark);
        }

    }
}
