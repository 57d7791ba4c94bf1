/*
 * Plays a scripted phone chat. On Start it lowers and starts the SMS music, raises the hand, and
 * picks the washing or movie message list from GameManager's previous state. A coroutine shows one
 * message every four seconds, then plays the move transition on every message shown so far so they
 * scroll up. After each reveal, a hand controller reads the shared messageNumber count to ring the
 * bell and raise the hand, or to lower it. At the final count it schedules a return to the map
 * three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChattingController : BaseMenu
{
    /// <summary>
    /// Serialized, so the coroutine starts from the inspector value; it is incremented before the
    /// hand controller reads it, so the first message is count 1.
    /// </summary>
    public int messageNumber;

    public TransitionRotate hand;

    public GameObject[] messagesForMovie;
    public GameObject[] messagesForWashing;

    int chatComplete;
    
    bool isHandUp;
    // Start is called before the first frame update
    void Start()
    {
        // Volume is set before playing so the music starts quiet.
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.Play_BGM(SoundManager.Instance.smsBGM);

        hand.playForward();

        if (GameManager.Instance.previousState == GameManager.GameState.WashingMachineScene)
        {
            chatComplete = 6;
            StartCoroutine(SMSControllerForWashing());
            
        }
       
        else
        {
            StartCoroutine(SMSControllerForMovie());
            chatComplete = 9;
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator SMSControllerForWashing()
    {
        while (messageNumber < messagesForWashing.Length)
        {
            messagesForWashing[messageNumber].SetActive(true);
            messagesForWashing[messageNumber].GetComponent<TransitionScale>().playForward();
            messageNumber++;

            HandControllerAfterWashing();

            // Example: after the third message appears and four seconds pass, indices 0 to 2 get
            // their TransitionMove played, if they have one.
            yield return new WaitForSeconds(4f);

            for (int i = 0; i < messageNumber; i++)
            {

                if (messagesForWashing[i].GetComponent<TransitionMove>() != null)
                {
                    messagesForWashing[i].GetComponent<TransitionMove>().playForward();
                }

            }
        }
    }

    IEnumerator SMSControllerForMovie()
    {
        while (messageNumber < messagesForMovie.Length)
        {
            messagesForMovie[messageNumber].SetActive(true);
            messagesForMovie[messageNumber].GetComponent<TransitionScale>().playForward();
            messageNumber++;

            HandControllerAfterMovie();

            yield return new WaitForSeconds(4f);

            for (int i = 0; i < messageNumber; i++)
            {
                if (messagesForMovie[i].GetComponent<TransitionMove>() != null)
                {
                    messagesForMovie[i].GetComponent<TransitionMove>().playForward();
                }

            }

        }
    }

    private void PushMapScene()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
    }

    private void HandControllerAfterMovie()
    {
        // Counts 2, 6 and 9 lower the hand; any other count rings the bell and raises it only if
        // it is down, e.g. count 3 after 2.
        if (messageNumber == 2 || messageNumber == 6 || messageNumber == 9)
        {
            hand.playReverse();
            isHandUp = false;

            if(messageNumber == 9)
            {
                // The map is reached only if messagesForMovie has at least nine entries;
                // PushMapScene is invoked by name.
                Invoke("PushMapScene",3f);
            }
        }
            
        else
        {

            SoundManager.Instance.Play_OneShot(SoundManager.Instance.mobileBell);

            if (isHandUp == false)
            {
                isHandUp = true;
                hand.playForward();
            }
               

        }
    }

    private void HandControllerAfterWashing()
    {
        // Counts 1, 3 and 5 lower the hand; 2, 4 and 6 ring the bell.
        if (messageNumber == 1 || messageNumber == 3 || messageNumber == 5)
        {
            hand.playReverse();
            isHandUp = false;
        }
            
        else
        {

            SoundManager.Instance.Play_OneShot(SoundManager.Instance.mobileBell);

            if (isHandUp == false)
            {
                isHandUp = true;
                hand.playForward();
            }

            // At count 6 the hand may be raised and then reversed in the same call, and the map is
            // pushed three seconds later, so the list needs at least six entries.
            if (messageNumber == 6)
            {
                hand.playReverse();
                Invoke("PushMapScene", 3f);
            }
        }
    }
}
