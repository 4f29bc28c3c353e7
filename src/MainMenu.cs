/*
 * Drives the title screen. On start it pushes the consent popup on a first play, starts the music,
 * schedules the voice and appear sounds, cycles three icons and applies the saved sound settings
 * to SoundManager. The button callbacks play a sound and then push another menu through
 * MenuManager or open a store page. Sound settings are kept in gameStats as the strings "True" and
 * "False".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : BaseMenu
{
    public GameObject moreAppsIcon1, moreAppsIcon2, moreAppsIcon3;
    public Image soundBtn;
    public Sprite soundOnSprite, soundOffSprite;

    // Start is called before the first frame update
    void Start()
    {
        // An IsFirstPlay of 0 pushes the GDPR popup on top of this menu.
        if(GameManager.Instance.gameStats.IsFirstPlay == 0)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.GDPRPopup);
        }
        SoundManager.Instance.Play_BGM(SoundManager.Instance.bgm);
        // The game-name voice plays at 0.5 s, the appear sounds start at 3 s, and the icons begin
        // cycling at 1 s, then every 0.5 s.
        Invoke("PlayGameName", 0.5f);
        StartCoroutine(PlaySounds());
        InvokeRepeating("ChnageMoreAppsIcons", 1.0f, 0.5f);
        // Any value other than "True" counts as off. Here IsSoundOn sets only the music, and
        // IsSfxOn sets the one-shot and loop sources.
        if(GameManager.Instance.gameStats.IsSoundOn == "True")
        {
            soundBtn.sprite = soundOnSprite;
            SoundManager.Instance.BGM.mute = false;
        }
        else
        {
            soundBtn.sprite = soundOffSprite;
            SoundManager.Instance.BGM.mute = true;
        }

        if(GameManager.Instance.gameStats.IsSfxOn == "True")
        {
            SoundManager.Instance.oneshot.mute = false;
            SoundManager.Instance.otherLoop.mute = false;
        }
        else
        {
            SoundManager.Instance.oneshot.mute = true;
            SoundManager.Instance.otherLoop.mute = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.letsStart);
        // The 1.5 s delay lets the voice line play before the story screen is pushed.
        Invoke("PushStoryLine", 1.5f);
    }

    void PushStoryLine()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.StoryLineScreen);
    }

    void PlayGameName()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.gameName);
    }

    public void RateUsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.rallenor.high.school.cheerleader.heartbreak");
    }

    public void StoreBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    /// <summary>
    /// Plays four appear sounds at 3.0, 3.3, 3.6 and 3.9 seconds after Start.
    /// </summary>
    IEnumerator PlaySounds()
    {
        yield return new WaitForSeconds(3);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);
        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);
        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);
        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);
    }

    /// <summary>
    /// Moves the active icon from 1 to 2, from 2 to 3 and from 3 back to 1. If no icon is active,
    /// the last branch turns on icon 1, so the cycle starts again.
    /// </summary>
    void ChnageMoreAppsIcons()
    {
        if(moreAppsIcon1.activeInHierarchy)
        {
            moreAppsIcon1.SetActive(false);
            moreAppsIcon2.SetActive(true);
        }
        else if(moreAppsIcon2.activeInHierarchy)
        {
            moreAppsIcon2.SetActive(false);
            moreAppsIcon3.SetActive(true);
        }
        else
        {
            moreAppsIcon3.SetActive(false);
            moreAppsIcon1.SetActive(true);
        }
    }

    public void MoreAppsBtnCallBack()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Pretty+Teen+Games");
    }

    public void SoundBtnCallBack()
    {
        // The button's current sprite holds the toggle's state. The change is applied to every
        // SoundManager source and saved as IsSoundOn.
        if(soundBtn.sprite == soundOffSprite)
        {
            soundBtn.sprite = soundOnSprite;
            SoundManager.Instance.UnmutesAllSounds();
            GameManager.Instance.gameStats.IsSoundOn = "True";
        }
        else
        {
            soundBtn.sprite = soundOffSprite;
            SoundManager.Instance.MutesAllSounds();
            GameManager.Instance.gameStats.IsSoundOn = "False";
        }
    }

    public void WithDrawConsentBtnCallBack()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.OptOutPopup);
    }
}
