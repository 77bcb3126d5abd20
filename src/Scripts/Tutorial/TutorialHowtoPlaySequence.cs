/*
 * Tutorial step that triggers the owner's prediction-line drawing and stays playing until PlayOver
 * is called. Done has no work to do.
 */
using System;

using UnityEngine;

using Eppy;

public class TutorialHowtoPlaySequence : ISequence
{
    private TutorialSystemManager m_owner;
    private bool m_playing;
    
    public int Type
    {
        // This step's Type value lets code that handles ISequence steps identify it as HOWTO_PLAY.
        get { return (int) ETutorialSequenceType.HOWTO_PLAY; }
    }

    public TutorialHowtoPlaySequence(TutorialSystemManager owner)
    {
        this.m_owner = owner;
    }

    public bool IsPlaying()
    {
        return this.m_playing;
    }

    public void PlayStart()
    {
        this.m_owner.InternalDrawPredictionLine();
        // The step never finishes by itself. IsPlaying stays true until PlayOver is called.
        this.m_playing = true;
    }

    public void Done()
    {
    }

    public void PlayOver()
    {
        this.m_playing = false;
    }
}
