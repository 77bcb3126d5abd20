/*
 * UI button that ends the current forced-touch tutorial step when pressed. The click releases the
 * touch area, tells the manager the current sequence is over, then hides the button. The pool
 * lifecycle hooks are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTouchButton : ManagedGameObject 
{
    public RectTransform m_transform;
    public RectTransform m_button;

    private void Awake()
    {
    }

    public override void OnInitialize()
    {
        this.Initialize();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        this.Initialize();
    }

    public override void OnDisabled()
    {
        this.Disable();
    }

    public void OnButtonClicked()
    {
        TutorialSystemManager.UnComplusionTouchArea();
        // The touch area is released first, then the step is marked over, so the next step starts
        // without the forced area.
        TutorialSystemManager.CurrentSequenceOver();

        this.ActiveSelf = false;
    }

    private void Initialize()
    {
    }

    private void Disable()
    {
    }
}
