// Stand-in for the Unity engine (not rebuilt): Component, Behaviour, MonoBehaviour (coroutine entry points).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb) EngineLoop.EnabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Lifecycle bookkeeping: Awake done, Start done, OnEnable delivered (and not yet OnDisable).
        [NoClone] internal bool awoken, started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) EngineLoop.Finish(routine); }
    }
}
