/*
 * Runs a lane-switching driving mini-game. CallSirf starts a countdown that sets gameStart, and
 * gameStart gates all per-step work. FixedUpdate then scrolls four background tiles down, sends
 * each tile that passes y -1280 back to the top of the chain, and runs timeComplete down. When
 * timeComplete runs out, GameComplete unlocks level 3 and pushes the congratulations menu. A
 * hurdle hit from Car freezes time and shows the game-over popup. Restart, Home and Next push
 * other menus and set timeScale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarMiniGame : BaseMenu
{
    /// <summary>
    /// Holds the cached instance that Instance fills from a scene search.
    /// </summary>
    private static CarMiniGame instance;
    public GameObject bg, bg2, bg3, bg4;
    public GameObject lastTile;
    public float scroll_Speed;
    public Transform myCar;
    public float temp;

    private bool isMenuButtonPressed;
    public Sprite soundOnSprite, soundOffSprite;
    public Image soundBtn;
    public Sprite musicOnSprite, musicOffSprite;
    public Image musicBtn;
    public GameObject[] menuButtonItems;
    bool gameStart;
    public GameObject gameOverPopUp;
    public GameObject gameCompletePopUp;
    public float timeComplete;
    public GameObject closeDoor;
    public Sprite openDoor;
    public Text gameStartCounterText;

    private CarMiniGame()
    {
    }

    public static CarMiniGame Instance
    {
        get
        {
            // If the scene has no CarMiniGame, this stays null and the next access searches again.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<CarMiniGame>();
            }

            return instance;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the five one-second steps stall while timeScale is 0.
    /// </summary>
    IEnumerator GameStartCounter()
    {
        gameStartCounterText.text = "4";
        yield return new WaitForSeconds(1f);
        gameStartCounterText.text = "3";
        yield return new WaitForSeconds(1f);
        gameStartCounterText.text = "2";
        yield return new WaitForSeconds(1f);
        gameStartCounterText.text = "1";
        yield return new WaitForSeconds(1f);
        gameStartCounterText.text = "Go";
        yield return new WaitForSeconds(1f);
        gameStartCounterText.gameObject.SetActive(false);
        StartGame();
    }

    /// <summary>
    /// Each call starts another countdown coroutine, so calling it twice runs two countdowns that
    /// both call StartGame.
    /// </summary>
    public void CallSirf()
    {
        StartCoroutine(GameStartCounter());
    }

    // Start is called before the first frame update
    void Start()
    {
        // The road and the timer wait for the countdown's StartGame.
        gameStart = false;
        // The first tile to be recycled stacks above bg4.
        lastTile = bg4;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so each tile moves scroll_Speed
    /// times that step on each call.
    /// </summary>
    void FixedUpdate()
    {
        if(gameStart)
        {
            bg.transform.Translate(Vector3.down * scroll_Speed * Time.deltaTime);
            if (bg.transform.localPosition.y <= -1280)
            {
                // Tiles are checked in order and lastTile moves to each recycled tile, so the next
                // one stacks on top of it. For example, with lastTile at y 640 and temp 1280, bg
                // moves to y 1920.
                bg.transform.localPosition = lastTile.transform.localPosition + new Vector3(0, temp, 0);
                lastTile = bg;
            }

            bg2.transform.Translate(Vector3.down * scroll_Speed * Time.deltaTime);
            if (bg2.transform.localPosition.y <= -1280)
            {
                bg2.transform.localPosition = lastTile.transform.localPosition + new Vector3(0, temp, 0);
                lastTile = bg2;
            }

            bg3.transform.Translate(Vector3.down * scroll_Speed * Time.deltaTime);
            if (bg3.transform.localPosition.y <= -1280)
            {
                bg3.transform.localPosition = lastTile.transform.localPosition + new Vector3(0, temp, 0);
                lastTile = bg3;
            }

            bg4.transform.Translate(Vector3.down * scroll_Speed * Time.deltaTime);
            if (bg4.transform.localPosition.y <= -1280)
            {
                bg4.transform.localPosition = lastTile.transform.localPosition + new Vector3(0, temp, 0);
                lastTile = bg4;
            }
            // The timer falls at twice the rate of scaled time, so a timeComplete of 60 ends after
            // 30 seconds.
            if(timeComplete > 0)
            {
                timeComplete -= (Time.deltaTime * 2);
            }
            else
            {
                timeComplete = 0;
                // GameComplete puts timeScale back to 1 and clears gameStart, so this branch runs
                // once per run.
                Time.timeScale = 0;
                GameComplete();
            }
        }
    }
    /// <summary>
    /// Car has already set timeScale to 0, and FixedUpdate does not run while it is 0. The road and
    /// the timer stay frozen until a popup button restores the time scale.
    /// </summary>
    public void GamOver()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        gameOverPopUp.SetActive(true);
    }
    /// <summary>
    /// Restart sets gameStart directly, so it skips the countdown.
    /// </summary>
    public void Restart()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.CarScene);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        gameStart = true;
        Time.timeScale = 1;
    }
    public void Home()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.DinnerOrDriveScene);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Time.timeScale = 1;
    }
    public void Next()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Time.timeScale = 1;
    }
    public void GameComplete()
    {
        // The lock flag is stored as the string "False", not as a bool.
        GameManager.Instance.gameStats.IsLevel3locked = "False";
        MenuManager.Instance.PushMenu(GameManager.GameState.CongratulationsPopup);
        Time.timeScale = 1;
        gameStart = false;
    }

    private void DoorSpriteChange()
    {
        closeDoor.GetComponent<Image>().sprite = openDoor;
    }

    private void DoorFinish()
    {
        closeDoor.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
    }

    void DoorOpenSound()
    {
        // Needs at least two AudioSource components on closeDoor, because it enables the second
        // one.
        closeDoor.GetComponents<AudioSource>()[1].enabled = true;
    }

    void GoToMapScreen()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
        GameManager.Instance.gameStats.IsLevel3locked = "False";
        SoundManager.Instance.BGM.mute = false;
    }

    public void StartGame()
    {
        gameStart = true;
    }

    public void LeftBtnCallBack()
    {
        // Both lane buttons share y -431 and only change x, so repeated taps on the same button
        // leave the car where it is.
        myCar.transform.localPosition = new Vector3(-120, -431f, 0);
    }

    public void RightBtnCallBack()
    {
        myCar.transform.localPosition = new Vector3(80, -431f, 0);
    }
}
