using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dress-up scene of levels 1 and 7; state (set by the scene) is DressupForDate or
/// DressupForDateFinalScene.
/// </summary>
public class DressupForDate : BaseMenu
{
    private static DressupForDate instance;

    // Hint hands: 0 Hair, 1 Dress, 2 Shoes, 3 Bag, 4 Lipstick.
    public GameObject[] hands;
    public bool isDressDone, isShoesDone, isBagDone, isLipstickDone;
    public GameObject mainGrid;
    public TransitionMove[] mainGridItems;
    public Image hair, dress, shoes, bag, lipStick;
    public GameObject subGridHair, subGridDress, subGridShoes, subGridBag, subGridLipstick;

    private DressupForDate() { }

    public static DressupForDate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DressupForDate>();
            }
            return instance;
        }
    }

    /// <summary>
    /// false: the category buttons leave as a choice grid opens. true (the grid's back button):
    /// the grid closes, the buttons come back, and a complete dress-up opens the popup.
    /// </summary>
    public void PlayMainGridItemsTransition(bool show)
    {
        if (show)
        {
            subGridHair.SetActive(false);
            subGridDress.SetActive(false);
            subGridShoes.SetActive(false);
            subGridBag.SetActive(false);
            subGridLipstick.SetActive(false);
            mainGrid.SetActive(true);
            foreach (TransitionMove item in mainGridItems)
            {
                item.playForward();
            }

            // Hair sets no flag (DressupForDateItems), so it is not needed to complete.
            if (isDressDone && isShoesDone && isBagDone && isLipstickDone)
            {
                // The popup's home sends level 1 straight to the map, so level 2 unlocks here.
                if (state == GameManager.GameState.DressupForDate)
                {
                    GameManager.Instance.gameStats.IsLevel2locked = "False";
                }
                MenuManager.Instance.PushMenu(GameManager.GameState.CongratulationsPopup);
            }
        }
        else
        {
            foreach (TransitionMove item in mainGridItems)
            {
                item.playReverse();
            }
        }
    }

    /// <summary>
    /// The final scene's end (the popup's home): its voice, then the map. Unlocks nothing.
    /// </summary>
    public void PlayEndAnimation()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.scene7EndVoiceOver);
        Invoke("PushMapScreen", 2f);
    }
}
