/*
 * Keeps a single persistent game manager that holds the current game state and shared flags, and
 * hands menu display to MenuManager. Awake sets currentState from initialState. If more than one
 * object tagged GameManager exists, the awakening copy destroys itself; otherwise the object
 * survives scene loads. Start then shows the menu for that state. Escape steps back: it quits from
 * MainMenu, goes to MainMenu from StoryLineScreen or MapScreen, and goes to MapScreen from any
 * other state.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public enum GameState {
        MainMenu,
        MapScreen,
        StoryLineScreen,
        DressupForDate,
        DinnerOrDriveScene,
        DinnerScene,
        CarScene,
        CongratulationsPopup,
        HealthCareScene,
        PracticeScene,
        FacialScene,
        DressupForDateFinalScene,
        ChatScene,
        CinemaScene,
		Store,
		GDPRPopup,
		OptOutPopup
    }
    public string currentLevelName;
    public int  bagItemCounter;
    public GameStats gameStats;
    public bool storeBtnClicked;
    public bool timerLevelStoreCall;
    public bool isAngry;
    public GameState initialState;
    public GameState previousState;
    public NavigationManager navigationManager = new NavigationManager();
    public Canvas uiRoot;
    public bool isUIStateDirty;
    public GameState currentState;
    public string currentLevel;
    public string currentLevelNameId;
    public ParticleSystem taskCompleteParticle;
    public GameObject candiesParticles;
    public bool isPaused;
    public bool isFirstPlay=true;
    public bool isSoundPaused;
    private static GameManager instance;

    private GameManager() { }

    /// <summary>
    /// Searches the scene when nothing is cached yet, and returns null when no GameManager object
    /// exists.
    /// </summary>
    public static GameManager Instance {
        get {
            
            if (instance == null) {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

    public event OnGameStateChange GameStateChanged;
    public delegate void OnGameStateChange(GameState g);

    void HandleGameStateChanged(GameState g) {
        
    }

    /// <summary>
    /// The event is raised before previousState is recorded. With no subscribers the event is null
    /// and the call throws, so this relies on Awake having subscribed first.
    /// </summary>
    public void ChangeGameStateTo(GameState g) {
        GameStateChanged(g);
        previousState = currentState;

    }

    void Awake() {
        
        currentState = initialState;
        // Duplicates are found by tag, so the object carrying this component must be tagged
        // GameManager. Destroy takes effect at the end of the frame, so the rest of Awake still
        // runs on a copy that is being removed.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1) {
            Destroy(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
        }
        
        // Subscribing keeps GameStateChanged non-null so ChangeGameStateTo can raise it.
        Instance.GameStateChanged += HandleGameStateChanged;
        Instance.isSoundPaused = false;

    }

    private void Start() {

        // Requests that a rewarded ad be loaded before the first menu is pushed.
        ConsoliAds.Instance.LoadRewarded(4);
        makeUIDirtyState();
        PushMenu();
    }

    void Update() {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// exit app
			if(currentState == GameState.MainMenu)
				Application.Quit();
			
			else if (currentState == GameState.StoryLineScreen || currentState == GameState.MapScreen)
			{	
				MenuManager.Instance.PushMenu (GameState.MainMenu);
			}
			else
			{
				MenuManager.Instance.PushMenu (GameState.MapScreen);
			}
		}
    }

    /// <summary>
    /// Marks the UI as busy for two seconds. Each call schedules its own reset, so after
    /// overlapping calls the earlier reset clears the flag before two seconds have passed since the
    /// latest call.
    /// </summary>
    public void makeUIDirtyState() {
		isUIStateDirty = true;
        Invoke("stopUIDirtyState", 2f);
	}

	void stopUIDirtyState(){
	    isUIStateDirty = false;
	}

	public void OnDestroy() {

        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1) {
            
        }
    }

	public void ConfigureLevelForState(GameState g) {
		

	}

	/// <summary>
	/// Uses the enum member name as the scene name, so scene names must match GameState names; for
	/// example, GameState.MapScreen loads a scene named MapScreen.
	/// </summary>
	public void BackToState(GameState g) {
		Application.LoadLevel(g.ToString());
	}

	/// <summary>
	/// Loads the scene, then pushes the menu for currentState 0.1 seconds later. The state argument
	/// is only logged and does not change currentState.
	/// </summary>
	private void SetStateAndLoad(string name, GameState state) {
		Application.LoadLevel(name);
		Invoke("PushMenu", 0.1f);
		Debug.Log("SetStateAndLoad" + state);
	}

	private void PushMenu()
	{
		MenuManager.Instance.PushMenu(currentState);
	}

	public void Destroy() {
	
	}

	public void OnDisable() {
	
	}
}
