/*
 * Runs the oven step. Start shows the cake shape saved under PlayerPrefs "Cake", and 1 s later
 * Update starts filling the bowl image while the pouring animator plays. Pressing on enables the
 * smily's TransitionMove; when it first reaches its end position Update resets it, makes the oven
 * hot and lets the closed door be clicked, which opens it and enables the tray. Closing the door
 * counts in clickOnButton, so the next on press plays the smily forward with its face changing by
 * x position, and its second arrival shows the next button. Private flags carry these stages
 * between Update and the button callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Oven : BaseMenu
{

    #region Var
    private static Oven instance;

    public GameObject[] shapes;
    public GameObject[] cakeInsideOven;


    #region OvenScene
    public GameObject onButton;
    public GameObject offButton;
    public GameObject simpleOvenInside;
    public Sprite hotOvenInside;
    public GameObject smilyEndPosition;
    public GameObject openDoor;
    public GameObject closeDoor;
    public GameObject smily;
    private bool offButtonClickable;
    private bool clickOnButtonPress;
    private bool isSmilyOnEndPosition;
    private bool ovenCloseDoorClickable;
    private bool smilyChangeOn;
    /// <summary>
    /// Counts door closes made in OpenDoorClick; OnButton replays the smily only once this is at
    /// least 1.
    /// </summary>
    private int clickOnButton;
    public GameObject tray;
    public Sprite happy;
    public Sprite sad;
    /// <summary>
    /// Gates OpenDoorClick, which clears it after one close.
    /// </summary>
    public bool isOvenOpenDoorClick;
    public GameObject happyPosition;
    public GameObject sadPosition;
    /// <summary>
    /// Set on the smily's second arrival so the next button is activated only once.
    /// </summary>
    private bool isSceneDone;
    #endregion

    public GameObject nextButton;
    public GameObject handIndicatorOvenOn;
    public GameObject handIndicatorOpenDoor;
    public GameObject handIndicatorCloseDoor;
    public GameObject handIndicatorMoveTray;
    #region Pouring
    public Animator pouring;
    public Image cakeInBowl;
    private bool isPouringStart;
    public TransitionMove bowl;
    #endregion

    private bool isMenuButtonPressed;
    public GameObject[] menuButtonItems;
    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;

    #endregion var


    private Oven() { }    
    public static Oven Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Oven>();
            return instance;
        }
    }

    void Start ()
    {
        // PlayerPrefs.GetInt returns 0 when "Cake" is unset, so the first shape is the default;
        // the saved value must be below shapes.Length.
        shapes[PlayerPrefs.GetInt("Cake")].SetActive(true);
        offButton.SetActive(false);
        closeDoor.SetActive(true);
        openDoor.SetActive(false);
        // The smily stays still until the first on press enables this component.
        smily.GetComponent<TransitionMove>().enabled = false;
        tray.GetComponent<InteractableItem>().enabled = false;
        nextButton.SetActive(false);
        handIndicatorOpenDoor.SetActive(false);
        handIndicatorCloseDoor.SetActive(false);

        Invoke("PouringStart", 1.0f);
    }
    private void PouringStart()
    {
        // The on-button hint and the bowl sliding back come 2 s after pouring starts, so 3 s after
        // Start.
        Invoke("HandActive", 2.0f);
        isPouringStart = true;
        pouring.enabled = true;
    }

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
            GameManager.Instance.gameStats.IsSoundOn = "True";
        }

    }

    private void HandActive()
    {
        handIndicatorOvenOn.SetActive(true);
        bowl.playReverse();
    }
    IEnumerator TrayGuide()
    {
        // Waits one frame before showing the tray hint.
        yield return null;
        handIndicatorMoveTray.SetActive(true);
        StopCoroutine("TrayGuide");
    }
    void Update()
    {
        // Adds 0.008 per frame, so an empty bowl fills in about 125 frames; the speed depends on
        // frame rate.
        if (isPouringStart && cakeInBowl.fillAmount < 1)
        {
            cakeInBowl.fillAmount += 0.008f;
        }
        else if(cakeInBowl.fillAmount >= 1)
        {
            isPouringStart = false;
        }
        // First arrival only: the smily returns to its start, the oven inside turns hot and the
        // door hint shows. isSmilyOnEndPosition keeps this branch from running again and switches
        // Update to the face-checking branch.
        if (smily.transform.position == smilyEndPosition.transform.position && !isSmilyOnEndPosition)
        {
            smily.GetComponent<TransitionMove>().resetPositionToBegin();
            simpleOvenInside.GetComponent<Image>().sprite = hotOvenInside;
            isSmilyOnEndPosition = true;
            ovenCloseDoorClickable = true;
            onButton.SetActive(true);
            offButton.SetActive(false);
            handIndicatorOpenDoor.SetActive(true);
        }
        else if (isSmilyOnEndPosition)
        {
            // Happy from -37 up to 72.24, sad from 72.24 on.
            if (smily.transform.position.x >= -37 && smily.transform.position.x < 72.24f && smilyChangeOn)
            {
                smily.GetComponent<Image>().sprite = happy;
            }
            else if (smily.transform.position.x >= 72.24f && smilyChangeOn)
            {
                smily.GetComponent<Image>().sprite = sad;
            }
            // After the reset the smily is back at its end position only once it has been
            // replayed, and isSceneDone shows the next button just once.
            if(smily.transform.position == smilyEndPosition.transform.position && !isSceneDone)
            {
                isSceneDone = true;
                nextButton.SetActive(true);
            }
        }
    }

    public void OnButton()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // The first press only enables the smily's movement and swaps on for off;
        // clickOnButtonPress keeps this branch from running again.
        if (!clickOnButtonPress)
        {
            onButton.SetActive(false);
            offButton.SetActive(true);
            smily.GetComponent<TransitionMove>().enabled = true;
            clickOnButtonPress = true;
            handIndicatorOvenOn.SetActive(false);
        }
        // Reached only after OpenDoorClick has closed the door at least once. It replays the smily
        // and turns on smilyChangeOn so Update swaps happy and sad faces.
        if(clickOnButton >= 1)
        {
            onButton.SetActive(false);
            offButton.SetActive(true);
            smily.GetComponent<TransitionMove>().playForward();
            smilyChangeOn = true;
            handIndicatorOvenOn.SetActive(false);
        }
    }
    public void OffButton()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        if (offButtonClickable)
        {
            onButton.SetActive(true);
            offButton.SetActive(false);
        }
    }
    /// <summary>
    /// Clicking the closed door opens it and enables dragging the tray. ovenCloseDoorClickable is
    /// set by the smily's first arrival and cleared here, so this runs once per arrival.
    /// </summary>
    public void CloseDoorClick()
    {
        if(ovenCloseDoorClickable)
        {
            closeDoor.SetActive(false);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.ovenbtncloseSound);
            openDoor.SetActive(true);
            tray.GetComponent<InteractableItem>().enabled = true;
            ovenCloseDoorClickable = false;
            handIndicatorOpenDoor.SetActive(false);
            StartCoroutine("TrayGuide");
        }
    }
    /// <summary>
    /// Clicking the open door closes it, counts the close, and moves the hint back to the on
    /// button.
    /// </summary>
    public void OpenDoorClick()
    {
        if (isOvenOpenDoorClick)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.ovenbtnOpenSound);
            closeDoor.SetActive(true);
            openDoor.SetActive(false);
            clickOnButton++;
            isOvenOpenDoorClick = false;
            handIndicatorOvenOn.SetActive(true);
            handIndicatorCloseDoor.SetActive(false);
            handIndicatorMoveTray.SetActive(false);
        }
    }
    public void NextButton()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Records that the oven step was played before moving to the cupcake state.
        GameManager.Instance.isOvenPlayed = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.CupcakeScene);
    }

    public void OnMenuButtonClicked()
    {
        // Same toggle as the other scenes: odd clicks play the menu items forward, even clicks
        // play them in reverse.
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
        // Pushing the Oven state again starts this step over.
        MenuManager.Instance.PushMenu(GameManager.GameState.Oven);
    }
}
