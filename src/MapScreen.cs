/*
 * Drives the level-select screen. On start it plays the background music, schedules a run of pop
 * sounds, may request an interstitial, and swaps the button sprites of unlocked levels. A level
 * button click stores the level number and shows the heart object. Three seconds later PushLevel
 * pushes the matching game state through MenuManager. Lock state comes from string flags on
 * GameManager.Instance.gameStats and is read when the buttons are drawn, again on click, and again
 * on push.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapScreen : BaseMenu
{

    /// <summary>
    /// Indexed from zero, so level n is levels[n - 1]. Entries 1 to 6 take the unlockSprites entry
    /// at the same index.
    /// </summary>
    public Image[] levels;

    public Sprite[] lockSprites;

    public Sprite[] unlockSprites;

    /// <summary>
    /// LevelBtnCallBack writes this and PushLevel reads it when the delayed call fires, so the
    /// value at that moment picks the state that is pushed.
    /// </summary>
    public int levelClicked;

    /// <summary>
    /// Switched on at click time and never switched off here. The screen change follows three
    /// seconds later.
    /// </summary>
    public GameObject heart;

    // Use this for initialization
    void Start()
    {
        SoundManager.Instance.Play_BGM(SoundManager.Instance.bgm);
        StartCoroutine(PlaySounds());
        // Only the exact string "False" counts as ads not removed. Any other value skips both
        // interstitial requests.
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            // Arriving from either dress-up state requests the interstitial with argument 3. Any
            // other previous state uses 0.
            if (GameManager.Instance.previousState == GameManager.GameState.DressupForDate || GameManager.Instance.previousState == GameManager.GameState.DressupForDateFinalScene)
            {
                ConsoliAds.Instance.ShowInterstitial(3);
            }
            else
            {
                ConsoliAds.Instance.ShowInterstitial(0);
            }
        }

        CheckForLockedLevels();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Level 1 is not checked, so levels[0] keeps the sprite it already has. A flag with any value
    /// other than "False", null included, leaves that button unchanged. levels and unlockSprites
    /// need at least seven entries each.
    /// </summary>
    void CheckForLockedLevels()
    {
        if (GameManager.Instance.gameStats.IsLevel2locked == "False")
        {
            levels[1].sprite = unlockSprites[1];
        }
        if (GameManager.Instance.gameStats.IsLevel3locked == "False")
        {
            levels[2].sprite = unlockSprites[2];
        }
        if (GameManager.Instance.gameStats.IsLevel4locked == "False")
        {
            levels[3].sprite = unlockSprites[3];
        }
        if (GameManager.Instance.gameStats.IsLevel5locked == "False")
        {
            levels[4].sprite = unlockSprites[4];
        }
        if (GameManager.Instance.gameStats.IsLevel6locked == "False")
        {
            levels[5].sprite = unlockSprites[5];
        }
        if (GameManager.Instance.gameStats.IsLevel7locked == "False")
        {
            levels[6].sprite = unlockSprites[6];
        }
    }

    /// <summary>
    /// Level 1 needs no lock check. Levels 2 to 7 proceed only when their flag equals "False", and
    /// any other number does nothing. Invoke finds PushLevel by its string name, so renaming that
    /// method means changing every one of these strings.
    /// </summary>
    public void LevelBtnCallBack(int levelNumber)
    {

        levelClicked = levelNumber;

        switch (levelClicked)
        {
            case 1:
                heart.SetActive(true);
                Invoke("PushLevel",3f);
                break;
            case 2:
                if (GameManager.Instance.gameStats.IsLevel2locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            case 3:
                if (GameManager.Instance.gameStats.IsLevel3locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            case 4:
                if (GameManager.Instance.gameStats.IsLevel4locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            case 5:
                if (GameManager.Instance.gameStats.IsLevel5locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            case 6:
                if (GameManager.Instance.gameStats.IsLevel6locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            case 7:
                if (GameManager.Instance.gameStats.IsLevel7locked == "False")
                {
                    heart.SetActive(true);
                    Invoke("PushLevel", 3f);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The lock flags are checked again when the call fires, so a level that is locked by then
    /// pushes nothing. Numbers outside 1 to 7 also push nothing.
    /// </summary>
    void PushLevel()
    {
        switch (levelClicked)
        {

            case 1:
                MenuManager.Instance.PushMenu(GameManager.GameState.DressupForDate);
                break;
            case 2:
                if (GameManager.Instance.gameStats.IsLevel2locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.DinnerOrDriveScene);
                }
                break;
            case 3:
                if (GameManager.Instance.gameStats.IsLevel3locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.HealthCareScene);
                }
                break;
            case 4:
                if (GameManager.Instance.gameStats.IsLevel4locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.PracticeScene);
                }
                break;
            case 5:
                if (GameManager.Instance.gameStats.IsLevel5locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.ChatScene);
                }
                break;
            case 6:
                if (GameManager.Instance.gameStats.IsLevel6locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.FacialScene);
                }
                break;
            case 7:
                if (GameManager.Instance.gameStats.IsLevel7locked == "False")
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.DressupForDateFinalScene);
                }
                break;
            default:
                break;
        }
    }

    public void RateUsBtnCallBack()
    {
        // The click goes through Play_OneShot, which first stops any one-shot still sounding on
        // that source.
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sampleapp");
    }

    public void StoreBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    /// <summary>
    /// Plays nine one-shots 0.2 seconds apart: seven levelBtnPop sounds, then two uiItemAppear, the
    /// last at 1.8 seconds after Start. Each goes through Play_OneShot, so every sound cuts off the
    /// one before it.
    /// </summary>
    IEnumerator PlaySounds()
    {
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.levelBtnPop);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);
        yield return new WaitForSeconds(0.2f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemAppear);

    }
}
