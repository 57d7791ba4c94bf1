/*
 * Makes a detergent bottle draggable toward the washing machine drawer. The drawer opens on any
 * drag, but the pour runs only when the bottle name fits the load: "BlueDetergent" for white
 * clothes, "PinkDetergent" otherwise. In that case the bottle moves, disables its own Detergent
 * component, and then runs on timers: it tilts after 1 s, shows powder after 2 s, and returns
 * after 4 s. The return enables the machine's wire button and shows its hint hand. A wrong bottle
 * only follows the pointer and snaps back when released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Detergent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    Vector3 startPosition;
    private Canvas myCanvas;
    Vector2 pos;
    public GameObject itemToCOllideWith;
    public Animator myCap;
    // Use this for initialization
    void Start()
    {
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Expects two TransitionRotate components: the first is stopped here, and the second does
        // the pouring tilt in RotatePowder.
        GetComponent<TransitionRotate>().enabled = false;
        startPosition = GetComponent<RectTransform>().position;
        WashingMachineScene.Instance.washingMachineDrawer.SetActive(true);
        if (WashingMachineScene.Instance.isWhiteClothesInWashingMachine && transform.name == "BlueDetergent")
        {
            gameObject.GetComponent<TransitionMove>().playForward();
            // With this component disabled, the EventSystem stops sending it further drag events.
            gameObject.GetComponent<Detergent>().enabled = false;
            WashingMachineScene.Instance.putDetergent.SetActive(false);
            Invoke("RotatePowder", 1);
        }
        else if (!WashingMachineScene.Instance.isWhiteClothesInWashingMachine && transform.name == "PinkDetergent")
        {
            gameObject.GetComponent<TransitionMove>().playForward();
            gameObject.GetComponent<Detergent>().enabled = false;
            WashingMachineScene.Instance.putDetergent.SetActive(false);
            Invoke("RotatePowder", 1);
        }
    }
    void RotatePowder ()
    {
        gameObject.GetComponents<TransitionRotate>()[1].playForward();
        Invoke("PowderParticlActive", 1);
        Invoke("DetergentBackToPosition", 3);
    }
    void PowderParticlActive()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Undoes the pour: it closes the drawer, hides the powder child, reverses both transitions and
    /// lets the wire button be clicked.
    /// </summary>
    void DetergentBackToPosition ()
    {
        WashingMachineScene.Instance.washingMachineDrawer.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.GetComponents<TransitionRotate>()[1].playReverse();
        gameObject.GetComponent<TransitionMove>().playReverse();
        WashingMachineScene.Instance.wireButtonClickable = true;
        WashingMachineScene.Instance.machineOnHand.SetActive(true);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Same pointer-to-canvas conversion as the clothes: the mouse position is mapped into
        // canvas-local space, then back to world space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<RectTransform>().position = startPosition;
        WashingMachineScene.Instance.washingMachineDrawer.SetActive(false);

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == itemToCOllideWith)
        {
            // white clothes
            if (WashingMachineScene.Instance.isWhiteClothesInWashingMachine)
            {
                if (transform.name=="BlueDetergent")
                {
                }
                
            }

            // colored clothes
            else 
            {
                if (transform.name == "PinkDetergent")
                {
                }
             
            }
        }
    }

   
}
