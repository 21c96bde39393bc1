// Stand-in for the Unity engine (not rebuilt): UnityEngine.EventSystems — pointer data and drag handler interfaces.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
        public Vector2 position { get; set; }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
