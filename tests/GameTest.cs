using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the Player does: a new scene, the first menu open.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scene.Build();
        Engine.Run(0.1f);
    }

    protected static GameManager Game { get { return GameManager.Instance; } }

    protected static GameStats Stats { get { return GameManager.Instance.gameStats; } }

    protected static void Do(string objectName, string method, string arg = null)
    {
        Assert.True(Program.Deliver(objectName, method, arg), objectName + " " + method);
    }

    protected static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    protected static bool Logged(string line)
    {
        return Engine.log.Contains(line);
    }

    protected static int Count(string line)
    {
        return Engine.log.Count(l => l == line);
    }

    /// <summary>Opens a menu as the map's level buttons and the scenes do.</summary>
    protected static void Open(GameManager.GameState state)
    {
        MenuManager.Instance.PushMenu(state);
        Engine.Frame();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }
}
