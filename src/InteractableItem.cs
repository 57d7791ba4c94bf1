/*
 * Makes a UI element draggable on a screen-space canvas and turns drops onto named targets into
 * scene progress: adding ingredients to a bowl, putting a cake in the oven, or dressing a
 * character. OnBeginDrag records the start position and, in the mixer scene, reparents the item.
 * OnDrag follows the pointer, and OnEndDrag returns most items to where they started. The real
 * effects happen in the 2D trigger callbacks, which branch on GameManager's current state and on
 * the object's name. They write into the shared Mixer, Oven, DressUp and SoundManager singletons.
 * Timed follow-ups run through Invoke by method name, so those methods must keep their exact
 * names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InteractableItem : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler,IPointerClickHandler {

    /// <summary>
    /// Chooses how the item reacts. DragSubMenuAppear responds only to clicks, DragRubExit ignores
    /// trigger entry, DragDrop handles drops and rubbing, and SimpleDragDrop stays wherever it is
    /// released.
    /// </summary>
    public enum ActionOnItem
    {
        DragDrop,
        DragRubExit,
        DragSubMenuAppear,
        RemoveAddItems,
        SimpleDragDrop
    }
    public enum CURRENTMODE
    { 
    DragDrop,
    DragRubExit,
    DragSubMenuAppear,
    RemoveAddItems
    }
    public ActionOnItem actionOnItem;
    
    public CURRENTMODE current_mod;
   

    /// <summary>
    /// Where the drag began, used to put the item back. It is a local position in the date dress-up
    /// scene and a world position everywhere else.
    /// </summary>
    Vector3 startPosition;
    public GameObject itemToSpawn;//item that interact to item with on collision
	public GameObject itemDropBase;//Base On which item will be drop
	public GameObject itemToRub; //item with which this item will interact on collision
	public GameObject subItemHolder; //item that will appear as sub item
	/// <summary>
	/// Latches after a successful drop so that repeated trigger entries don't replay the effect;
	/// the dress-up branches clear it again.
	/// </summary>
	bool isItemInstantiated;

	Vector2 pos;

    Canvas myCanvas;
    // Use this for initialization
    void Start () 
	{
        // Needs an object tagged Canvas with a Canvas component; OnDrag converts pointer positions
        // against it.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

	// Update is called once per frame
	void Update () 
	{
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        if(actionOnItem == ActionOnItem.DragSubMenuAppear)
        {
            if (subItemHolder != null)
            {
                // Slides the sub menu in and disables this button so a second click cannot replay
                // the transition.
                subItemHolder.GetComponent<TransitionMove>().playForward();
                GetComponent<Button>().interactable = false;

            }
        }
    }

    #region IDragHandler implementation

    /// <summary>
    /// Set while overlapping itemToRub so the mixer animation starts once per contact rather than
    /// on every physics step.
    /// </summary>
    bool isRubbing;
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            if (GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
                startPosition = GetComponent<RectTransform>().localPosition;
            else
                startPosition = GetComponent<RectTransform>().position;
            if (GameManager.Instance.currentState == GameManager.GameState.Mixer)
            {
                // Fully opaque while dragging; OnEndDrag drops the alpha back to 1.
                gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);


                if (this.transform.name != "mixer tool")
                {
                    // The original parent goes into Mixer's single shared slot so that OnEndDrag
                    // can put the item back under it.
                    Mixer.Instance.tempParent = this.transform.parent;
                    this.transform.SetParent(Mixer.Instance.finalParent);
                }

            }

        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            // Maps the mouse position into the canvas rectangle's local space and back to world
            // space, so the item tracks the pointer through the canvas camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
            transform.position = myCanvas.transform.TransformPoint(pos);

        }
    }
    #endregion
    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            // Every item except SimpleDragDrop ones and the mixer tool returns to its start after
            // each drag. A successful drop has already been handled by the trigger callbacks
            // during the drag.
            if (actionOnItem != ActionOnItem.SimpleDragDrop)
            {
                if (GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
                    GetComponent<RectTransform>().localPosition = startPosition;
                else if (this.transform.name != "mixer tool")
                    GetComponent<RectTransform>().position = startPosition;


            }

            if (GameManager.Instance.currentState == GameManager.GameState.Mixer)
            {


                if (this.transform.name != "mixer tool")
                {
                    // An alpha of 1 out of 255 leaves the resting ingredient almost transparent.
                    gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 1);

                    this.transform.SetParent(Mixer.Instance.tempParent);
                }
            }
        }
    }
    #endregion

    void OnTriggerEnter2D(Collider2D other)
    {
        if (actionOnItem == ActionOnItem.DragRubExit)
            return;
        // A drop counts only when the touched object has the same name as itemDropBase, the item
        // is in DragDrop mode, and it has not dropped already.
        if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.DragDrop && !isItemInstantiated)
        {
            isItemInstantiated = true;

            if(GameManager.Instance.currentState == GameManager.GameState.Mixer)
            {
               
                // Half a second later the ingredient advances the step buttons and appears in the
                // bowl.
                Invoke("DeactivateGameObjectOnColiision", .5f);
                if (this.transform.name == "Egg Dragable")
                    this.gameObject.SetActive(false);
                else if (this.transform.name == "milk")
                {
                    this.gameObject.SetActive(false);
                   
                    // Pouring plays on the separate snoring source at full volume; MilkDroping
                    // sets it back to 0.3 and stops it three seconds later.
                    SoundManager.Instance.snoringOneShot.volume = 1;
                    SoundManager.Instance.Play_Snoring_OneShot(SoundManager.Instance.pouringSound);
                    Mixer.Instance.milkBottle.SetActive(true);
                    // Each ingredient shifts the bar container left: 120 units for milk, and 100
                    // each for egg and powder.
                    Mixer.Instance.barContainer.localPosition = new Vector2(Mixer.Instance.barContainer.localPosition.x-120, Mixer.Instance.barContainer.localPosition.y);


                    Invoke("MilkDroping", 3);
                }
                else if(this.transform.name == "mixer tool")
                {
                    SoundManager.Instance.Play_OneShot(SoundManager.Instance.mixerSound);
                    // Dropping the mixer tool shows the mixer and the next button; five seconds
                    // later the tool is removed.
                    Mixer.Instance.cakeMixer.SetActive(true);
                    Mixer.Instance.nextButton.SetActive(true);
                    Invoke("RemoveMixerTool", 5);
                }
                if (this.transform.name != "mixer tool")
                {
                    SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
                }
            }

            if(GameManager.Instance.currentState == GameManager.GameState.Oven)
            {
                this.gameObject.SetActive(false);
                // PlayerPrefs key "Cake" picks which cake appears in the oven; a missing key gives
                // 0, the first entry.
                Oven.Instance.cakeInsideOven[PlayerPrefs.GetInt("Cake")].SetActive(true);
                Oven.Instance.isOvenOpenDoorClick = true;
                Oven.Instance.handIndicatorCloseDoor.SetActive(true);

            }
            if (GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
            {
                if (this.transform.name == "top")
                {
                    // Each garment opens its side bar, returns to its start, clears the drop latch
                    // and disables this component so the item stops reacting to drags. The jogging
                    // scene uses side bar indices 0, 1, 2, 4 and 5.
                    isItemInstantiated = false;

                    DressUp.Instance.SideBarIn(0);
                    GetComponent<RectTransform>().position = startPosition;
                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "tights")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(1);
                    GetComponent<RectTransform>().position = startPosition;


                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "shoes")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(2);
                    GetComponent<RectTransform>().position = startPosition;

                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "head band")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(4);
                    GetComponent<RectTransform>().position = startPosition;
                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "bow")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(5);
                    GetComponent<RectTransform>().position = startPosition;
                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
            }
            if (GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
            {
                if (this.transform.name == "Dress")
                {
                    // The date scene maps Hair to 0, Dress to 1, shoes to 2 and bags to 3,
                    // following the same steps as the jogging scene.
                    isItemInstantiated = false;

                    DressUp.Instance.SideBarIn(1);
                    GetComponent<RectTransform>().localPosition = startPosition;
                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "Hair")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(0);
                    GetComponent<RectTransform>().localPosition = startPosition;


                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "shoes")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(2);
                    GetComponent<RectTransform>().localPosition = startPosition;

                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
                else if (this.transform.name == "bags")
                {
                    isItemInstantiated = false;
                    DressUp.Instance.SideBarIn(3);
                    GetComponent<RectTransform>().localPosition = startPosition;
                    this.gameObject.GetComponent<InteractableItem>().enabled = false;
                }
            }
        }
    }
 
  
    void OnTriggerStay2D(Collider2D other)
    {
        // Rubbing starts when this DragDrop item overlaps the object named like itemToRub; only
        // the mixer tool plays an animation for it.
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragDrop && !isRubbing)
        {

            isRubbing = true;
            if (this.transform.name == "mixer tool")
            {
                Mixer.Instance.cakeMixer.GetComponent<Animator>().Play("mixer");

            }

        }
    }
   
    void OnTriggerExit2D(Collider2D other)
    {
        
        // Leaving the rub target clears the flag so the next contact can start the animation
        // again.
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragDrop)
        {
            isRubbing = false;

            if (this.transform.name == "mixer tool"){
                Mixer.Instance.cakeMixer.GetComponent<Animator>().Play("mixerIdle");
               
                
            }
            // In the oven scene, the tray leaving its target hides its sub item holder.
            if(GameManager.Instance.currentState == GameManager.GameState.Oven)
            {
                if(this.transform.name == "tray")
                {
                    subItemHolder.SetActive(false);

                }
            }

        }
    }
        

    public GameObject barFiller;
    public float timeToCompleteRubbing;
    /// <summary>
    /// The first call only shows the bar; each later call adds 0.11 to the first child's fill. From
    /// empty, ten increments reach the full mark (0.99 after nine). Repeated invocations are then
    /// cancelled, the bar resets 0.2 seconds later, and the item returns to its start.
    /// </summary>
    void StartFillingBar()
    {
        if (!barFiller.activeInHierarchy)
            barFiller.SetActive(true);
        else
        {
            barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.11f;
            if (barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1)
            {
                CancelInvoke("StartFillingBar");
                Invoke("ResetBarFiller", 0.2f);
                GetComponent<RectTransform>().localPosition = startPosition;

            }
        }
    }
    void ResetBarFiller()
    {
        // Empties the fill before hiding, so the next run starts from zero.
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;

        barFiller.SetActive(false);
    }

    void DeactivateGameObjectOnColiision()
    {
        // Advances the step counter up to a maximum of 5 and lights that button and its first
        // child, so buttons needs at least six entries. For example, 4 becomes 5 and lights
        // buttons[5]; at 5 nothing changes.
        if (Mixer.Instance.buttonNumber < 5)
        {
            Mixer.Instance.buttonNumber++;
            Mixer.Instance.buttons[Mixer.Instance.buttonNumber].gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            Mixer.Instance.buttons[Mixer.Instance.buttonNumber].transform.GetChild(0).gameObject.SetActive(true);

        }
        // Each ingredient then appears in the bowl, and the rigidbody's gravity scale is set to 1.
        if(this.transform.name == "butter Dragable") {
            Mixer.Instance.butterInBowl.SetActive(true);
            this.gameObject.SetActive(false);
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
		else if(this.transform.name == "Choclate Dragable") {
            Mixer.Instance.choclateInBowl.SetActive(true);
            this.gameObject.SetActive(false);
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
		else if(this.transform.name == "Egg Dragable") {
            Mixer.Instance.eggInBowl.SetActive(true);

            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            Mixer.Instance.barContainer.localPosition = new Vector2(Mixer.Instance.barContainer.localPosition.x - 100, Mixer.Instance.barContainer.localPosition.y);
        }
		else if(this.transform.name == "powder Dragable") {
            this.gameObject.SetActive(false);

            Mixer.Instance.powderInBowl.SetActive(true);
            Mixer.Instance.barContainer.localPosition = new Vector2(Mixer.Instance.barContainer.localPosition.x - 100, Mixer.Instance.barContainer.localPosition.y);
        }
		else if(this.transform.name == "sugar Dragable") {
            Mixer.Instance.sugarInbowl.SetActive(true);
            this.gameObject.SetActive(false);
            

            // Sugar is the step that reveals the mixer tool.
            Mixer.Instance.mixerTool.SetActive(true);
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }

	}
    void MilkDroping()
    {
        // Swaps the pouring bottle for milk in the bowl and returns the snoring source to its
        // quieter volume.
        Mixer.Instance.milkBottle.SetActive(false);

        SoundManager.Instance.snoringOneShot.volume = 0.3f;
        Mixer.Instance.milkInBowl.SetActive(true);
        SoundManager.Instance.snoringOneShot.Stop();
    }
    void RemoveMixerTool()
    {
        // Hides the tool and plays sparkles, closing the mixing step.
        this.gameObject.SetActive(false);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);

    }
    
}
