// Stand-in for the Unity engine (not rebuilt): Object — Unity's null rules, Instantiate (whole-hierarchy clone), Destroy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Marks engine bookkeeping fields that Instantiate must not copy into a clone.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    public class Object
    {
        string _name = "";
        internal bool destroyed, dying;

        public virtual string name { get => _name; set => _name = value; }

        // Unity's null: a destroyed object compares equal to null and is false as a bool.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {   // a plain asset (Material, TextAsset, ...): a shallow copy
                var copy = (Object)original.MemberwiseClone();
                copy.destroyed = copy.dying = false;
                return (T)copy;
            }
            var cloner = new Cloner();
            GameObject root = cloner.Build(source);
            cloner.CopyComponents();
            if (parent is null)
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            else root.transform.Link(parent);
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return original is GameObject ? (T)(Object)root : (T)cloner.map[original];
        }

        public static void Destroy(Object obj)
        {
            if (!obj || obj.dying) return;
            obj.dying = true;
            switch (obj)
            {
                case GameObject go: EngineLoop.DestroyObject(go); break;
                case Transform: obj.dying = false; Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); break;
                case Component c: EngineLoop.DestroyComponent(c); break;
                default: obj.destroyed = true; break;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineLoop.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T found) return found;
            return null;
        }

        /// <summary>Builds a copy of a hierarchy and copies component fields, mapping references into the clone.</summary>
        sealed class Cloner
        {
            const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            internal readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            readonly List<(Component from, Component to)> pairs = new List<(Component, Component)>();

            public GameObject Build(GameObject src)
            {
                // Unity names a clone after its original with "(Clone)" appended; this stub gives
                // the clone root the original's name unchanged.
                var go = new GameObject(src.name, (Transform)Create(src.transform));
                go.activeSelfFlag = src.activeSelfFlag;
                map[src] = go;
                Remember(src.transform, go.transform);
                foreach (var c in src.components)
                    if (!(c is Transform)) { var copy = Create(c); go.Attach(copy); Remember(c, copy); }
                foreach (var child in src.transform.children) Build(child.gameObject).transform.Link(go.transform);
                return go;
            }

            static Component Create(Component c) => (Component)Activator.CreateInstance(c.GetType(), nonPublic: true);
            void Remember(Component from, Component to) { map[from] = to; pairs.Add((from, to)); }

            public void CopyComponents()
            {
                foreach (var (from, to) in pairs) CopyFields(from, to, typeof(Component));
            }

            /// <summary>
            /// This copies every instance field, private ones included, except those marked
            /// NoClone; Unity's Instantiate copies only serialized fields and leaves the others at
            /// the clone's own initial values.
            /// </summary>
            void CopyFields(object src, object dst, Type stopAt)
            {
                for (var t = src.GetType(); t != null && t != stopAt; t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (!f.IsDefined(typeof(NoCloneAttribute), false))
                            f.SetValue(dst, Map(f.GetValue(src), f.GetValue(dst)));
            }

            /// <summary>The value a clone's field gets; <paramref name="own"/> is what the clone's own initialiser put there.</summary>
            object Map(object v, object own)
            {
                switch (v)
                {
                    case null: return null;
                    case Object o: return map.TryGetValue(o, out var inside) ? inside : o;
                    // Unity copies an event's persistent listeners into the clone and drops only
                    // the runtime ones; here the clone gets a fresh event with no listeners at
                    // all.
                    case UnityEventBase e: return Activator.CreateInstance(e.GetType(), nonPublic: true);
                    // A delegate field is shared with the original here, whereas Unity does not
                    // serialize delegates, so a Unity clone keeps its own initial value.
                    case string: case Delegate: return v;
                }
                Type type = v.GetType();
                if (type.IsValueType) return v;
                if (map.TryGetValue(v, out var done)) return done;
                if (v is Array array && array.Rank == 1)
                {
                    var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                    map[v] = copy;
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), null), i);
                    return copy;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(type);
                    map[v] = copy;
                    foreach (var item in (IList)v) copy.Add(Map(item, null));
                    return copy;
                }
                if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
                {   // a [Serializable] plain class: deep copy
                    var copy = RuntimeHelpers.GetUninitializedObject(type);
                    map[v] = copy;
                    CopyFields(v, copy, null);
                    return copy;
                }
                // Other collections (Dictionary, HashSet, ...) are not serialized by Unity: the clone keeps its own.
                return v is IEnumerable ? own : v;
            }
        }
    }
}
