// Stand-in for UnityEngine.EventSystems: EventTrigger entries, fed by the host's drags (Engine.Drag).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only the three drag types; Unity's EventTriggerType also has pointer, scroll, select and
    /// submit types.
    /// </summary>
    public enum EventTriggerType
    {
        BeginDrag,
        Drag,
        EndDrag
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public override string ToString() => "position: " + position;
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}
