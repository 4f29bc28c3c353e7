/*
 * A two-step consent popup: OK stays disabled until Accept is pressed. OK then sets first play to
 * 1, calls initialize(true) on a shared instance and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GDPRPopup : BaseMenu {

	public Button acceptBtn, okBtn;

	// Use this for initialization
	void Start () {
		acceptBtn.interactable = true;
		okBtn.interactable = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AcceptBtnCallBack()
	{
		acceptBtn.interactable = false;
		okBtn.interactable = true;
	}

	public void OkBtnCallBack()
	{
		GameManager.Instance.gameStats.IsFirstPlay = 1;
		ConsoliAds.Instance.initialize (true);
		MenuManager.Instance.PopMenu ();


	}

	public void PrivayPolicyBtnCallBack()
	{
		Application.OpenURL ("https://www.studio.example/privacy.html");
	}


}
