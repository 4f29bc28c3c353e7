// Stands in for the Unity engine (not the real one): UI components, event-system interfaces, SceneManagement.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Image.SetNativeSize resizes the RectTransform
        /// to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
