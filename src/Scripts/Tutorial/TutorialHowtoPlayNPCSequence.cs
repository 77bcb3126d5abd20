/*
 * Tutorial step that asks its owning TutorialSystemManager to draw the NPC prediction line. It
 * reports IsPlaying true from PlayStart until PlayOver clears the flag, and Done does nothing.
 */
using System;

using UnityEngine;

using Eppy;
using DG.Tweening;

public class TutorialHowtoPlayNPCSequence : ISequence
{
    private TutorialSystemManager m_owner;
    private bool m_playing;
    
    public int Type
    {
        get { return (int) ETutorialSequenceType.HOWTO_PLAY_NPC; }
    }

    public TutorialHowtoPlayNPCSequence(TutorialSystemManager owner)
    {
        this.m_owner = owner;
    }

    public bool IsPlaying()
    {
        return this.m_playing;
    }

    public void PlayStart()
    {
        this.m_owner.InternalHowtoPlayNPCDrawPredictionLine();
        // The flag stays true until the owner or runner calls PlayOver, because nothing in this
        // step ends it on its own.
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
