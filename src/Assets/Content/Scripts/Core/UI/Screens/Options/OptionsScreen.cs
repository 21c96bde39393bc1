/*
 * Rebuilds the options screen each time Initialize runs. It wires up the sound, no-ad and restore
 * buttons, and enables new-game only when cup saves exist. It also fills in user info, rating and
 * the current season from the UI controller's data. Each On...Clicked handler switches to another
 * screen through the UI controller.
 */
using System;
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options {
    public class OptionsScreen : MonoBehaviour, IScreen {
        [SerializeField] private UIController _uiController;
        [SerializeField] private SeasonInfoView _seasonInfoView;

        [Header("Buttons")]
        [SerializeField] private SoundButton _soundButton;
        [SerializeField] private RestoreButton _restoreButton;
        [SerializeField] private Button _startNewGameButton;
        [SerializeField] private NoAdButton _noAdButton;
        
        [Header("User Info")]
        [SerializeField] private UserInfoView _userInfoView;
        [Space]
        [SerializeField] private RatingBarView _ratingBarView;

        public void Initialize() {
            SetSoundButton();
            SetNoAdButton();
            SetRestoreButton();
            SetStartNewGameButtonState();
            UpdateUserInfoPanel();
            UpdateRatingBarView();
            SetSeson();
        }
        public void Close() {
            _uiController.CloseScreen();
        }

        private void SetSoundButton() {
            _soundButton.Initialize();
        }
        private void SetRestoreButton() {
            _restoreButton.SetListeners();
        }
        private void SetStartNewGameButtonState() {
            // Starting a new game needs saved cup progress, so the button is disabled when none
            // exists.
            _startNewGameButton.interactable = _uiController.GetGameManager.CupGameSavesExist;
        }
        private void SetNoAdButton() {
            _noAdButton.SetListeners();
        }

        public void OnStartNewGameButtonClicked() {
            _uiController.ShowScreen(ScreenType.NewGameWarningScreen);
        }
        public void OnChangeCountryButtonClicked() {
            _uiController.ShowScreen(ScreenType.CountrySelectionScreen);
        }
        public void OnRatingButtonClicked() {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }
        public void OnHallOfFameButtonClicked() {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }
        public void OnBackToStartScreen() {
            _uiController.ShowScreen(ScreenType.Start);
        }

        private void UpdateRatingBarView() {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }
        private void UpdateUserInfoPanel() {
            // Both the flag and the country name are looked up by the player's CountryId: the flag
            // from the content provider, the name from CountrysList.
            _userInfoView.CountryFlagHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(GetUserCountryId());
            // Find returns null when no country has the user's id; the name then stays empty.
            _userInfoView.CountryNameHolder.text = _uiController.GetData.CountrysList.Find(v => v.countryId == GetUserCountryId())?.name ?? string.Empty;
            _userInfoView.NameHolder.text = GetUserName();
        }
        private string GetUserName() {
            // A name that parses as an integer gets a prefix, so "12345" becomes "player12345";
            // any other name is shown as stored.
            var isNumber = Int32.TryParse(_uiController.GetData.PlayerInformation.Name, out _);
            if (isNumber) {
                return String.Format("player{0}", _uiController.GetData.PlayerInformation.Name);
            }
            return _uiController.GetData.PlayerInformation.Name;
        }
        private int GetUserCountryId() {
            return _uiController.GetData.PlayerInformation.CountryId;
        }

        private void SetSeson()
        {
        	// The season name comes from the index equal to the count of SeasonPlayersFinalists,
        	// so the list must hold more entries than that count or the indexer throws.
        	List<AllSeasonsInfo> allSeasonsInfo = _uiController.GetData.AllSeasonsInfo;
        	int daysEnd = _uiController.GetData.SeasonEndTime.Days;
        	int hoursEnd = _uiController.GetData.SeasonEndTime.Hours;
        	
        	_seasonInfoView.NameHolder.text  = allSeasonsInfo[_uiController.GetData.SeasonPlayersFinalists.Count].Name.ToUpper();
        	// The plural text is the default, so 3 days gives "3 DAYS LEFT"; the lines below
        	// overwrite it for one day or less.
        	_seasonInfoView.DaysLeftHolder.text	= string.Format("{0} DAYS LEFT", daysEnd);
        
        	// Exactly one day gives "1 DAY LEFT"; zero or negative days switch to hours, so 0 days
        	// and 5 hours gives "5 HOURS LEFT".
        	if (daysEnd == 1)
        		_seasonInfoView.DaysLeftHolder.text	= string.Format("{0} DAY LEFT", daysEnd);
        	else if (daysEnd < 1)
        	    _seasonInfoView.DaysLeftHolder.text	= string.Format("{0} HOURS LEFT", hoursEnd);
        }

    }
}
