/*
 * Makes a room object draggable on the UI canvas. When a drag starts it saves its position, hides
 * its shadow and shows the open drawer or arrow for its type, then it follows the pointer. When
 * the drag ends it snaps back and hides those hints. A drop is detected by trigger contact during
 * the drag, not at release. A match plays a sound, reports to
 * RoomCleaningScene.CheckIfAllItemsDone and destroys the item and its shadow, with a 0.22 s scale
 * animation first for drawer and trash items. Placement items are told apart by GameObject name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoomItems : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum ItemType
    {
        Trash,Drawer,Drawer2,Clock,Placement
    }
    /// <summary>
    /// Rect position saved at drag start; OnEndDrag restores it.
    /// </summary>
    private Vector3 startPosition;
    private Canvas myCanvas;
    private Vector2 pos;
    public ItemType itemType;
    public GameObject myShadow;
    void Start()
    {
        // Needs an object tagged "Canvas" with a Canvas component; OnDrag converts pointer
        // positions through it.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Any drag hides the scene's starting arrow.
        RoomCleaningScene.Instance.startingArrow.SetActive(false);


        startPosition = GetComponent<RectTransform>().position;
        if (myShadow != null)
        {
            myShadow.SetActive(false);
        }
        if (itemType == ItemType.Drawer)
        {
            RoomCleaningScene.Instance.openDrawer.SetActive(true);
            RoomCleaningScene.Instance.drawerArrow.SetActive(true);
        }
        else if(itemType == ItemType.Drawer2)
        {
            RoomCleaningScene.Instance.openDrawer2.SetActive(true);
            RoomCleaningScene.Instance.drawer2Arrow.SetActive(true);
        }
        else if(itemType == ItemType.Trash)
        {
            RoomCleaningScene.Instance.trashArrow.SetActive(true);
        }
        else if(itemType == ItemType.Placement)
        {
            // Placement items are matched by exact GameObject name, so renaming one in the scene
            // disables its arrow and its drop.
            if(gameObject.name == "RemoteControl")
            {
                RoomCleaningScene.Instance.remoteArrow.SetActive(true);
            }
            if (gameObject.name == "Ball")
            {
                RoomCleaningScene.Instance.ballArrow.SetActive(true);
            }
            if (gameObject.name == "Cup")
            {
                RoomCleaningScene.Instance.cupArrow.SetActive(true);
            }
        }
            // Moving to the last sibling slot draws the item above the other children while it is
            // dragged.
            transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {

        // Reads Input.mousePosition rather than eventData and converts it into canvas-local
        // coordinates with the canvas camera. TransformPoint then turns that back into a world
        // position for transform.position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);


    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The item always returns to its start; a successful drop has already scheduled its
        // destruction from OnTriggerEnter2D.
        GetComponent<RectTransform>().position = startPosition;
        if (myShadow != null)
        {
            myShadow.SetActive(true);
        }
        if (itemType == ItemType.Drawer)
        {
            RoomCleaningScene.Instance.openDrawer.SetActive(false);
            RoomCleaningScene.Instance.drawerArrow.SetActive(false);
        }
        else if (itemType == ItemType.Drawer2)
        {
            RoomCleaningScene.Instance.openDrawer2.SetActive(false);
            RoomCleaningScene.Instance.drawer2Arrow.SetActive(false);
        }
        else if (itemType == ItemType.Trash)
        {
            RoomCleaningScene.Instance.trashArrow.SetActive(false);
        }
        else if (itemType == ItemType.Placement)
        {
            if (gameObject.name == "RemoteControl")
            {
                RoomCleaningScene.Instance.remoteArrow.SetActive(false);
            }
            if (gameObject.name == "Ball")
            {
                RoomCleaningScene.Instance.ballArrow.SetActive(false);
            }
            if (gameObject.name == "Cup")
            {
                RoomCleaningScene.Instance.cupArrow.SetActive(false);
            }
        }

        // Shoes and Cap move to the first sibling slot so they draw behind the other children.
        // Shoes also moves its shadow, so myShadow must be assigned for it.
        if (gameObject.name == "Shoes" )
        {
            transform.SetAsFirstSibling();
            myShadow.transform.SetAsFirstSibling();
        }
        if (gameObject.name == "Cap")
        {
            transform.SetAsFirstSibling();
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each branch needs both the target collider's name and this item's type or name, so any
        // other collider does nothing.
        if (other.name == "DrawerCollider" && itemType == ItemType.Drawer)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            gameObject.GetComponent<TransitionScale>().playForward();
            // The 0.22 s delay lets the scale animation play before CloseDrawer destroys the item.
            Invoke("CloseDrawer",0.22f);
        }
        if (other.name == "Drawer2Collider" && itemType == ItemType.Drawer2)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            gameObject.GetComponent<TransitionScale>().playForward();
            Invoke("CloseDrawer2", 0.22f);
        }
        if (other.name == "TrashCollider" && itemType == ItemType.Trash)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            RoomCleaningScene.Instance.trashArrow.SetActive(false);
            gameObject.GetComponent<TransitionScale>().playForward();
            Invoke("DestroyGO",0.22f);
        }
        if (other.name == "RemoteCollider" && gameObject.name == "RemoteControl")
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            RoomCleaningScene.Instance.remoteArrow.SetActive(false);
            // The target's own image is turned on, so the item appears in place while the dragged
            // copy is removed.
            other.GetComponent<Image>().enabled = true;
            // A zero-delay Invoke still defers the destroy until after this callback returns.
            Invoke("DestroyGO", 0f);
        }
        if (other.name == "BallCollider" && gameObject.name == "Ball")
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            RoomCleaningScene.Instance.ballArrow.SetActive(false);
            other.GetComponent<Image>().enabled = true;
            Invoke("DestroyGO", 0f);
        }
        if (other.name == "CupCollider" && gameObject.name == "Cup")
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            RoomCleaningScene.Instance.CheckIfAllItemsDone();
            RoomCleaningScene.Instance.cupArrow.SetActive(false);
            other.GetComponent<Image>().enabled = true;
            Invoke("DestroyGO", 0f);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the lines after it still run and close the
    /// drawer and its arrow.
    /// </summary>
    void CloseDrawer() 
    {
        Destroy(gameObject);
        if (myShadow != null)
        {
            Destroy(myShadow);
        }
        RoomCleaningScene.Instance.openDrawer.SetActive(false);
        RoomCleaningScene.Instance.drawerArrow.SetActive(false);
    }
    void CloseDrawer2() 
    {
        Destroy(gameObject);
        if (myShadow != null)
        {
            Destroy(myShadow);
        }
        RoomCleaningScene.Instance.openDrawer2.SetActive(false);
        RoomCleaningScene.Instance.drawer2Arrow.SetActive(false);
    }
    /// <summary>
    /// Removes the item and, when one is set, its shadow.
    /// </summary>
    private void DestroyGO()
    {
        Destroy(gameObject);
        if (myShadow != null)
        {
            Destroy(myShadow);
        }
    }
}
