/*
 * Holds the game's state between screens: the open and previous GameState, the player's stats and
 * the flags that the map and the levels hand to each other. Instance finds the first GameManager in
 * the scene on first access and caches it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public enum GameState
    {
        MainMenu,
        MapScene,
        Store,
        Mixer,
        Oven,
        CupcakeScene,
        RoomCleaningScene,
        TalkingScene,
        JoggingDressUpScene,
        WashingMachineScene,
        CinemaScene,
        DateDressUpScene,
        Chating
    }

    private static GameManager instance;

    public GameState currentState;
    public GameState previousState;
    public GameStats gameStats = new GameStats();

    public bool storeCalledForAd;
    public string unlockItemFromLevel;
    public int lastPlayedLevel;

    public bool firstLevelComplete;
    public bool secondLevelComplete;
    public bool thirdLevelComplete;
    public bool fourthLevelComplete;
    public bool fifthLevelComplete;

    /// <summary>
    /// True until the map's first visit clears it.
    /// </summary>
    public bool fisrChartBostCheck = true;
    public bool isFirstTimeAd;
    public bool isOvenPlayed;

    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }

            return instance;
        }
    }
}
