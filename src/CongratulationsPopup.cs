/*
 * On start, the popup plays a congratulations sound and loops clapping on the shared loop source,
 * and OnDestroy stops that loop. The home button uses the game manager's previous state to hand
 * control back to that scene's ending step, or goes to the map screen for any other state. Retry
 * pops menus back to the previous state.
 */
using UnityEngine;

public class CongratulationsPopup : BaseMenu {

	// Use this for initialization
	void Start () {

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.congratulations);

		SoundManager.Instance.otherLoop.clip = SoundManager.Instance.clapping;
		SoundManager.Instance.otherLoop.Play();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//Btn callbacks of popup

	public void HomeBtnCallBack()
	{
		// Every branch pops this popup. The practice branch also hides the background and re-shows
		// the choice panel.
		if (GameManager.Instance.previousState == GameManager.GameState.PracticeScene) {
			MenuManager.Instance.PopMenu ();

			PracticeScene.Instance.bg.SetActive (false);
			PracticeScene.Instance.choicePanel.SetActive (true);

			// ShowChoiceHand is invoked by name on the practice scene, so that method must keep
			// this exact name. It runs 5 seconds later.
			PracticeScene.Instance.Invoke ("ShowChoiceHand", 5f);
			SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene6_2EndVoiceOver);

		} else if (GameManager.Instance.previousState == GameManager.GameState.HealthCareScene) {
			HealthCareScene.Instance.PlayEndAnimation ();
			MenuManager.Instance.PopMenu ();

		} else if (GameManager.Instance.previousState == GameManager.GameState.DressupForDateFinalScene) {
			DressupForDate.Instance.PlayEndAnimation ();
			MenuManager.Instance.PopMenu ();

		} else if (GameManager.Instance.previousState == GameManager.GameState.DinnerScene) {
			RomanticDinnerScreen.Instance.AfterCongratsPopup ();
			MenuManager.Instance.PopMenu ();

		}else {
			MenuManager.Instance.PopMenu ();
			MenuManager.Instance.PushMenu (GameManager.GameState.MapScreen);

		}
	}

	public void RetryBtnCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
		MenuManager.Instance.PopMenuToState (GameManager.Instance.previousState);
	}

	void OnDestroy()
	{
		SoundManager.Instance.otherLoop.Stop ();
	}

}
