using System;
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// Opens one screen at a time, in place of the open one, and closes back to the one before.
    /// It also hands the screens what they show: the data, the cup, the content.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        [SerializeField] private ScreenHolder[] _screens;
        [SerializeField] private bool _isAutoWork;

        private readonly Stack<ScreenHolder> _previousScreens = new Stack<ScreenHolder>();
        private ScreenHolder _openScreen;

        public bool StartLoadingIsActive { get; set; }
        public bool IsAutoWork => _isAutoWork;
        public ScreenType OpenScreenType => _openScreen == null ? ScreenType.Empty : _openScreen.Type;
        public DataBaseHolder GetData => ApplicationController.Instance.DataBaseHolder;
        public global::Cup GetCup => global::Cup.Instance;
        public ContentProvider GetContentProvider => ApplicationController.Instance.ContentProvider;
        public GameManager GetGameManager => GameManager.Instance;
        public IServerProviderSystemLogick GetServerProviderSystemLogick => ApplicationController.Instance.ServerProviderSystemLogick;

        public CupFeatures GetCupFeatures(Tournament tournament) => TournamentsStorage.Instance.GetCupFeature(tournament);

        public void ShowScreen(ScreenType screenType)
        {
            var screen = Array.Find(_screens, v => v.Type == screenType);
            if (_openScreen != null)
            {
                _openScreen.Screen.SetActive(false);
                _previousScreens.Push(_openScreen);
            }

            _openScreen = screen;
            screen.Screen.SetActive(true);
            screen.Screen.GetComponent<IScreen>()?.Initialize();
        }

        public void CloseScreen()
        {
            if (_openScreen == null) return;
            _openScreen.Screen.SetActive(false);
            _openScreen = _previousScreens.Count > 0 ? _previousScreens.Pop() : null;
            _openScreen?.Screen.SetActive(true);
            _openScreen?.Screen.GetComponent<IScreen>()?.Initialize();
        }

        /// <summary>
        /// One screen object of the scene and the type it opens for.
        /// </summary>
        [Serializable]
        public class ScreenHolder
        {
            public ScreenType Type;
            public GameObject Screen;
        }
    }
}
