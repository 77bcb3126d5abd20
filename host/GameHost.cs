// The host's commands (what a player does to the Unity player), shared by Program and the tests.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class GameHost
{
    public static void RegisterAll()
    {
        LoadingScene.Register();
        TitleScene.Register();
        StoryScene.Register();
        EndingScene.Register();
        CommonPrefabs.Register();
        GameScene.Register();
        GamePrefabs.Register();
    }

    // wait S | tap Type.Method | tap Button[name].onClick | touch down|drag|up X Y | key escape | screen | quit
    public static void Execute(string commandLine, TextWriter output)
    {
        string[] words = commandLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        output.WriteLine("[" + string.Join(" ", words) + "]");
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "tap":
                    Tap(words[1], output);
                    break;
                case "touch":
                    Vector2 p = new Vector2(Number(words[2]), Number(words[3]));
                    bool reached = words[1] == "down" ? Engine.PointerDown(p) : words[1] == "drag" ? Engine.PointerDrag(p)
                        : words[1] == "up" ? Engine.PointerUp(p) : throw new ArgumentException("unknown touch: " + words[1]);
                    if (!reached)
                        output.WriteLine("  nothing under the touch takes it");
                    break;
                case "key":
                    if (words[1] != "escape")
                        throw new ArgumentException("unknown key: " + words[1]);
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Step();
                    break;
                case "screen":
                    PrintScreen(output);
                    break;
                case "quit":
                    break;
                default:
                    output.WriteLine("  unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Exception shown = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            output.WriteLine("  error: " + shown.GetType().Name + ": " + shown.Message);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Presses a button of the scene: Type.Method (Type[n].Method, Type[name].Method) the one whose click listener is that method
    // of the n-th (from 0) active component of that type, or of the one on the object of that name; Button[name].onClick the
    // button of that name. As in Unity, only an active, enabled and interactable button that nothing covers takes the press.
    static void Tap(string target, TextWriter output)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        int index = 0;
        string objectName = null;   // Type[name]: the active one on the object of that name
        int bracket = typeName.IndexOf('[');
        if (bracket >= 0)
        {
            objectName = typeName.Substring(bracket + 1).TrimEnd(']');
            if (int.TryParse(objectName, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                objectName = null;
            typeName = typeName.Substring(0, bracket);
        }
        Type type = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
            .FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.Name == typeName || t.FullName == typeName));
        if (type == null)
            throw new ArgumentException("no component type " + typeName);
        Object[] found = (Object[])typeof(Object).GetMethod("FindObjectsOfType", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
        if (objectName != null)
            found = found.Where(o => o.name == objectName).ToArray();
        if (index >= found.Length)
            throw new ArgumentException("no active " + typeName + (index > 0 || objectName != null ? "[" + (objectName ?? index.ToString()) + "]" : ""));
        Button[] buttons = found[index] is Button named && methodName == "onClick"
            ? new[] { named }
            : Object.FindObjectsOfType<Button>().Where(b => Engine.Listeners(b.onClick).Any(d => d.Target == (object)found[index] && d.Method.Name == methodName)).ToArray();
        if (buttons.Length == 0)
        {
            output.WriteLine("  no button of the scene calls " + target);
            return;
        }
        Button button = buttons.FirstOrDefault(b => b.enabled && b.interactable);
        if (button == null)
        {
            output.WriteLine("  the button does not take the press");
            return;
        }
        if (!Engine.Reaches(button))
        {
            output.WriteLine("  the button is covered: the press does not reach it");
            return;
        }
        button.onClick.Invoke();
    }

    // The scene, the active panels (objects with a CanvasGroup) with their alpha, and each active Text with its text.
    static void PrintScreen(TextWriter output)
    {
        output.WriteLine("  scene " + Engine.activeSceneName);
        foreach (CanvasGroup group in Object.FindObjectsOfType<CanvasGroup>())
            output.WriteLine("  panel " + PathOf(group.transform) + " alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (Text text in Object.FindObjectsOfType<Text>())
            if (text.enabled)
                output.WriteLine("  text " + PathOf(text.transform) + ": " + text.text?.Replace("\n", "\\n"));
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
