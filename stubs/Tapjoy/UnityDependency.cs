// Stand-in for the Tapjoy SDK's Unity bindings (TapjoyUnity.Internal): the engine hooks TapjoyUnityInit installs, which the stand-in SDK does not use.
using System;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static void Install()
        {
        }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene)
        {
        }

        public static void OnSceneLoaded(SceneCompat scene, int mode)
        {
        }

        public static void OnSceneUnloaded(SceneCompat scene)
        {
        }
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
        }
    }
}
