// Stand-in for UnityEngine.EventSystems (the engine is not available here): handler interfaces and event data that
// Host.Click/Press/Drag/Release deliver.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public Vector2 screenPosition;
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
    }
}
