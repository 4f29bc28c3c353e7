/*
 * Plays a scripted chat. A coroutine reveals one message every five seconds with a scale
 * transition, then plays move transitions on every message shown so far. HandControllerAfterMovie
 * marks each index as a girl message or rings the phone for the rest. When the shown count reaches
 * startMapLevel, the cinema scene is pushed four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChattingController : MonoBehaviour
{
    public TransitionRotate hand;
    public GameObject[] messagesForMovie;
    /// <summary>
    /// The coroutine starts revealing from this value, so setting it higher skips the earlier
    /// messages.
    /// </summary>
    public int messageNumber;
    int chatComplete;
    bool isHandUp;
    public int[] girlMsgNumber;
    public int startMapLevel;
    public bool isHandRotateContinuosly;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SMSControllerForMovie());
    }

    void Update()
    {
        
    }

    IEnumerator SMSControllerForMovie()
    {
        while (messageNumber < messagesForMovie.Length)
        {
            messagesForMovie[messageNumber].SetActive(true);
            messagesForMovie[messageNumber].GetComponent<TransitionScale>().playForward();
            HandControllerAfterMovie();
            messageNumber++;
            yield return new WaitForSeconds(5f);
            // Every message shown so far has its move transition played again each round. Messages
            // without a TransitionMove are skipped.
            for(int a = 0; a < messageNumber; a++)
            {
                if(messagesForMovie[a].GetComponent<TransitionMove>() != null)
                {
                    messagesForMovie[a].GetComponent<TransitionMove>().playForward();
                }
            }
            // This is an exact match. With a startMapLevel of 3, the push comes 4 seconds after
            // the wait that follows the third message. A value of 0 or one above the message count
            // never triggers it.
            if (messageNumber == startMapLevel)
            {
                Invoke("PushCinemaScene", 4);
            }
        }
    }

    void PushCinemaScene()
    {
       MenuManager.Instance.PushMenu(GameManager.GameState.CinemaScene);
    }

    /// <summary>
    /// This is called before messageNumber is incremented, so girlMsgNumber holds zero-based
    /// indices.
    /// </summary>
    void HandControllerAfterMovie()
    {
        for (int a = 0; a < girlMsgNumber.Length; a++)
        {
            if (messageNumber == girlMsgNumber[a])
            {
                print("Girl Message!!!");
                if (isHandRotateContinuosly)
                {
                    isHandUp = false;
                }
                return;
            }
        }
        print("Boy Message!!!");
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.mobileBell);
        if (isHandRotateContinuosly)
        {
            isHandUp = true;
        }
    }
}
