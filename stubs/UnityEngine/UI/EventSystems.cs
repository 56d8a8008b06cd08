// Stand-in for Unity's UnityEngine.EventSystems (engine is absent): the UIBehaviour base, EventSystem.current, pointer data and the click/submit handlers the controls answer.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components, as in Unity.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }
        public EventSystem currentEventSystem { get; private set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
    }

    /// <summary>Holds the selection; the last one enabled is current, as in Unity.</summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        public static EventSystem current { get { return s_Current != null ? s_Current : null; } set { s_Current = value; } }

        private void OnEnable() { s_Current = this; }
        private void OnDisable() { if (ReferenceEquals(s_Current, this)) s_Current = null; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
}
