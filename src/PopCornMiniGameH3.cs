using UnityEngine;

/// <summary>
/// Popcorn mini game of the cinema level: every kernel tapped pops, and the game closes when all
/// of them have popped.
/// </summary>
public class PopCornMiniGameH3 : MonoBehaviour
{
    private static PopCornMiniGameH3 instance;

    private int cornsBlasted;

    private PopCornMiniGameH3() { }
    public static PopCornMiniGameH3 Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<PopCornMiniGameH3>();
            return instance;
        }
    }

    public void CheckCornsBlasted()
    {
        cornsBlasted++;
        // Kernels already popped still count among the children until the game closes.
        if (cornsBlasted >= GetComponentsInChildren<Corn>().Length)
        {
            // The last kernel's pop is seen before the game closes.
            Invoke("CloseMiniGame", 1f);
        }
    }

    void CloseMiniGame()
    {
        gameObject.SetActive(false);
    }
}
