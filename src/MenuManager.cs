using System.Collections;
using UnityEngine;

/// <summary>
/// Opens and closes the menus. The open menus are a stack in GameManager.navigationManager, the
/// current one on top. A popup opens over the current menu; any other menu replaces them all.
/// </summary>
public class MenuManager : MonoBehaviour
{
    private static MenuManager instance;

    /// <summary>
    /// The menu prefabs, one per GameState, matched by BaseMenu.state.
    /// </summary>
    public BaseMenu[] menus;

    private MenuManager() { }

    public static MenuManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuManager>();
            }
            return instance;
        }
    }

    Stack OpenMenus
    {
        get
        {
            if (!GameManager.Instance.navigationManager.navigationStacks.ContainsKey("Menus"))
            {
                GameManager.Instance.navigationManager.navigationStacks["Menus"] = new Stack();
            }
            return GameManager.Instance.navigationManager.navigationStacks["Menus"];
        }
    }

    public void PushMenu(GameManager.GameState state)
    {
        BaseMenu prefab = System.Array.Find(menus, m => m.state == state);
        if (!prefab.isPopup)
        {
            while (OpenMenus.Count > 0)
            {
                CloseTopMenu();
            }
        }

        BaseMenu menu = Instantiate(prefab);
        menu.transform.SetParent(GameManager.Instance.uiRoot.transform, false);
        menu.MenuWillAppear();
        OpenMenus.Push(menu);
        menu.MenuDidAppear();
        SetState(state);
    }

    /// <summary>
    /// Closes the top menu; the one beneath becomes current.
    /// </summary>
    public void PopMenu()
    {
        if (OpenMenus.Count == 0)
        {
            return;
        }
        CloseTopMenu();
        if (OpenMenus.Count > 0)
        {
            SetState(((BaseMenu)OpenMenus.Peek()).state);
        }
    }

    /// <summary>
    /// Closes menus until the state's menu is on top, or opens it when it is not open.
    /// </summary>
    public void PopMenuToState(GameManager.GameState state)
    {
        if (!System.Array.Exists(OpenMenus.ToArray(), m => ((BaseMenu)m).state == state))
        {
            PushMenu(state);
            return;
        }
        while (((BaseMenu)OpenMenus.Peek()).state != state)
        {
            PopMenu();
        }
    }

    void CloseTopMenu()
    {
        BaseMenu menu = (BaseMenu)OpenMenus.Pop();
        menu.MenuWillDisappear();
        Destroy(menu.gameObject);
        menu.MenuDidDisappear();
    }

    /// <summary>
    /// currentState is set after ChangeGameStateTo, so previousState keeps the state left.
    /// </summary>
    void SetState(GameManager.GameState state)
    {
        GameManager.Instance.ChangeGameStateTo(state);
        GameManager.Instance.currentState = state;
    }
}
