// Host stand-in for the Unity "Ending" scene: EndingSceneManager with its black fade and ending text, and a
// screen-wide button that calls OnScreenTouch.
using UnityEngine;
using UnityEngine.UI;

public static class EndingScene
{
    public static void Register()
    {
        Engine.RegisterScene("Ending", Build);
    }

    static void Build()
    {
        CommonPrefabs.Node<Camera>(null, "Main Camera").transform.position = new Vector3(0f, 0f, -10f);

        var ending = CommonPrefabs.Node<EndingSceneManager>(null, "EndingSceneManager");
        ending.gameObject.AddComponent<Canvas>();
        var root = ending.transform;

        CommonPrefabs.Button(root, "ScreenTouchButton", ending.OnScreenTouch);

        ending.m_scriptText = CommonPrefabs.Node<Text>(root, "m_scriptText");
        ending.m_scriptText.text = "THE END";
        ending.m_scriptText.color = new Color(1f, 1f, 1f, 0f);

        ending.m_fadeImage = CommonPrefabs.Node<Image>(root, "m_fadeImage");
        ending.m_fadeImage.color = Color.black;
    }
}
