// Stand-in for the Unity engine (not rebuilt): GameObject — components, activation, child search.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
            : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (var type in components ?? Type.EmptyTypes)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => activeSelfFlag;
        /// <summary>
        /// A destroyed object reads as inactive here, whereas Unity throws
        /// MissingReferenceException when a destroyed GameObject is used.
        /// </summary>
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, whereas Unity throws
            // MissingReferenceException.
            if (activeSelfFlag == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was == activeInHierarchy) return;
            if (value) EngineLoop.Activate(this); else EngineLoop.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T found) return found;
            return default;
        }

        /// <summary>
        /// This is internal here, while Unity's GetComponent(Type) is public.
        /// </summary>
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>Self first, then depth-first in child order; inactive branches skipped unless asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children)
                if (includeInactive || child.gameObject.activeSelfFlag) Collect(child.gameObject, found, includeInactive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (need.type != null && GetComponent(need.type) is null) AddComponent(need.type);
            if (typeof(Transform).IsAssignableFrom(type))
                return type.IsInstanceOfType(transform) ? transform : ReplaceTransform(type);
            var c = (Component)Activator.CreateInstance(type, nonPublic: true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Awaken(mb);
            return c;
        }

        /// <summary>AddComponent&lt;RectTransform&gt; on a plain object swaps its Transform, as Unity does.</summary>
        Transform ReplaceTransform(Type type)
        {
            var old = transform;
            var t = (Transform)Activator.CreateInstance(type, nonPublic: true);
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.parentT = old.parentT;
            if (old.parentT is not null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
            foreach (var child in old.children) { child.parentT = t; t.children.Add(child); }
            components[components.IndexOf(old)] = t;
            t.gameObject = this;
            transform = t;
            old.destroyed = true;
            return t;
        }
    }
}
