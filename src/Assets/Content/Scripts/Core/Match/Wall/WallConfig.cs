/*
 * Holds a fixed-size list of player ids for a wall, filled in call order, plus an active flag. The
 * copy constructor duplicates the array and the fill position, so the copy can keep filling
 * without touching the source.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.Match.Wall
{
    public class WallConfig
    {
        private readonly int[] _playerIndexes;
        private int _currentIndex;

        public WallConfig(int playersCount)
        {
            IsActive = false;
            _playerIndexes = new int[playersCount];
            _currentIndex = 0;
        }
        public WallConfig(WallConfig wallConfig)
        {
            _playerIndexes = new int[wallConfig.PlayerIndexes.Length];
            for (int i = 0; i < wallConfig.PlayerIndexes.Length; i++)
            {
                _playerIndexes[i] = wallConfig._playerIndexes[i];
            }
            _currentIndex = wallConfig._currentIndex;
            IsActive = wallConfig.IsActive;
        }

        public bool IsActive { get; set; }
        public int[] PlayerIndexes => _playerIndexes;

        public void AddPlayer(int playerId)
        {
            // Once every slot is filled, further ids are dropped silently.
            if (_currentIndex > _playerIndexes.Length - 1) return;
            _playerIndexes[_currentIndex] = playerId;
            _currentIndex++;
        }
    }
}
