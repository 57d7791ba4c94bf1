/*
 * Runs a dress-up level for the jogging and date game states. It plays an intro popup, swaps
 * outfit and makeup sprites picked by button index, and ticks a task list; once every task flag is
 * set it reveals the level-complete button. That button leads to a gift box and then either the
 * map or the end cutscene. Button callbacks only set boolean flags, and Update polls those flags
 * every frame to show the makeup-complete and level-complete buttons. Delayed steps are chained
 * with Invoke, so they depend on Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DressUp : BaseMenu
{
    #region - public variables -
    public TransitionMove startPopup;
    public string startPopupText, endPopupText, stayTunedText, stayTunedSecondHalfText;
    #endregion
    #region - private variables -
    static DressUp instance;
    #endregion
    #region - instance -
    /// <summary>
    /// Lazily finds the scene's DressUp with FindObjectOfType; the implicit Unity bool test also
    /// treats a destroyed instance as missing, so a reloaded scene gets the new component.
    /// </summary>
    public static DressUp Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<DressUp>();
            }

            return instance;
        }
    }
    #endregion

    #region - start popup -
    /// <summary>
    /// Subscribes to the static reward event only while enabled; the matching unsubscribe in
    /// OnDisable keeps the static event from calling into a disabled or destroyed component.
    /// </summary>
    void OnEnable()
    {
        AdsManager.RewardedVideoWatched += GainRewardAfterVideo;
    }
    void OnDisable()
    {
        AdsManager.RewardedVideoWatched -= GainRewardAfterVideo;
    }
    /// <summary>
    /// Reached through Invoke from Start or AfterStartLockBtn; it ducks the music to 0.1 so the
    /// scene-specific voice-over is audible, and any state other than jogging gets the date
    /// voice-over.
    /// </summary>
    void ShowStartPopup()
    {
        SoundManager.Instance.BGM.volume = 0.1f;
        if(GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.joggingDressupStartVoiceOver);
        }
        else
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.dateDressupVoiceOver);
        }
        startPopup.playForward();
    }
    /// <summary>
    /// Closing the intro restores music volume to 0.3 and slides the side menu in, which is the
    /// entry point into the dressing sidebars.
    /// </summary>
    public void StartPopupCrossBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        startPopup.playReverse();
        SoundManager.Instance.BGM.volume = 0.3f;
        sideMenuMain.GetComponent<TransitionMove>().playForward();
    }
    #endregion

    #region - dress up functionality-
    public GameObject[] menuButtonItems;
    bool isMenuButtonPressed;
    public GameObject sideMenuMain;
    public GameObject[] sideBars;
    public GameObject tasklistButton;
    public Image hair;
    public Sprite[] hairSprite;
    public Image dresses;
    public Sprite[] dressesSprite;
    public Image shoes;
    public Sprite[] shoesSprite;
    #endregion

    #region - usability for makeup process -
    public GameObject makeupScene;
    public GameObject[] makeUpSideBars;
    public GameObject[] makeupOnGirl;
    public Image blushOnGirl;
    public Sprite[] blushOnGirlSprite;
    public Image eyeShadeOnGirl;
    public Sprite[] eyeShadeOnGirlSprite;
    public Image lipstickOnGirl;
    public Sprite[] lipstickOnGirlSprite;
    public Image bagOnGirl;
    public Sprite[] bagOnGirlSprite;
    bool isBlushClicked;
    bool isEyeShadeClicked;
    bool isLipsClicked;
    public GameObject makeupComplete;
    public Image mainGirlEyeShade;
    public Image mainGirlBlush;
    public Image mainGirlLips;
    #endregion

    #region - usability for task process -
    public GameObject taskPopup;
    #endregion

    #region - on button clicked for menu list -
    /// <summary>
    /// Reads the current sprite to decide direction, so soundBtn must start on either soundOn or
    /// soundOff; the setting is stored as the strings "True"/"False", not a bool.
    /// </summary>
    public void SoundBtnCallBack()
    {
        if(soundBtn.sprite == soundOn)
        {
            soundBtn.sprite = soundOff;
            SoundManager.Instance.MuteSounds();
            GameManager.Instance.gameStats.IsSoundOn = "False";
        }
        else
        {
            soundBtn.sprite = soundOn;
            SoundManager.Instance.UnMuteSounds();
            GameManager.Instance.gameStats.IsSoundOn = "True";
        }
    }
    /// <summary>
    /// Toggles the menu items in or out; both branches activate the items first because the reverse
    /// animation has to run on an active object, and hiding afterwards is left to the transition.
    /// </summary>
    public void OnMenuButtonClicked()
    {
        if (!isMenuButtonPressed)
        {
            isMenuButtonPressed = true;
            for(int i = 0; i < menuButtonItems.Length; i++)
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
    /// <summary>
    /// Shows exactly one sidebar: all are deactivated, then the one at sideBarNumber is animated in
    /// while the main side menu slides out; sideBarNumber must be a valid index into sideBars.
    /// </summary>
    public void SideBarIn(int sideBarNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        for(int i = 0; i < sideBars.Length; i++)
        {
            sideBars[i].SetActive(false);
        }

        sideBars[sideBarNumber].SetActive(true);
        sideBars[sideBarNumber].GetComponent<TransitionMove>().playForward();
        sideMenuMain.GetComponent<TransitionMove>().playReverse();
    }
    public InteractableItem[] sideScrollItemDragable;
    void InteractableActive()
    {
        for(int i = 0; i < sideScrollItemDragable.Length; i++)
        {
            sideScrollItemDragable[i].enabled = true;
        }
    }
    /// <summary>
    /// Inverse of SideBarIn: the finished sidebar at index complete slides out and the main side
    /// menu slides back in.
    /// </summary>
    public void CompleteItem(int complete)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        sideBars[complete].GetComponent<TransitionMove>().playReverse();
        sideMenuMain.GetComponent<TransitionMove>().playForward();
    }
    /// <summary>
    /// Ticks are refreshed after the popup is activated, so it reflects the task flags as they
    /// stand at the moment of opening.
    /// </summary>
    public void TakListButtonClicked()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        taskPopup.SetActive(true);
        TaskListTickController();
    }
    /// <summary>
    /// Each item handler indexes its sprite array with the button's number, so that array must have
    /// an entry at that index; setting the matching task flag is what Update later counts toward
    /// level completion.
    /// </summary>
    public void OnHairButtonClicked(int hairNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.superb);
        hair.sprite = hairSprite[hairNumber];
        isHairUsed = true;
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    public Image headBand;
    public Sprite[] headBandSprite;
    public Image bow;
    public Sprite[] bowSprite;
    /// <summary>
    /// Setting this item marks the makeup task as done, the same flag MakeUpComplete sets.
    /// </summary>
    public void OnHeadBandButtonClicked(int headBandNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.awesome);
        headBand.sprite = headBandSprite[headBandNumber];
        isMakeUpUsed = true;
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    public void OnDressButtonClicked(int dressNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.beautiful);
        dresses.sprite = dressesSprite[dressNumber];
        isDressUsed = true;
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    public void OnShoesButtonClicked(int shoesNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.wonderful);
        shoes.sprite = shoesSprite[shoesNumber];
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        isShoesUsed = true;
    }
    public void OnBagButtonClickedInHand(int bagNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.awesome);
        bagOnGirl.sprite = bagOnGirlSprite[bagNumber];
        isBagUsed = true;
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    /// <summary>
    /// The bow image is enabled before its sprite is set; picking a bow counts toward the bag task.
    /// </summary>
    public void OnBowButtonClickedInHand(int bowNumber)
    {
        bow.enabled = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.wonderful);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        bow.sprite = bowSprite[bowNumber];
        isBagUsed = true;
    }
    /// <summary>
    /// Opens the makeup overlay; it is closed again by MakeUpComplete, which plays the same two
    /// transitions in reverse.
    /// </summary>
    public void OnMakeUpButtonClicked()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        makeupScene.SetActive(true);
        makeupScene.GetComponent<TransitionRotate>().playForward();
        makeupScene.GetComponent<TransitionScale>().playForward();
    }
    /// <summary>
    /// Shows only the makeup sidebar at itemScrollNumber and hides the rest, like SideBarIn but
    /// without animation.
    /// </summary>
    public void MakeUpScroll(int itemScrollNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        for(int i = 0; i < makeUpSideBars.Length; i++)
        {
            makeUpSideBars[i].SetActive(false);
        }
        makeUpSideBars[itemScrollNumber].SetActive(true);
    }
    /// <summary>
    /// Hides every applied makeup object and clears the three makeup flags so Update stops
    /// re-showing makeupComplete; lipstickOnGirlSprite needs at least five entries for the index 4
    /// reset.
    /// </summary>
    public void ResetButtonClicked()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        for(int i = 0; i < makeupOnGirl.Length; i++)
        {
            makeupOnGirl[i].SetActive(false);
        }
        lipstickOnGirl.sprite = lipstickOnGirlSprite[4];
        makeupComplete.SetActive(false);
        isBlushClicked = false;
        isEyeShadeClicked = false;
        isLipsClicked = false;
    }
    /// <summary>
    /// Blush, eyeshade and lipstick handlers each write the same sprite to both the overlay preview
    /// and the main character image, so the main character keeps the choice after the overlay
    /// closes.
    /// </summary>
    public void BlushButtonClicked(int blushNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.beautiful);
        blushOnGirl.gameObject.SetActive(true);
        blushOnGirl.sprite = blushOnGirlSprite[blushNumber];
        mainGirlBlush.sprite = blushOnGirlSprite[blushNumber];
        isBlushClicked = true;
        
    }
    public void EyeshadeButtonClicked(int eyeshadeNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.awesome);
        eyeShadeOnGirl.gameObject.SetActive(true);
        eyeShadeOnGirl.sprite = eyeShadeOnGirlSprite[eyeshadeNumber];
        mainGirlEyeShade.sprite = eyeShadeOnGirlSprite[eyeshadeNumber];
        isEyeShadeClicked = true;
    }
    public void LipStickButtonClicked(int lipstickNumber)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.wonderful);
        lipstickOnGirl.gameObject.SetActive(true);
        lipstickOnGirl.sprite = lipstickOnGirlSprite[lipstickNumber];
        mainGirlLips.sprite = lipstickOnGirlSprite[lipstickNumber];
        isLipsClicked = true;
    }
    /// <summary>
    /// Buying a locked item routes to the store screen through the menu stack.
    /// </summary>
    public void LockClicked()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
    #endregion
    #region - end level completely -
    public GameObject levelCompleteButton;
    public GameObject lockButton, loveChat;
    public string currentLevelName;
    public void LeveleCompleteDone()
    {
        
        loveChat.SetActive(true);
    }
    /// <summary>
    /// Shows the gift popup, then shows an interstitial only when AdsRemoved is exactly the string
    /// "False".
    /// </summary>
    public void StartNextScene()
    {
        ShowGiftBox();
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.congratulations);
    }
    public void GoOnMenuButton()
    {
    }
    #endregion

    #region - gift box -
    public GameObject giftPopUp;
    public GameObject openGiftBox;
    public GameObject closeGiftBox;
    public GameObject[] gifts;
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so giftNumber is 0 to 3 and gifts needs at
    /// least four entries. The open box fades at 1 s and the popup closes at 5 s after the click.
    /// </summary>
    public void GiftButtonClicked()
    {
        int giftNumber = Random.Range(0, 4);
        openGiftBox.SetActive(true);
        closeGiftBox.SetActive(false);
        gifts[giftNumber].SetActive(true);
        gifts[giftNumber].gameObject.GetComponent<TransitionMove>().playForward();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.giftOpeningSound);
        Invoke("CloseGiftPopUp", 5f);
        Invoke("OpenGiftBoxClose", 1f);
    }
    void OpenGiftBoxClose()
    {
        openGiftBox.GetComponent<TransitionAlpha>().playForward();
    }
    void ShowGiftBox()
    {
        giftPopUp.SetActive(true);
    }
    /// <summary>
    /// Each scene state gets its own separate branch; any other state only closes the popup. For
    /// the date scene, ShowBlackBG is scheduled 10 s later, which is 15 s after the gift click.
    /// </summary>
    void CloseGiftPopUp()
    {
        giftPopUp.GetComponent<TransitionScale>().playReverse();
        giftPopUp.SetActive(false);

        if (GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
        {
            GameManager.Instance.gameStats.IsLevel4locked = "False";
            MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
            GameManager.Instance.thirdLevelComplete = true;
            // Jogging completion marks level 4 as unlocked and sets the level flags before
            // returning to the map.
            GameManager.Instance.secondLevelComplete = false;
        }
        if (GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
        {
            SoundManager.Instance.Play_BGM(SoundManager.Instance.lastSceneBGM);
            endScene.SetActive(true);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.lastSeen1stVoiceOver);
            endText.StartTyping(endPopupText);
            GameManager.Instance.firstLevelComplete = true;
            GameManager.Instance.fifthLevelComplete = false;
            Invoke("ShowBlackBG", 10f);
        }
    }
    void ShowBlackBG()
    {
        SoundManager.Instance.Play_BGM(SoundManager.Instance.lastSceneBGM);
        blackBG.SetActive(true);
    }
    void SecondHalfText()
    {
    }
    bool isHeartClicked;
    public GameObject heartMiniGame;
    /// <summary>
    /// The isHeartClicked guard opens the heart mini game once per component lifetime; later clicks
    /// do nothing.
    /// </summary>
    public void MiniGameClicked()
    {
        if (!isHeartClicked)
        {
            isHeartClicked = true;
            heartMiniGame.SetActive(true);
        }
    }
    #endregion
    #region - app links -
    /// <summary>
    /// Each of these two callbacks opens an external store page in the device browser or store app.
    /// </summary>
    public void HighSchool1BtnCallBack()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rallenor.my.neighbor.love.story.mystery.solved");
    }
    public void HighSchool2BtnCallBack()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rallenor.high.school.love.triangle");
    }
    /// <summary>
    /// Jogging returns to the map; every other state returns to the main menu.
    /// </summary>
    public void HomeBtnCallBack()
    {
        if(GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
        }
    }
    #endregion

    #region - task list part things -
    public GameObject hairTick;
    public GameObject dressTick;
    public GameObject shoeTick;
    public GameObject bagTick;
    public GameObject makeupTick;
    public bool isHairUsed, isDressUsed, isShoesUsed, isBagUsed, isMakeUpUsed;
    /// <summary>
    /// Only turns ticks on, never off, so a tick stays visible for the rest of the scene once
    /// shown.
    /// </summary>
    void TaskListTickController()
    {
        if(isHairUsed == true)
        {
            hairTick.SetActive(true);
        }
        if(isDressUsed == true)
        {
            dressTick.SetActive(true);
        }
        if(isShoesUsed == true)
        {
            shoeTick.SetActive(true);
        }
        if(isBagUsed == true)
        {
            bagTick.SetActive(true);
        }
        if(isMakeUpUsed == true)
        {
            makeupTick.SetActive(true);
        }
    }
    /// <summary>
    /// Plays the same forward rotation as opening; closing only hides the popup and leaves the task
    /// flags untouched.
    /// </summary>
    public void OnTaskListClose()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
        taskPopup.SetActive(false);
    }
    #endregion

    #region - make up process auto completed after item pick
    /// <summary>
    /// Polled each frame. All three makeup choices show makeupComplete, and all five task flags
    /// show the level-complete button; the code only ever activates these here.
    /// </summary>
    void Update()
    {
        if(isBlushClicked == true && isEyeShadeClicked == true && isLipsClicked == true)
        {
            makeupComplete.SetActive(true);
        }

        if(isHairUsed == true && isDressUsed == true && isShoesUsed == true && isBagUsed == true && isMakeUpUsed == true)
        {
            levelCompleteButton.SetActive(true);
        }
    }
    /// <summary>
    /// Commits the makeup. The three makeup flags must be cleared, otherwise the next Update would
    /// reactivate makeupComplete. The main character's makeup images are then revealed with the
    /// sprites chosen earlier.
    /// </summary>
    public void MakeUpComplete()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        isMakeUpUsed = true;
        makeupScene.GetComponent<TransitionRotate>().playReverse();
        makeupScene.GetComponent<TransitionScale>().playReverse();
        isLipsClicked = false;
        isEyeShadeClicked = false;
        isBlushClicked = false;
        makeupComplete.SetActive(false);
        mainGirlEyeShade.gameObject.SetActive(true);
        mainGirlBlush.gameObject.SetActive(true);
        mainGirlLips.gameObject.SetActive(true);
        tasklistButton.GetComponent<TransitionRotate>().playForward();
    }
    #endregion

    #region - start popup animation on start -
    /// <summary>
    /// Hides the end-of-level UI first. The date scene waits behind startlockBtn until
    /// StartBtnlockCallBack runs, while the jogging scene starts the intro immediately. In both
    /// scenes lockButton is hidden only when that scene's saved lock string is exactly "False".
    /// </summary>
    void Start()
    {
        levelCompleteButton.SetActive(false);
        giftPopUp.SetActive(false);
        openGiftBox.SetActive(false);
        if(GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
        {
            startlockBtn.SetActive(true);
            SoundManager.Instance.Play_BGM(SoundManager.Instance.dateDressupBGM);
            if(GameManager.Instance.gameStats.DateItemLocked == "False")
            {
                lockButton.SetActive(false);
            }
        }
        else
        {
            Invoke("ShowStartPopup", 0.2f);
            textWriter.StartTyping(startPopupText);
            SoundManager.Instance.Play_BGM(SoundManager.Instance.joggingDressupBGM);
            if (GameManager.Instance.gameStats.JoggingItemLocked == "False")
            {
                lockButton.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Invoke uses scaled time, so timeScale is forced to 1 to let the 0.5 s delay elapse; the
    /// intro popup then appears about 0.7 s after the click.
    /// </summary>
    public void StartBtnlockCallBack()
    {
        startlockBtn.SetActive(false);
        Time.timeScale = 1f;
        Invoke("AfterStartLockBtn", 0.5f);
    }
    void AfterStartLockBtn()
    {
        Invoke("ShowStartPopup", 0.2f);
        textWriter.StartTyping(startPopupText);
    }
    #endregion

    #region - video part - 
    /// <summary>
    /// Records which level's item to unlock as "Jogging" or "Date" and flags that the store was
    /// opened for an ad before pushing the store menu.
    /// </summary>
    public void WatchRewardedVideo()
    {
        if (GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
        {
            GameManager.Instance.unlockItemFromLevel = "Jogging";
        }
        else
        {
            GameManager.Instance.unlockItemFromLevel = "Date";
        }
        GameManager.Instance.storeCalledForAd = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
    public void UserReward()
    {
        lockButton.SetActive(false);
    }
    #endregion
    #region - sound button general after watching ads -
    GameObject subItemLockButton;
    public GameObject startlockBtn;
    /// <summary>
    /// The sender is remembered so GainRewardAfterVideo knows which lock to hide; SubItemLock must
    /// run before a reward arrives, since subItemLockButton is otherwise unset.
    /// </summary>
    public void SubItemLock(GameObject sender)
    {
        subItemLockButton = sender;
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }
    public void GainRewardAfterVideo()
    {
        subItemLockButton.SetActive(false);
    }
    #endregion
    #region - restart -
    /// <summary>
    /// Re-pushes the current dress-up state to reload the same scene; other states do nothing.
    /// </summary>
    public void Restart()
    {
        if (GameManager.Instance.currentState == GameManager.GameState.JoggingDressUpScene)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.JoggingDressUpScene);
        }
        if(GameManager.Instance.currentState == GameManager.GameState.DateDressUpScene)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.DateDressUpScene);
        }
    }
    #endregion

    #region - sound button -
    public Image soundBtn;
    public Sprite soundOn, soundOff;
    #endregion

    #region - character typing animation and cutscene -
    public UITextTypeWriter textWriter, endText, stayTuned, secondHalfText;
    public GameObject endScene, blackBG;
    #endregion
}
