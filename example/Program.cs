// The start: a console host that does the engine host's part and no more. It builds the game's
// scenes, loads scene 0 and reads one command a line from standard input until the input ends.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each line of standard input is one command, read until ReadLine returns null at the end of
    /// the input. A command that throws prints its message and the loop goes on, so a bad number or
    /// a missing object does not end the session.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>A new game: a fresh engine with the game's scenes, on scene 0.</summary>
    public static void Boot()
    {
        // Reset comes before everything else, and the builder must be registered before Load(0),
        // because Load calls sceneBuilder at once.
        Engine.Reset();
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load(0);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one, so "frames   3" gives the two words "frames" and "3".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // When a command is given alone, name is null. Commands that need it then throw, for
        // example int.Parse(null) or a failed find, and Main prints the error.
        string name = words.Length > 1 ? words[1] : null;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "frames":
                // For example, "frames 3" runs Engine.Frame three times, while 0 or a negative
                // count runs no frame.
                for (int i = int.Parse(name); i > 0; i--)
                    Engine.Frame();
                break;
            case "send":
                // The third word is the method name. Any words after it are joined back with
                // single spaces into one argument, so "send Car M 5" passes the int 5 and "send
                // Car M a b" passes the string "a b".
                Active(name).SendMessage(words[2], words.Length > 3 ? Parse(string.Join(" ", words.Skip(3))) : null);
                break;
            case "press":
                // The object's world position serves as the screen point, so pressing "Gas" lands
                // on (700, 80), inside its own collider box.
                Engine.Press(Active(name).transform.position);
                break;
            case "release":
                Engine.Release(Active(name).transform.position);
                break;
            case "key":
                Engine.Hold(Enum.Parse<KeyCode>(name));
                break;
            case "tilt":
                // The invariant culture makes "0.5" parse the same on any machine. Only the x part
                // of the tilt is set.
                Input.acceleration = new Vector3(float.Parse(name, System.Globalization.CultureInfo.InvariantCulture), 0, 0);
                break;
            case "pref":
                PlayerPrefs.SetInt(name, int.Parse(words[2]));
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(name);
                break;
            case "show":
                // Engine.Find also sees inactive objects, unlike Active, so show works on hidden
                // ones such as Lights.
                Show(Engine.Find(name) ?? throw new ArgumentException("no object " + name));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Active(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>
    /// Tries int first, then bool, then falls back to the string itself. For example, "05" gives 5,
    /// "True" gives true and "go" stays "go".
    /// </summary>
    static object Parse(string arg)
    {
        int number;
        bool flag;
        if (int.TryParse(arg, out number))
            return number;
        if (bool.TryParse(arg, out flag))
            return flag;
        return arg;
    }

    /// <summary>
    /// DeclaredOnly lists only the members a component's own class declares, so inherited members
    /// such as gameObject and transform are left out. Transform itself is skipped.
    /// </summary>
    static void Show(GameObject obj)
    {
        Transform t = obj.transform;
        Console.WriteLine(obj.name + ": active " + obj.activeSelf + ", position " + t.position + ", scale " + t.localScale + ", euler " + t.eulerAngles);
        Console.WriteLine("  children: " + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name)));
        foreach (Component component in obj.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Type type = component.GetType();
            BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var values = type.GetFields(declared).Select(f => f.Name + " = " + Format(f.GetValue(component)))
                .Concat(type.GetProperties(declared).Select(p => p.Name + " = " + Format(p.GetValue(component))));
            Console.WriteLine("  " + type.Name + ": " + string.Join("; ", values));
        }
    }

    static string Format(object value)
    {
        // Collections are formatted recursively, but a string is kept whole rather than split into
        // characters. For example, the tyre array prints as "[Tyre0, Tyre1, Tyre2, Tyre3]",
        // because an Object prints its name.
        if (value is IEnumerable && !(value is string))
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
