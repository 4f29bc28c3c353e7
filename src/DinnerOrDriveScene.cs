/*
 * Runs a timed intro with Invoke, then waits for the player to pick dinner or drive; each button
 * pushes its matching game state onto the menu stack. Measured from Start, the animation and
 * voice-over begin at 1.5 s, the reverse move runs at 4.7 s, the black screen hides at 5.7 s and
 * the hand hint appears at 10 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GAF.Core;

public class DinnerOrDriveScene : BaseMenu
{
    public GameObject blackScreen;
    public GAFMovieClip startAnim;
    public GameObject choices_Hand;
    
    // Start is called before the first frame update
    void Start()
    {
        Invoke("PlayStartAnimation", 1.5f);
        Invoke("ShowHand", 10f);
    }

    void ShowHand()
    {
        choices_Hand.SetActive(true);
    }
    void PlayStartAnimation()
    {
        startAnim.gotoAndPlay(0);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.scene2StartVoiceOver);
        // The 3.2 s delay counts from this call, not from Start, so this step runs 4.7 s after
        // Start.
        Invoke("SendBackGirl", 3.2f);
    }

    void SendBackGirl()
    {
        // Needs a TransitionMove component on the clip's first child.
        startAnim.transform.GetChild(0).GetComponent<TransitionMove>().playReverse();
        Invoke("StartGamePlay", 1f);
    }
    void StartGamePlay()
    {
        blackScreen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DinnerBtnCallBack()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.DinnerScene);
    }

    public void DriveBtnCallBack()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.CarScene);
    }
}
