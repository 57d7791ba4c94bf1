using UnityEngine;
using UnityEngine.UI;

public class Mixer : BaseMenu
{
    #region Var
    private static Mixer instance;

    public GameObject butterDragable;
    public GameObject choclateDragable;
    public GameObject eggDragable;
    public GameObject powderDragable;
    public GameObject milkBottleDragable;
    public GameObject sugarDragable;

    public GameObject butterInBowl;
    public GameObject choclateInBowl;
    public GameObject eggInBowl;
    public GameObject powderInBowl;
    public GameObject milkInBowl;
    public GameObject sugarInbowl;

    public int buttonNumber;
    public GameObject[] buttons;
    public Transform tempParent;
    public Transform finalParent;
    public GameObject eggCrack;
    public GameObject powderDropParticle;

    public GameObject milkBottle;
    public GameObject mixerTool;
    public GameObject cakeMixer;
    public GameObject nextButton;

    public UITextTypeWriter textWriter;
    public string startPopupText;
    public TransitionMove startPopup;

    private bool isMenuButtonPressed;
    public GameObject[] menuButtonItems;

    public Transform barContainer;

    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;
    #endregion 


    private Mixer() { }
    /// <summary>
    /// Finds the scene's Mixer with FindObjectOfType on first use and caches it; while none exists
    /// it returns null and searches again on the next call.
    /// </summary>
    public static Mixer Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Mixer>();
            return instance;
        }
    }

    void Start ()
    {
        GameManager.Instance.currentState = GameManager.GameState.Mixer;
        SoundManager.Instance.Play_BGM(SoundManager.Instance.cupCakeBGM);
        // Color32 alpha 1 out of 255, so these four draggables start almost fully transparent.
        choclateDragable.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
        eggDragable.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
        powderDragable.GetComponent<Image>().color = new Color32(255, 255, 255, 1);
        milkBottleDragable.GetComponent<Image>().color = new Color32(255, 255, 255, 1);

        choclateDragable.SetActive(false);
        eggDragable.SetActive(false);
        butterInBowl.SetActive(false);
        mixerTool.SetActive(false);
        cakeMixer.SetActive(false);
        nextButton.SetActive(false);

        // Music stays at 0.1 while the start popup is up and goes back to 0.3 when
        // StartPopupCrossBtnCallBack closes it.
        SoundManager.Instance.BGM.volume = 0.1f;
        // Invoke looks up the method by name, so renaming ShowStartPopup without changing this
        // string stops the popup. The typewriter starts at once, so the text runs while the popup
        // slides in.
        Invoke("ShowStartPopup", 0.2f);
        textWriter.StartTyping(startPopupText);
    }

    public void SoundBtnCallBack()
    {
        // The button's current sprite is the only record of the sound state here; IsSoundOn is
        // saved as the string "True" or "False".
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
            GameManager.Instance.gameStats.IsSoundOn = "True";
        }

    }
    void Update ()
    {
		
	}
    public void NextScene()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Oven);
        // AdsRemoved is a string, so only the exact value "False" triggers the ad, which is
        // requested after the Oven state is pushed.
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }

    private void ShowStartPopup()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.cupCakeVoiceOver);
        startPopup.playForward();
    }
    public void StartPopupCrossBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        startPopup.playReverse();
        SoundManager.Instance.BGM.volume = 0.3f;
        Invoke("PlayLetsBakeCupCakeSound", 0.5f);
    }
    private void PlayLetsBakeCupCakeSound()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.afterPopupCupcake);
    }

    public void OnMenuButtonClicked()
    {
        // Each click flips isMenuButtonPressed: the first plays every item forward and the next
        // plays them in reverse. Items are activated in both cases so the reverse animation has an
        // active object to run on.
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
        // Pushing the Mixer state again starts this step over.
        MenuManager.Instance.PushMenu(GameManager.GameState.Mixer);
    }
}
