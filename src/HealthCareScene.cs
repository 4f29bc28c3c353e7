using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 3: tissue, thermometer, injection, BP operator, then the soup, the last task.
/// </summary>
public class HealthCareScene : BaseMenu
{
    private static HealthCareScene instance;

    // Hint hands: 0 Tissue, 1 ThermoMeter, 2 Injection, 3 BpOperator, 4 Soup.
    public GameObject[] hands;
    public Image tissueRoll;
    public Sprite tissueSprite, tissueRollSprite;
    public TransitionMove thermoMeter;
    public GameObject subGridThermoMeter, injectionPanel;
    // Child 0 is the reading, inactive until ShowBPOperatorCounter.
    public GameObject bpChecker;
    // Has an Animator, disabled until the third ingredient.
    public GameObject soupPanel;
    public Image nose;
    // The 5 main items, each with a TransitionMove, in the order of hands.
    public HealthCareSceneItems[] mainGridItems;
    public int soupItemsCounter;

    private HealthCareScene() { }

    public static HealthCareScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<HealthCareScene>();
            }
            return instance;
        }
    }

    /// <summary>
    /// false: the main items leave as the thermometer grid opens. true (the grid's back button):
    /// the grid closes and the items come back.
    /// </summary>
    public void PlayMainGridItemsTransition(bool show)
    {
        if (show)
        {
            subGridThermoMeter.SetActive(false);
            foreach (HealthCareSceneItems item in mainGridItems)
            {
                item.GetComponent<TransitionMove>().playForward();
            }
        }
        else
        {
            foreach (HealthCareSceneItems item in mainGridItems)
            {
                item.GetComponent<TransitionMove>().playReverse();
            }
        }
    }

    // Invoked by name 2 s after the BP operator drops.
    public void ShowBPOperatorCounter()
    {
        bpChecker.transform.GetChild(0).gameObject.SetActive(true);
        mainGridItems[4].enabled = true;
        hands[4].SetActive(true);
    }

    // Invoked by name 5 s after the third soup ingredient; the soup is the last task.
    public void ReverseSoupPanel()
    {
        soupPanel.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.CongratulationsPopup);
    }

    /// <summary>
    /// The popup's home: the end voice, level 4 unlocked, then the map.
    /// </summary>
    public void PlayEndAnimation()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.scene3EndAnimVoiceOver);
        GameManager.Instance.gameStats.IsLevel4locked = "False";
        Invoke("PushMapScreen", 2f);
    }
}
