// Stand-in for the Unity engine (not rebuilt): UnityEngine.EventSystems — pointer data.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
        public Vector2 position { get; set; }
    }
}
