using System;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// What the engine starts first: it holds the data and the content, shows the loading screen
    /// while the server data update runs, and opens the start screen when it ends.
    /// </summary>
    public class ApplicationController : Singleton<ApplicationController>
    {
        [SerializeField] private UIController _uiController;

        private const string SeenFinishedSeasonsSaveKey = "SEEN_FINISHED_SEASONS";

        private DataBaseHolder _dataBaseHolder;
        private ContentProvider _contentProvider;
        private IServerProviderSystemLogick _serverProviderSystemLogick;

        public DataBaseHolder DataBaseHolder => _dataBaseHolder;
        public ContentProvider ContentProvider => _contentProvider;
        public IServerProviderSystemLogick ServerProviderSystemLogick => _serverProviderSystemLogick;

        private void Awake()
        {
            _dataBaseHolder = new DataBaseHolder();
            _contentProvider = new ContentProvider(_dataBaseHolder);
            _serverProviderSystemLogick = new ServerProviderSystemLogick(this, _uiController, _dataBaseHolder);
        }

        private void Start()
        {
            _uiController.StartLoadingIsActive = true;
            _uiController.ShowScreen(ScreenType.QuickLoadingScreen);
            // Signed after the loading screen, so at End it closes before the next screen opens.
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += OnUpdateServerData;
            _serverProviderSystemLogick.Initialize();
        }

        private void OnDestroy()
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent -= OnUpdateServerData;
        }

        private void OnUpdateServerData(ServerDataUpdateStatus updateStatus)
        {
            if (updateStatus != ServerDataUpdateStatus.End) return;
            _uiController.StartLoadingIsActive = false;
            if (new Version(Application.version) < new Version(_dataBaseHolder.MinimalAppVersion))
            {
                _uiController.ShowScreen(ScreenType.CriticalUpdateScreen);
                return;
            }

            _uiController.ShowScreen(ScreenType.Start);
            ShowSeasonCompletedScreen();
        }

        /// <summary>
        /// Shows the last finished season once, when one has finished since the player last saw
        /// one; on the first run there is nothing to catch up on.
        /// </summary>
        private void ShowSeasonCompletedScreen()
        {
            var finishedSeasons = _dataBaseHolder.SeasonPlayersFinalists.Count;
            var seenSeasons = PlayerPrefs.HasKey(SeenFinishedSeasonsSaveKey)
                ? PlayerPrefs.GetInt(SeenFinishedSeasonsSaveKey)
                : finishedSeasons;
            PlayerPrefs.SetInt(SeenFinishedSeasonsSaveKey, finishedSeasons);
            if (seenSeasons < finishedSeasons)
            {
                _uiController.ShowScreen(ScreenType.SeasonCompletedScreen);
            }
        }
    }
}
