/*
 * Loads a named demo scene on request and returns to Main on any left-mouse release elsewhere.
 */
using UnityEngine;

public class GAFSceneController : MonoBehaviour
{
    public void RunDemoScene(string _SceneName)
    {
        Application.LoadLevel(_SceneName);
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && Application.loadedLevelName != "Main")
        {
            Application.LoadLevel("Main");
        }
    }
}
