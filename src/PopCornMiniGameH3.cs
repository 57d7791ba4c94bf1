using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popcorn mini game of the cinema level: every kernel tapped pops, and the game closes when all
/// of them have popped.
/// </summary>
public class PopCornMiniGameH3 : MonoBehaviour
{
    private static PopCornMiniGameH3 instance;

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
        // A kernel is left to pop while its button still takes taps; popped kernels that fell
        // into the Bar are gone from the children and are not waited for.
        foreach (Corn corn in GetComponentsInChildren<Corn>())
        {
            if (corn.GetComponent<Button>().interactable)
                return;
        }
        // The last kernel's pop is seen before the game closes.
        Invoke("CloseMiniGame", 1f);
    }

    void CloseMiniGame()
    {
        gameObject.SetActive(false);
    }
}
