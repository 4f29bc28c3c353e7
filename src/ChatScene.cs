/*
 * Runs a timed intro chain: after 1.5 seconds the start clip plays with a voice-over, 6.5 seconds
 * later its first child moves back, and one second after that the black screen hides and one of
 * two chat controllers is enabled, chosen by the game manager's angry flag.
 */
using UnityEngine;
using GAF.Core;

public class ChatScene : BaseMenu {

	public GAFMovieClip startAnim;

	public GameObject blackScreen, chattingControllerAngry, chattingControllerNotAngry;

	// Use this for initialization
	void Start () {
		// Invoke finds methods by their string name, so renaming any method in this chain breaks
		// it without a compile error.
		Invoke ("PlayStartAnimation", 1.5f);
	}

	void PlayStartAnimation()
	{
		startAnim.gotoAndPlay (0);

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene5StartVoiceOver);

		Invoke ("SendBackGirl", 6.5f);
	}

	void SendBackGirl()
	{
		// Assumes the clip's first child carries a TransitionMove.
		startAnim.transform.GetChild(0).GetComponent<TransitionMove> ().playReverse ();

		Invoke ("StartGamePlay", 1f);
	}

	void StartGamePlay()
	{
		blackScreen.SetActive (false);

		if (GameManager.Instance.isAngry) {
			chattingControllerAngry.SetActive (true);
		} else {
			chattingControllerNotAngry.SetActive (true);
		}

	}




	// Update is called once per frame
	void Update () {

	}
}
