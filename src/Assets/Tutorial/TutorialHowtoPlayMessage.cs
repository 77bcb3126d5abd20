/*
 * A recyclable how-to-play message whose button closes the current tutorial step: it removes the
 * forced touch area, tells TutorialSystemManager the sequence is over, then hides itself. Its
 * Awake and lifecycle hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHowtoPlayMessage : ManagedGameObject
{
    public RectTransform m_transform;

    public Text m_tutorialText;

    private void Awake()
    {
    }

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }

    public override void OnDisabled()
    {
        Disable();
    }

    public void OnButtonClicked()
    {
        TutorialSystemManager.UnComplusionTouchArea();
        TutorialSystemManager.CurrentSequenceOver();
        ActiveSelf = false;
    }

    private void Initialize()
    {
    }

    private void Disable()
    {
    }

    


}
