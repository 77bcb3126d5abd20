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

    // wait S | tap Type.Method [args] | touch down|drag|up X Y | key escape | screen | quit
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
                    Tap(words[1], words.Skip(2).ToArray(), output);
                    break;
                case "touch":
                    Vector2 p = new Vector2(Number(words[2]), Number(words[3]));
                    if (words[1] == "down") Engine.PointerDown(p);
                    else if (words[1] == "drag") Engine.PointerDrag(p);
                    else if (words[1] == "up") Engine.PointerUp(p);
                    else output.WriteLine("  unknown touch: " + words[1]);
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

    // Type.Method, Type[n].Method or Type[name].Method: the n-th (from 0) active component of that type, or the one on the object
    // of that name, as a button of the scene would call it; Button[name].onClick presses that button.
    static void Tap(string target, string[] args, TextWriter output)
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
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        PropertyInfo clicked = method == null && args.Length == 0 ? type.GetProperty(methodName) : null;   // Button.onClick: press it
        if (method == null && (clicked == null || !typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(clicked.PropertyType)))
            throw new ArgumentException("no public method " + methodName + " with " + args.Length + " argument(s) on " + typeName);
        Object[] found = (Object[])typeof(Object).GetMethod("FindObjectsOfType", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
        if (objectName != null)
            found = found.Where(o => o.name == objectName).ToArray();
        if (index >= found.Length)
            throw new ArgumentException("no active " + typeName + (index > 0 || objectName != null ? "[" + (objectName ?? index.ToString()) + "]" : ""));
        object instance = found[index];
        if (method == null)
        {
            if (instance is Selectable button && (!button.enabled || !button.interactable))
            {
                output.WriteLine("  the button does not take the press");   // as Unity ignores a disabled button
                return;
            }
            ((UnityEngine.Events.UnityEvent)clicked.GetValue(instance)).Invoke();
            return;
        }
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
            values[i] = Convert(args[i], ps[i].ParameterType);
        object result = method.Invoke(instance, values);
        if (method.ReturnType != typeof(void))
            output.WriteLine("  returned " + result);
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, arg, true);
        if (type == typeof(GameObject))
            return GameObject.Find(arg);
        if (typeof(Component).IsAssignableFrom(type))
            return GameObject.Find(arg)?.GetComponent(type);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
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
