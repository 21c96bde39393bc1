/*
 * One row of a rating table: it exposes its position, icon, name and points holders and has
 * setters for text colour, position frame, highlighted background and position indicator.
 */
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    public class TeamInRatingView : MonoBehaviour, IRatingElement
    {
        [SerializeField]
        private Text _positionHolder;
        [SerializeField]
        private Image _positionFrameHolder;

        [SerializeField]
        private Image _iconHolder;
        [SerializeField]
        private Text _nameHolder;
        [SerializeField]
        private Text _pointsHolder;

        [SerializeField]
        private GameObject _highlightedBackground;
        [SerializeField]
        private Image _positionIndicatorHolder;

        public Text PositionHolder
        {
            get { return _positionHolder; }
        }

        public Image IconHolder
        {
            get { return _iconHolder; }
        }

        public Text NameHolder
        {
            get { return _nameHolder; }
        }

        public Text PointsHolder
        {
            get { return _pointsHolder; }
        }

        /// <summary>
        /// Hiding the background leaves the text colour as it was; showing it turns position, name
        /// and points white, replacing any highlight colour set before.
        /// </summary>
        public void SetHighlightedBackgroundState(bool state)
        {
            _highlightedBackground.SetActive(state);
            if (state)
            {
                SetTextColor(Color.white);
            }
        }

        /// <summary>
        /// Leaves the frame's colour untouched; SetPositionFrame handles that.
        /// </summary>
        public void SetTextColor(Color color)
        {
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }

        public void SetPositionFrame(Color color)
        {
            // The frame becomes visible as soon as it is given a colour.
            _positionFrameHolder.color = color;
            _positionFrameHolder.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows the given indicator's sprite. Null arguments are ignored.
        /// </summary>
        public void SetPositionInmdicator(Image indicator)
        {
            if (_positionIndicatorHolder != null && indicator != null)
            {
                _positionIndicatorHolder.sprite = indicator.sprite;
            }
        }

        public void SetActiveState(bool state)
        {
        }
    }
}
