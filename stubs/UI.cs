// A plain stand-in for Unity's UI, event and TextMeshPro types, not the engine itself: only the
// members that the scripts in src/ and the host in example/ call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    // As in Unity, the Button takes a pointer click itself and invokes onClick while interactable.
    public class Button : Behaviour, EventSystems.IPointerClickHandler
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public void OnPointerClick(EventSystems.PointerEventData eventData)
        {
            if (interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color faceColor = UnityEngine.Color.white;
    }
}
