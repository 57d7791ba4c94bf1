/*
 * Runs the store menu: each purchase button plays a click and forwards to InAppPurchases, while
 * closing shows a main-menu ad, reverses the background transition and pops the menu half a second
 * later. A get-it-free button, shown only when GameManager.storeCalledForAd is set, hides the lock
 * button of the scene named by unlockItemFromLevel and pops the menu.
 */
using UnityEngine;

public class Store : BaseMenu {

	public GameObject getItFreeBtn;
	public TransitionScale bg;

	
	// Use this for initialization
	void Start () {
		if (GameManager.Instance.storeCalledForAd) {
			getItFreeBtn.SetActive (true);	
		} 
		else {
			getItFreeBtn.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CrossBtnCallBack() {
		AdsManager.ShowGameStateAd (eGameStates.MAINMENU);
		bg.playReverse ();
		// The 0.5 s delay lets the reversed background transition play before the menu is popped.
		Invoke ("PopStore",0.5f);

	}
	void PopStore()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		MenuManager.Instance.PopMenu();
	}
	
	public void FullVersionBtnCallBack() {
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		InAppPurchases.Instance.purchaseFullVersion();
	}

	public void PurchaseAllDecorationsBtnCallBack() {
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		InAppPurchases.Instance.purchaseAllDecoration();
	}

	public void PurchaseAllLevelsBtnCallBack() {
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		InAppPurchases.Instance.purchaseAllLevels();
	}

	public void NoAdsBtnCallBack() {
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		InAppPurchases.Instance.purchaseRemoveAds();
	}
    public void GetItFreeBtnCallback()
    {
        // Jogging and Date both clear DressUp's lock; any other string unlocks nothing and only
        // pops the menu.
        switch (GameManager.Instance.unlockItemFromLevel)
        {
            case "Jogging":
                DressUp.Instance.lockButton.SetActive(false);
                break;
            case "Date":
                DressUp.Instance.lockButton.SetActive(false);
                break;
            case "Cinema":
                CinemaScene.Instance.lockButton.SetActive(false);
                break;
            case "Cupcake":
                CakeBakeDecoration.Instance.lockButton.SetActive(false);
                break;
            default:
                break;
        }
        MenuManager.Instance.PopMenu();
    }
}
