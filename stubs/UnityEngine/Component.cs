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
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        // Lifecycle bookkeeping: Awake done, Start done, OnEnable delivered (and not yet OnDisable).
        [NoClone] internal bool awoken, started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) EngineLoop.Finish(routine); }
    }
}
