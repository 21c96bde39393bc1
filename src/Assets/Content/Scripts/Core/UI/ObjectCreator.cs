using UnityEngine;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// Makes a copy of a prefab under a parent and hands back its component.
    /// </summary>
    public static class ObjectCreator<T> where T : Component
    {
        public static T CreateObjectWithComponent(T prefab, Transform parent)
        {
            return Object.Instantiate(prefab, parent);
        }
    }
}
