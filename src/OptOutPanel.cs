/*
 * Yes sets first play to 0 and replaces this panel with the GDPR popup. No only closes the panel.
 */
using UnityEngine;

public class OptOutPanel : BaseMenu {

	public void YesBtnCallBack()
	{
		GameManager.Instance.gameStats.IsFirstPlay = 0;
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PushMenu (GameManager.GameState.GDPRPopup);
	}

	public void NoBtnCallBack()
	{
		MenuManager.Instance.PopMenu ();
	}
}
