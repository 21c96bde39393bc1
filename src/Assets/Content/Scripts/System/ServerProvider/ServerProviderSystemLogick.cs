using System.Collections;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// Runs the server data update, a status a frame: Start, LoadDataBase (the shipped data stands
    /// for the server's), Authorization, DataSynchronization, End. Without a network the
    /// no-internet screen opens instead.
    /// </summary>
    public class ServerProviderSystemLogick : IServerProviderSystemLogick
    {
        private readonly MonoBehaviour _coroutineRunner;
        private readonly UIController _uiController;
        private readonly DataBaseHolder _dataBaseHolder;

        public ServerProviderSystemLogick(MonoBehaviour coroutineRunner, UIController uiController, DataBaseHolder dataBaseHolder)
        {
            _coroutineRunner = coroutineRunner;
            _uiController = uiController;
            _dataBaseHolder = dataBaseHolder;
        }

        public bool IsOffline => Application.internetReachability == NetworkReachability.NotReachable;

        public void Initialize()
        {
            _coroutineRunner.StartCoroutine(UpdateServerData());
        }

        private IEnumerator UpdateServerData()
        {
            // Waits a frame, so a screen that called this has closed before the next one opens.
            yield return null;
            if (IsOffline)
            {
                _uiController.ShowScreen(ScreenType.NoInternetScreen);
                yield break;
            }

            RaiseUpdateServerDataEvent(ServerDataUpdateStatus.Start);
            yield return null;
            _dataBaseHolder.LoadDataBase();
            RaiseUpdateServerDataEvent(ServerDataUpdateStatus.LoadDataBase);
            yield return null;
            RaiseUpdateServerDataEvent(ServerDataUpdateStatus.Authorization);
            yield return null;
            RaiseUpdateServerDataEvent(ServerDataUpdateStatus.DataSynchronization);
            yield return null;
            RaiseUpdateServerDataEvent(ServerDataUpdateStatus.End);
        }

        private static void RaiseUpdateServerDataEvent(ServerDataUpdateStatus updateStatus)
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent?.Invoke(updateStatus);
        }
    }
}
