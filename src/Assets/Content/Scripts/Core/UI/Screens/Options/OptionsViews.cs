/*
 * A serializable bundle of Inspector-set references to the user panel's flag image and two Text
 * fields. Read-only properties expose them for other code to fill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    /// <summary>
    /// The user's flag, country and name.
    /// </summary>
    [Serializable]
    public class UserInfoView
    {
        [SerializeField] private Image _countryFlagHolder;
        [SerializeField] private Text _countryNameHolder;
        [SerializeField] private Text _nameHolder;

        public Image CountryFlagHolder => _countryFlagHolder;
        public Text CountryNameHolder => _countryNameHolder;
        public Text NameHolder => _nameHolder;
    }
}
