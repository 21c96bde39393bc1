/*
 * A serializable pair of counts, set in the Inspector or through the constructor and exposed
 * read-only.
 */
using System;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating {
    [Serializable]
    public class PlayersRatingViewRule {
        [SerializeField] private int _totalElementsNumber;
        [SerializeField] private int _highLowFromCurrentElementsNumber;

        /// <summary>
        /// Stores both values as given with no range checks, so zero or negative counts pass
        /// through.
        /// </summary>
        public PlayersRatingViewRule(int totalElementsNumber, int highLowFromCurrentElementsNumber) {
            _totalElementsNumber = totalElementsNumber;
            _highLowFromCurrentElementsNumber = highLowFromCurrentElementsNumber;
        }

        public int TotalElementsNumber {
            get { return _totalElementsNumber; }
        }
        public int HighLowFromCurrentElementsNumber {
            get { return _highLowFromCurrentElementsNumber; }
        }
    }
}
