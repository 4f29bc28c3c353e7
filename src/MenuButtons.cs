/*
 * The menu button toggles a set of TransitionMove buttons between forward and reverse. The sound
 * and effects buttons mute either the music source or both effect sources. Button sprites hold the
 * on/off state, and each change is saved in gameStats as the string "True" or "False", which Start
 * reads back.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuButtons : MonoBehaviour {

    public TransitionMove[] btns;
    public Image soundBtn, sfxBtn;
    /// <summary>
    /// False while the buttons are retracted. It flips on each press, so repeated presses alternate
    /// between forward and reverse.
    /// </summary>
    bool playForward = false;

    public Sprite soundOnSprite, soundOffSprite, sfxOnSprite, sfxOffSprite;


    // Use this for initialization
    void Start ()
    {

        // Only the exact string "False" counts as off. Any other stored value keeps the sprite set
        // in the scene.
        if (GameManager.Instance.gameStats.IsSoundOn == "False")
        {
            soundBtn.sprite = soundOffSprite;
        }

        if (GameManager.Instance.gameStats.IsSfxOn == "False")
        {
            sfxBtn.sprite = sfxOffSprite;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //Btn callback
    public void MenuBtnCallback()
    {

        if (!playForward)
        {
            foreach (TransitionMove a in btns)
            {
                a.playForward();
            }
            playForward = true;
        }
        else
        {
            foreach (TransitionMove a in btns)
            {
                a.playReverse();
            }
            playForward = false;
        }

    }

    public void HomeBtnCallback()
    {
        MenuManager.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    public void SoundBtnCallback()
    {

        // The shown sprite is the state. Any sprite other than the on sprite makes the press turn
        // sound on.
        if (soundBtn.sprite == soundOnSprite)
        {
            soundBtn.sprite = soundOffSprite;
            SoundManager.Instance.BGM.mute = true;
            // "" + false gives "False", the string Start compares against.
            GameManager.Instance.gameStats.IsSoundOn = "" + false;
        }
        else
        {
            soundBtn.sprite = soundOnSprite;
            SoundManager.Instance.BGM.mute = false;
            GameManager.Instance.gameStats.IsSoundOn = "" + true;
        }
    }

    public void SfxBtnCallback()
    {
        if (sfxBtn.sprite == sfxOnSprite)
        {
            sfxBtn.sprite = sfxOffSprite;
            SoundManager.Instance.oneshot.mute = true;
            SoundManager.Instance.otherLoop.mute = true;
            GameManager.Instance.gameStats.IsSfxOn = "" + false;
        }
        else
        {
            sfxBtn.sprite = sfxOnSprite;
            SoundManager.Instance.oneshot.mute = false;
            SoundManager.Instance.otherLoop.mute = false;
            GameManager.Instance.gameStats.IsSfxOn = "" + true;
        }
    }

}
