// Stand-in for UnityEngine.EventSystems (the pointer handler interfaces and PointerEventData), written from the calls in src/.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    /// <summary>The host's mouse event: created by the host (new PointerEventData()) and passed to the handlers.</summary>
    public class PointerEventData { }
}
