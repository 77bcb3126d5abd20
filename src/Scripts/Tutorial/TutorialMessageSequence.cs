/*
 * Tutorial step that shows a message with a given font and size while the game is system-paused.
 * The constructor unpacks the tuple, with Item1 as the font, Item2 as the size and Item3 as the
 * text. PlayStart pauses and asks the owner to display the text. Done resumes, so Done must follow
 * PlayStart or the game stays paused. PlayOver only clears the playing flag.
 */
using System;

using UnityEngine;

using Eppy;
using DG.Tweening;

public class TutorialMessageSequence : ISequence
{
    private TutorialSystemManager m_owner;
    
    private Font m_font;
    private int m_fontSize;
    private string m_message;

    private bool m_playing;
    
    public int Type
    {
        get { return (int) ETutorialSequenceType.SHOW_MESSAGE; }
    }

    public TutorialMessageSequence(TutorialSystemManager owner, Eppy.Tuple<Font, int, string> parameters)
    {
        this.m_owner = owner;
        this.m_font = parameters.Item1;
        this.m_fontSize = parameters.Item2;
        this.m_message = parameters.Item3;
        this.m_playing = false;
    }

    public bool IsPlaying()
    {
        return this.m_playing;
    }

    public void PlayStart()
    {
        // Pause comes before the message is shown, so gameplay is already halted when the text
        // appears.
        GameManager.SystemPause();
        this.m_playing = true;
        
        this.m_owner.InternalHowtoPlayMessage(this.m_font, this.m_fontSize, this.m_message);
    }

    public void Done()
    {
        // Resume here pairs with SystemPause in PlayStart.
        GameManager.SystemResume();
    }

    public void PlayOver()
    {
        this.m_playing = false;
    }
}
