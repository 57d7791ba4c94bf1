/*
 * Reveals a string on the attached Text one character at a time, waiting speed seconds per
 * character; StartTyping stops any typing in progress and restarts with the new string.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour
{
	public float speed;
	private Text txt;
	public string story;

	void Awake()
	{
		txt = GetComponent<Text>();
	}

	public void StartTyping(string storyToType)
	{
		StopCoroutine("PlayText");
		story = storyToType;
		StartCoroutine("PlayText");
	}

	public IEnumerator PlayText()
	{
		txt.text = string.Empty;
		foreach (char t in story)
		{
			txt.text += t;
			yield return new WaitForSeconds(speed);
		}
	}
}
