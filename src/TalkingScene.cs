/*
 * Plays one of two scripted two-character conversations, chosen by the previous game state, and
 * pops itself from MenuManager when done. Each coroutine alternates speakers: set the Animator's
 * isTalking trigger, show the speaker's popup and its Nth child bubble, play the voice clip, wait
 * a fixed time, then set isIdle and hide both, with a 1 s gap between turns. Each popup needs at
 * least two children, index 0 for a speaker's first line and 1 for the second. Background music is
 * turned down to 0.1 on start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TalkingScene : BaseMenu {

	public Animator girlRoomAnimator;
	public Animator boyRoomAnimator;

	public Transform girlPopup;
	public Transform boyPopup;

	public Animator liftGirlAnimator;
	public Animator liftBoyAnimator;

	public Transform liftGirlPopup;
	public Transform liftBoyPopup;

	// Use this for initialization
	void Start () {
		SoundManager.Instance.BGM.volume = 0.1f;
		// Coming from RoomCleaningScene uses the room characters and hides the lift ones; every
		// other previous state plays the washing-machine conversation with the lift characters.
		if (GameManager.Instance.previousState == GameManager.GameState.RoomCleaningScene) {
			liftGirlAnimator.gameObject.SetActive (false);
			liftBoyAnimator.gameObject.SetActive (false);

			// Clears the first child's sprite and sets its alpha to 1 of 255, leaving that image
			// nearly transparent.
			transform.GetChild (0).GetComponent<Image> ().sprite = null;
			transform.GetChild (0).GetComponent<Image> ().color = new UnityEngine.Color32 (255, 255, 255, 1);
		
			// The slide-in starts now; the coroutine's opening 2 s wait delays the first line.
			girlRoomAnimator.GetComponent<TransitionMove> ().playForward ();
			boyRoomAnimator.GetComponent<TransitionMove> ().playForward ();
			StartCoroutine (PlayRoomCleanSceneAnimations ());
		}
		else {
			StartCoroutine (PlayWashingMachineSceneAnimation ());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator PlayRoomCleanSceneAnimations() {
		// WaitForSeconds uses scaled time, so changing Time.timeScale stretches or shrinks this
		// timeline; the pop lands about 20.8 s after start (2 + 3.97 + 1 + 3.213 + 1 + 2.063 + 1 +
		// 2.56 + 2 + 2).
		yield return new WaitForSeconds (2f);

		girlRoomAnimator.SetTrigger ("isTalking");
		girlPopup.gameObject.SetActive (true);
		girlPopup.GetChild (0).gameObject.SetActive (true);

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.roomCleanGirlDialogue1);
		
		// Each wait after a clip sets how long that bubble stays up, so it must be changed
		// together with the clip it pairs with.
		yield return new WaitForSeconds (3.97f);
		girlRoomAnimator.SetTrigger ("isIdle");
		girlPopup.gameObject.SetActive (false);
		girlPopup.GetChild (0).gameObject.SetActive (false);

		
		yield return new WaitForSeconds (1);
		boyRoomAnimator.SetTrigger ("isTalking");
		boyPopup.gameObject.SetActive (true);
		boyPopup.GetChild (0).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.roomCleanBoyDialogue1);

		yield return new WaitForSeconds (3.213f);
		boyRoomAnimator.SetTrigger ("isIdle");
		boyPopup.gameObject.SetActive (false);
		boyPopup.GetChild (0).gameObject.SetActive (false);

		
		yield return new WaitForSeconds (1);
		girlRoomAnimator.SetTrigger ("isTalking");
		girlPopup.gameObject.SetActive (true);
		girlPopup.GetChild (1).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.roomCleanGirlDialogue2);

		yield return new WaitForSeconds (2.063f);
		girlRoomAnimator.SetTrigger ("isIdle");
		girlPopup.gameObject.SetActive (false);
		girlPopup.GetChild (1).gameObject.SetActive (false);

		
		yield return new WaitForSeconds (1);
		boyRoomAnimator.SetTrigger ("isTalking");
		boyPopup.gameObject.SetActive (true);
		boyPopup.GetChild (1).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.roomCleanBoyDialogue2);

		yield return new WaitForSeconds (2.56f);
		boyRoomAnimator.SetTrigger ("isIdle");
		boyPopup.gameObject.SetActive (false);
		boyPopup.GetChild (1).gameObject.SetActive (false);


		yield return new WaitForSeconds (2f);
		// Reversing slides both characters back out, two seconds before the menu is popped.
		girlRoomAnimator.GetComponent<TransitionMove> ().playReverse ();
		boyRoomAnimator.GetComponent<TransitionMove> ().playReverse ();

		
		yield return new WaitForSeconds (2f);
		// Shows the room-cleaning scene's starting arrow just before this menu is popped.
		RoomCleaningScene.Instance.startingArrow.SetActive (true);
		MenuManager.Instance.PopMenu();
	}

	IEnumerator PlayWashingMachineSceneAnimation() {

		// Same turn pattern with the lift characters, boy first; the pop lands about 14.1 s after
		// start (2 + 2.377 + 1 + 1.071 + 1 + 2.037 + 1 + 1.593 + 2).
		yield return new WaitForSeconds (2f);
		liftBoyAnimator.SetTrigger ("isTalking");
		liftBoyPopup.gameObject.SetActive (true);
		liftBoyPopup.GetChild (0).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.washingBoyDialogue1);

		yield return new WaitForSeconds (2.377f);
		liftBoyAnimator.SetTrigger ("isIdle");
		liftBoyPopup.gameObject.SetActive (false);
		liftBoyPopup.GetChild (0).gameObject.SetActive (false);

		
		yield return new WaitForSeconds (1);
		liftGirlAnimator.SetTrigger ("isTalking");
		liftGirlPopup.gameObject.SetActive (true);
		liftGirlPopup.GetChild (0).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.washingGirlDialogue1);

		yield return new WaitForSeconds (1.071f);
		liftGirlAnimator.SetTrigger ("isIdle");
		liftGirlPopup.gameObject.SetActive (false);
		liftGirlPopup.GetChild (0).gameObject.SetActive (false);

		
		yield return new WaitForSeconds (1);
		liftBoyAnimator.SetTrigger ("isTalking");
		liftBoyPopup.gameObject.SetActive (true);
		liftBoyPopup.GetChild (1).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.washingBoyDialogue2);

		yield return new WaitForSeconds (2.037f);
		liftBoyAnimator.SetTrigger ("isIdle");
		liftBoyPopup.gameObject.SetActive (false);
		liftBoyPopup.GetChild (1).gameObject.SetActive (false);

		yield return new WaitForSeconds (1);
		liftGirlAnimator.SetTrigger ("isTalking");
		liftGirlPopup.gameObject.SetActive (true);
		liftGirlPopup.GetChild (1).gameObject.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.washingGirlDialogue2);

		yield return new WaitForSeconds (1.593f);
		liftGirlAnimator.SetTrigger ("isIdle");
		liftGirlPopup.gameObject.SetActive (false);
		liftGirlPopup.GetChild (1).gameObject.SetActive (false);

		yield return new WaitForSeconds (2f);
		MenuManager.Instance.PopMenu();
	}
}
