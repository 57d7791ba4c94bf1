/*
 * Plays a three-page intro story, each page swapping the background sprite, typing a line from
 * storyText and playing a voice clip, then pushes the map scene. Pages advance on Invoke timers
 * (5.5 s, 5.5 s, then 7 s), and storyCounter records the page shown so the skip button can cancel
 * the pending timer and jump ahead.
 */
using UnityEngine.UI;
using UnityEngine;

public class StoryLineScreen : BaseMenu {

    public Sprite story1;
    public Sprite story2;
    public Sprite story3;

	public GameObject previousStoryGO;
    public Image bg;

	/// <summary>
	/// 0, 1 or 2 for the page shown, 3 once the map has been pushed; storyText needs at least three
	/// entries.
	/// </summary>
	int storyCounter;
	public string[] storyText;
	public UITextTypeWriter storyTextLabel;

	// Use this for initialization
	void Start () {
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.story1);
        bg.gameObject.SetActive (true);
        ShowStory1();
	}
    void ShowBG()
    {
        bg.gameObject.SetActive (true);
        ShowStory1();
    }

	public void SkipBtnCallBack() {
		
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		storyCounter++;
		// Example: skipping 2 s into page one raises the counter to 1, cancels ShowStory2 and
		// schedules ShowStory3 5.5 s after the skip.
		switch(storyCounter) {
			case 1:
				CancelInvoke ("ShowStory2");
				Invoke("ShowStory3",5.5f);
				bg.sprite = story2;
				storyTextLabel.StartTyping(storyText[1]);
				SoundManager.Instance.Play_OneShot(SoundManager.Instance.story2);
			break;

			case 2:
				CancelInvoke ("ShowStory3");
				Invoke("PushMapScreen",7.5f);
				bg.sprite = story3;
				storyTextLabel.StartTyping(storyText[2]);
				SoundManager.Instance.Play_OneShot(SoundManager.Instance.story3);
			break;

			case 3:
				// Stops the voice clip still playing before leaving for the map.
				SoundManager.Instance.oneshot.Stop();
				MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
			break;
			default:
			break;
		}
	}

	void ShowStory1() {
		storyCounter = 0;
		storyTextLabel.StartTyping(storyText[0]);
		Invoke("ShowStory2",5.5f);
	}

	void ShowStory2() {
        storyCounter = 1;
        bg.sprite = story2;
		storyTextLabel.StartTyping(storyText[1]);
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.story2);
		Invoke("ShowStory3",5.5f);
	}

	void ShowStory3() {
		storyCounter = 2;
        bg.sprite = story3;
		storyTextLabel.StartTyping(storyText[2]);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.story3);
        Invoke("PushMapScreen",7f);
	}

	void PushMapScreen() {
		storyCounter = 3;
		MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
	}
}
