// Stand-in for the Tapjoy SDK's Unity bindings (TapjoyUnity.Internal): the engine hooks TapjoyUnityInit installs, and the scene it tracks.
using System;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool installed { get; private set; }

        public static void Install()
        {
            installed = true;
        }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static SceneCompat activeScene { get; private set; }

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene)
        {
            activeScene = newScene;
        }

        public static void OnSceneLoaded(SceneCompat scene, int mode)
        {
            if (GetActiveScene != null)
                activeScene = GetActiveScene();
        }

        public static void OnSceneUnloaded(SceneCompat scene)
        {
            if (activeScene != null && activeScene.name == scene.name)
                activeScene = null;
        }
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.isValid = isValid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }

        public object scene { get; private set; }
        public bool isValid { get; private set; }
        public int buildIndex { get; private set; }
        public string name { get; private set; }
        public string path { get; private set; }
    }
}
