using UnityEngine;

/// <summary>
/// Cupcake scene, the end of level 1: its completion unlocks level 2 and returns to the map.
/// </summary>
public class CakeBakeDecoration : BaseMenu
{
    private static CakeBakeDecoration instance;

    public GameObject lockButton;

    private CakeBakeDecoration() { }
    public static CakeBakeDecoration Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<CakeBakeDecoration>();
            return instance;
        }
    }

    public void LevelCompleteBtnCallBack()
    {
        GameManager.Instance.gameStats.IsLevel2locked = "False";
        GameManager.Instance.firstLevelComplete = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
    }
}
