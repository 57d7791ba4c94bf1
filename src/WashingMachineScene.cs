using UnityEngine;

/// <summary>
/// Level 4: clothes go into their baskets, a full basket into the machine, the matching detergent
/// into the drawer, and the wire button runs the machine. Clothes, Basket and Detergent share the
/// flags and objects held here.
/// </summary>
public class WashingMachineScene : BaseMenu
{
    private static WashingMachineScene instance;

    public int totalClothes;
    private int clothesInBasket;
    public bool isClothesCollected;
    public bool isWashingMachineDoorOpen;
    public bool isWhiteClothesInWashingMachine;
    public bool wireButtonClickable;

    public Basket redBasket;
    public Basket blueBasket;
    public GameObject putcolorClothInBasket;
    public GameObject putClothInBasketHand;
    public GameObject putWhiteCloth;
    public GameObject putRedCloth;
    public GameObject putDetergent;
    public GameObject colouredDetergent;
    public GameObject whiteDetergent;
    public GameObject washingMachineClothesBlue;
    public GameObject washingMachineClothesWhite;
    public GameObject washingMachineDrawer;
    public GameObject doorOpen;
    public GameObject doorClose;
    public GameObject machineOnHand;

    private WashingMachineScene() { }
    public static WashingMachineScene Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<WashingMachineScene>();
            return instance;
        }
    }

    void Start()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.washingStartVoiceOver);
        // The lift dialogue plays over this scene and pops itself at its end.
        MenuManager.Instance.PushMenu(GameManager.GameState.TalkingScene);
    }

    public void CheckAllClothesInBasket()
    {
        clothesInBasket++;
        if (clothesInBasket >= totalClothes)
        {
            isClothesCollected = true;
            // The last cloth's OnEndDrag switches its basket off, so the baskets are switched on
            // after that drag has ended.
            Invoke("BasketsReady", 0.5f);
        }
    }

    void BasketsReady()
    {
        redBasket.enabled = true;
        blueBasket.enabled = true;
        putWhiteCloth.SetActive(true);
        putRedCloth.SetActive(true);
    }

    public void DoorBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.machineDoor);
        doorClose.SetActive(false);
        doorOpen.SetActive(true);
        isWashingMachineDoorOpen = true;
    }

    public void WireBtnCallBack()
    {
        // The wire works only once the detergent has been poured.
        if (wireButtonClickable)
        {
            wireButtonClickable = false;
            machineOnHand.SetActive(false);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.machineSound);
            Invoke("MachineDone", 5f);
        }
    }

    void MachineDone()
    {
        GameManager.Instance.gameStats.IsLevel5locked = "False";
        GameManager.Instance.fourthLevelComplete = true;
        GameManager.Instance.thirdLevelComplete = false;
        MenuManager.Instance.PushMenu(GameManager.GameState.Chating);
    }
}
