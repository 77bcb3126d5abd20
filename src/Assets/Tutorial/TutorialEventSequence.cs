/*
 * Runs a single callback as a tutorial step: PlayStart sets the playing flag, invokes the action
 * when one was given, and then ends itself.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class TutorialEventSequence : ISequence
{
    private TutorialSystemManager m_owner;
    private Action m_action;
    private bool m_playing;
    
    public int Type
    {
        get { return (int)ESequenceType.ESEQUENCE_TYPE_EVENT; }
    }
    public TutorialEventSequence(TutorialSystemManager owner, Action action)
    {
        m_owner = owner;
        m_action = action;
    }


    public void Done()
    {
    }

    public bool IsPlaying()
    {
        return m_playing;
    }

    public void PlayOver()
    {
        m_playing = false;
    }

    public void PlayStart()
    {
        m_playing = true;

        if(m_action != null)
        {
            m_action();
        }

        // Finishes synchronously, so IsPlaying is already false by the time PlayStart returns.
        PlayOver();
    }
}
