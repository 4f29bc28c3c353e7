using UnityEngine;

/// <summary>
/// Base menu.
/// </summary>
public class BaseMenu : MonoBehaviour
{
	/// <summary>
	/// Defines the state of the menu, only for popup only
	/// </summary>
	public GameManager.GameState state;

	/// <summary>
	/// If this menu is popup regardless it's Alert popup or Input popup
	/// </summary>
	public bool isPopup;

	/// <summary>
	/// The back button pressed.
	/// </summary>
	public virtual void BackBtnPressed()
	{
		// Default back behaviour pops this menu off the MenuManager stack; subclasses override it
		// to act before popping or instead of it.
		MenuManager.Instance.PopMenu();
	}

	/// <summary>
	/// Empty by default, so a menu without a next step can leave this alone.
	/// </summary>
	public virtual void NextButtonPressed(){

	}

	/// <summary>
	/// Invoked by name by the level scenes a moment after their end.
	/// </summary>
	protected void PushMapScreen()
	{
		// Renaming this breaks the by-name invocation from the level scenes, and the compiler
		// cannot catch it.
		MenuManager.Instance.PushMenu(GameManager.GameState.MapScreen);
	}

	public MenuButtons baseButtonsMenu;

	/// <summary>
	/// Raises the menu will appear event.
	/// You can use this function to add something to this particular menu before it appears
	/// </summary>
	public void MenuWillAppear()
	{

	}

	/// <summary>
	/// Raises the menu did appear event.
	/// You can use this function to add something to this particular menu After it appears
	/// </summary>
	public void MenuDidAppear()
	{
		
	}

	/// <summary>
	/// Raises the menu will disappear event.
	/// You can use this function to add something to this particular menu before it disappears
	/// </summary>
	public void MenuWillDisappear()
	{

	}

	/// <summary>
	/// Raises the menu did disappear event.
	/// You can use this function to add something to this particular menu After it disappears
	/// </summary>
	public void MenuDidDisappear()
	{

	}
}
