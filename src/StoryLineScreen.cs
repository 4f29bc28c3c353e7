/*
 * Plays a three-page intro story, then pushes the map screen. Pages advance either by a timed
 * Invoke chain of 5, 6.5 and 12 seconds or by the skip button. storyCounter records the page on
 * screen so both paths agree. Each page swaps the background sprite, types its storyText entry and
 * plays its voice-over.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryLineScreen : BaseMenu
{
    public Sprite story1;

    public Sprite story2;

    public Sprite story3;

    public GameObject previousStoryGO;

    public Image bg;

    /// <summary>
    /// Values 0 to 2 are the page on screen. 3 means the map has been pushed.
    /// </summary>
    int storyCounter;

    /// <summary>
    /// Needs at least three entries, read at indices 0, 1 and 2.
    /// </summary>
    public string[] storyText;

    public UITextTypeWriter storyTextLabel;

    // Use this for initialization
    void Start()
    {
        ShowBG();
    }

    void ShowBG()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.storyLine1);
        bg.gameObject.SetActive(true);
        ShowStory1();

    }

    public void SkipBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Incrementing first selects the next page. For example, a skip two seconds into page one
        // moves to page two, cancels the pending ShowStory2 and schedules ShowStory3 6.5 seconds
        // from that moment. Skips after 3 fall to default and do nothing.
        storyCounter++;
        switch (storyCounter)
        {
            case 1:
                CancelInvoke("ShowStory2");
                Invoke("ShowStory3", 6.5f);
                bg.sprite = story2;
                storyTextLabel.StartTyping(storyText[1]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.storyLine2);
                break;
            case 2:
                CancelInvoke("ShowStory3");
                Invoke("PushMapScreen", 12f);
                bg.sprite = story3;
                storyTextLabel.StartTyping(storyText[2]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.storyLine3);
                break;
            case 3:
                // Stops the voice-over on the one-shot source before leaving the screen.
                SoundManager.Instance.oneshot.Stop();
                MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
                break;
            default:
                break;
        }
    }

    void ShowStory1()
    {
        storyCounter = 0;
        storyTextLabel.StartTyping(storyText[0]);
        Invoke("ShowStory2", 5f);
    }

    void ShowStory2()
    {
        storyCounter = 1;
        bg.sprite = story2;
        storyTextLabel.StartTyping(storyText[1]);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.storyLine2);
        Invoke("ShowStory3", 6.5f);
    }

    void ShowStory3()
    {
        storyCounter = 2;
        bg.sprite = story3;
        storyTextLabel.StartTyping(storyText[2]);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.storyLine3);
        Invoke("PushMapScreen", 12f);
    }


    void PushMapScreen()
    {
        storyCounter = 3;
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
    }

}
