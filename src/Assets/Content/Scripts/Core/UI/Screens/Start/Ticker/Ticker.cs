/*
 * Items sit in a list in row order and are drawn to the fixed row views. A timer raises an event
 * every _stepDelay seconds, and a listener answers it by pushing the next item. UpdateContentInfo
 * replaces the list without redrawing, Initialize redraws and restarts the timer, and
 * UpdateContentInfoWithStep shifts one item in and redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    /// <summary>
    /// A running list of rows. Initialize shows the content given to UpdateContentInfo; then every
    /// step asks for the next item through OnUpdateTickerContentView, and an item given with
    /// UpdateContentInfoWithStep enters at the bottom as the top row leaves.
    /// </summary>
    public class Ticker : MonoBehaviour
    {
        [SerializeField] private TickerContentView[] _rows;
        [SerializeField] private float _stepDelay = 2f;

        /// <summary>
        /// UpdateContentInfoWithStep trims this list to the row count, but UpdateContentInfo copies
        /// an array of any length.
        /// </summary>
        private readonly List<TickerContent> _content = new List<TickerContent>();
        private Coroutine _stepCoroutine;

        public event Action OnUpdateTickerContentView;

        public int TickerDataCount => _rows.Length;

        public void Initialize()
        {
            // Stopping the running timer first means a second Initialize restarts the count
            // instead of running two timers.
            Deactivate();
            ShowContent();
            _stepCoroutine = StartCoroutine(StepCoroutine());
        }

        public void Deactivate()
        {
            if (_stepCoroutine == null) return;
            StopCoroutine(_stepCoroutine);
            _stepCoroutine = null;
        }

        public void UpdateContentInfo(TickerContent[] content)
        {
            // Does not redraw; the rows change on the next Initialize or step.
            _content.Clear();
            _content.AddRange(content);
        }

        public void UpdateContentInfoWithStep(TickerContent content)
        {
            // With three rows showing A, B and C, adding D removes A, so the rows show B, C and D.
            if (_content.Count == _rows.Length) _content.RemoveAt(0);
            _content.Add(content);
            ShowContent();
        }

        private IEnumerator StepCoroutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(_stepDelay);
                OnUpdateTickerContentView?.Invoke();
            }
        }

        /// <summary>
        /// Rows beyond the content are hidden.
        /// </summary>
        private void ShowContent()
        {
            for (var i = 0; i < _rows.Length; i++)
            {
                // With three rows and two items, the third row gets null and its root object is
                // hidden.
                _rows[i].Show(i < _content.Count ? _content[i] : null);
            }
        }
    }

    public class TickerContent
    {
        public Sprite Avatar;
        public string Name;
        public int Points;
    }

    [Serializable]
    public class TickerContentView
    {
        [SerializeField] private GameObject _root;
        [SerializeField] private Image _avatarHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;

        public void Show(TickerContent content)
        {
            _root.SetActive(content != null);
            if (content == null) return;
            _avatarHolder.sprite = content.Avatar;
            // ToUpper uses the current culture.
            _nameHolder.text = content.Name.ToUpper();
            _pointsHolder.text = content.Points.ToString();
        }
    }
}
