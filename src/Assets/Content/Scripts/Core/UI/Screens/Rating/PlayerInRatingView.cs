/*
 * One row of a rating list: position, icon, name and points, with an optional highlight background
 * and a coloured position frame. Callers reach the text and icon holders through the properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating {
    public class PlayerInRatingView : MonoBehaviour, IRatingElement {
        [SerializeField] private Text _positionHolder;
        [SerializeField] private Image _positionFrameHolder;
        [SerializeField] private Image _iconHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;
        [SerializeField] private GameObject _highlightedBackground;

        public Text PositionHolder {
            get { return _positionHolder; }
        }
        public Image IconHolder {
            get { return _iconHolder; }
        }
        public Text NameHolder {
            get { return _nameHolder; }
        }
        public Text PointsHolder {
            get { return _pointsHolder; }
        }

        public void SetHighlightedBackgroundState(bool state) {
            _highlightedBackground.SetActive(state);
            
            // Turning the highlight on forces white text, but turning it off leaves the colours as
            // they are, so callers must set a colour themselves afterwards.
            if (state) {
                SetTextColor(Color.white);
            }
        }
        public void SetTextColor(Color color) {
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }
        public void SetPositionFrame(Color color) {
            _positionFrameHolder.color = color;
            // The frame is shown here, and nothing in this class hides it again.
            _positionFrameHolder.gameObject.SetActive(true);
        }

        public void SetActiveState(bool state) {
            gameObject.SetActive(state);
        }
    }
}
