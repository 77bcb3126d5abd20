// Host stand-in for the Unity "Story" scene (first run only): StoryManager over two story images, the
// script text, the next button and the black fade, with the inspector lists of story images (blank art)
// and story script language ids (rows 10000-10002 of csv_language_data).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class StoryScene
{
    static readonly int[] Scripts = { 10000, 10001, 10002 };
    const int SpriteCount = 4;

    public static void Register()
    {
        Engine.RegisterScene("Story", Build);
    }

    static void Build()
    {
        CommonPrefabs.Node<Camera>(null, "Main Camera").transform.position = new Vector3(0f, 0f, -10f);

        var story = CommonPrefabs.Node<StoryManager>(null, "StoryManager");
        story.gameObject.AddComponent<Canvas>();
        var root = story.transform;

        story.m_sprites = new List<Sprite>(new Sprite[SpriteCount]);
        story.m_scripts = new List<int>(Scripts);

        // the shown image and the next one, which fades in over it
        story.m_currImage = CommonPrefabs.Node<Image>(root, "m_currImage");
        story.m_currImage.sprite = story.m_sprites[0];
        story.m_nextImage = CommonPrefabs.Node<Image>(root, "m_nextImage");
        story.m_nextImage.sprite = story.m_sprites[1];
        story.m_nextImage.color = new Color(1f, 1f, 1f, 0f);

        story.m_scriptText = CommonPrefabs.Node<Text>(root, "m_scriptText");
        story.m_scriptText.color = new Color(1f, 1f, 1f, 0f);

        story.m_nextButton = CommonPrefabs.Button(root, "m_nextButton", story.OnNextButton);
        story.m_nextButtonText = CommonPrefabs.Node<Text>(story.m_nextButton.transform, "m_nextButtonText");
        story.m_nextButtonText.text = "NEXT";
        story.m_nextButtonText.color = new Color(1f, 1f, 1f, 0f);

        // black over everything, faded out as the story starts
        story.m_fadeImage = CommonPrefabs.Node<Image>(root, "m_fadeImage");
        story.m_fadeImage.color = Color.black;
    }
}
