// Stand-in for Unity's UI, events and event system: Slider, Button, Toggle, UnityEvent, the pointer
// handler interfaces and an EventTrigger whose events the scene wires to enter, exit, down and up.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent enter = new UnityEvent(), exit = new UnityEvent(), down = new UnityEvent(), up = new UnityEvent();

        public void OnPointerEnter(PointerEventData eventData) => enter.Invoke();

        public void OnPointerExit(PointerEventData eventData) => exit.Invoke();

        public void OnPointerDown(PointerEventData eventData) => down.Invoke();

        public void OnPointerUp(PointerEventData eventData) => up.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Slider : Behaviour
    {
        float current;

        public float value
        {
            get => current;
            // Fixed 0 to 1 range and no event here; Unity's Slider clamps to minValue..maxValue
            // and fires onValueChanged.
            set => current = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    public class Toggle : Behaviour, IPointerClickHandler
    {
        /// <summary>
        /// Setting this field fires nothing; Unity's Toggle.isOn invokes onValueChanged with the
        /// new bool.
        /// </summary>
        public bool isOn;
        public UnityEvent onValueChanged = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
            onValueChanged.Invoke();
        }
    }
}
