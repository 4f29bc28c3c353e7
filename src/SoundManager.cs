/*
 * Owns three audio sources: BGM for music, oneshot for effects, and otherLoop, plus the clips
 * other screens pick by field. Instance finds the scene object lazily, and Start keeps a single
 * tagged copy alive across scene loads. Play_OneShot stops the one-shot source before each new
 * clip, so calls on it do not overlap. Mute and unmute always act on all three sources together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Checked against null on every access, and Unity treats a destroyed object as null, so a
    /// destroyed instance is searched for again.
    /// </summary>
    private static SoundManager instance;

    #region Audio Source
    public AudioSource BGM;

    public AudioSource oneshot;

    public AudioSource otherLoop;

    #endregion

    #region Clips
    public AudioClip bgm;

    public AudioClip storyLine1;

    public AudioClip storyLine2;

    public AudioClip storyLine3;

    public AudioClip scene1StartVoiceOver;

    public AudioClip scene2StartVoiceOver;

    public AudioClip scene2EndVoiceOver;

    public AudioClip scene3StartVoiceOver;

    public AudioClip scene3StartAnimVoiceOver;

    public AudioClip scene3EndAnimVoiceOver;

    public AudioClip scene4StartVoiceOver;

    public AudioClip scene4AngryVoiceOver;

    public AudioClip scene4NotAngryVoiceOver;

    public AudioClip scene5StartVoiceOver;

    public AudioClip scene5Popup;

    public AudioClip scene6StartVoiceOver;

    public AudioClip scene6EndVoiceOver;

    public AudioClip scene6_2EndVoiceOver;

    public AudioClip scene7StartVoiceOver;

    public AudioClip scene7EndVoiceOver;

    public AudioClip uiItemAppear;

    public AudioClip letsStart;

    public AudioClip click;

    public AudioClip gameName;

    public AudioClip levelBtnPop;

    public AudioClip congratulations;

    public AudioClip sparkles;

    public AudioClip hairBrush;

    public AudioClip knifeCutting;

    public AudioClip clockTicking;

    public AudioClip clapping;

    public AudioClip zip;

    public AudioClip bagLock;

    public AudioClip grindingSound;

    public AudioClip juicePouring;

    public AudioClip[] cheerleadingSounds;

    public AudioClip[] speakerSounds;

    public AudioClip mobileBell;

    public AudioClip endScreenVoiceOver;

    public AudioClip popCornPop;

    public AudioClip stickHit;
    #endregion

    private SoundManager() { }

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SoundManager>();
            }
            return instance;
        }
    }

    private void Start()
    {
        // Counts objects tagged SoundManager, so the object must carry that tag. A copy that
        // survived an earlier load has already run Start, so only the newly loaded copy reaches
        // this check and destroys itself.
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length>1)
        {
            Destroy(gameObject);
        }
        else
        {
           DontDestroyOnLoad(gameObject);
        }

    }

    private void Update()
    {
    }

    public void Play_BGM(AudioClip clip)
    {
        BGM.clip = clip;
        BGM.Play();
    }

    public void Play_OneShot(AudioClip clip)
    {
        // Stop also ends clips started with PlayOneShot on this source. StoryLineScreen stops this
        // source directly to cut a voice-over.
        oneshot.Stop();
        oneshot.PlayOneShot(clip);
    }

    public void MutesAllSounds()
    {
        BGM.mute = true;
        oneshot.mute = true;
        otherLoop.mute = true;
    }

    public void UnmutesAllSounds()
    {
        BGM.mute = false;
        oneshot.mute = false;
        otherLoop.mute = false;
    }

    public void SetBGMVolume(float volume)
    {
        // Goes through Instance, so the cached singleton is changed even when called on another
        // copy.
        Instance.BGM.volume = volume;
    }

}
