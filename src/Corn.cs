/*
 * Drives one tappable popcorn kernel that drifts down at a jittery speed; a click spawns an
 * effect, swaps to a popped sprite, disables its button and reports to PopCornMiniGameH3, and
 * touching the Bar destroys it.
 */
using UnityEngine;

public class Corn : MonoBehaviour {
	
	public GameObject effect;
	public Sprite paataHuaPopcorn1;
	public Sprite paataHuaPopcorn2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is re-rolled every frame between 1 and 3 units per second, so the fall wobbles
		// instead of staying constant.
		transform.Translate (Vector3.down * Random.Range (1f, 3f) * Time.deltaTime);
	}

	public void OnClick() {
		Instantiate (effect, transform);
		Invoke ("ChangeSprite", 0f);
		// Turning off the button stops a second click from running this handler again and
		// reporting the same kernel twice.
		GetComponent<UnityEngine.UI.Button> ().interactable = false;
		PopCornMiniGameH3.Instance.CheckCornsBlasted ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.popCorn);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "Bar") {
			Destroy (gameObject, 0.2f);
		}
	}

	void ChangeSprite() {
		// The int overload excludes its maximum, so this yields 1 or 2 with equal odds.
		int randomNum = Random.Range (1, 3);
		if (randomNum == 1) {
			GetComponent<UnityEngine.UI.Image> ().sprite = paataHuaPopcorn1;
		} 
		else {
			GetComponent<UnityEngine.UI.Image> ().sprite = paataHuaPopcorn2;
		}
		GetComponent<UnityEngine.UI.Image> ().SetNativeSize ();
	}
}
