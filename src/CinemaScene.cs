/*
 * Runs the cinema level, from a locked start screen through the snack, stick and glasses tasks to
 * a gift reward. After the lock screen is tapped, the side bar and a typed start popup open, and a
 * repeating snore plays. The player picks popcorn, a drink and an ice cream from the sub side bar,
 * triggers the stick, and finishes a glasses puzzle. Each of these sets one of five flags, and
 * CheckIfTasksCompleted shows the level-complete button once all five are set. Separate
 * is*Complete flags only drive the ticks in the task list. Rewarded-video events unlock whichever
 * sub item lock was tapped last.
 */
using UnityEngine;
using UnityEngine.UI;

public class CinemaScene : BaseMenu
{
    #region Singleton
    private static CinemaScene instance;
    private CinemaScene() { }

    /// <summary>
    /// Looks up the scene object with FindObjectOfType on first access and caches it. It stays null
    /// if no CinemaScene is active in the scene.
    /// </summary>
    public static CinemaScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CinemaScene>();
            }
            return instance;
        }
    }
    #endregion
    public TransitionMove startPopup;
    public string startPopupText;
    public GameObject popCorn;
    public GameObject drink;
    public GameObject iceCream;
    public GameObject boyGlasses;
    public GameObject girlGlasses;
    public GameObject girlEyes;
    public GameObject boyEyes;
    public TransitionMove sideBar;
    public TransitionMove subSideBar;
    public GameObject[] subSidebarItems;
    public GameObject scrollRectContent;
    public GameObject babaGeSleeping;
    public GameObject auntyGeStick;
    public Sprite[] popCornSprites;
    public Sprite[] drinkSprites;
    public Sprite[] iceCreamSprites;
    public GameObject[] glassBase;
    public GameObject glassesMiniGame;
    /// <summary>
    /// Per-colour counters read by CheckGlassGameComplete, which acts only when a counter equals
    /// exactly 2.
    /// </summary>
    public int glassBlueSide;
    public int glassRedSide;
    public GameObject thaaaa;
    /// <summary>
    /// Set when the glasses puzzle panel closes; it is one of the five completion flags and also
    /// stops GlassesBtnCallBack from opening the puzzle again.
    /// </summary>
    public bool miniGameplayed;
    public bool stickHit;
    public bool popcornSelected;
    public bool icecreamSelected;
    public bool drinkSelected;
    public GameObject levelCompleteBtn;
    public GameObject giftPopUp;
    public UITextTypeWriter textWriter;

    public GameObject openGiftBox;
    public GameObject closeGiftBox;
    public GameObject[] gifts;

    public GameObject tasklistButton;
    public GameObject taskPopup;
    /// <summary>
    /// These are set when a category button is pressed, not when an item is chosen, and they only
    /// control which ticks TaskListTickController shows.
    /// </summary>
    bool isPopCornComplete;
    bool isDrinkComplete;
    bool isStickComplete;
    bool isIcecreamComplete;
    bool isGlassessComplete;
    public GameObject popcornTick;
    public GameObject drinktick;
    public GameObject stickTick;
    public GameObject icecreamTick;
    public GameObject glassessTick;

    public GameObject lockButton;

    bool isMenuButtonPressed;
    public GameObject[] menuButtonItems;
    public Image soundBtn;
    public Sprite soundOn, soundOff;
    /// <summary>
    /// Holds the lock button passed to SubItemLock so that GainRewardAfterVideo can hide it after
    /// the ad.
    /// </summary>
    GameObject subItemLockButton;
    /// <summary>
    /// Makes sure the popcorn mini game panel opens only on the first press of the popcorn button.
    /// </summary>
    bool popCornMiniGameCheck;
    public GameObject miniGame;
    public GameObject lockBtn;


    /// <summary>
    /// Saved stats are strings, so the lock button is hidden only when the stored value is exactly
    /// "False".
    /// </summary>
    private void Start()
    {
        giftPopUp.SetActive(false);
        lockBtn.SetActive(true);
        if (GameManager.Instance.gameStats.CinemaItemLocked == "False")
        {
            lockButton.SetActive(false);
        }
       
    }
    /// <summary>
    /// Invoke runs on scaled time, so timeScale is set back to 1 first. Otherwise the 0.5 s call to
    /// AfterLockScreen would not fire.
    /// </summary>
    public void StartlockbtnCallBack()
    {
        Time.timeScale = 1;
        lockBtn.SetActive(false);
        Invoke("AfterLockScreen", .5f);
        
    }
    /// <summary>
    /// Starts typing at once, while the popup itself slides in 0.2 s later, 0.7 s after the lock
    /// screen was tapped.
    /// </summary>
    void AfterLockScreen()
    {
        sideBar.playForward();
        Invoke("ShowStartPopup", 0.2f);
        textWriter.StartTyping(startPopupText);
        SoundManager.Instance.Play_BGM(SoundManager.Instance.cinemaBGM);
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means reward events reach only an enabled
    /// scene.
    /// </summary>
    private void OnEnable()
    {
        AdsManager.RewardedVideoWatched += GainRewardAfterVideo;
    }
    private void OnDisable()
    {
        AdsManager.RewardedVideoWatched -= GainRewardAfterVideo;
    }
    /// <summary>
    /// The current state is read from the button sprite, so soundBtn must start with either soundOn
    /// or soundOff as its sprite.
    /// </summary>
    public void SoundBtnCallBack()
    {
        if (soundBtn.sprite == soundOn)
        {
            soundBtn.sprite = soundOff;
            SoundManager.Instance.MuteSounds();
            GameManager.Instance.gameStats.IsSoundOn = "False";
        }
        else
        {
            soundBtn.sprite = soundOn;
            SoundManager.Instance.UnMuteSounds();
            GameManager.Instance.gameStats.IsSoundOn= "True";
        }
    }

    private void Update()
    {
        // Runs every frame: the snoring source is stopped while the popcorn mini game is open and
        // played again, once, when it is not playing.
        if (miniGame.activeSelf)
        {
           SoundManager.Instance.snoringOneShot.Stop();
        }
        else if (!SoundManager.Instance.snoringOneShot.isPlaying)
        {
            SoundManager.Instance.snoringOneShot.Play();
        }
    }
    /// <summary>
    /// Called repeatedly by the InvokeRepeating started in StartPopupCrossBtnCallBack until
    /// OnStickSmashed cancels it.
    /// </summary>
    void PlaySnoringSound()
    { 
   
     SoundManager.Instance.Play_Snoring_OneShot(SoundManager.Instance.snoringSound);
    
     
    }

    void ShowStartPopup ()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.cinemeStartVoiceOver);
        startPopup.playForward();
        // Lowers the background music under the voice-over; StartPopupCrossBtnCallBack raises it
        // again to 0.3.
        SoundManager.Instance.BGM.volume = 0.1f;
    }
    public void StartPopupCrossBtnCallBack ()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        startPopup.playReverse();
        SoundManager.Instance.BGM.volume = 0.3f;

        // Random.Range with ints excludes the maximum, so the interval is 2, 3 or 4 s. It is
        // chosen once, and the first call comes after 0.5 s.
        InvokeRepeating("PlaySnoringSound",0.5f,Random.Range(2,5));
        
    }
    /// <summary>
    /// Slot 0 of subSidebarItems holds popcorn, slot 1 the drink and slot 2 the ice cream. Each
    /// category button hides all slots before showing its own.
    /// </summary>
    public void PopcornBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InactiveSubSideBarItems();
        subSidebarItems[0].SetActive(true);
        if (!popCornMiniGameCheck)
        {
            popCornMiniGameCheck = true;
            miniGame.SetActive(true);
        }

        // Moves the scroll content back to its start so a new list is not shown part-scrolled.
        scrollRectContent.transform.localPosition = Vector3.zero;
        subSideBar.playForward();
        sideBar.playReverse();
        isPopCornComplete = true;
       
    }
    public void DrinkBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InactiveSubSideBarItems();
        subSidebarItems[1].SetActive(true);
        scrollRectContent.transform.localPosition=Vector3.zero;
        subSideBar.playForward();
        sideBar.playReverse();
        isDrinkComplete = true;
    }
    public void StickBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        // stickHit is set at once, so the stick can be triggered only once. Its sound follows 1 s
        // later, and this step counts toward completion.
        if (!stickHit)
        {
            auntyGeStick.SetActive(true);
            stickHit = true;
            Invoke("StickSound", 1f);
            CheckIfTasksCompleted();
        }
    }
    void StickSound ()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.stickHit);
    }
    /// <summary>
    /// Muting the source silences the snoring even though Update keeps replaying it; CancelInvoke
    /// stops new one-shots. The thaaaa object and the stick are hidden again 0.5 s later.
    /// </summary>
    public void OnStickSmashed ()
    {
        SoundManager.Instance.snoringOneShot.mute = true;
        CancelInvoke("PlaySnoringSound");
        thaaaa.SetActive(true);
        babaGeSleeping.SetActive(false);
        isStickComplete = true;
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        Invoke("TurnOffStick", 0.5f);
    }

    void TurnOffStick ()
    {
        thaaaa.SetActive(false);
        auntyGeStick.SetActive(false);
    }
    public void IceCreamBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        InactiveSubSideBarItems();
        subSidebarItems[2].SetActive(true);
        scrollRectContent.transform.localPosition = Vector3.zero;
        subSideBar.playForward();
        sideBar.playReverse();
        isIcecreamComplete = true;
    }
    public void GlassesBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        if (!miniGameplayed)
        {
            glassesMiniGame.SetActive(true);
        }
        // Marks the tick even when the puzzle has already been played.
        isGlassessComplete = true;
    }

    // All Subsidebar items button callBacks
    public void SubSideBarTickBtnCallBack ()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        subSideBar.playReverse();
        sideBar.playForward();
    }
    void InactiveSubSideBarItems ()
    {
        for (int i = 0; i < subSidebarItems.Length; i++)
        {
            subSidebarItems[i].SetActive(false);
        }
    }
    public void SubSideBarPopcornBtnCallBack (int id)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        popcornSelected = true;
        CheckIfTasksCompleted();
        // id indexes popCornSprites directly, unlike the drink and ice cream, whose images are
        // also enabled and scaled in.
        popCorn.GetComponent<Image>().sprite = popCornSprites[id];
        tasklistButton.GetComponent<TransitionRotate>().playForward();

    }
    public void SubSideBarDrinkBtnCallBack (int id)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        drinkSelected = true;
        CheckIfTasksCompleted();
        drink.GetComponent<Image>().sprite = drinkSprites[id];
        drink.GetComponent<Image>().enabled = true;
        drink.GetComponent<TransitionScale>().playForward();
        tasklistButton.GetComponent<TransitionRotate>().playForward();

    }
    public void SubSideBarIceCreamBtnCallBack (int id)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        icecreamSelected = true;
        CheckIfTasksCompleted();
        iceCream.GetComponent<Image>().sprite = iceCreamSprites[id];
        iceCream.GetComponent<Image>().enabled = true;
        iceCream.GetComponent<TransitionScale>().playForward();
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    /// <summary>
    /// Each side whose counter is 2 has its glass swapped 0.3 s later. Example: red reaches 2 first
    /// and TurnOnRedGlass runs alone; when blue later reaches 2, both swaps run and the puzzle
    /// closes.
    /// </summary>
    public void CheckGlassGameComplete ()
    {
        if (glassRedSide == 2)
        {
            Invoke("TurnOnRedGlass", .3f);
        }
        if (glassBlueSide == 2)
        {
            Invoke("TurnOnBlueGlass", .3f);
        }
    }

    void TurnOnRedGlass ()
    {
        Destroy(glassBase[2]);
        Destroy(glassBase[3]);
        glassBase[5].SetActive(true);
        // Whichever side finishes second starts the 2 s delay to close the puzzle; a swap that
        // runs again restarts that delay, so the puzzle closes once.
        if (glassRedSide == 2 && glassBlueSide == 2)
        {
            CancelInvoke("PopMiniGame");
            Invoke("PopMiniGame", 2);
        }
    }

    /// <summary>
    /// Mirrors TurnOnRedGlass for the other side, using base slots 0 and 1 and shown slot 4.
    /// </summary>
    void TurnOnBlueGlass ()
    {
        Destroy(glassBase[0]);
        Destroy(glassBase[1]);
        glassBase[4].SetActive(true);
        if (glassRedSide == 2 && glassBlueSide == 2)
        {
            CancelInvoke("PopMiniGame");
            Invoke("PopMiniGame", 2);
        }
    }
    /// <summary>
    /// Replaces the eyes with glasses and slides the puzzle's first child out. The panel closes 1 s
    /// later, 3.3 s after the last counter reached 2 (0.3 + 2 + 1).
    /// </summary>
    void PopMiniGame ()
    {
        girlEyes.SetActive(false);
        boyEyes.SetActive(false);
        girlGlasses.SetActive(true);
        boyGlasses.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.wonderful);
        glassesMiniGame.transform.GetChild(0).GetComponent<TransitionMove>().playReverse();
        Invoke("TurnOffMiniGamePanel", 1);
    }

    void TurnOffMiniGamePanel ()
    {
        glassesMiniGame.SetActive(false);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        miniGameplayed = true;
        CheckIfTasksCompleted();
    }
    /// <summary>
    /// Called after each of the five flag-setting steps, so whichever task finishes last shows the
    /// button. Nothing here hides it again.
    /// </summary>
    void CheckIfTasksCompleted ()
    {
        if (popcornSelected && icecreamSelected && drinkSelected && stickHit && miniGameplayed)
        {
            levelCompleteBtn.SetActive(true);
        }
    }
    public void LevelCompleteBtnCallBack ()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.congratulations);
        ShowGiftBox();
        // The ad flag is also a string, so the ad is shown only when it is exactly "False".
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }
    public void GiftButtonClicked ()
    {
        // Random.Range(0, 4) returns 0 to 3, so gifts needs at least four entries.
        int randomNumber = Random.Range(0, 4);
        openGiftBox.SetActive(true);
        closeGiftBox.SetActive(false);
        gifts[randomNumber].SetActive(true);
        gifts[randomNumber].gameObject.GetComponent<TransitionMove>().playForward();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.giftOpeningSound);
        // The open box fades 1 s after opening, and the popup closes and progress is saved after 5
        // s.
        Invoke("CloseGiftPopUp", 5);
        Invoke("OpenGiftBoxClose", 1);
    }
    void OpenGiftBoxClose()
    {
        openGiftBox.GetComponent<TransitionAlpha>().playForward();
    }
    void ShowGiftBox ()
    {
        giftPopUp.SetActive(true);
    }
    void CloseGiftPopUp()
    {
        giftPopUp.GetComponent<TransitionScale>().playReverse();
        giftPopUp.SetActive(false);
        // Unlocks level 6, marks the fifth level complete, clears the fourth-level flag and moves
        // to the chat state.
        GameManager.Instance.gameStats.IsLevel6locked = "False";
        MenuManager.Instance.PushMenu(GameManager.GameState.Chating);
        GameManager.Instance.fifthLevelComplete = true;
        GameManager.Instance.fourthLevelComplete = false;

    }
    // tasklist button callBacks
    public void TakListButtonClicked()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        taskPopup.SetActive(true);
        TaskListTickController();
    }
    /// <summary>
    /// Ticks are only ever turned on here, so a tick stays visible once its category button has
    /// been pressed.
    /// </summary>
    void TaskListTickController()
    {
        if (isPopCornComplete)
        {
            popcornTick.SetActive(true);
        }
        if (isDrinkComplete)
        {
            drinktick.SetActive(true);
        }
        if (isStickComplete)
        {
            stickTick.SetActive(true);
        }
        if (isIcecreamComplete)
        {
            icecreamTick.SetActive(true);

        }
        if (isGlassessComplete)
        {
            glassessTick.SetActive(true);

        }
    }
    public void OnTaskListClose()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        taskPopup.SetActive(false);
    }
    public void WatchRewardedVideo()
    {
        // Records this level as the one to unlock and opens the store for the ad; UserReward then
        // hides the level's lock button.
        GameManager.Instance.unlockItemFromLevel = "Cinema";
        GameManager.Instance.storeCalledForAd = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
   public void UserReward ()
    {
        lockButton.SetActive(false);
    }
    /// <summary>
    /// Toggles the menu. Both branches activate the items, and only the transition direction
    /// differs.
    /// </summary>
    public void OnMenuButtonClicked()
    {
        if (!isMenuButtonPressed)
        {
            isMenuButtonPressed = true;
            for (int i = 0; i < menuButtonItems.Length; i++)
            {
                menuButtonItems[i].SetActive(true);
                menuButtonItems[i].GetComponent<TransitionMove>().playForward();
            }

        }
        else
        {
            isMenuButtonPressed = false;
            for (int i = 0; i < menuButtonItems.Length; i++)
            {
                menuButtonItems[i].SetActive(true);
                menuButtonItems[i].GetComponent<TransitionMove>().playReverse();
            }
        }
    }
    public void HomeBtnCallBack ()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
    }
    public void Restart ()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.CinemaScene);
    }
    /// <summary>
    /// Remembers which lock was tapped before requesting the ad, so the reward event hides that
    /// particular button.
    /// </summary>
    public void SubItemLock (GameObject sender)
    {
        subItemLockButton = sender;
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE); 
    }
    public void GainRewardAfterVideo()
    {
        subItemLockButton.SetActive(false);
    }
}
