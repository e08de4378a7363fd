// Stands in for Unity's UI, EventSystems, SceneManagement and Advertisements: only what the game's
// scripts name. Nothing is drawn, and ads are not rebuilt.
namespace UnityEngine.UI
{
    public class Image : Behaviour { }
    public class Mask : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

// Placeholder: the game's scripts only name this namespace.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

// Placeholder: the game's scripts only name this namespace.
namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
