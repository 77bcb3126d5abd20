// Host stand-in for the Unity "Loading" scene (build index 0): the persistent managers, each on its own root object,
// as JOBS.md 1.1 lists them; LoadingManager's Start then runs the boot and loads "Title".
using System.Linq;
using UnityEngine;
using TapjoyUnity.Internal;

public static class LoadingScene
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", Build);
    }

    static void Build()
    {
        Root<ResourceManager>();
        Root<ObjectPoolManager>();

        // the three channels sit on the manager's own object
        SoundManager sound = Root<SoundManager>();
        sound.m_bgmAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.m_effectAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.m_bgmAudioSource2 = sound.gameObject.AddComponent<AudioSource>();

        Root<InAppPurchaserManager>();
        Root<HttpManager>();
        Root<PlayerManager>();
        Root<ShopManager>();
        Root<WeaponManager>();
        Root<StageSystemManager>();
        Root<LanguageManager>();

        // the tutorial prefabs the inspector held (the common prefab folder's)
        TutorialSystemManager tutorial = Root<TutorialSystemManager>();
        ManagedGameObject[] common = Resources.LoadAll<ManagedGameObject>(@"Prefabs\Common\");
        tutorial.m_complusionTouchButtonPrefab = common.OfType<TutorialTouchButton>().FirstOrDefault();
        tutorial.m_howtoPlayScreenPrefab = common.OfType<TutorialHowtoPlayScreen>().FirstOrDefault();
        tutorial.m_howtoPlayMessagePrefab = common.OfType<TutorialHowtoPlayMessage>().FirstOrDefault();
        tutorial.m_howtoPlayNPCScreenPrefab = common.OfType<TutorialHowtoPlayNPCScreen>().FirstOrDefault();

        Root<SeldevelAdsManager>();
        Root<SeldevelUserEventManager>().gameObject.AddComponent<com.adjust.sdk.Adjust>();
        Root<GameMgr>();
        Root<TapjoyUnityInit>();
        Root<LoadingManager>();
    }

    static T Root<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
