/*
 * Runs one forced-button tutorial step. PlayStart has the owner restrict touches to the stored
 * button index, marks the step as playing and pauses the game, and PlayOver clears the flag and
 * resumes it. Done sends a click for that same button index to GameGUIManager.
 */
using UnityEngine;

public class TutorialComplusionButtonSequence : ISequence
{
    private TutorialSystemManager m_owner;
    private bool m_playing;
    private int m_buttonIndex;
    public int Type
    {
        get { return (int)ESequenceType.ESEQUENCE_TYPE_COMPLUSION; }
    }

    public TutorialComplusionButtonSequence(TutorialSystemManager owner, int buttonIndex)
    {
        m_owner = owner;
        m_playing = false;
        m_buttonIndex = buttonIndex;
    }

    public bool IsPlaying()
    {
        return m_playing;
    }

    public void PlayStart()
    {
        m_owner.InternalComplusionTouchArea(m_buttonIndex);
        m_playing = true;

        GameManager.Pause();
    }
    public void PlayOver()
    {
        m_playing = false;

        GameManager.Resume();
    }
    public void Done()
    {
        GameGUIManager.OnButtonClick(m_buttonIndex);
    }
}
