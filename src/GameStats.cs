/*
 * Persists player progress and settings in PlayerPrefs, giving each property a key with the same
 * name as the property. Each getter first writes a default when its key is missing, then reads the
 * stored value back into a private field. The defaults are: levels 2 to 7 locked as "True", sound
 * and effects "True", ads removed "False", and first play 0. Setters write the field and the key
 * together. The unlock methods work by assigning these properties, so their changes go straight to
 * PlayerPrefs.
 */
using UnityEngine;

public class GameStats : MonoBehaviour {
	/// <summary>
	/// These fields only hold the last value read or written. The getters reload from PlayerPrefs
	/// every time, so the fields are never the source of truth.
	/// </summary>
	private string isLevel2locked, isLevel3locked, isLevel4locked, isLevel5locked, isLevel6locked, isLevel7locked;
	private string isLevel5TimerStarted, isLevel6TimerStarted;
	private string weepingItemLocked, dressupItemLocked, dinnerItemLocked;
    private int isFirstPlay;
    private string isSoundOn, isSfxOn, adsRemoved;
    /// <summary>
    /// Stored as an int, unlike the string flags, with 0 written as the default when no key exists.
    /// </summary>
    public int IsFirstPlay
    {
        get {
            if (!PlayerPrefs.HasKey("IsFirstPlay"))
            {
                PlayerPrefs.SetInt("IsFirstPlay", 0);
            }
            isFirstPlay = PlayerPrefs.GetInt ("IsFirstPlay");
            return isFirstPlay;
        }
        set {
            isFirstPlay = value;
            PlayerPrefs.SetInt("IsFirstPlay", value);
        }
    }

	/// <summary>
	/// Lock flags are kept as the strings "True" and "False" rather than bools, so readers get back
	/// exactly the text last stored; for example, UnlockAllLevels makes this return "False".
	/// </summary>
	public string IsLevel2locked
	{
		get {
		
			// Writing the default on first read creates the key. After that, later HasKey checks
			// find it even if the setter was never called.
			if (!PlayerPrefs.HasKey("IsLevel2locked")) {
				PlayerPrefs.SetString ("IsLevel2locked", "True");
			}
			isLevel2locked = PlayerPrefs.GetString ("IsLevel2locked");
			return isLevel2locked;
		}
		set {
			isLevel2locked = value;
			PlayerPrefs.SetString ("IsLevel2locked", value);
			
		}
	}

	public string IsLevel3locked
	{
		get {
			
			if (!PlayerPrefs.HasKey("IsLevel3locked")) {
				PlayerPrefs.SetString ("IsLevel3locked", "True");
			}
			isLevel3locked = PlayerPrefs.GetString ("IsLevel3locked");
			return isLevel3locked;
		}
		set {
			isLevel3locked = value;
			PlayerPrefs.SetString ("IsLevel3locked", value);
			
		}
	}

	public string IsLevel4locked
	{
		get {
			
			if (!PlayerPrefs.HasKey("IsLevel4locked")) {
				PlayerPrefs.SetString ("IsLevel4locked", "True");
			}
			isLevel4locked = PlayerPrefs.GetString ("IsLevel4locked");
			return isLevel4locked;
		}
		set {
			isLevel4locked = value;
			PlayerPrefs.SetString ("IsLevel4locked", value);
			
		}
	}

	public string IsLevel5locked
	{
		get {
			
			if (!PlayerPrefs.HasKey("IsLevel5locked")) {
				PlayerPrefs.SetString ("IsLevel5locked", "True");
			}
			isLevel5locked = PlayerPrefs.GetString ("IsLevel5locked");
			return isLevel5locked;
		}
		set {
			isLevel5locked = value;
			PlayerPrefs.SetString ("IsLevel5locked", value);
			
		}
	}

	public string IsLevel6locked
	{
		get {
			
			if (!PlayerPrefs.HasKey("IsLevel6locked")) {
				PlayerPrefs.SetString ("IsLevel6locked", "True");
			}
			isLevel6locked = PlayerPrefs.GetString ("IsLevel6locked");
			return isLevel6locked;
		}
		set {
			isLevel6locked = value;
			PlayerPrefs.SetString ("IsLevel6locked", value);
			
		}
	}


	/// <summary>
	/// Level 7 follows the same pattern with its own key, and both UnlockAllLevels and
	/// UnlockEverything write it.
	/// </summary>
	public string IsLevel7locked
	{
		get {
			
			if (!PlayerPrefs.HasKey("IsLevel7locked")) {
				PlayerPrefs.SetString ("IsLevel7locked", "True");
			}
			isLevel7locked = PlayerPrefs.GetString ("IsLevel7locked");
			return isLevel7locked;
		}
		set {
			isLevel7locked = value;
			PlayerPrefs.SetString ("IsLevel7locked", value);
			
		}
	}

    /// <summary>
    /// Sound defaults to on, so a fresh install reads "True" here.
    /// </summary>
    public string IsSoundOn
    {
        get
        {
            if (!PlayerPrefs.HasKey("IsSoundOn"))
            {
                PlayerPrefs.SetString("IsSoundOn", "True");
            }
            isSoundOn = PlayerPrefs.GetString("IsSoundOn");
            return isSoundOn;
        }
        set
        {
            isSoundOn = value;
            PlayerPrefs.SetString("IsSoundOn", value);

        }
    }

    /// <summary>
    /// Effects have their own key, separate from IsSoundOn, and also default to "True".
    /// </summary>
    public string IsSfxOn
    {
        get
        {
            if (!PlayerPrefs.HasKey("IsSfxOn"))
            {
                PlayerPrefs.SetString("IsSfxOn", "True");
            }
            isSfxOn = PlayerPrefs.GetString("IsSfxOn");
            return isSfxOn;
        }
        set
        {
            isSfxOn = value;
            PlayerPrefs.SetString("IsSfxOn", value);

        }
    }
    /// <summary>
    /// Defaults to "False", the opposite of every other string flag here.
    /// </summary>
    public string AdsRemoved
    {
        get
        {
            if (!PlayerPrefs.HasKey("AdsRemoved"))
            {
                PlayerPrefs.SetString("AdsRemoved", "False");
            }
            adsRemoved = PlayerPrefs.GetString("AdsRemoved");
            return adsRemoved;
        }
        set
        {
            adsRemoved = value;
            PlayerPrefs.SetString("AdsRemoved", value);

        }
    }    

	/// <summary>
	/// Unlocks levels 2 through 7, every level the map locks.
	/// </summary>
	public void UnlockAllLevels()
	{
		// Each assignment goes through its setter, so this writes one PlayerPrefs key per level.
		IsLevel2locked="False";
		IsLevel3locked="False";
		IsLevel4locked="False";
		IsLevel5locked="False";
		IsLevel6locked="False";
		IsLevel7locked="False";
	}

	public void UnlockAllDecorations()
	{
		// Sets only AdsRemoved to "True"; no level flags are touched.
		AdsRemoved="True";
    }

	/// <summary>
	/// Same level unlocks as UnlockAllLevels (2 through 7), plus ad removal.
	/// </summary>
	public void UnlockEverything()
	{
		// Repeats the six level writes from UnlockAllLevels instead of calling it, so a change to
		// either list must be mirrored in the other.
		IsLevel2locked="False";
		IsLevel3locked="False";
		IsLevel4locked="False";
		IsLevel5locked="False";
		IsLevel6locked="False";
		IsLevel7locked="False";
		// Ad removal is the one write here that UnlockAllLevels does not make, matching
		// UnlockAllDecorations.
		AdsRemoved="True";
    }
}
