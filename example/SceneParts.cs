/*
 * Builds Unity objects the way the editor's saved data would leave them: game objects carrying a
 * RectTransform, components whose private fields are filled by reflection, UI texts, images,
 * buttons, and one-pixel placeholder sprites. Add and New both pass through Set, which takes
 * alternating field names and values.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Makes the scene's objects as the Unity editor would: game objects, components and their
    /// serialized fields, UI elements and blank placeholder art.
    /// </summary>
    public static class SceneParts
    {
        public static GameObject Object(string name, Transform parent, bool active = true)
        {
            // The RectTransform lets callers cast transform to RectTransform, as the team
            // selection layout does.
            var gameObject = new GameObject(name, typeof(RectTransform));
            if (parent != null) gameObject.transform.SetParent(parent);
            gameObject.SetActive(active);
            return gameObject;
        }

        public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
        {
            // An existing component of the type is reused, so a second Add only sets fields.
            var component = gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
            return Set(component, fields);
        }

        /// <summary>
        /// A plain serialized class, such as a view holding its texts.
        /// </summary>
        public static T New<T>(params object[] fields) where T : new() => Set(new T(), fields);

        /// <summary>
        /// Sets serialized fields by name, given as name, value, name, value...
        /// </summary>
        public static T Set<T>(T target, params object[] fields)
        {
            // An odd-length list fails on the missing value with IndexOutOfRangeException.
            for (var i = 0; i < fields.Length; i += 2)
            {
                FindField(target.GetType(), (string) fields[i]).SetValue(target, fields[i + 1]);
            }

            return target;
        }

        public static Text Text(Transform parent, string name, string text = "")
        {
            var label = Object(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        public static Image Image(Transform parent, string name, Sprite sprite = null)
        {
            var image = Object(name, parent).AddComponent<Image>();
            image.sprite = sprite;
            return image;
        }

        public static Button Button(Transform parent, string name, UnityAction onClick = null)
        {
            var button = Object(name, parent).AddComponent<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        public static Sprite Placeholder(string name)
        {
            // Texture and sprite both carry the name, which Show prints for the image.
            var sprite = Sprite.Create(new Texture2D(1, 1) {name = name}, new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        private static FieldInfo FindField(Type type, string name)
        {
            // Walks up the base types because GetField does not return private fields declared on
            // a base class; no match anywhere throws MissingFieldException.
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) return field;
            }

            throw new MissingFieldException(name);
        }
    }
}
