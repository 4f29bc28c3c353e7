using UnityEngine;

/// <summary>
/// The dinner scene of level 2 (GameState.DinnerScene).
/// </summary>
public class RomanticDinnerScreen : BaseMenu
{
    private static RomanticDinnerScreen instance;

    private RomanticDinnerScreen() { }

    public static RomanticDinnerScreen Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RomanticDinnerScreen>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The congratulations popup's home: the end voice, level 3 unlocked, then the map.
    /// </summary>
    public void AfterCongratsPopup()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.scene2EndVoiceOver);
        GameManager.Instance.gameStats.IsLevel3locked = "False";
        Invoke("PushMapScreen", 2f);
    }
}
