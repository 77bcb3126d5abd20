/*
 * Connects Unity scene management to UnityDependency on the first Awake. It installs the Android
 * binding and forwards scene change, load and unload events. It also supplies delegates for scene
 * count, the active scene, scene-by-index lookup and JSON serialization. Every Scene passed on is
 * first converted through Wrap into a SceneCompat.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TapjoyUnity;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static, so the hookup runs once across all instances; registering again would forward
        /// each scene event twice.
        /// </summary>
        static bool initialized = false;

        void Awake()
        {
            if (!initialized)
            {
                initialized = true;
                ApiBindingAndroid.Install();
                SceneManager.activeSceneChanged += (oldScene, newScene) => UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                // The load mode is passed on as its integer value.
                SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                SceneManager.sceneUnloaded += scene => UnityDependency.OnSceneUnloaded(Wrap(scene));
                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = index => Wrap(SceneManager.GetSceneAt(index));
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        /// <summary>
        /// Packs the Scene with its validity, build index, name and path.
        /// </summary>
        static SceneCompat Wrap(Scene scene)
        {
            return new SceneCompat(
                scene,
                scene.IsValid(),
                scene.buildIndex,
                scene.name,
                scene.path);
        }

    }
}
