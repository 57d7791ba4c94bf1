/*
 * Opens the screens: one menu prefab per GameState, set by the scene in the enum's order. Store and
 * TalkingScene open over the open menu and pop themselves; any other state closes every open menu
 * first. The open menus and their states are kept on NavigationManager's named stacks.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour {

    private static MenuManager instance;

    public GameObject[] menus;

    private NavigationManager navigationManager = new NavigationManager();

    private MenuManager()
    {
    }

    public static MenuManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuManager>();
            }

            return instance;
        }
    }

    void Awake()
    {
        navigationManager.navigationStacks["Menus"] = new Stack();
        navigationManager.navigationStacks["States"] = new Stack();
    }

    void Start()
    {
        // The main menu's prefab is the story intro, the game's first screen.
        PushMenu(GameManager.GameState.MainMenu);
    }

    public void PushMenu(GameManager.GameState state)
    {
        Stack menuStack = navigationManager.navigationStacks["Menus"];
        Stack stateStack = navigationManager.navigationStacks["States"];

        GameManager.Instance.previousState = GameManager.Instance.currentState;
        GameManager.Instance.currentState = state;

        // The store and the dialogue reach back into the menu below them, so it stays open.
        if (state != GameManager.GameState.Store && state != GameManager.GameState.TalkingScene)
        {
            while (menuStack.Count > 0)
            {
                Destroy((GameObject)menuStack.Pop());
                stateStack.Pop();
            }
        }

        Transform canvas = GameObject.FindGameObjectWithTag("Canvas").transform;
        menuStack.Push(Instantiate(menus[(int)state], canvas));
        stateStack.Push(state);
    }

    public void PopMenu()
    {
        Stack menuStack = navigationManager.navigationStacks["Menus"];
        Stack stateStack = navigationManager.navigationStacks["States"];

        Destroy((GameObject)menuStack.Pop());
        stateStack.Pop();
        if (stateStack.Count > 0)
        {
            GameManager.Instance.currentState = (GameManager.GameState)stateStack.Peek();
        }
    }
}
