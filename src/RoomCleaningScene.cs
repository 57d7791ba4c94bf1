/*
 * Coordinates the room cleaning level. Start plays music and shows an intro popup after 0.2 s, and
 * closing it pushes the TalkingScene state. Each RoomItems drop calls CheckIfAllItemsDone, and the
 * eleventh unlocks the clock button. The clock opens a mini-game whose items are shown one by one;
 * after eight the clock appears repaired and the complete button shows. Completing opens a gift
 * popup, and 5 s after a gift is opened level 3 is unlocked and the map state is pushed. RoomItems
 * reaches the arrows and drawers here through Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoomCleaningScene : BaseMenu
{
    private static RoomCleaningScene instance;
    public TransitionMove startPopup;
    public string startPopupText;

    public GameObject openDrawer;
    public GameObject openDrawer2;
    public GameObject miniGame;
    public GameObject trashArrow;
    public GameObject drawerArrow;
    public GameObject drawer2Arrow;
    public GameObject remoteArrow;
    public GameObject ballArrow;
    public GameObject cupArrow;
    public Image clock;
    public Sprite repairedClock;

    public GameObject[] miniGameItems;
    /// <summary>
    /// Counts items first shown by MiniGamesItemsCallBack; reaching 8 ends the mini-game.
    /// </summary>
    private int miniGameItemsEnabled;

    public GameObject levelCompleteBtn;

    /// <summary>
    /// Raised by each successful RoomItems drop; 11 unlocks the clock.
    /// </summary>
    public int itemsDone;

    public GameObject giftPopUp;
    public GameObject openGiftBox;
    public GameObject closeGiftBox;
    public GameObject[] gifts;

    public UITextTypeWriter textWriter;

    public GameObject[] menuButtonItems;
    private bool isMenuButtonPressed;
    public GameObject startingArrow;

    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;

    public Transform clockItemContainer;
    public Button clockButton;
    /// <summary>
    /// Keeps the clock unlock from repeating once itemsDone goes past 11.
    /// </summary>
    private bool isClockActive;

    private RoomCleaningScene() { }
    public static RoomCleaningScene Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<RoomCleaningScene>();
            return instance;
        }
    }

    void Start()
    {
        SoundManager.Instance.Play_BGM(SoundManager.Instance.roomCleanBGM);
        Invoke("ShowStartPopup", 0.2f);
        textWriter.StartTyping(startPopupText);
        giftPopUp.SetActive(false);
    }
    private void ShowStartPopup()
    {
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.roomCleanStartVoiceOver);
        startPopup.playForward();
    }
    public void StartPopupCrossBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        startPopup.playReverse();
        SoundManager.Instance.BGM.volume = 0.3f;
        // The state change happens in the same call that starts the popup's reverse animation.
        MenuManager.Instance.PushMenu(GameManager.GameState.TalkingScene);
    }
    public void ClockBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Hides the clock button's first child, the one CheckIfAllItemsDone activates on unlock.
        clockButton.transform.GetChild(0).gameObject.SetActive(false);
        miniGame.SetActive(true);
    }


    public void MiniGamesItemsCallBack(int id)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Shifts the container 100 units left on every call, even for an item already shown; three
        // clicks move it 300 units.
        clockItemContainer.localPosition = new Vector2(clockItemContainer.localPosition.x - 100, clockItemContainer.localPosition.y);
        // Already active items are skipped, so each counts once toward the total.
        if (!miniGameItems[id].activeInHierarchy)
        {
            miniGameItems[id].SetActive(true);
            miniGameItemsEnabled++;
            // Equality rather than >= means PopMiniGame is scheduled only once, 2 s later.
            if (miniGameItemsEnabled == 8)
            {
                Invoke("PopMiniGame", 2f);
            }
            // When items 5, 6 and 7 are all shown they are replaced by item 8, which does not add
            // to the count; miniGameItems needs at least nine entries.
            if (miniGameItems[5].activeInHierarchy && miniGameItems[6].activeInHierarchy && miniGameItems[7].activeInHierarchy)
            {
                miniGameItems[5].SetActive(false);
                miniGameItems[6].SetActive(false);
                miniGameItems[7].SetActive(false);
                miniGameItems[8].SetActive(true);
            }
        }
    }

    private void PopMiniGame()
    {
        clock.GetComponent<Button>().interactable = false;
        clock.sprite = repairedClock;
        clock.SetNativeSize();
        // The panel's first child animates back before TurnOffMiniGame deactivates the panel 0.55
        // s later.
        miniGame.transform.GetChild(0).GetComponent<TransitionMove>().playReverse();
        clockButton.transform.GetChild(0).gameObject.SetActive(false);
        levelCompleteBtn.SetActive(true);
        Invoke("TurnOffMiniGame", 0.55f);
    }
    private void TurnOffMiniGame()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
        miniGame.SetActive(false);
    }

    public void LevelCompleteBtnCallBack()
    {
        ShowGiftBox();
        // The ad uses the string check on AdsRemoved, so only "False" shows it.
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }

    public void CheckIfAllItemsDone()
    {
        itemsDone++;
        if (itemsDone >= 11 && !isClockActive)
        {
            isClockActive = true;
            clockButton.enabled = true;
            clockButton.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void GiftButtonClicked()
    {
        // The integer Random.Range excludes its maximum, so giftNumber is 0 to 3 and gifts needs
        // at least four entries.
        int giftNumber = UnityEngine.Random.Range(0, 4);

        openGiftBox.SetActive(true);
        closeGiftBox.SetActive(false);

        gifts[giftNumber].SetActive(true);
        gifts[giftNumber].gameObject.GetComponent<TransitionMove>().playForward();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.giftOpeningSound);
        // At 1 s the open box fades out through TransitionAlpha; at 5 s the popup closes and the
        // level ends.
        Invoke("CloseGiftPopUp", 5);
        Invoke("OpenGiftBoxClose", 1);
    }
    void OpenGiftBoxClose()
    {
        openGiftBox.GetComponent<TransitionAlpha>().playForward();
    }
    void ShowGiftBox()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.congratulations);
        giftPopUp.SetActive(true);
    }
    void CloseGiftPopUp()
    {
        // The reverse animation is started and the popup deactivated in the same call, then the
        // map state is pushed.
        giftPopUp.GetComponent<TransitionScale>().playReverse();
        giftPopUp.SetActive(false);
        // Level 3 is unlocked by saving the string "False"; the two flags mark the second level as
        // completed.
        GameManager.Instance.gameStats.IsLevel3locked = "False";
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
        GameManager.Instance.secondLevelComplete = true;
        GameManager.Instance.firstLevelComplete = false;

    }


    public void OnMenuButtonClicked()
    {
        // Odd clicks play the menu items forward and even clicks play them in reverse, with the
        // items activated both times.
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

    public void HomeBtnCallBack()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
    }
    public void Restart()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.RoomCleaningScene);
    }
    public void SoundBtnCallBack()
    {
        if (soundBtn.sprite == soundOn)
        {
            // The sprite holds the sound state; the saved setting is the string "True" or "False".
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
}
