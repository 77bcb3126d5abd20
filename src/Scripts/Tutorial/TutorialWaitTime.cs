/*
 * Tutorial step that simply waits a fixed time. IsPlaying stays true until the timer has elapsed.
 * PlayStart restarts the timer, so the wait counts from the step's start rather than from
 * construction.
 */
using System;

using UnityEngine;

public class TutorialWaitTime : ISequence
{
    TutorialSystemManager m_owner;
    SeldevelTimer m_timer;

    public int Type
    {
        get { return (int) ETutorialSequenceType.WAIT; }
    }

    public TutorialWaitTime(TutorialSystemManager owner, float time)
    {
        this.m_owner = owner;
        this.m_timer = new SeldevelTimer(time, true);
    }

    public bool IsPlaying()
    {
        // Playing is the inverse of elapsed, so a time of 0 should end the step almost at once.
        return !this.m_timer.IsElapsed();
    }

    public void PlayOver()
    {
    }

    public void PlayStart()
    {
        m_timer.Reset();
    }

    public void Done()
    {
    }
}
