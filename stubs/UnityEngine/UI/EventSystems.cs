// Stand-in for UnityEngine.EventSystems (Unity UI): pointer event data and handler interfaces.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's only constructor takes an EventSystem; this one takes none.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
