/*
 * Turns a horizontal drag on this object into a slide on the parent panel. Start registers
 * BeginDrag and Drag callbacks on the EventTrigger at runtime. Begin-drag records the start x, and
 * each drag event records the current x and checks the swipe distance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlideOneScript : MonoBehaviour
{
    public GameObject parentPanel;
    private EventTrigger trigger;
    private float xone;
    private float xtwo;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an EventTrigger on the same object; these entries are added in code on top of
        // any set in the Inspector.
        trigger = gameObject.GetComponent<EventTrigger>();

        EventTrigger.Entry entryBD = new EventTrigger.Entry();
        entryBD.eventID = EventTriggerType.BeginDrag;
        entryBD.callback.AddListener((data) => { SetDataOne((PointerEventData)data); });
        trigger.triggers.Add(entryBD);

        EventTrigger.Entry entryD = new EventTrigger.Entry();
        entryD.eventID = EventTriggerType.Drag;
        entryD.callback.AddListener((data) => { SetDataTwo((PointerEventData)data); });
        trigger.triggers.Add(entryD);

    }

    public void SetDataOne(PointerEventData data)
    {
        xone = data.position.x;
    }

    public void SetDataTwo(PointerEventData data)
    {
        xtwo = data.position.x;
        TakeAction();
    }

    private void TakeAction()
    {
        bool left = xtwo < xone;
        float w = Screen.width;
        float s = left ? (xone - xtwo) : (xtwo - xone);
        // The threshold is 15% of screen width. At 1080 pixels wide, a drag from 600 to 400 covers
        // 200, which is at least 162, so the panel slides left. The check repeats on every later
        // drag event.
        if (s >= w * 0.15)
        {
            if (left)
            {
                
                parentPanel.GetComponent<SlideEffectScript>().SlideLeft();
            }
            else
            {
                parentPanel.GetComponent<SlideEffectScript>().SlideRight();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
