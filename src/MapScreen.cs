/*
 * Drives the level-select map. On wake it positions the background by the last played level. On
 * start it plays a scroll animation, sets the music and shows unlocked level icons from the saved
 * lock strings. Its button callbacks either open a level after a fixed loading delay or send the
 * player to the store. Shared state lives on GameManager.Instance, whose lastPlayedLevel is
 * written by the buttons and read again by Awake the next time this screen wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapScreen : BaseMenu
{
    public Image level2Image;
    public Image level3Image;
    public Image level4Image;
    public Image level5Image;
    public Image level6Image;
    public Sprite unlockedImage;
    public GameObject bg;

    public GameObject mapScroll;

    public GameObject loadingScene;

    void Awake()
    {
        // Levels are paired onto three background offsets: 1–2 use y = 2225, 3–4 use 1023 and 5–6
        // use 0. Any other value, such as 0, falls back to 2225.
        if (GameManager.Instance.lastPlayedLevel == 1 || GameManager.Instance.lastPlayedLevel == 2)
            bg.transform.localPosition = new Vector3(0, 2225, 0);
        else if (GameManager.Instance.lastPlayedLevel == 3 || GameManager.Instance.lastPlayedLevel == 4)
            bg.transform.localPosition = new Vector3(0, 1023, 0);
        else if (GameManager.Instance.lastPlayedLevel == 5 || GameManager.Instance.lastPlayedLevel == 6)
            bg.transform.localPosition = new Vector3(0, 0, 0);
        else
            bg.transform.localPosition = new Vector3(0, 2225, 0);
    }

    // Use this for initialization
    void Start()
    {
        // The music is lowered to 0.3 before the main track starts.
        SoundManager.Instance.BGM.volume = .3f;

        // Only the first completion flag that is set, in this order, picks a scroll. GetComponents
        // returns the TransitionMove components in their order on mapScroll, so reordering them on
        // the object changes which animation each flag plays.
        if (GameManager.Instance.firstLevelComplete)
        {
            mapScroll.GetComponents<TransitionMove>()[0].playForward();
        }
        else if (GameManager.Instance.secondLevelComplete)
        {
            mapScroll.GetComponents<TransitionMove>()[1].playForward();
        }
        else if (GameManager.Instance.thirdLevelComplete)
        {
            mapScroll.GetComponents<TransitionMove>()[2].playForward();
        }
        else if (GameManager.Instance.fourthLevelComplete)
        {
            mapScroll.GetComponents<TransitionMove>()[3].playForward();
        }
        else if (GameManager.Instance.fifthLevelComplete)
        {
            mapScroll.GetComponents<TransitionMove>()[3].playForward();
        }

        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainBGM);

        // Lock state is kept as a string, and an icon counts as unlocked only on an exact match
        // with "False". Any other text leaves the locked look.
        if (GameManager.Instance.gameStats.IsLevel2locked == "False")
        {
            level2Image.color = new Color32(255, 255, 255, 1);
            // Child 0 of each level image holds the Image that receives the unlocked sprite.
            level2Image.transform.GetChild(0).GetComponent<Image>().sprite = unlockedImage;
        }

        if (GameManager.Instance.gameStats.IsLevel3locked == "False")
        {
            level3Image.color = new Color32(255, 255, 255, 1);
            level3Image.transform.GetChild(0).GetComponent<Image>().sprite = unlockedImage;
        }

        if (GameManager.Instance.gameStats.IsLevel4locked == "False")
        {
            level4Image.color = new Color32(255, 255, 255, 1);
            level4Image.transform.GetChild(0).GetComponent<Image>().sprite = unlockedImage;
        }

        if (GameManager.Instance.gameStats.IsLevel5locked == "False")
        {
            level5Image.color = new Color32(255, 255, 255, 1);
            level5Image.transform.GetChild(0).GetComponent<Image>().sprite = unlockedImage;
        }

        if (GameManager.Instance.gameStats.IsLevel6locked == "False")
        {
            level6Image.color = new Color32(255, 255, 255, 1);
            level6Image.transform.GetChild(0).GetComponent<Image>().sprite = unlockedImage;
        }
        // ShowAd runs by name 0.8 seconds later, so renaming it breaks this call.
        Invoke ("ShowAd", 0.8f);
    }

    void ShowAd()
    {
        // The flag is only cleared here; nothing else in this method acts on it.
        if (GameManager.Instance.fisrChartBostCheck)
        {
            GameManager.Instance.fisrChartBostCheck = false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Level 1 has no lock check: it always shows the loading overlay and opens its scene after 5
    /// seconds.
    /// </summary>
    public void Level1BtnCallBack()
    {
        GameManager.Instance.lastPlayedLevel = 1;

        loadingScene.SetActive(true);
        // The string must match the private method name. Level1 hides the overlay again before
        // pushing the scene.
        Invoke("Level1", 5f);

        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        GameManager.Instance.isFirstTimeAd = true;
    }

    /// <summary>
    /// Levels 2–6 share this pattern. Each records the level and plays the click. If the lock
    /// string is "False", it loads the level after 5 seconds; otherwise it pushes the Store menu
    /// with storeCalledForAd cleared.
    /// </summary>
    public void Level2BtnCallBack()
    {
        GameManager.Instance.isFirstTimeAd = true;
        GameManager.Instance.lastPlayedLevel = 2;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        if (GameManager.Instance.gameStats.IsLevel2locked == "False")
        {
            loadingScene.SetActive(true);
            Invoke("Level2", 5f);
        }
        else
        {
            GameManager.Instance.storeCalledForAd = false;
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        }
    }

    public void Level3BtnCallBack()
    {
        GameManager.Instance.isFirstTimeAd = true;
        GameManager.Instance.lastPlayedLevel = 3;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        if (GameManager.Instance.gameStats.IsLevel3locked == "False")
        {
            loadingScene.SetActive(true);
            Invoke("Level3", 5f);
        }
        else
        {
            GameManager.Instance.storeCalledForAd = false;
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        }
    }

    public void Level4BtnCallBack()
    {
        GameManager.Instance.isFirstTimeAd = true;
        GameManager.Instance.lastPlayedLevel = 4;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        if (GameManager.Instance.gameStats.IsLevel4locked == "False")
        {
            loadingScene.SetActive(true);
            Invoke("Level4", 5f);
        }
        else
        {
            GameManager.Instance.storeCalledForAd = false;
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        }
    }

    public void Level5BtnCallBack()
    {
        GameManager.Instance.isFirstTimeAd = true;
        GameManager.Instance.lastPlayedLevel = 5;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        if (GameManager.Instance.gameStats.IsLevel5locked == "False")
        {
            loadingScene.SetActive(true);
            Invoke("Level5", 5f);
        }
        else
        {
            GameManager.Instance.storeCalledForAd = false;
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        }
    }

    public void Level6BtnCallBack()
    {
        GameManager.Instance.isFirstTimeAd = true;
        GameManager.Instance.lastPlayedLevel = 6;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);

        if (GameManager.Instance.gameStats.IsLevel6locked == "False")
        {
            loadingScene.SetActive(true);
            Invoke("Level6", 5f);
        }
        else
        {
            GameManager.Instance.storeCalledForAd = false;
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        }
    }

    /// <summary>
    /// Each LevelN runs by name 5 seconds after its button is pressed. It hides the loading overlay
    /// and then pushes its own GameState.
    /// </summary>
    void Level1()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.Mixer);
    }

    void Level2()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.RoomCleaningScene);
    }

    void Level3()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.JoggingDressUpScene);
    }

    void Level4()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.WashingMachineScene);
    }

    void Level5()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.CinemaScene);
    }

    void Level6()
    {
        loadingScene.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.DateDressUpScene);
    }
}
