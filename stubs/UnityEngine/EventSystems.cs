// Stand-in for Unity's UnityEngine.EventSystems (engine not rebuilt): event system, event data, EventTrigger handlers.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    // Pointer events come from StandIn.Click/PointerDown/PointerUp; the selected object gets OnUpdateSelected each frame.
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        // True while a StandIn pointer press is held on a UI object.
        public bool IsPointerOverGameObject() { return StandIn.uiPressed && StandIn.uiPressed.inScene; }

        void OnEnable() { if (!current) current = this; }
        void OnDisable() { if (current == this) current = null; }
        void Update()
        {
            var g = StandIn.uiSelected;
            if (current != this || !g || !g.inScene) return;
            StandIn.Trigger(g, t => t.OnUpdateSelected(new BaseEventData()));
        }
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }
}
