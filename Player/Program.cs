using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the scene: reads commands from standard input, one a line, and prints the engine's log.
/// </summary>
public static class Program
{
    static int printed;

    public static void Main()
    {
        Scene.Build();
        // The first frames: the first menu is open before the player's first command, as on screen.
        Engine.Run(0.1f);
        printed = 0;
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("exception: " + e);
            }
            Print();
        }
    }

    static void Print()
    {
        for (; printed < Engine.log.Count; printed++)
        {
            Console.WriteLine(Engine.log[printed]);
        }
    }

    static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Engine.Run(seconds);
        }
        else if (words.Length == 1 && words[0] == "back")
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        else if (words.Length >= 2)
        {
            // Object names may hold spaces: the longest run of leading words naming an active object.
            int n = words.Length - 1;
            while (n > 1 && Find(string.Join(" ", words, 0, n)) == null)
            {
                n--;
            }
            string arg = n + 1 < words.Length ? string.Join(" ", words, n + 1, words.Length - n - 1) : null;
            if (words[n] == "click" && arg == null)
            {
                Click(string.Join(" ", words, 0, n));
            }
            else
            {
                Deliver(string.Join(" ", words, 0, n), words[n], arg);
            }
        }
    }

    /// <summary>
    /// Clicks the Button of the active object named objectName, as the engine does: its onClick
    /// runs only while it is interactable (else `not interactable` logged), then one frame runs.
    /// </summary>
    public static bool Click(string objectName)
    {
        GameObject target = Find(objectName);
        Button button = target == null ? null : target.GetComponent<Button>();
        bool clicked = button != null && button.enabled && button.interactable;
        if (button == null)
        {
            Engine.log.Add("no receiver: " + objectName + " click");
        }
        else if (!clicked)
        {
            Engine.log.Add("not interactable: " + objectName);
        }
        else
        {
            button.onClick.Invoke();
        }
        Engine.Frame();
        return clicked;
    }

    /// <summary>
    /// Calls method on each enabled script of the active object named objectName (or its menu
    /// clone), as the engine does for a click, a drag event or a physics contact, then runs one
    /// frame. arg is a number, or the name of an object whose Collider2D (else the object) is
    /// passed. False (and `no receiver` logged) when no script had the method; false (and
    /// `cannot pass` logged, nothing called) when arg can't be turned into what it takes.
    /// </summary>
    public static bool Deliver(string objectName, string method, string arg = null)
    {
        bool received = false;
        GameObject target = Find(objectName);
        if (target != null)
        {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                MethodInfo info = script == null || !script.enabled ? null : Method(script.GetType(), method);
                if (info == null)
                {
                    continue;
                }
                ParameterInfo[] parameters = info.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert(arg, parameters[0].ParameterType) };
                if (arg != null && args != null && args[0] == null)
                {
                    Engine.log.Add("cannot pass: " + arg);
                    return false;
                }
                received = true;
                try
                {
                    info.Invoke(script, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
        if (!received)
        {
            Engine.log.Add("no receiver: " + objectName + " " + method);
        }
        Engine.Frame();
        return received;
    }

    static MethodInfo Method(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            foreach (MethodInfo info in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (info.Name == name && info.GetParameters().Length <= 1)
                {
                    return info;
                }
            }
        }
        return null;
    }

    static object Convert(string arg, Type type)
    {
        double number;
        bool isNumber = double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        object value;
        if (arg == null)
        {
            return null;
        }
        if (type == typeof(string))
        {
            return arg;
        }
        if (type.IsEnum)
        {
            return isNumber ? Enum.ToObject(type, (int)number) : Enum.TryParse(type, arg, true, out value) ? value : null;
        }
        if (type == typeof(bool))
        {
            return isNumber ? (object)(number != 0) : null;
        }
        if (type.IsPrimitive)
        {
            return isNumber ? System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture) : null;
        }
        GameObject go = Find(arg);
        if (go == null)
        {
            return null;
        }
        Collider2D collider = go.GetComponent<Collider2D>();
        if (collider != null && type.IsInstanceOfType(collider))
        {
            return collider;
        }
        return type.IsInstanceOfType(go) ? go : null;
    }

    /// <summary>
    /// The active object named name or "name(Clone)". Of several, one with an enabled Collider2D
    /// (the one a contact can come from), else the last in the hierarchy (the one drawn on top).
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = null;
        if (Scene.Root != null)
        {
            Search(Scene.Root, name, ref found);
        }
        if (found == null)
        {
            found = GameObject.Find(name);
        }
        return found != null ? found : GameObject.Find(name + "(Clone)");
    }

    static void Search(Transform t, string name, ref GameObject found)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        if ((t.name == name || t.name == name + "(Clone)") && (found == null || Touchable(t.gameObject) || !Touchable(found)))
        {
            found = t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Search(t.GetChild(i), name, ref found);
        }
    }

    static bool Touchable(GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        return collider != null && collider.enabled;
    }
}
