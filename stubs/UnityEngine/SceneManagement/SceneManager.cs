// Stands in for Unity's UnityEngine.SceneManagement: one loaded scene at a time, loaded at the end of the frame from the host's registered scenes.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string m_name;

        public string name => m_name;
        public int buildIndex => m_name == null ? -1 : Engine.BuildIndex(m_name);
        public string path => m_name == null ? "" : "Assets/Scenes/" + m_name + ".unity";

        public bool IsValid() => m_name != null;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => Engine.activeSceneName == null ? 0 : 1;

        public static Scene GetActiveScene() => new Scene { m_name = Engine.activeSceneName };

        public static Scene GetSceneAt(int index)
        {
            if (index != 0 || Engine.activeSceneName == null)
                throw new System.ArgumentException("Invalid scene index " + index);
            return GetActiveScene();
        }

        // The current frame ends first; then the old scene's objects (not DontDestroyOnLoad) go and the new one is built.
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        internal static void RaiseUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);

        internal static void RaiseLoaded(Scene old, Scene scene)
        {
            activeSceneChanged?.Invoke(old, scene);
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}
