// The example host: it does the engine host's part for the scripts. It builds a scene in code as
// Unity would load it, sends Awake and then Start, and runs typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>The fixed frame step of `wait`, in seconds.</summary>
    public const float Step = 0.1f;

    public static int Main(string[] args)
    {
        if (Load(args.Length == 1 ? args[0] : "") == null)
        {
            Console.WriteLine("usage: dotnet run --project example -- game|arcdemo");
            return 1;
        }

        string line;
        while ((line = Console.ReadLine()) != null && Run(line.Trim()))
        {
            if (Engine.OpenedURL != null)
            {
                Console.WriteLine("opened URL: " + Engine.OpenedURL);
                Engine.OpenedURL = null;
            }
            if (Engine.LoadedScene != null)
            {
                // A scene change is no quit: no OnApplicationQuit, so no save undoes a reset.
                Console.WriteLine("scene loaded: " + Engine.LoadedScene + " (start again to reload)");
                return 0;
            }
            if (Engine.QuitRequested)
                break;
        }
        Engine.SendMessage("OnApplicationQuit");
        Console.WriteLine("closed");
        return 0;
    }

    /// <summary>
    /// Loads the scene "game" or "arcdemo" as the engine does: builds it, then sends Awake to every
    /// behaviour, then Start. Returns the built scene, or null for an unknown name.
    /// </summary>
    public static object Load(string scene)
    {
        Engine.Reset();
        object built = scene == "game" ? GameScene.Build() : scene == "arcdemo" ? ArcDemoScene.Build() : null;
        if (built != null)
        {
            Engine.SendMessage("Awake");
            Engine.SendMessage("Start");
        }
        return built;
    }

    /// <summary>Runs one command; false when it closes the game.</summary>
    private static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string argument = words.Length == 2 ? words[1] : "";
        switch (command)
        {
            case "":
                return true;
            case "quit":
                return false;
            case "show":
                Show();
                return true;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Wait(seconds);
                return true;
            case "press" when Press(argument):
            case "down" when Hold(argument, true):
            case "up" when Hold(argument, false):
            case "enter" when Enter(argument):
                return true;
        }
        Console.WriteLine("unknown command: " + line);
        return true;
    }

    /// <summary>Runs frames of the fixed step for the seconds, rounded to whole frames.</summary>
    public static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Step); frames > 0; frames--)
            Engine.Frame(Step);
    }

    /// <summary>Calls MenuController's public method of that name, as its button does.</summary>
    private static bool Press(string name)
    {
        MethodInfo method = typeof(MenuController).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        MenuController menu = Engine.Objects.Select(o => o.GetComponent<MenuController>()).FirstOrDefault(m => m != null);
        if (menu == null || method == null)
            return false;
        method.Invoke(menu, BindingFlags.DoNotWrapExceptions, null, null, null);
        return true;
    }

    /// <summary>Holds or lets go key 1, 2 or 3, or the left mouse button.</summary>
    private static bool Hold(string key, bool down)
    {
        if (key == "mouse")
        {
            if (down) Engine.HeldMouseButtons.Add(0); else Engine.HeldMouseButtons.Remove(0);
            return true;
        }
        if (key != "1" && key != "2" && key != "3")
            return false;
        KeyCode code = KeyCode.Alpha1 + (key[0] - '1');
        if (down) Engine.HeldKeys.Add(code); else Engine.HeldKeys.Remove(code);
        return true;
    }

    /// <summary>The object of that name enters the trigger: OnTriggerEnter with its Collider.</summary>
    private static bool Enter(string name)
    {
        Collider collider = GameObject.Find(name)?.GetComponent<Collider>();
        if (collider == null)
            return false;
        Engine.SendMessage("OnTriggerEnter", collider);
        return true;
    }

    /// <summary>
    /// Prints each scene object: active or not, where it is and how it is scaled and turned when
    /// that differs from the start, and the public numbers, bools and texts of its components.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("time " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s, cursor locked: " + Screen.lockCursor);
        foreach (GameObject o in Engine.Objects)
        {
            StringBuilder text = new StringBuilder(o.name + (o.activeSelf ? " [active]" : " [inactive]"));
            if (!o.transform.position.Equals(new Vector3(0, 0, 0)))
                text.Append(" position=" + o.transform.position);
            if (!o.transform.localScale.Equals(new Vector3(1, 1, 1)))
                text.Append(" scale=" + o.transform.localScale);
            if (!o.transform.forward.Equals(new Vector3(0, 0, 1)))
                text.Append(" facing=" + o.transform.forward);
            foreach (Component component in o.GetComponents<Component>())
            {
                if (component is Animator animator)
                    text.Append(" Show=" + animator.GetBool("Show"));
                if (component is MonoBehaviour)
                    text.Append(" | " + component.GetType().Name + ":");
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    if (value is string)
                        text.Append(" " + field.Name + "=\"" + value + "\"");
                    else if (value is float || value is int || value is bool)
                        text.Append(" " + field.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
            Console.WriteLine(text);
        }
    }
}
