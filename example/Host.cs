using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs the typed commands on a built scene and tells what the open screen shows: the text of
    /// each active Text and the sprite name of each active Image.
    /// </summary>
    public class Host
    {
        public const float FrameTime = 1f / 30f;

        private readonly Scene _scene;

        public Host(Scene scene)
        {
            _scene = scene;
        }

        public Scene Scene => _scene;

        /// <summary>
        /// Runs one command and returns what the screen shows after it.
        /// </summary>
        public string Run(string command)
        {
            var words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "tap":
                    Tap(words[1]);
                    break;
                case "swipe":
                    Swipe(words[1]);
                    break;
                case "drag":
                    Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "network":
                    Application.internetReachability = words[1] == "off"
                        ? NetworkReachability.NotReachable
                        : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "wait":
                    return Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                default:
                    return $"unknown command: {words[0]}\n";
            }

            return Show();
        }

        /// <summary>
        /// Lets the frames run, and tells each new state of the screen on the way.
        /// </summary>
        public string Wait(float seconds)
        {
            var shown = new StringBuilder();
            var lastShown = string.Empty;
            for (var time = 0f; time < seconds - FrameTime / 2; time += FrameTime)
            {
                EngineLoop.Step(FrameTime);
                var screen = Show();
                if (screen != lastShown) shown.Append(screen);
                lastShown = screen;
            }

            return shown.ToString();
        }

        /// <summary>
        /// Presses the active, interactable button of that name, then lets a frame run.
        /// </summary>
        public void Tap(string name)
        {
            var button = ActiveComponents<Button>().FirstOrDefault(v => v.name == name && v.interactable);
            if (button == null) throw new InvalidOperationException($"no active button '{name}'");
            button.onClick.Invoke();
            EngineLoop.Step(FrameTime);
        }

        /// <summary>
        /// A finger goes down in the middle of the screen and lifts 300 points away.
        /// </summary>
        public void Swipe(string direction)
        {
            var start = new Vector3(540, 960, 0);
            var delta = direction == "up" ? new Vector3(0, 300, 0)
                : direction == "down" ? new Vector3(0, -300, 0)
                : direction == "left" ? new Vector3(-300, 0, 0) : new Vector3(300, 0, 0);
            Input.SetMouse(true, start);
            EngineLoop.Step(FrameTime);
            Input.SetMouse(false, start + delta);
            EngineLoop.Step(FrameTime);
        }

        /// <summary>
        /// Drags the active scroll view of that name by DX points, as its drag events would.
        /// </summary>
        public void Drag(string name, float dx)
        {
            var scrollRect = ActiveComponents<ScrollRect>().FirstOrDefault(v => v.name == name);
            if (scrollRect == null) throw new InvalidOperationException($"no active scroll view '{name}'");
            var slider = scrollRect.gameObject.GetComponentInChildren<TeamSelectionSlider>(true);
            slider?.OnBeginDrag();
            var content = scrollRect.content;
            content.localPosition = new Vector3(content.localPosition.x + dx, content.localPosition.y, 0);
            if (content.sizeDelta.x > 0)
                scrollRect.horizontalNormalizedPosition = Mathf.Clamp01(-content.localPosition.x / content.sizeDelta.x);
            EngineLoop.Step(FrameTime);
            slider?.OnEndDrag();
            EngineLoop.Step(FrameTime);
        }

        /// <summary>
        /// The open screen and the views that stand over it, each with its texts and images.
        /// </summary>
        public string Show()
        {
            var text = new StringBuilder();
            text.AppendLine($"[{_scene.UIController.OpenScreenType}]");
            foreach (var root in _scene.Overlays.Prepend(_scene.OpenScreen).Where(v => v != null && v.activeInHierarchy))
            {
                if (root != _scene.OpenScreen) text.AppendLine($"[{root.name}]");
                foreach (var component in root.GetComponentsInChildren<Component>())
                {
                    if (component is Button button)
                        text.AppendLine($"  [{button.name}]{(button.interactable ? "" : " (disabled)")}");
                    else if (component is Text label && label.text.Length > 0)
                        text.AppendLine($"  {label.name}: {label.text}");
                    else if (component is Image image && image.sprite != null)
                        text.AppendLine($"  {image.name} ({image.sprite.name})");
                }
            }

            return text.ToString();
        }

        private T[] ActiveComponents<T>() where T : Component =>
            _scene.Root.GetComponentsInChildren<T>().Where(v => v.gameObject.activeInHierarchy).ToArray();
    }
}
