/*
 * Makes a laundry item on the UI canvas draggable, where it follows the pointer converted into
 * canvas space. While it is dragged, the matching basket (red for coloured clothes, blue
 * otherwise) is enabled and its hint hand hidden. On release the basket is disabled and the item
 * snaps back to where the drag began. Touching itemToCollideWith is the only way the item stays:
 * it reports to the scene, scales out, reveals its replacement and destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Clothes : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private Vector3 startPosition;
    private Canvas myCanvas;
    Vector2 pos;
    public bool isColouredCloth;
    public GameObject itemToCollideWith;
    public GameObject itemToActiveOnCollision;


    void Start()
    {
        // Needs an object tagged "Canvas" that carries a Canvas component.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    void Update()
    {
        

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = GetComponent<RectTransform>().position;
        if (isColouredCloth)
        {
            WashingMachineScene.Instance.redBasket.enabled = true;
            WashingMachineScene.Instance.putcolorClothInBasket.SetActive(false);
        }
        else
        {
            WashingMachineScene.Instance.blueBasket.enabled = true;
            WashingMachineScene.Instance.putClothInBasketHand.SetActive(false);
        }
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Uses Input.mousePosition rather than the event position, converted through the canvas
        // camera into canvas-local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isColouredCloth)
        {
            WashingMachineScene.Instance.redBasket.enabled = false;
        }
        else
        {
            WashingMachineScene.Instance.blueBasket.enabled = false;
        }
        GetComponent<RectTransform>().position = startPosition;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject== itemToCollideWith)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            // Turning off the collider stops a second trigger from counting this item twice.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            WashingMachineScene.Instance.CheckAllClothesInBasket();
            gameObject.GetComponent<TransitionScale>().playForward();
            other.gameObject.GetComponent<TransitionRotate>().enabled = false;
            // The 0.22 s delay lets the scale transition play before the replacement appears and
            // this object is removed.
            Invoke("DestroyGO", .22f);
        }
    }
    void DestroyGO ()
    {
        itemToActiveOnCollision.SetActive(true);
        Destroy(gameObject);
    }

}
