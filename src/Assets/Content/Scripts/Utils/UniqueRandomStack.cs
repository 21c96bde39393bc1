using System.Collections.Generic;
using UnityEngine;

namespace Assets.Content.Scripts.Utils
{
    /// <summary>
    /// Random indices below a count, none given twice until all of them were given.
    /// </summary>
    public class UniqueRandomStack
    {
        private readonly int _count;
        private readonly List<int> _indices = new List<int>();

        public UniqueRandomStack(int count)
        {
            _count = count;
        }

        public int GetIndex()
        {
            if (_indices.Count == 0)
            {
                for (var i = 0; i < _count; i++) _indices.Add(i);
            }

            var position = Random.Range(0, _indices.Count);
            var index = _indices[position];
            _indices.RemoveAt(position);
            return index;
        }
    }
}
