/*
 * Replaces UnityEngine.Debug with a class of the same name in the global namespace, so unqualified
 * Debug calls in global-namespace code resolve here instead. Every log, draw, assert and break
 * method carries Conditional("ENABLE_LOG"), so the compiler drops calls to them, including the
 * evaluation of their arguments, wherever that symbol is not defined. Their bodies are empty, so
 * even with the symbol defined nothing is logged or drawn. Only the two properties forward to
 * Unity.
 */
using UnityEngine;
using System.Diagnostics;

public class Debug 
{
    /// <summary>
    /// Properties cannot take the Conditional attribute, so this one and isDebugBuild reach
    /// UnityEngine.Debug in every build.
    /// </summary>
    public static bool developerConsoleVisible
    {
        get { return UnityEngine.Debug.developerConsoleVisible; }
        set { UnityEngine.Debug.developerConsoleVisible = value; }
    }

    public static bool isDebugBuild
    {
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    /// <summary>
    /// Calls to a method marked this way vanish at compile time, so a call such as
    /// Log(BuildMessage()) never runs BuildMessage when ENABLE_LOG is absent.
    /// </summary>
    [Conditional("ENABLE_LOG")]
    public static void Break()
    {
    
    }

    [Conditional("ENABLE_LOG")]
    public static void ClearDeveloperConsole()
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DebugBreak()
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawLine(Vector3 start, Vector3 end)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawRay(Vector3 start, Vector3 dir)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void Log(object message)
    {

    }

    /// <summary>
    /// Object resolves to UnityEngine.Object here, since the file imports UnityEngine but not
    /// System.
    /// </summary>
    [Conditional("ENABLE_LOG")]
    public static void Log(object message, Object context)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogError(object message)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogError(object message, Object context)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogException(System.Exception exception)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogException(System.Exception exception, Object context)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogWarning(object message)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogWarning(object message, Object context)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void Assert(bool condition, string message)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void Assert(bool condition)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogFormat(string message, params object[] args)
    {

    }

    [Conditional("ENABLE_LOG")]
    public static void LogErrorFormat(string message, params object[] args)
    {

    }
}
