/*
 * Runs a looping fill animation on a circular bar while server data updates, shows each update
 * status and closes itself when the End status arrives. Initialize subscribes to the server-data
 * event, hides the listed objects when start loading is active and starts the fill coroutine.
 * Close undoes all three steps and tells the UI controller to close the screen. The _isOpened flag
 * turns repeat Initialize calls into no-ops until Close runs.
 */
using System;
using System.Collections;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.QuickLoading {
    public class QuickLoadingScreen : MonoBehaviour, IScreen {
        [SerializeField] private UIController _uiController;
        
        [Header("BallBar Options")]
        [SerializeField] private Image _circleBarIcon;
        [Space]
        [SerializeField] private Text _downloadStatus;
        [SerializeField] private GameObject[] _hiddenWhenLoadingGameObjects;
        [SerializeField] private float _fillingStep = 0.2f;
        [SerializeField] private float _fillingDelay = 0.1f;

        private bool _isOpened;
        private Coroutine _fillingCoroutine;

        public void Initialize() {
            // This guard stops a second call from subscribing the handler twice or starting a
            // second coroutine.
            if (_isOpened) {
                return;
            }
            
            SignEvents();
            if (_uiController.StartLoadingIsActive) {
                HideGameObjects();
            }

            StartFillingCircleBar();
            
            _isOpened = true;
        }
        public void Close() {
            StopFillingCircleBar();
            // Reactivates every listed object, even those Initialize did not hide.
            ShowGameObjects();
            UnSignEvents();
            _uiController.CloseScreen();
            
            _isOpened = false;
        }

        private void OnUpdateServerData(ServerDataUpdateStatus updateStatus) {
            if (updateStatus == ServerDataUpdateStatus.End) {
                Close();
            }
            else {
                // Any status other than End is shown as the lowercased enum name.
                _downloadStatus.text = updateStatus.ToString().ToLower();
            }
        }
        
        private void HideGameObjects() {
            for (var i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++) {
                _hiddenWhenLoadingGameObjects[i].SetActive(false);
            }
        }
        private void ShowGameObjects() {
            for (var i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++) {
                _hiddenWhenLoadingGameObjects[i].SetActive(true);
            }
        }
        
        private void SignEvents() {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += OnUpdateServerData;
        }
        private void UnSignEvents() {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent -= OnUpdateServerData;
        }

        private void StartFillingCircleBar() {
            _fillingCoroutine = StartCoroutine(FillBarBallCoroutine());
        }
        private void StopFillingCircleBar() {
            if (_fillingCoroutine != null) {
                StopCoroutine(_fillingCoroutine);
                _fillingCoroutine = null;
            }
        }
        private IEnumerator FillBarBallCoroutine() {
            _circleBarIcon.fillAmount = 0.1f;
            while (true) {
                // Each tick adds _fillingStep times the frame delta, so with the defaults and a
                // 0.02 s frame the bar gains 0.2 × 0.02 = 0.004 per 0.1 s wait; once the amount
                // reaches 1, the next tick resets it to 0.
                _circleBarIcon.fillAmount = _circleBarIcon.fillAmount < 1 ? 
                            _circleBarIcon.fillAmount + _fillingStep * Time.deltaTime :
                            0;
                yield return new WaitForSeconds(_fillingDelay);
            }
        }
    }
}
