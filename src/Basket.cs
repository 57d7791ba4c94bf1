/*
 * Makes a UI basket draggable, but only while WashingMachineScene.Instance.isClothesCollected is
 * true: it follows the pointer across the canvas and jumps back to where the drag began when
 * released. If during the drag it touches itemToCollideWith while the door-open flag is set, it
 * hides its own clothes, loads the matching clothes and detergent into the machine, swaps the door
 * to closed, and turns itself off two seconds later. All the shared flags and objects live on
 * WashingMachineScene.Instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Basket : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startPosition;
    private Canvas myCanvas;
    private Vector2 pos;
    public GameObject itemToCollideWith;
    public GameObject[] myClothes;
    void Start()
    {
        // The canvas is looked up by tag, so exactly this object needs the "Canvas" tag and a
        // Canvas component.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(WashingMachineScene.Instance.isClothesCollected == true)
        {
            // Recorded under the same flag that OnEndDrag checks, so the snap-back always uses a
            // position from this drag.
            startPosition = this.GetComponent<RectTransform>().position;
        }
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (WashingMachineScene.Instance.isClothesCollected == true)
        {
            // Turns the raw mouse position into a point local to the canvas through the canvas
            // camera, then back into world space, so the basket sits under the pointer in any
            // canvas render mode.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
            transform.position = myCanvas.transform.TransformPoint(pos);
            // Both prompts are hidden on the first drag frame and nothing here shows them again.
            WashingMachineScene.Instance.putWhiteCloth.SetActive(false);
            WashingMachineScene.Instance.putRedCloth.SetActive(false);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (WashingMachineScene.Instance.isClothesCollected == true)
        {
            // The basket always returns on release; loading happens only through the trigger
            // during the drag.
            this.GetComponent<RectTransform>().position = startPosition;
        } 
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only this exact GameObject counts, and the door flag is only read here, never cleared.
        if (other.gameObject == itemToCollideWith && WashingMachineScene.Instance.isWashingMachineDoorOpen == true)
        {
            foreach (GameObject clothes in myClothes)
            {
                clothes.SetActive(false);
            }

            // The case is chosen by GameObject name: "RedBasket" loads the blue clothes image with
            // the coloured detergent, "BlueBasket" loads white; any other name only hides the
            // clothes and closes the door.
            if (this.gameObject.name == "RedBasket")
            {
                WashingMachineScene.Instance.colouredDetergent.GetComponent<TransitionRotate>().enabled = true;
                WashingMachineScene.Instance.colouredDetergent.GetComponent<Detergent>().enabled = true;
                WashingMachineScene.Instance.isWhiteClothesInWashingMachine = false;
                WashingMachineScene.Instance.washingMachineClothesBlue.SetActive(true);
                WashingMachineScene.Instance.washingMachineClothesWhite.SetActive(false);

                WashingMachineScene.Instance.putDetergent.SetActive(true);
                // Called by string, so renaming InteractFasle silently breaks this; after two
                // seconds the disabled component stops getting drag events.
                Invoke("InteractFasle",2f);
            }

            else if (this.gameObject.name == "BlueBasket")
            {
                WashingMachineScene.Instance.whiteDetergent.GetComponent<TransitionRotate>().enabled = true;
                WashingMachineScene.Instance.whiteDetergent.GetComponent<Detergent>().enabled = true;

                WashingMachineScene.Instance.isWhiteClothesInWashingMachine = true;
                WashingMachineScene.Instance.washingMachineClothesWhite.SetActive(true);
                WashingMachineScene.Instance.washingMachineClothesBlue.SetActive(false);

                WashingMachineScene.Instance.putDetergent.SetActive(true);
                Invoke("InteractFasle", 2f);
            }

            WashingMachineScene.Instance.doorOpen.SetActive(false);
            WashingMachineScene.Instance.doorClose.SetActive(true);
        }
    }

    private void InteractFasle()
    {
        this.gameObject.GetComponent<Basket>().enabled = false;
    }
}
