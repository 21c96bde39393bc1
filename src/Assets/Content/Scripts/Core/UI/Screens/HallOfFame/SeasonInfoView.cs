/*
 * A serializable group of Inspector-set references to a season panel's Text fields and its rating
 * row views. Read-only properties expose them so other code can fill them without reassigning
 * them.
 */
using System;
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    /// <summary>
    /// A season's name, days left, dates and rating rows.
    /// </summary>
    [Serializable]
    public class SeasonInfoView
    {
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _daysLeftHolder;
        [SerializeField] private Text _startDateHolder;
        [SerializeField] private Text _endDateHolder;
        /// <summary>
        /// One view per rating row; the row count is set by the array in the Inspector.
        /// </summary>
        [SerializeField] private ElementInRatingView[] _elementInRatingViews;

        public Text NameHolder => _nameHolder;
        public Text DaysLeftHolder => _daysLeftHolder;
        public Text StartDateHolder => _startDateHolder;
        public Text EndDateHolder => _endDateHolder;
        public ElementInRatingView[] ElementInRatingViews => _elementInRatingViews;
    }
}
