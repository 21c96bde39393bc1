/*
 * Shows which page of a horizontal scroll is in view. On the first Initialize it creates one step
 * image per page. On each update it fills the step under the current normalized scroll position,
 * empties the rest and raises OnStepChanged with that index. Initialize subscribes to the
 * ScrollRect's value changes; Deactivate removes every listener on it, including any added
 * elsewhere.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator
{
    public class ScrollBarIndicator : MonoBehaviour
    {
        [Header("ScrollRect component of a scroll")]
        [SerializeField] private ScrollRect _scrollRect;

        [Space]
        [SerializeField] private Transform _scrollBarStepsParrent;

        [Space]
        [SerializeField] private ScrollBarStep _scrollBarStepPrefab;

        private ScrollBarStep[] _scrollBarSteps;

        private bool _isInitialized;

        public event Action<int> OnStepChanged;

        private float ScrollValue => _scrollRect.horizontalNormalizedPosition;
        private int CurrentIndicator
        {
            get
            {
                // This works out to (int)(scroll × step count): with 4 steps, 0.6 gives 2, and
                // exactly 1 gives 4, which the check below lowers to 3 so the last step is lit.
                // Casting truncates toward zero, so small negative values give 0.
                var index = (int)((10 * ScrollValue) / (10f / _scrollBarSteps.Length));
                if (ScrollValue >= 1)
                {
                    index -= 1;
                }
                return index;
            }
        }
        public void Initialize(int stepsCount)
        {
            if(!_isInitialized)
            {
                InitializeScrollBarStepsArray(stepsCount);
                InstantiateScrollBarSteps(stepsCount);
                _isInitialized = true;
            }
            // Runs on every call, so the indicator matches the scroll before any drag.
            UpdateIndicators();
            // Each call adds another listener, so repeated Initialize calls without Deactivate
            // between them update more than once per change.
            SignScrollEvents();
        }
        public void Deactivate()
        {
            _scrollRect.onValueChanged.RemoveAllListeners();
        }
        private void SignScrollEvents()
        {
            _scrollRect.onValueChanged.AddListener((delegate(Vector2 scrollPosition)
            {
                UpdateIndicators();
                return;
            }));
        }
        private void UpdateIndicators()
        {
            for (int i = 0; i < _scrollBarSteps.Length; i++)
            {
                if (i == CurrentIndicator)
                {
                    SetIndicatorState(CurrentIndicator, true);
                    // The event fires on each update, even when the index did not change.
                    if (OnStepChanged != null)
                    {
                        OnStepChanged(CurrentIndicator);
                    }
                    continue;
                }
                SetIndicatorState(i, false);
            }
        }
        private void SetIndicatorState(int stepNumber, bool state)
        {
            _scrollBarSteps[stepNumber].SetFillState(state);
        }
        private void InstantiateScrollBarSteps(int count)
        {
            for (int i = 0; i < count; i++)
            {
                _scrollBarSteps[i] = ObjectCreator<ScrollBarStep>.CreateObjectWithComponent(_scrollBarStepPrefab, _scrollBarStepsParrent);
            }
            // A single page needs no indicator, so its only step is hidden.
            if (_scrollBarSteps.Length == 1)
            {
                _scrollBarSteps[0].gameObject.SetActive(false);
            }
        }
        private void InitializeScrollBarStepsArray(int length)
        {
            _scrollBarSteps = new ScrollBarStep[length];
        }
    }
}
