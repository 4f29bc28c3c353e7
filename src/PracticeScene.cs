using UnityEngine;

/// <summary>
/// Level 4. After its congratulations popup the practice (bg) hides and the choice panel shows;
/// the choice is kept in GameManager.isAngry for the chat level.
/// </summary>
public class PracticeScene : BaseMenu
{
    private static PracticeScene instance;

    public GameObject bg, choicePanel, choiceHand;

    private PracticeScene() { }

    public static PracticeScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PracticeScene>();
            }
            return instance;
        }
    }

    // Invoked by name by CongratulationsPopup, 5 s after the choice panel shows.
    public void ShowChoiceHand()
    {
        choiceHand.SetActive(true);
    }

    public void AngryBtnCallBack()
    {
        Choose(true, SoundManager.Instance.scene4AngryVoiceOver);
    }

    public void NotAngryBtnCallBack()
    {
        Choose(false, SoundManager.Instance.scene4NotAngryVoiceOver);
    }

    void Choose(bool angry, AudioClip voiceOver)
    {
        GameManager.Instance.isAngry = angry;
        SoundManager.Instance.Play_OneShot(voiceOver);
        GameManager.Instance.gameStats.IsLevel5locked = "False";
        Invoke("PushMapScreen", 2f);
    }
}
