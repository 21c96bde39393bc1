/*
 * Plain serializable holder, shown inside another component's inspector, that writes an integer
 * rating as text to its label.
 */
using Assets.Content.Scripts.System;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    [Serializable]
    public class RatingBarView
    {
        [SerializeField] private Text _ratingValueHolder;

        public Text RatingValueHolder => _ratingValueHolder;

        public void SetRatingValue(int value)
        {
            _ratingValueHolder.text = value.ToString();
        }
    }
}
