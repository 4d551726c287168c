/*
 * Hooks the sibling EventTrigger at startup so that the start and end of a drag on this object
 * each log the pointer event; the other public methods only log.
 */
using UnityEngine;

using UnityEngine.EventSystems;


public class DragTest : MonoBehaviour
{

    private EventTrigger eventTrigger;

    private PointerEventData data1;
    private PointerEventData data2;

    void Start()
    {
        // Requires an EventTrigger on the same GameObject; without one this is null and the Add
        // calls below throw.
        var trigger = GetComponent<EventTrigger>();
       

        EventTrigger.Entry entry = new EventTrigger.Entry()
        {
            eventID = EventTriggerType.BeginDrag
        };
        // The callback receives BaseEventData, so it is cast to PointerEventData to reach pointer
        // fields.
        entry.callback.AddListener((data) => { SetDataOne((PointerEventData)data); });
        trigger.triggers.Add(entry);

        EventTrigger.Entry entryTwo = new EventTrigger.Entry()
        {
            eventID = EventTriggerType.EndDrag
        };
        entryTwo.callback.AddListener((data) => { SetDataTwo((PointerEventData)data); });
        trigger.triggers.Add(entryTwo);


    }

    public void OnDragDelegate(PointerEventData data)
    {
        Debug.Log("Dragging. " + data);
    }

    public void SetDataOne(PointerEventData data)
    {
        Debug.Log("dragging begin " + data);
     
    }
    public void SetDataTwo(PointerEventData data)
    {
        Debug.Log("dragging end " + data);
    
    }
    public void ShowDetection()
    {
        // Reports end minus start position, e.g. start (100,50) and end (160,20) log x 60 and y
        // -30.
        Debug.Log("x movemnt : "+ (data2.position.x - data1.position.x) + " y movement : " + (data2.position.y - data1.position.y));
    }

    void Update()
    {
        
    }

    public void ShowMessage()
    {
        Debug.Log("drag test ");
        
    }

    public void ShowMsg()
    {
        Debug.Log("drag test two " + data1);
    }
}
