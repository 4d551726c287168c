/*
 * Drives a confirm/cancel dialog panel. The tick button runs a caller-supplied action and may
 * switch to a next panel, while the cancel button or Escape hides the dialog and shows a back
 * panel. SetOperation and SetNextAndBackPanel must be called before Start runs, because Start
 * wires the stored action into the event only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialoguePanelScript : MonoBehaviour
{

    private UnityAction operation;
    private UnityEvent tickEvent;
    private GameObject nextPanel;
    private GameObject backPanel;
    // Start is called before the first frame update
    public Button tickButton;
    public Button cancelButton;

    void Start()
    {
        tickButton.onClick.AddListener(StartOperation);
       
        cancelButton.onClick.AddListener(CancelOperation);
        if(tickEvent == null)
        {
            tickEvent = new UnityEvent();
        }
        // Captures the delegate held at this moment; a later SetOperation does not change what the
        // tick button runs.
        tickEvent.AddListener(operation);


    }


    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && gameObject.active == true)
        {
            CancelOperation();
        }
    }

    public void SetOperation(UnityAction operation)
    {
        this.operation = operation;
    }

    public void SetNextAndBackPanel(GameObject nextPanel, GameObject backPanel)
    {
        this.nextPanel = nextPanel;
        this.backPanel = backPanel;
    }

    public void StartOperation()
    {
        Debug.Log("Tick Action is goning to run");
        tickEvent.Invoke();
        // Without a next panel, the dialog stays open after the action runs.
        if(nextPanel != null)
        {
            gameObject.SetActive(false);
            nextPanel.SetActive(true);
        }
    }
    public void CancelOperation()
    {
        gameObject.SetActive(false);
        // backPanel is used directly, so SetNextAndBackPanel must have supplied one before cancel
        // or Escape is used.
        backPanel.SetActive(true);
    }
}
